// Stand-in for the Unity engine's value types, look and sound. Nothing is drawn or heard: the
// player's `show` prints what would be seen, and every sound played prints a line naming its clip.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Max(0f, Math.Min(1f, t));
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString()
		{
			// Prints as (r,g,b,a) with at most two decimals, e.g. white as (1,1,1,1), unlike
			// Unity, which prints RGBA with three fixed decimals.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##},{3:0.##})", r, g, b, a);
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Collider2D : Behaviour
	{
		/// <summary>The box around the object's position that Physics2D.OverlapPoint tests.</summary>
		public Vector2 size = new Vector2(1, 1);
	}

	public class Canvas : Behaviour
	{
		public bool enabled = true;
	}

	/// <summary>
	/// In Unity AudioSource is a built-in Behaviour, not a MonoBehaviour; here it is one, and its
	/// private Awake plays the clip when playOnAwake is set.
	/// </summary>
	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool playOnAwake;
		float vol = 1f;
		bool playing;

		public float volume
		{
			get { return vol; }
			set { vol = Math.Max(0f, Math.Min(1f, value)); }
		}

		void Awake()
		{
			if (playOnAwake) Play();
		}

		public void Play()
		{
			playing = true;
			Console.WriteLine("sound: play " + (clip == null ? "(none)" : clip.name));
		}

		public void Stop()
		{
			if (playing) Console.WriteLine("sound: stop " + (clip == null ? "(none)" : clip.name));
			playing = false;
		}

		public void PlayOneShot(AudioClip shot)
		{
			Console.WriteLine("sound: " + (shot == null ? "(none)" : shot.name));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used by the scripts.</summary>
	public static class SceneManager
	{
	}
}
