// Stand-in for the Unity engine (objects, components, behaviours): only what the game's scripts
// call, doing what Unity does with it. Nothing is drawn; see Engine.cs for the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject clone = source.Clone(null);
			clone.name = source.name + "(Clone)";
			clone.AwakeAll();
			if (original is GameObject) return clone as T;
			return clone.GetComponent(original.GetType()) as T;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			GameObject obj = clone as GameObject ?? (clone as Component).gameObject;
			// The rotation argument is ignored in this stub and only the position is set, unlike
			// Unity, which also applies the given rotation to the clone.
			obj.transform.position = position;
			return clone;
		}

		/// <summary>Destroys a GameObject (with its children) or a Component at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool inScene;
		bool active = true;
		public Transform transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform();
			transform.gameObject = this;
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive && !value)
			{
				// 非アクティブになったオブジェクトのコルーチンは止まる
				foreach (GameObject go in Engine.Hierarchy(this))
					foreach (Component c in go.components)
						if (c is MonoBehaviour) ((MonoBehaviour)c).coroutines.Clear();
			}
			else if (!wasActive && activeInHierarchy)
			{
				foreach (GameObject go in Engine.Hierarchy(this)) go.AwakeAll();
			}
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		/// <summary>Calls the named method, with its argument, on every component that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (inScene && activeInHierarchy && !Engine.building) c.Awake();
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		internal void AwakeAll()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) c.Awake();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.AwakeAll();
		}

		/// <summary>Copies this object, its components' field values and its children into the scene.</summary>
		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name, true);
			copy.active = active;
			copy.transform.parent = parent;
			if (parent != null) parent.children.Add(copy.transform);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized) f.SetValue(n, f.GetValue(c));
				copy.Attach(n);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}

		/// <summary>Returns the first active object in the scene with exactly this name, else null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual void Awake() { }
	}

	public class Behaviour : Component
	{
	}

	public class Transform : Component
	{
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position is the parent's position plus the local position, ignoring the
			// parent's rotation and scale, unlike Unity, where both transform the local position.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		internal Transform root { get { return parent == null ? this : parent.root; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) position = world;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Routine> coroutines = new List<Routine>();
		internal bool started;

		internal class Routine
		{
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			coroutines.Add(r);
			Engine.Step(this, r);
			return new Coroutine();
		}

		internal override void Awake()
		{
			if (awoken) return;
			awoken = true;
			Engine.Call(this, "Awake");
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
