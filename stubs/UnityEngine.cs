// Stand-in for the Unity engine, not the engine itself: only the members that the scripts in src/
// call, plus the few that the start (host/) needs to build the scenes and run the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + Engine.Number(x) + ", " + Engine.Number(y) + ", " + Engine.Number(z) + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public void Normalize() {
			float m = (float)Math.Sqrt(x * x + y * y);
			if (m > 1e-5f) { x /= m; y /= m; } else { x = 0; y = 0; }
		}
		public override string ToString() { return "(" + Engine.Number(x) + ", " + Engine.Number(y) + ")"; }
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Ray {
		public Vector3 origin;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down;
		/// <summary>
		/// Only button 0 ever reports a press, and only during the one frame the host runs after a
		/// click; in this stub other buttons are always false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public static class Application {
		public static int loadedLevel;
		public static int targetFrameRate;
		/// <summary>
		/// A name that is not in the build list gives index -1, which Frame treats as nothing
		/// pending, so the call is silently dropped; Unity logs an error for such a scene.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.scenes, name)); }
		public static void LoadLevel(int index) { Engine.pending = index; }
	}

	/// <summary>
	/// Keys kept in a plain text file, one "key=value" a line, so that they last from one run to the next.
	/// </summary>
	public static class PlayerPrefs {
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> keys;

		internal static void Open(string file) { path = file; keys = null; }

		static Dictionary<string, string> Keys() {
			if (keys == null) {
				keys = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
						keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
			}
			return keys;
		}

		/// <summary>
		/// Every SetInt, SetFloat and DeleteKey writes the whole file at once, whereas Unity keeps
		/// changes in memory until Save or quit.
		/// </summary>
		static void Set(string key, string value) { Keys()[key] = value; Save(); }
		public static void Save() { File.WriteAllLines(path, Keys().Select(k => k.Key + "=" + k.Value)); }
		public static void DeleteKey(string key) { Keys().Remove(key); Save(); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue) {
			string v;
			return Keys().TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static int GetInt(string key, int defaultValue) {
			string v;
			return Keys().TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
	}

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Only the prefab's own components are copied, shallowly, and the rotation is ignored;
		/// Unity copies the whole hierarchy, children included.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			copy.transform.position = position;
			foreach (Component c in prefab.components.Where(c => !(c is Transform)))
				copy.Add(c.Copy());
			foreach (MonoBehaviour m in copy.scripts)
				Engine.Awake(m);
			return copy;
		}

		/// <summary>
		/// Removes the object and its children at once and accepts only a GameObject; Unity delays
		/// destruction until after the current Update loop and also destroys components.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Remove((GameObject)obj); }

		public static void DontDestroyOnLoad(Object obj) { (obj as GameObject ?? ((Component)obj).gameObject).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool kept, live;

		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
			live = true;
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		internal MonoBehaviour[] scripts { get { return components.OfType<MonoBehaviour>().ToArray(); } }
		internal IEnumerable<GameObject> children { get { return Engine.objects.Where(g => g.transform.parent == transform).ToArray(); } }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// Any tag, defined or not, gives null here, and an empty array from
		/// FindGameObjectsWithTag; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag).ToArray(); }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : class {
			return GetComponent<T>() ?? children.Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public T AddComponent<T>() where T : Component, new() { return Add(new T()); }

		internal T Add<T>(T c) where T : Component {
			c.gameObject = this;
			Transform t = c as Transform;
			if (t != null) {
				// As in Unity, a RectTransform takes the place of the Transform.
				if (transform != null) { components.Remove(transform); t.parent = transform.parent; t.localPosition = transform.localPosition; }
				transform = t;
			}
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A message that no script handles does nothing here, while Unity's default options log an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour m in scripts)
				Engine.Send(m, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, left = time });
		}

		public void StartCoroutine(string methodName) {
			Engine.Step(this, (IEnumerator)Engine.Send(this, methodName, null));
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 position {
			// Adds only the parent's position, with no rotation or scale, which Unity's world
			// position also goes through.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class RectTransform : Transform {
	}

	/// <summary>
	/// Orthographic, on an 800×600-pixel screen at 100 pixels a unit, centred on the camera.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera main {
			get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray { origin = transform.position + new Vector3((position.x - 400) / 100, (position.y - 300) / 100, 0) };
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour {
		internal string trigger;
		public void SetTrigger(string name) { trigger = name; }
	}

	public class Sprite : Object {
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Stand-in only: the engine's own loop, which Unity keeps out of the scripts' reach. The scene
	/// is the list of live objects; a frame runs FixedUpdate, Update, the timers, then a pending load.
	/// </summary>
	internal static class Engine {
		internal const float frame = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static string[] scenes;
		internal static Action<int> build;
		internal static int pending = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float left;
		}

		internal static string Number(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

		internal static void Reset(string prefs) {
			objects.Clear();
			timers.Clear();
			pending = -1;
			Time.timeScale = 1;
			Input.down = false;
			PlayerPrefs.Open(prefs);
		}

		/// <summary>
		/// Calls a script's method by name, public or private, with or without its parameter.
		/// </summary>
		internal static object Send(MonoBehaviour m, string method, object arg) {
			MethodInfo f;
			if (!methods.TryGetValue((m.GetType(), method), out f))
				methods[(m.GetType(), method)] = f = m.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f == null)
				return null;
			object[] args = f.GetParameters().Length == 0 ? null : new[] { arg };
			return f.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Step(MonoBehaviour m, IEnumerator routine) {
			if (routine.MoveNext())
				timers.Add(new Timer { owner = m, routine = routine, left = routine.Current is WaitForSeconds ? ((WaitForSeconds)routine.Current).seconds : 0 });
		}

		internal static void Awake(MonoBehaviour m) {
			if (!m.awoken) { m.awoken = true; Send(m, "Awake", null); }
		}

		static void Begin(MonoBehaviour m) {
			if (!m.started) { m.started = true; Send(m, "Start", null); }
		}

		static MonoBehaviour[] Scripts() { return objects.SelectMany(g => g.scripts).ToArray(); }

		static void Run(string message) {
			foreach (MonoBehaviour m in Scripts())
				if (m.gameObject.live) { Begin(m); Send(m, message, null); }
		}

		internal static GameObject Prefab(string name) {
			GameObject g = new GameObject(name);
			Remove(g);
			return g;
		}

		internal static void Remove(GameObject g) {
			foreach (GameObject child in g.children)
				Remove(child);
			objects.Remove(g);
			g.live = false;
		}

		internal static void Frame() {
			if (Time.timeScale != 0)
				Run("FixedUpdate");
			Run("Update");
			foreach (Timer t in timers.ToArray()) {
				t.left -= frame * Time.timeScale;
				if (!t.owner.gameObject.live)
					timers.Remove(t);
				else if (t.left <= 0.0001f) {
					timers.Remove(t);
					if (t.routine == null) Send(t.owner, t.method, null); else Step(t.owner, t.routine);
				}
			}
			Input.down = false;
			if (pending >= 0)
				Load(pending);
		}

		/// <summary>
		/// Drops every root object not kept by DontDestroyOnLoad, builds the scene, then Awake and Start.
		/// </summary>
		internal static void Load(int level) {
			pending = -1;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
				Remove(g);
			Application.loadedLevel = level;
			build(level);
			foreach (MonoBehaviour m in Scripts())
				Awake(m);
			foreach (MonoBehaviour m in Scripts())
				Begin(m);
		}
	}
}
