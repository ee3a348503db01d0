/*
 * Stand-in for the game engine (namespace UnityEngine). It renders, plays and simulates nothing
 * real: it holds only the members that the scripts in src/ and the example call, and runs the
 * scripts frame by frame as shared/HOST.md lays out. Engine is the host's side: the levels, the
 * objects and the frame loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(GameObject obj) {
			Engine.destroyed.Add(obj);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) Engine.starting.Add(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// Matches the path's parts against the object's name and its parents' names, from the end.
		public static GameObject Find(string path) {
			string[] parts = path.Split('/');
			foreach (GameObject obj in Engine.objects) {
				Transform t = obj.transform;
				int i = parts.Length - 1;
				while (t != null && i >= 0 && t.gameObject.name == parts[i]) { t = t.parent; i--; }
				if (i < 0) return obj;
			}
			return null;
		}

		internal bool IsUnder(Transform ancestor) {
			for (Transform t = transform; t != null; t = t.parent) if (t == ancestor) return true;
			return false;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		public T[] GetComponentsInChildren<T>() {
			return Engine.objects.Where(o => o.IsUnder(transform)).SelectMany(o => o.GetComponents<T>()).ToArray();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) { Engine.Print(message); }

		public void StartCoroutine(IEnumerator routine) { Engine.Step(routine, GetType().Name); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored and AddComponent adds nothing for it, whereas Unity also adds the
		/// required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	// A parent neither moves nor turns its children: every transform keeps its own values.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Transform Find(string name) {
			GameObject child = Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name);
			return child == null ? null : child.transform;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(float x, float y, float z) {
			position = position + rotation * new Vector3(x, y, z);
		}

		internal bool Holds(Vector3 p) {
			return Math.Abs(p.x - position.x) <= localScale.x / 2 && Math.Abs(p.y - position.y) <= localScale.y / 2
				&& Math.Abs(p.z - position.z) <= localScale.z / 2;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Turns z degrees around z, then x around x, then y around y.
		public static Quaternion Euler(float x, float y, float z) {
			return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Quaternion Turn(float ax, float ay, float az, float degrees) {
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// v + 2w (u × v) + 2 u × (u × v), with u the vector part.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float cx = q.y * v.z - q.z * v.y, cy = q.z * v.x - q.x * v.z, cz = q.x * v.y - q.y * v.x;
			return new Vector3(v.x + 2 * (q.w * cx + q.y * cz - q.z * cy), v.y + 2 * (q.w * cy + q.z * cx - q.x * cz),
				v.z + 2 * (q.w * cz + q.x * cy - q.y * cx));
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})", x, y, z, w); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Each frame lasts a fixed 0.02 s before scaling, while Unity measures the real time
		/// between frames.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1024 by 768 screen, whereas Unity reports the real window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public enum KeyCode { P, M, Backspace, LeftArrow, UpArrow, DownArrow, RightArrow, Return }

	// held: the keys down in this frame, set by the host; before: those of the last frame.
	public static class Input {
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();

		public static bool GetKey(string key) { return held.Contains(key); }
		public static bool GetKeyDown(string key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(Name(key)) && before.Contains(Name(key)); }

		/// <summary>
		/// The axis name is ignored: any axis reads 1 for w or up and -1 for s or down, with no
		/// easing. Unity instead looks the name up in its input settings and smooths the value.
		/// </summary>
		public static float GetAxis(string axis) {
			return (GetKey("w") || GetKey("up") ? 1 : 0) - (GetKey("s") || GetKey("down") ? 1 : 0);
		}

		static string Name(KeyCode key) { return key.ToString().ToLower().Replace("arrow", ""); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Print(message); }
	}

	public class GUISkin {
		public Font font;
	}

	public class GUIElement {
		public string kind, text;
		public Rect rect;
	}

	// Records every call for the host's gui listing; a Button takes the host's pending click.
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static List<GUIElement> drawn = new List<GUIElement>();
		public static Vector2? click;

		public static bool Button(Rect rect, string text) {
			Record("button", rect, text);
			if (click == null) return false;
			Vector2 c = click.Value;
			if (c.x < rect.x || c.x > rect.xMax || c.y < rect.y || c.y > rect.yMax) return false;
			click = null;
			return true;
		}

		public static void Label(Rect rect, string text) { Record("label", rect, text); }
		public static void Label(Rect rect, Texture image) { Record("label", rect, image == null ? "no texture" : image.name); }
		public static void Box(Rect rect, string text) { Record("box", rect, text); }

		internal static void Record(string kind, Rect rect, string text) {
			drawn.Add(new GUIElement { kind = kind, rect = rect, text = text });
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material {
		public Texture mainTexture;
		public Shader shader;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class Camera : Behaviour { }

	public class Light : Behaviour {
		public Color color;
		public float intensity = 1;
	}

	// Plays no animation.
	public class Animator : Behaviour {
		public void SetBool(string name, bool value) { }
	}

	public class AudioClip : Object {
		public float length;
	}

	// A silent timeline: time grows while playing and the clip's end stops or wraps it.
	public class AudioSource : Behaviour {
		AudioClip _clip;
		public bool loop, mute;
		public float time, volume = 1;
		public bool isPlaying { get; private set; }

		public AudioClip clip {
			get { return _clip; }
			set { if (value != _clip) Stop(); _clip = value; }
		}

		public void Play() {
			if (clip == null) return;
			isPlaying = true;
			Engine.Print("play " + clip.name + " on " + gameObject.name);
		}

		public void Pause() { isPlaying = false; }

		public void Stop() {
			isPlaying = false;
			time = 0;
		}

		internal void Advance() {
			if (!isPlaying) return;
			time += Time.deltaTime;
			if (time < clip.length) return;
			if (loop) time -= clip.length;
			else Stop();
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public bool isTrigger;
	}

	public class CharacterController : Collider {
		public void SimpleMove(Vector3 speed) {
			Vector3 p = transform.position;
			Vector3 next = new Vector3(p.x + speed.x * Time.deltaTime, p.y, p.z + speed.z * Time.deltaTime);
			// The whole step is refused when its end lies in a solid box, with no sliding along
			// the box and no gravity. Unity's SimpleMove applies both.
			if (Engine.All<BoxCollider>().Any(b => !b.isTrigger && b.transform.Holds(next))) return;
			transform.position = next;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine {
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static GameObject mouseTarget;
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string levelToLoad;
		static List<KeyValuePair<float, IEnumerator>> coroutines = new List<KeyValuePair<float, IEnumerator>>();
		static HashSet<Tuple<CharacterController, BoxCollider>> inside = new HashSet<Tuple<CharacterController, BoxCollider>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

		public static void Print(object line) { Console.WriteLine(line); }

		public static List<T> All<T>() { return objects.SelectMany(o => o.GetComponents<T>()).ToList(); }

		public static void Load(string level) {
			if (!levels.ContainsKey(level)) {
				Print("no level " + level);
				return;
			}
			objects.Clear();
			starting.Clear();
			coroutines.Clear();
			inside.Clear();
			Application.loadedLevelName = level;
			levels[level]();
			Print("level " + level);
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			foreach (AudioSource source in All<AudioSource>()) source.Advance();
			// Coroutines that yield in this frame resume in a later one.
			List<KeyValuePair<float, IEnumerator>> waiting = coroutines.ToList();

			List<MonoBehaviour> started = starting.ToList();
			starting.Clear();
			foreach (MonoBehaviour script in started) Send(script, "Start");

			if (mouseTarget != null) SendAll(mouseTarget, "OnMouseDown");
			mouseTarget = null;

			// Update here, and OnGUI below, reach every script even when enabled is false, while
			// Unity skips disabled behaviours for both.
			foreach (MonoBehaviour script in All<MonoBehaviour>()) Send(script, "Update");

			foreach (KeyValuePair<float, IEnumerator> routine in waiting) {
				if (routine.Key > Time.time) continue;
				coroutines.Remove(routine);
				Step(routine.Value, routine.Value.GetType().Name);
			}

			// Trigger messages come after Update here and go only to the box's scripts. Unity
			// sends them in the physics step before Update, and to both objects.
			foreach (CharacterController controller in All<CharacterController>()) {
				foreach (BoxCollider box in All<BoxCollider>().Where(b => b.isTrigger)) {
					Tuple<CharacterController, BoxCollider> pair = Tuple.Create(controller, box);
					bool was = inside.Contains(pair);
					if (box.transform.Holds(controller.transform.position)) {
						inside.Add(pair);
						SendAll(box.gameObject, was ? "OnTriggerStay" : "OnTriggerEnter", controller);
					} else if (was) {
						inside.Remove(pair);
						SendAll(box.gameObject, "OnTriggerExit", controller);
					}
				}
			}

			GUI.drawn.Clear();
			foreach (MonoBehaviour script in All<MonoBehaviour>()) Send(script, "OnGUI");
			GUI.click = null;

			foreach (GameObject gone in destroyed) objects.RemoveAll(o => o.IsUnder(gone.transform));
			destroyed.Clear();
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
			Input.before = new HashSet<string>(Input.held);
		}

		static void SendAll(GameObject target, string message, params object[] args) {
			foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) Send(script, message, args);
		}

		// Finds the message by name, private ones too; one that returns IEnumerator runs as a coroutine.
		static void Send(MonoBehaviour script, string message, params object[] args) {
			Tuple<Type, string> key = Tuple.Create(script.GetType(), message);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method)) {
				method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[key] = method;
			}
			if (method == null) return;
			string where = script.GetType().Name + "." + message;
			try {
				IEnumerator routine = method.Invoke(script, args.Take(method.GetParameters().Length).ToArray()) as IEnumerator;
				if (routine != null) Step(routine, where);
			} catch (TargetInvocationException e) {
				Report(e.InnerException, where);
			}
		}

		internal static void Step(IEnumerator routine, string where) {
			try {
				if (!routine.MoveNext()) return;
			} catch (Exception e) {
				Report(e, where);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			coroutines.Add(new KeyValuePair<float, IEnumerator>(Time.time + (wait == null ? 0 : wait.seconds), routine));
		}

		static void Report(Exception e, string where) {
			Print("exception " + e.GetType().Name + ": " + e.Message + " in " + where);
		}
	}
}
