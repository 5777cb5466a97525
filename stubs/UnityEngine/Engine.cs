// Stand-in for the Unity engine's player loop, scene loading, time, input, physics picking,
// PlayerPrefs and Random. Engine is the part the stand-in player drives: it registers scene
// builders, runs frames and presses the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		internal static int frameCount;
		internal static double time;

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A prefab: an object kept out of the scene until it is instantiated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Loads a scene now: every object not kept goes, the builder makes the new ones, then every Awake runs.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Console.WriteLine("no scene: " + name);
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept) Remove(go);
			int first = objects.Count;
			Application.loadedLevelName = name;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.transform.parent == null) go.AwakeAll();
		}

		public static void Press(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.down = true;
		}

		public static void Release()
		{
			Input.up = true;
		}

		/// <summary>Runs one frame of the given length in seconds (before Time.timeScale).</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.awoken && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Call(b, "Update");
			foreach (MonoBehaviour b in behaviours)
				foreach (MonoBehaviour.Routine r in b.coroutines.ToArray())
					if (Live(b) && r.frame != frameCount && time >= r.resumeAt - 1e-6) Step(b, r);
			Input.down = false;
			Input.up = false;
			EndOfFrame();
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.destroyed;
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o is GameObject) Remove((GameObject)o);
					else if (o is Component && !o.destroyed)
					{
						Component c = (Component)o;
						c.gameObject.components.Remove(c);
						Kill(c);
					}
				}
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (GameObject g in Hierarchy(go))
			{
				g.destroyed = true;
				objects.Remove(g);
				foreach (Component c in g.components.ToArray()) Kill(c);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour)
			{
				((MonoBehaviour)c).coroutines.Clear();
				if (c.awoken) Call(c, "OnDestroy");
			}
		}

		internal static List<GameObject> Hierarchy(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children) all.AddRange(Hierarchy(child.gameObject));
			return all;
		}

		internal static void Step(MonoBehaviour b, MonoBehaviour.Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more)
			{
				b.coroutines.Remove(r);
				return;
			}
			r.frame = frameCount;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait == null ? 0 : time + wait.seconds;
		}

		internal static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			// Unity logs a script's exception and goes on with the next frame.
			Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static string persistentDataPath
		{
			// Unity gives a fixed folder for each app; this stub uses the GAME_DATA environment
			// variable, or else a folder named data relative to the working directory.
			get { return Environment.GetEnvironmentVariable("GAME_DATA") ?? "data"; }
		}

		/// <summary>Loads the named scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void CaptureScreenshot(string filename) { Console.WriteLine("screenshot: " + filename); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity's Camera.main looks up the enabled camera tagged MainCamera and can be null; here
		/// it is a single object that exists before any scene loads.
		/// </summary>
		public static Camera main = new Camera();

		/// <summary>The stand-in's screen is the world, one to one.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				Collider2D c = go.GetComponent<Collider2D>();
				if (c == null) continue;
				Vector3 p = go.transform.position;
				// Unity tests the collider's real shape and skips disabled colliders; this stub
				// tests an axis-aligned box of the given size around the object's position,
				// ignoring rotation, scale and offset, and returns the first match in creation
				// order.
				if (Math.Abs(point.x - p.x) <= c.size.x / 2 && Math.Abs(point.y - p.y) <= c.size.y / 2) return c;
			}
			return null;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>
		/// Unity's float Range can return max itself; NextDouble stays below 1, so this stub
		/// returns max only when min equals max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>Kept in a file under Application.persistentDataPath, one key a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue("i:" + key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>
		/// Each Set writes the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values["i:" + key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue("s:" + key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values["s:" + key] = value;
			Save();
		}
	}
}
