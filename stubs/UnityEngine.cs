// Stand-in for the Unity engine (UnityEngine): the members the game's scripts call, each doing its
// plain work, and Engine, the scene registry and frame loop that Unity runs and no script calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Removes a GameObject and its children at once, and ignores anything else. Unity destroys
		/// at the end of the frame and also destroys components.
		/// </summary>
		public static void Destroy(Object obj) {
			(obj as GameObject)?.Remove();
		}

		/// <summary>
		/// Copies only the object's own components, shallowly, with no children and no rotation.
		/// Unity clones the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
			copy.transform.localPosition = position;
			foreach (Component c in from.components.Where(c => !(c is Transform))) {
				copy.Add((Component)c.MemberwiseClone());
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only sets the flag. Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			// Awake waits for the next Wake pass, at the next frame or scene load. Unity calls
			// Awake inside AddComponent on an active object.
			Add(c);
			return c;
		}

		internal void Add(Component c) {
			c.gameObject = this;
			if (c is MonoBehaviour mb) {
				mb.awoken = mb.started = false;
			}
			components.Add(c);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null) {
			Engine.Message(new[] { this }, methodName, value, true);
		}

		public void BroadcastMessage(string methodName) {
			Engine.Message(Family(), methodName, null, true);
		}

		// This object and all below it.
		internal IEnumerable<GameObject> Family() {
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Family()));
		}

		internal void Remove() {
			foreach (GameObject go in Family().ToList()) {
				go.destroyed = true;
				Engine.objects.Remove(go);
			}
			transform.parent = null;
		}

		// A name, or a path "a/b" that ends at an object b whose parent is a.
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.Ends(path, path.Length - 1));
		}

		bool Ends(string[] path, int i) {
			return name == path[i] && (i == 0 || transform.parent != null && transform.parent.gameObject.Ends(path, i - 1));
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public void BroadcastMessage(string methodName) {
			gameObject.BroadcastMessage(methodName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(this, routine);
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Engine.Receiver(this, methodName).Invoke(this, null));
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentT;
		Vector3 forward = new Vector3(0, 0, 1);

		public Transform parent {
			get { return parentT; }
			// Keeps localPosition, so the world position moves with the new parent. Unity's parent
			// setter keeps the world position.
			set {
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
			}
		}

		// Parents only move their children; rotation and scale are left out.
		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform FindChild(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
			}
			return t;
		}

		public void LookAt(Transform target) {
			if (target != null) {
				forward = (target.position - position).normalized;
			}
		}

		// z goes along the facing that LookAt set; x and y stay on the world axes.
		public void Translate(float x, float y, float z) {
			localPosition += new Vector3(x, y, 0) + forward * z;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour {
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() {
			// isPlaying stays true until Stop. In Unity it turns false when a clip that doesn't
			// loop ends.
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size;
	}

	public static class Time {
		public static float deltaTime = 0;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 960 by 640. Unity reports the real screen size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public enum SystemLanguage { English, Chinese }

	public class AsyncOperation {
		public bool isDone;
	}

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName = "";

		public static void LoadLevel(string name) {
			Engine.load = (name, false, null);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name) {
			Engine.load = (name, true, new AsyncOperation());
			return Engine.load.Value.done;
		}

		// Scenes count in the order the host registered them, as in Unity's build list.
		public static AsyncOperation LoadLevelAsync(int index) {
			Engine.load = (Engine.scenes.Keys.ElementAt(index), false, new AsyncOperation());
			return Engine.load.Value.done;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string file = null;

		internal static IEnumerable<KeyValuePair<string, int>> all => values;

		// Called by the host: the values are read from the file and kept in it from then on.
		public static void UseFile(string path) {
			file = path;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key) {
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			// Writes the file on every SetInt. Unity writes PlayerPrefs on Save or when the app
			// quits.
			values[key] = value;
			Save();
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}

		static void Save() {
			if (file != null) {
				File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class SerializeField : Attribute { }

	// The host's side: scenes registered by name as builders, and the frame loop.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> routines = new List<(MonoBehaviour, IEnumerator, Func<bool>)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		internal static (string name, bool additive, AsyncOperation done)? load = null;
		internal static double time = 0;
		static int frames = 0;
		public static bool quit = false;

		public static void Register(string name, Action build) {
			scenes[name] = build;
		}

		// A prefab: an object kept out of the scene, for Instantiate to copy.
		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		public static void Open(string name) {
			load = (name, false, null);
			Load();
		}

		// One frame of the given seconds; touch puts a touch that begins in Input.
		public static void Frame(float seconds, bool touch = false) {
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			frames++;
			Input.touches = touch ? new List<Touch> { new Touch { phase = TouchPhase.Began } } : new List<Touch>();
			Wake();
			foreach (MonoBehaviour mb in Scripts().Where(mb => !mb.started && mb.enabled)) {
				mb.started = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in Scripts().Where(mb => mb.started && mb.enabled)) {
				Call(mb, "Update");
			}
			foreach (var due in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList()) {
				invokes.Remove(due);
				if (!due.owner.gameObject.destroyed) {
					Call(due.owner, due.method);
				}
			}
			// Coroutines stop only when their object is destroyed. Unity also stops them when the
			// object is deactivated.
			foreach (var r in routines.ToList()) {
				bool gone = r.owner.gameObject.destroyed;
				if (gone || r.ready()) {
					routines.Remove(r);
					if (!gone) {
						Step(r.owner, r.routine);
					}
				}
			}
			Triggers();
			Load();
		}

		// Scripts of active objects, taken before the calls so that objects made or removed by them
		// wait for the next pass.
		static List<MonoBehaviour> Scripts() {
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Wake() {
			foreach (MonoBehaviour mb in Scripts().Where(mb => !mb.awoken)) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
		}

		/// <summary>
		/// Contacts use the first collider of each active object and count as touching when the
		/// centres are within 0.5. No Rigidbody or trigger flag is needed, unlike Unity physics,
		/// and only OnTriggerEnter is sent, once per ordered pair.
		/// </summary>
		static void Triggers() {
			List<Collider> on = objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			foreach (Collider a in on) {
				foreach (Collider b in on.Where(b => b != a && (b.transform.position - a.transform.position).magnitude <= 0.5f)) {
					touching.Add((a, b));
					if (!contacts.Contains((a, b)) && !a.gameObject.destroyed) {
						Message(new[] { a.gameObject }, "OnTriggerEnter", b, false);
					}
				}
			}
			contacts = touching;
		}

		static void Load() {
			if (load == null) {
				return;
			}
			var (name, additive, done) = load.Value;
			load = null;
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.Log("Level '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			if (!additive) {
				objects.ForEach(go => go.destroyed = true);
				objects.Clear();
				invokes.Clear();
				routines.Clear();
				Application.loadedLevelName = name;
			}
			build();
			Wake();
			if (done != null) {
				done.isDone = true;
			}
		}

		// Runs a coroutine to its next yield and keeps it until what it waits for has come.
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (!routine.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				LogException(e);
				return;
			}
			object wait = routine.Current;
			int frame = frames;
			double until = time + ((wait as WaitForSeconds)?.seconds ?? 0);
			Func<bool> ready = wait is AsyncOperation op ? () => op.isDone : wait is WaitForSeconds ? () => time >= until : () => frames > frame;
			routines.Add((owner, routine, ready));
		}

		internal static MethodInfo Receiver(MonoBehaviour mb, string name) {
			return mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static void Message(IEnumerable<GameObject> targets, string name, object value, bool required) {
			bool received = false;
			foreach (MonoBehaviour mb in targets.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList()) {
				MethodInfo m = Receiver(mb, name);
				if (m != null) {
					received = true;
					Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
			if (!received && required) {
				Debug.Log("SendMessage " + name + " has no receiver!");
			}
		}

		static void Call(MonoBehaviour mb, string name) {
			MethodInfo m = Receiver(mb, name);
			if (m != null) {
				Invoke(mb, m, null);
			}
		}

		// A script's exception is logged, as Unity logs it, and the frame goes on.
		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				m.Invoke(mb, args);
			} catch (Exception e) {
				LogException(e);
			}
		}

		static void LogException(Exception e) {
			Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
			Debug.Log(cause.GetType().Name + ": " + cause.Message);
		}
	}
}
