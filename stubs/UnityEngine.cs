// Stand-in for the Unity engine, which can't run here: only the members the game's scripts call,
// doing for them what the engine does (scene, prefabs, lifecycle, frames, scene loads, prefs).
// Nothing is drawn, played or simulated; Host is the part the start (example/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static Object Instantiate(Object original) {
			var go = (GameObject)original;
			return Instantiate(go, go.transform.position, Quaternion.identity);
		}

		// A copy of the whole hierarchy; fields that pointed inside the original point at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var copy = Copy((GameObject)original, map);
			copy.name += "(Clone)";
			copy.transform.position = position;
			// Arrays of non-Object elements and other reference fields stay shared with the
			// original here, whereas Unity copies serialized fields into the clone.
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
						else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
							var b = (Array)a.Clone();
							for (int i = 0; i < b.Length; i++)
								if (b.GetValue(i) is Object e && map.TryGetValue(e, out var m)) b.SetValue(m, i);
							f.SetValue(c, b);
						}
					}
			Host.roots.Add(copy);
			Host.Sync();
			return copy;
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map) {
			var go = new GameObject(g.name, false) { tag = g.tag, activeSelf = g.activeSelf };
			map[g] = go;
			map[g.transform] = go.transform;
			go.transform.position = g.transform.position;
			foreach (var c in g.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				if (k is MonoBehaviour m) m.awoken = m.started = m.wasLive = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var t in g.transform.children)
				Copy(t.gameObject, map).transform.SetParent(go.transform, true);
			return go;
		}

		// Taken out of the scene at the end of the frame, as in Unity.
		public static void Destroy(Object obj) {
			// Takes only GameObjects, so a component throws InvalidCastException here, whereas
			// Unity's Destroy removes just that component.
			Host.doomed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Host.roots.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null ? Host.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
			Host.Sync();
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			Host.Sync();
			return c;
		}

		public void SendMessage(string methodName, object value = null) {
			if (components.OfType<MonoBehaviour>().ToList().Count(m => m.Call(methodName, value)) == 0)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		// A plain name, or a path "A/B": B under a parent named A, at any depth. Active objects only.
		public static GameObject Find(string name) {
			var path = name.Split('/');
			return Host.Live().FirstOrDefault(g => {
				var t = g.transform;
				for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.gameObject.name != path[i]) return false;
				return true;
			});
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// worldPositionStays is ignored and position is never adjusted, whereas Unity recomputes
		/// local values so that the world position holds when it is true.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			parent?.children.Remove(this);
			Host.roots.Remove(gameObject);
			parent = p;
			if (p == null) Host.roots.Add(gameObject); else p.children.Add(this);
			Host.Sync();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; Host.Sync(); } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, wasLive;

		internal bool Call(string method, object value = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				// Unity logs a script's exception and goes on with the frame.
				Console.WriteLine(e.InnerException);
			}
			return true;
		}

		public void Invoke(string methodName, float time) {
			Host.Later(this, time, () => Call(methodName));
		}

		public void StartCoroutine(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			// A yield of anything but WaitForSeconds is due at once, so the routine can resume in
			// the same frame after that frame's Updates. Unity resumes it in the next frame.
			Host.Later(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
		}

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The host's side of the engine: the scene, the frame loop, scene loads and trigger entries.
	/// </summary>
	public static class Host {
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<(MonoBehaviour owner, float due, Action act)> later = new List<(MonoBehaviour, float, Action)>();
		static string[] scenes;
		static Action<string> loader;
		internal static string scene, nextScene;
		static bool loading;
		public static bool quit;

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		// A root outside the scene: never found nor updated, only copied by Instantiate.
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		// Registers the scenes that Application.LoadLevel reaches by index and the loader that builds
		// one, and loads the first.
		public static void Register(string[] sceneNames, Action<string> load) {
			scenes = sceneNames;
			loader = load;
			Load(scenes[0]);
		}

		static void Load(string name) {
			Console.WriteLine("LoadLevel " + name);
			foreach (var g in All()) g.destroyed = true;
			roots.Clear();
			later.Clear();
			scene = name;
			loading = true;
			loader(name);
			loading = false;
			Sync();
		}

		internal static int SceneIndex(string name) { return Array.IndexOf(scenes, name); }
		internal static string SceneName(int index) { return scenes[index]; }

		static IEnumerable<GameObject> All() {
			var stack = new Stack<Transform>(roots.Select(g => g.transform).Reverse());
			while (stack.Count > 0) {
				var t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}

		internal static List<GameObject> Live() { return All().Where(g => g.activeInHierarchy).ToList(); }

		static List<MonoBehaviour> Running() {
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}

		// Awake when the object is first active, OnEnable each time the component goes live.
		internal static void Sync() {
			if (loading) return;
			foreach (var g in Live())
				foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!m.awoken) { m.awoken = true; m.Call("Awake"); }
					if (m.enabled && g.activeInHierarchy && !m.wasLive) { m.wasLive = true; m.Call("OnEnable"); }
				}
			// The flag is only cleared and no OnDisable is called, whereas Unity calls OnDisable
			// when a script stops being live.
			foreach (var m in All().SelectMany(g => g.components.OfType<MonoBehaviour>()))
				if (m.wasLive && !(m.enabled && m.gameObject.activeInHierarchy)) m.wasLive = false;
		}

		internal static void Later(MonoBehaviour owner, float delay, Action act) {
			later.Add((owner, Time.time + delay, act));
		}

		public static void Frame(float delta, KeyCode key = KeyCode.None, bool tap = false) {
			Input.key = key;
			GUI.tap = tap;
			Time.deltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;
			Begin();
			foreach (var m in Running()) if (m.enabled && m.gameObject.activeInHierarchy) m.Call("Update");
			foreach (var job in later.ToList())
				if (job.due <= Time.time && later.Remove(job) && !job.owner.gameObject.destroyed) job.act();
			foreach (var m in Running()) m.Call("OnGUI");
			// Destroyed objects get no OnDisable or OnDestroy here, and references to them do not
			// compare equal to null, as Unity's overloaded == makes them do.
			foreach (var g in doomed) {
				Doom(g.transform);
				g.transform.parent?.children.Remove(g.transform);
				roots.Remove(g);
			}
			doomed.Clear();
			Input.key = KeyCode.None;
			GUI.tap = false;
			if (nextScene != null) { var s = nextScene; nextScene = null; Load(s); }
			// What went live during the frame starts before the host's next event.
			Begin();
		}

		static void Doom(Transform t) {
			t.gameObject.destroyed = true;
			t.children.ForEach(Doom);
		}

		static void Begin() {
			foreach (var m in Running().Where(m => !m.started)) { m.started = true; m.Call("Start"); }
		}

		// The host reports that other has entered zone's trigger.
		public static void Enter(GameObject zone, GameObject other) {
			// Only the zone's scripts are told, whereas Unity also sends OnTriggerEnter to the
			// entering object's scripts.
			foreach (var m in zone.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
				m.Call("OnTriggerEnter", other.GetComponent<Collider>());
		}
	}

	public static class Application {
		public static int loadedLevel { get { return Host.SceneIndex(Host.scene); } }
		public static void LoadLevel(int index) { LoadLevel(Host.SceneName(index)); }
		// Loaded at the end of the frame; static state, PlayerPrefs and Time.timeScale survive it.
		public static void LoadLevel(string name) { Host.nextScene = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); Host.quit = true; }
	}

	public static class PlayerPrefs {
		// Saved where Unity would keep an app's prefs; a test may point it elsewhere.
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racing", "prefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static string GetString(string key, string defaultValue) {
			return Prefs.TryGetValue(key, out var v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void DeleteAll() { Prefs.Clear(); }

		/// <summary>
		/// Only Save writes the file, whereas Unity also writes prefs when the application quits,
		/// which Quit here does not.
		/// </summary>
		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode key;
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Screen {
		/// <summary>
		/// A fixed size, whereas Unity reports the actual screen.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) {}
		public void Stop() {}
	}

	// Blank placeholders for art and sound.
	public class AudioClip : Object {}
	public class AnimationClip : Object {}
	public class Texture : Object {}
	public class Collider : Component {}

	public class Animator : Component {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Any name is stored here, whereas Unity's Animator warns about a parameter its controller
		/// lacks and sets nothing.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUIStyle {}

	public static class GUI {
		// A frame's tap lands in the middle of the screen.
		internal static bool tap;
		public static int depth;
		public static void DrawTexture(Rect position, Texture image) {}
		public static bool Button(Rect r, string text, GUIStyle style) {
			return tap && r.x <= Screen.width / 2 && Screen.width / 2 < r.x + r.width && r.y <= Screen.height / 2 && Screen.height / 2 < r.y + r.height;
		}
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) {}
		public static void StartActivityIndicator() {}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
