// Stand-in for the Unity engine, which is not rebuilt: only the types and members that the game's
// scripts call, doing their work plainly on one scene in memory. Engine is the host's part: it runs
// the frames, and tests and the example set Input, Screen and Application before a frame.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		// Levels loaded, quits, URLs opened, ads asked and clips played, in order.
		public static List<string> Recorded = new List<string>();
		// What GUI.DrawTexture and Debug.DrawLine drew in the current frame.
		public static List<(Rect rect, Texture2D texture)> Drawn = new List<(Rect, Texture2D)>();
		public static List<(Vector3 from, Vector3 to)> Lines = new List<(Vector3, Vector3)>();

		internal static void Record(string what) {
			Recorded.Add(what);
			Console.WriteLine(what);
		}

		internal static T[] Live<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		static void Each(string method) {
			foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy)
					b.Call(method);
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Drawn.Clear();
			Lines.Clear();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabled && !b.started) {
					b.started = true;
					b.Call("Start");
				}
			Collide();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (Time.time > c.due && (!c.owner || !c.Step()))
					coroutines.Remove(c);
			Each("OnGUI");
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value) {
					doomed.Remove(d);
					Remove(d.Key);
				}
			Input.Roll();
		}

		static void Collide() {
			Collider[] all = Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					// Any two overlapping colliders raise enter events here, with or without a
					// Rigidbody, whereas Unity needs a Rigidbody on at least one of them. Each
					// pair reports once, on the frame it starts touching, and no stay or exit
					// events are sent, unlike Unity.
					if (!a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.Send("OnTriggerEnter", b);
						b.gameObject.Send("OnTriggerEnter", a);
					} else {
						a.gameObject.Send("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.Send("OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}

		static void Remove(Object o) {
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g == null) {
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Remove(child.gameObject);
		}

		// Disables and removes every object and resets time, input, screen, PlayerPrefs and records.
		public static void Clear() {
			foreach (GameObject o in objects.ToArray()) {
				o.SetActive(false);
				o.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			touching.Clear();
			Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Input.Reset();
			Screen.width = 960;
			Screen.height = 640;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevel = 0;
			PlayerPrefs.prefs.Clear();
			Recorded.Clear();
			Drawn.Clear();
			Lines.Clear();
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// The rotation argument is ignored, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Copy(original.name + "(Clone)");
			copy.transform.position = position;
			return copy;
		}

		// Removed t seconds of game time later, at the end of that frame.
		public static void Destroy(Object obj, float t = 0) {
			Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new() {
			return (T)Attach(new T());
		}

		Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			// No Awake is called on an added script, unlike Unity. Only OnEnable runs, and only
			// when the object is active in the hierarchy.
			if (activeInHierarchy)
				c.Call("OnEnable");
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			if (value == activeSelf)
				return;
			activeSelf = value;
			// Only this object's own components get OnEnable or OnDisable, disabled ones included.
			// Unity skips disabled scripts and also notifies scripts on children whose hierarchy
			// state changes.
			foreach (Component c in components.ToArray())
				c.Call(value ? "OnEnable" : "OnDisable");
		}

		internal bool Send(string method, object arg) {
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= c.Call(method, arg);
			return received;
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!Send(methodName, null) && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject Copy(string copyName) {
			GameObject copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components.Skip(1)) {
				Component k = (Component)c.Clone();
				k.started = false;
				copy.Attach(k);
			}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(child.gameObject.name).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		// This object's and its descendants', depth first.
		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}

		// A script's method of that name, public or private.
		internal MethodInfo Method(string name) {
			return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Calls a script's method of that name, with the argument where it takes one.
		internal bool Call(string method, object arg = null) {
			MethodInfo m = this is MonoBehaviour ? Method(method) : null;
			if (m == null)
				return false;
			m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			return true;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 eulerAngles;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps localPosition.
		public Transform parent {
			get { return parentTransform; }
			// Unlike Unity, whose parent setter keeps the world position and changes the local
			// one.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position {
			// World position is the sum of the ancestors' local positions, ignoring their rotation
			// and scale, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Always a default Quaternion whatever the angles, unlike Unity, which reports the
		/// transform's actual rotation.
		/// </summary>
		public Quaternion rotation { get { return new Quaternion(); } }

		public Vector3 localEulerAngles {
			get { return eulerAngles; }
			set { eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float angle) { return (angle % 360 + 360) % 360; }

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localEulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}

		public Vector3 forward {
			get {
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the routine to its first yield now; the engine resumes it on later frames.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step())
				Engine.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Method(methodName).Invoke(this, null));
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float due;

		internal bool Step() {
			if (!routine.MoveNext())
				return false;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			due = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component {
		public bool isTrigger;
		// The stand-in's box: position plus or minus size / 2.
		public Vector3 size = Vector3.one;

		internal bool Overlaps(Collider other) {
			Vector3 d = transform.position - other.transform.position, s = (size + other.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		// The distance along the ray to the box, NaN where it misses, so that every comparison fails.
		internal float Hit(Ray ray) {
			Vector3 low = transform.position - size / 2, high = transform.position + size / 2;
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (d == 0) {
					if (o < low[i] || o > high[i])
						return float.NaN;
					continue;
				}
				float t1 = (low[i] - o) / d, t2 = (high[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.NaN;
		}
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		// The nearest collider box of an active object that the ray meets within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.Live<Collider>()) {
				float d = c.Hit(ray);
				if (d <= distance && (hitInfo.collider == null || d < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
			}
			return hitInfo.collider != null;
		}
	}

	// Orthographic, looking along +z; orthographicSize is half the view's height in world units.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position) {
			// The ray ignores the camera's rotation and always points along +z, where Unity's ray
			// follows the camera's orientation.
			return new Ray(transform.position + new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, 0), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool freezeRotation;
	}

	public class Animation : Behaviour {
		// The clip's name from Play until Stop.
		public string playing;
		public void Play(string animation) { playing = animation; }
		public void Stop() { playing = null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		/// <summary>
		/// Records the clip's name and plays no sound, where Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Engine.Record("PlayOneShot " + clip.name); }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Sprite : Object {
		public Rect rect;
		public Rect textureRect;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class NavMeshAgent : Behaviour {
		public Vector3 destination;
	}

	public class Texture2D : Object {
		public int width;
		public int height;
	}

	public static class Resources {
		// Reads the size of the PNG at Resources/<path>.png beside the program.
		public static Object Load(string path, Type systemTypeInstance) {
			// The type argument is ignored and the result is always a Texture2D, where Unity loads
			// an asset of the asked type.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
		}
	}

	public static class GUI {
		public static int depth;
		public static void DrawTexture(Rect position, Texture2D image) { Engine.Drawn.Add((position, image)); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The color is ignored and nothing is drawn; the line is only kept in Lines for the
		/// current frame.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { Engine.Lines.Add((start, end)); }
	}

	public static class Time {
		public static float deltaTime, time, timeSinceLevelLoad;
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	// LoadLevel, Quit and OpenURL load, quit and open nothing: they are recorded.
	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static void LoadLevel(string name) { Engine.Record("LoadLevel " + name); }
		public static void LoadLevel(int index) { Engine.Record("LoadLevel " + index); }
		public static void Quit() { Engine.Record("Quit"); }
		public static void OpenURL(string url) { Engine.Record("OpenURL " + url); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the held state before a frame; Down and Up are true on the frame it changed.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];
		static bool mouseWasHeld;
		static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// The button argument is ignored: every button reads the one held state, unlike Unity,
		/// which tracks each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysWereHeld.Contains(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

		internal static void Roll() {
			mouseWasHeld = mouseHeld;
			keysWereHeld = new HashSet<KeyCode>(keys);
		}

		internal static void Reset() {
			mousePosition = Vector3.zero;
			mouseHeld = mouseWasHeld = false;
			keys.Clear();
			keysWereHeld.Clear();
			axes.Clear();
			touches = new Touch[0];
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(), one = new Vector3(1, 1, 1), down = new Vector3(0, -1, 0), forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
			float m = vector.magnitude;
			return m > maxLength ? vector * (maxLength / m) : vector;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Quaternion { }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane {
		Vector3 normal, point;

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal;
			point = inPoint;
		}

		public bool Raycast(Ray ray, out float enter) {
			float along = Dot(ray.direction, normal);
			enter = along == 0 ? 0 : Dot(point - ray.origin, normal) / along;
			return enter > 0;
		}

		static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color magenta = new Color { r = 1, b = 1, a = 1 };
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
}
