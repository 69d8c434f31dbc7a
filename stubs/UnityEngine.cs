// Stand-in for the game engine's scripting API (UnityEngine), which no registry serves: only the
// members that src/ and the host in example/ call. Objects, components and the frame loop work as
// the scripts rely on; cameras, physics and input are plain screen-space versions, and nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Copies only the name, position and rotation, with no components or children. Unity
			// clones the whole object.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// The active objects of type T: game objects, or the components on them.
		public static T[] FindObjectsOfType<T>() where T : Object {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().ToArray();
		}

		/// <summary>
		/// Only a GameObject can be passed here, since the cast throws for a component. Unity also
		/// accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs even on an inactive object. Unity holds Awake until the object is first
			// active.
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		/// <summary>
		/// A name set on a component goes to a field that this getter ignores. In Unity, it renames
		/// the game object.
		/// </summary>
		public override string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		Transform _parent;
		List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}

		public void LookAt(Transform target) {
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public void Rotate(Vector3 eulers, Space relativeTo) {
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		// The unsigned angle in degrees, 0 to 180.
		public static float Angle(Vector2 from, Vector2 to) {
			double d = Math.Atan2(to.y, to.x) - Math.Atan2(from.y, from.x);
			return (float)Math.Abs(Math.IEEERemainder(d, 2 * Math.PI) * 180 / Math.PI);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dist = Distance(current, target);
			return dist <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / dist);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			// v + w t + q x t, with t = 2 (q x v)
			Vector3 t = new Vector3(2 * (q.y * v.z - q.z * v.y), 2 * (q.z * v.x - q.x * v.z), 2 * (q.x * v.y - q.y * v.x));
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}

		// Turns about z, then x, then y, in degrees.
		public static Quaternion Euler(Vector3 euler) {
			Func<float, double> half = a => a * Math.PI / 360;
			Quaternion qx = new Quaternion((float)Math.Sin(half(euler.x)), 0, 0, (float)Math.Cos(half(euler.x)));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(half(euler.y)), 0, (float)Math.Cos(half(euler.y)));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(half(euler.z)), (float)Math.Cos(half(euler.z)));
			return qy * qx * qz;
		}

		// Looks along forward with world up above; a zero vector gives no rotation.
		public static Quaternion LookRotation(Vector3 forward) {
			float length = forward.magnitude;
			if (length == 0) return identity;
			double yaw = Math.Atan2(forward.x, forward.z), pitch = -Math.Asin(forward.y / length);
			return Euler(new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0));
		}

		// Blends along the shorter way, with t clamped to 0..1, and normalizes the result.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	// A camera looks straight along +z: the screen point (x, y) is the world point (x, y) at its depth.
	public class Camera : Behaviour {
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray { origin = new Vector3(position.x, position.y, transform.position.z), direction = Vector3.forward };
		}
	}

	// A box of the given size, centred on its object and not turned with it.
	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics {
		// Hits the nearest box of an active object in front of the ray's origin.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy)) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null) continue;
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					float offset = ray.origin[i] - g.transform.position[i], d = ray.direction[i], h = box.size[i] / 2;
					if (d == 0) {
						// Setting far to -1 makes near <= far false, so a ray parallel to a slab
						// and outside it misses.
						if (Math.Abs(offset) > h) far = -1;
					} else {
						float t1 = (-h - offset) / d, t2 = (h - offset) / d;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				// A ray that starts inside a box hits it with near 0. Unity's Raycast does not
				// report colliders it starts inside.
				if (near <= far && near < best) {
					best = near;
					hitInfo.transform = g.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the input for the next frame; the button and the touches last that one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static Touch[] touches = new Touch[0];

		public static bool GetMouseButtonDown(int button) {
			// Any button other than 0 gives false here.
			return button == 0 && mouseButtonDown;
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application {
		internal static string levelToLoad;
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			levelToLoad = name;
		}

		// No store or browser runs here.
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
		}
	}

	// Saved as "key=value" lines in a small text file.
	public static class PlayerPrefs {
		public static string file = "playerprefs.txt";

		static Dictionary<string, int> Read() {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key) {
			int value;
			return Read().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class AudioSource : Behaviour {
		public bool mute;
	}

	// The renderer's part: nothing is drawn.
	public struct Matrix4x4 { }

	public class Texture2D : Object { }

	public static class GUI {
		public static Matrix4x4 matrix;
		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	// The engine's loop, which the host calls once a frame.
	public static class Engine {
		// Asked to build the objects of a level that Application.LoadLevel loads.
		public static Action<string> BuildLevel;

		internal static void Call(Component component, string method) {
			MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public static void Frame(float seconds) {
			MonoBehaviour[] behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				if (b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Time.deltaTime = seconds * Time.timeScale;
			// Update and OnGUI run once each per frame. Unity calls OnGUI several times a frame.
			foreach (string method in new[] { "Update", "OnGUI" }) {
				foreach (MonoBehaviour b in behaviours) {
					if (b.started && b.gameObject.activeInHierarchy) Call(b, method);
				}
			}
			Input.mouseButtonDown = false;
			Input.touches = new Touch[0];
			if (Application.levelToLoad != null) {
				// Removed objects get no OnDestroy call, unlike in Unity.
				GameObject.all.RemoveAll(g => !g.kept);
				Application.loadedLevelName = Application.levelToLoad;
				Application.levelToLoad = null;
				BuildLevel(Application.loadedLevelName);
			}
		}

		// Clears every object and setting, for a new game in the same process.
		public static void Reset() {
			GameObject.all.Clear();
			Application.levelToLoad = Application.loadedLevelName = null;
			Time.timeScale = 1;
			Input.mouseButtonDown = false;
			Input.touches = new Touch[0];
		}
	}
}
