// Stands in for the Unity engine, which can't be had here: only the members that the scripts and the start call.
// What a screen or a speaker would show is a line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android, LinuxPlayer }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (length <= maxDistanceDelta) return target;
			float k = maxDistanceDelta / length;
			return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
		}
		public override string ToString() { return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})"); }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool gone { get { return destroyed; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.gone, bNull = (object)b == null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)copy(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return copy(original, position); }

		/// <summary>
		/// Copies only the object's own components, shallowly; unlike Unity, child objects are not
		/// cloned and references into the prefab are not remapped.
		/// </summary>
		static Object copy(Object original, Vector3? position) {
			GameObject prefab = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(prefab.name + "(Clone)");
			clone.activeSelf = prefab.activeSelf;
			clone.transform.position = position ?? prefab.transform.position;
			Object result = clone;
			foreach (Component c in prefab.components.Where(c => !(c is Transform))) {
				Component cc = (Component)c.MemberwiseClone();
				cc.gameObject = clone;
				clone.components.Add(cc);
				if (ReferenceEquals(c, original)) result = cc;
			}
			Console.WriteLine("instantiate " + clone.name);
			clone.awake();
			return result;
		}

		public static void Destroy(Object obj) {
			// Takes effect at once and accepts only a GameObject, whereas Unity removes the object
			// at the end of the frame and can also destroy a single component.
			obj.destroyed = true;
			GameObject.scene.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		// The loaded scene's objects, with those kept across loads.
		public static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf = true;
		public Transform transform;

		// A prefab is made outside the scene.
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			awake();
			return c;
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
			awake();
		}

		// Being active in the scene runs Awake of the behaviours that have not had it.
		internal void awake() {
			if (!scene.Contains(this) || !activeInHierarchy) return;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>().Where(b => !b.awoken)) {
				b.awoken = true;
				b.call("Awake");
			}
		}

		internal static MonoBehaviour[] behaviours() {
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.awoken).ToArray();
		}

		internal static void start() {
			foreach (MonoBehaviour b in behaviours().Where(b => !b.started)) {
				b.started = true;
				b.call("Start");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool gone { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 position {
			// Only offsets add up, while Unity also applies the parent's rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		static List<(MonoBehaviour behaviour, string method, float time, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((this, methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.behaviour == this && i.method == methodName); }

		internal void call(string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, null);
		}

		internal static void runInvokes() {
			Predicate<(MonoBehaviour, string, float time, float)> due = i => i.time <= Time.time + 0.001f;
			var now = invokes.FindAll(due);
			invokes.RemoveAll(due);
			foreach (var i in now.Where(i => i.behaviour != null)) {
				if (i.rate > 0) invokes.Add((i.behaviour, i.method, i.time + i.rate, i.rate));
				i.behaviour.call(i.method);
			}
		}
	}

	public class Time {
		public static float deltaTime = 0.02f;
		public static float time;

		// Runs the frames of that many seconds.
		public static void advance(float seconds) {
			// Each step runs only Start, FixedUpdate and due invokes; unlike Unity, Update and
			// LateUpdate are never called.
			for (int n = (int)Math.Round(seconds / deltaTime); n > 0; n--) {
				time += deltaTime;
				GameObject.start();
				foreach (MonoBehaviour b in GameObject.behaviours()) b.call("FixedUpdate");
				MonoBehaviour.runInvokes();
				Input.mouseDown = Input.mouseUp = false;
			}
		}
	}

	public class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName;

		public static void OpenURL(string url) { Console.WriteLine("open " + url); }

		public static void LoadLevel(string name) {
			Action build;
			if (!SceneManager.scenes.TryGetValue(name, out build)) {
				Console.WriteLine("no scene " + name);
				return;
			}
			Console.WriteLine("load scene " + name);
			foreach (GameObject g in GameObject.scene.Where(g => !g.kept).ToArray()) Object.Destroy(g);
			loadedLevelName = name;
			build();
			GameObject.start();
		}
	}

	public class PlayerPrefs {
		// Where PLAYERPREFS names a file, the values are read from it and written back on each set.
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
		static Dictionary<string, int> prefs = file != null && File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
			if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() { prefs.Clear(); }
	}

	public class Camera : Component {
		public float orthographicSize = 5f, nearClipPlane = 0.3f;
		/// <summary>
		/// A fixed 540 by 960 screen, whereas Unity uses the real one.
		/// </summary>
		public int pixelWidth = 540, pixelHeight = 960;

		public static Camera main {
			// Returns the first camera in the scene, whereas Unity's main is the camera tagged
			// MainCamera.
			get { return GameObject.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / pixelHeight;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z));
		}
	}

	public struct Touch {
		public Vector2 position;
	}

	// The start sets the pointer: the first touch and the mouse share it.
	public class Input {
		public static int touchCount;
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;

		/// <summary>
		/// Any index gives the pointer, whereas Unity throws for an index at or past touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { position = new Vector2(mousePosition.x, mousePosition.y) }; }
		/// <summary>
		/// The button number is ignored, so all buttons share one down flag and one up flag, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
	}

	public class Resources {
		// The art is missing: a blank placeholder named after its path.
		public static Object Load(string path, Type systemTypeInstance) {
			// Never null, whereas Unity's Load returns null when nothing is at the path.
			Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
			placeholder.name = path;
			return placeholder;
		}
	}

	public class Sprite : Object {}

	public class AudioClip : Object {}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Animator : Component {
		public void SetTrigger(string name) { Console.WriteLine("trigger " + name); }
	}

	public class ParticleSystem : Component {
		public void Play() { Console.WriteLine("particles " + gameObject.name); }
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public void Play() { Console.WriteLine("play " + clip.name + (loop ? " looping" : "")); }
		public void Pause() { Console.WriteLine("pause " + clip.name); }
		public void Stop() { Console.WriteLine("stop " + clip.name); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("play " + clip.name); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Toggle : Component {
		bool on = true;
		public Action<bool> onValueChanged;

		// Setting a new value raises onValueChanged.
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (onValueChanged != null) onValueChanged(value);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	// The scenes by name: the start registers the code that builds each one.
	public class SceneManager {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	}
}
