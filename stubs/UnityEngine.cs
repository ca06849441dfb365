// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and a frame loop that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Only a GameObject can be cloned here, unlike Unity, which also clones a single component
		/// and returns the copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			var clone = Engine.Clone((GameObject)original, null, map);
			foreach (var c in map.Values.OfType<MonoBehaviour>()) Engine.Remap(c, map);
			clone.name = original.name + "(Clone)";
			return clone;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here; Unity can also destroy a single component.
		/// </summary>
		public static void Destroy(Object o) { Engine.destroying.Add((GameObject)o); }
	}

	public class GameObject : Object
	{
		public List<Component> components = new List<Component>();
		public Transform transform;
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform, so that any of them can be a UI parent.
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable at once.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Frame here, unlike Unity, which runs it inside AddComponent
			// on an active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToList()) received |= Engine.Call(c, methodName, type => value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches by name only; Unity's Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke(string methodName, float time)
		{
			Engine.After(time, true, () => { if (this) Engine.Call(this, methodName, type => null); });
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
		/// <summary>
		/// Always world z whatever the rotation, unlike Unity's.
		/// </summary>
		public Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		// No rotation or scale: the world position is the parent's plus the local one.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform p)
		{
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}

		/// <summary>
		/// A root answers 0 here; Unity gives its index among the scene's roots.
		/// </summary>
		public int GetSiblingIndex() { return parent == null ? 0 : parent.children.IndexOf(this); }

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (var n in path.Split('/')) t = t == null ? null : t.children.FirstOrDefault(c => c.gameObject.name == n);
			return t;
		}
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Angle(Vector3 a, Vector3 b)
		{
			double cos = (a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude);
			return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
		}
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
		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		public void Play() { }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	public class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string name) { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// The start registers its prefabs here; they leave the scene and only their clones run.
		public static void Add(string path, GameObject prefab)
		{
			assets[path] = prefab;
			Engine.Unlist(prefab);
		}

		/// <summary>
		/// Finds only objects registered with Add, not assets in Resources folders as Unity does.
		/// </summary>
		public static Object Load(string path) { return assets.GetValueOrDefault(path); }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		/// <summary>
		/// Only button 0, and only in the frame after a click line; Unity reads the real mouse.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.clicked; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	// The player's part that the start drives: frames, timers, destruction and scene loads.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> buildScene;
		public static bool clicked;
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static string levelToLoad;
		static List<(double due, bool scaled, Action act)> timers = new List<(double, bool, Action)>();
		static double time, unscaledTime;

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			unscaledTime += seconds;
			while (true)
			{
				var waking = Scripts(b => !b.awake);
				foreach (var b in waking) { b.awake = true; Call(b, "Awake", type => null); }
				var starting = Scripts(b => b.awake && !b.started && b.enabled);
				foreach (var b in starting) { b.started = true; Call(b, "Start", type => null); }
				if (waking.Count + starting.Count == 0) break;
			}
			foreach (var b in Scripts(b => b.started && b.enabled)) Call(b, "Update", type => null);
			foreach (var t in timers.Where(t => (t.scaled ? time : unscaledTime) >= t.due).ToList())
			{
				timers.Remove(t);
				t.act();
			}
			foreach (var go in destroying.ToList()) Kill(go);
			destroying.Clear();
			clicked = false;
			if (levelToLoad == null) return;
			foreach (var go in objects.ToList()) Kill(go);
			Application.loadedLevelName = levelToLoad;
			levelToLoad = null;
			buildScene(Application.loadedLevelName);
		}

		// Calls the method of that name, public or private; a one-parameter method gets arg of its type.
		public static bool Call(object target, string name, Func<Type, object> arg)
		{
			var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var p = m.GetParameters();
			try { m.Invoke(target, p.Length == 0 ? null : new[] { arg(p[0].ParameterType) }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static void After(float seconds, bool scaled, Action act)
		{
			timers.Add(((scaled ? time : unscaledTime) + seconds, scaled, act));
		}

		static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> which)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(which).ToList();
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			go.transform.children.ToList().ForEach(t => Kill(t.gameObject));
			go.transform.SetParent(null);
			objects.Remove(go);
		}

		internal static void Unlist(GameObject go)
		{
			objects.Remove(go);
			go.transform.children.ForEach(t => Unlist(t.gameObject));
		}

		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { active = src.active };
			map[src] = go;
			go.components.Clear();
			foreach (var c in src.components)
			{
				// Every field is copied, private and non-serialized ones too; Unity's Instantiate
				// copies only serialized fields and leaves the rest at their initial values.
				var k = c.Copy();
				k.gameObject = go;
				if (k is MonoBehaviour b) b.awake = b.started = false;
				map[c] = k;
				go.components.Add(k);
			}
			go.transform = (Transform)map[src.transform];
			go.transform.parent = null;
			go.transform.children = new List<Transform>();
			go.transform.SetParent(parent);
			foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		// Fields that point into the original's hierarchy, in arrays and lists too, point into the clone's.
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(c, Remap(f.GetValue(c), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.GetValueOrDefault(o, o);
			if (v is Array a)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) copy.Add(Remap(x, map));
				return copy;
			}
			return v;
		}
	}
}
