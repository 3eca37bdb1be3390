// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that the scripts
// call, with a plain scene, lifecycle and clock. Scene, at the end, is the engine's own part and no
// engine API: entering play, running a frame and clearing everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in the engine, a destroyed object equals null.
		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode () { return base.GetHashCode(); }

		public static Object Instantiate (Object original) { return Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Copies the object's tree with its components; references into the tree point at the copies.
		static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (GameObject go in source.Tree()) {
				copies[go] = go.MemberwiseClone();
				foreach (Component c in go.components) copies[c] = c.MemberwiseClone();
			}
			foreach (object copy in copies.Values) {
				for (Type t = copy.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Copy(f.GetValue(copy), copies));
				if (copy is MonoBehaviour b) b.awoken = b.started = false;
			}
			GameObject root = (GameObject)copies[source];
			root.name = source.name + "(Clone)";
			root.transform.parentTransform = null;
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localEulerAngles = rotation?.eulerAngles ?? source.transform.eulerAngles;
			Scene.objects.AddRange(copies.Values.OfType<GameObject>());
			root.Wake();
			return (Object)copies[original];
		}

		static object Copy (object value, Dictionary<object, object> copies) {
			if (value is Object o) return copies.TryGetValue(o, out object copy) ? copy : o;
			// Dictionaries are runtime state that the engine doesn't copy: the copy starts empty.
			if (value is IDictionary) return Activator.CreateInstance(value.GetType());
			if (value is IList list) {
				IList items = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
				for (int i = 0; i < items.Count; i++) items[i] = Copy(items[i], copies);
				return items;
			}
			return value;
		}

		/// <summary>
		/// Marks the object and its whole tree destroyed at once and runs no OnDestroy, unlike
		/// Unity, which waits until after the current Update loop to destroy it.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj == null) return;
			obj.destroyed = true;
			if (obj is Component component) component.gameObject.components.Remove(component);
			if (obj is GameObject go) {
				go.transform.parent?.children.Remove(go.transform);
				foreach (GameObject g in go.Tree().ToList()) {
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					Scene.objects.Remove(g);
				}
			}
		}
		public static void DestroyImmediate (Object obj) { Destroy(obj); }
		/// <summary>
		/// Does nothing here, so Scene.Clear removes such objects too, while in Unity the object
		/// survives loading another scene.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public int layer;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject () : this("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			Scene.objects.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		/// <summary>
		/// Only Awake runs here; Unity also calls OnEnable or OnDisable on the behaviours as the
		/// object turns on or off.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
			Wake();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			// As the engine's serializer does, a public list or array field starts empty, not null.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(component) == null)) {
				if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(f.FieldType)) f.SetValue(component, Activator.CreateInstance(f.FieldType));
			}
			components.Add(component);
			Wake();
			return component;
		}
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T> () { return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault(); }
		public static GameObject Find (string name) { return Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		internal IEnumerable<GameObject> Tree () { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())); }

		// Awake, in play, for each behaviour of an active object that has not had it yet.
		internal void Wake () {
			if (!Application.isPlaying || !activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				Scene.Call(b, "Awake");
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.Wake();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T> () {
			T found = GetComponent<T>();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
		}
		/// <summary>
		/// A message that no behaviour answers is skipped silently here, while Unity's default logs
		/// an error that it has no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList()) Scene.Call(b, methodName, value);
		}
	}

	// Positions and angles compose by adding the parent's: enough for the scripts' turns about y.
	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>
		/// The parent's rotation and scale are ignored here, unlike Unity, which rotates and scales
		/// localPosition by them: a child at local (0,0,1) under a parent turned 90 degrees about y
		/// stays at +z here, not +x.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		/// <summary>
		/// Angles are summed without wrapping, so 270 under a parent at 180 reads 450, where Unity
		/// returns 90.
		/// </summary>
		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		public void SetParent (Transform value) {
			Vector3 worldPosition = position, worldAngles = eulerAngles;
			parent?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = worldPosition;
			eulerAngles = worldAngles;
		}
		public void SetSiblingIndex (int index) {
			parent.children.Remove(this);
			parent.children.Insert(Math.Min(index, parent.children.Count), this);
		}
		/// <summary>
		/// Matches a direct child's name only; Unity's also follows a path such as "Seat/Robber0".
		/// </summary>
		public Transform FindChild (string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform GetChild (int index) { return children[index]; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke (string methodName, float time) {
			Scene.timers.Add((Time.time + time, () => { if (this != null) Scene.Call(this, methodName); }));
		}
	}

	public class Collider : Behaviour { }
	public class CharacterController : Collider { }
	public class Rigidbody : Component {
		public Vector3 velocity;
	}
	public class Renderer : Behaviour {
		public Material material;
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class Material : Object { }
	public class Animator : Behaviour {
		Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger (string name, int value) { integers[name] = value; }
		public int GetInteger (string name) { return integers.GetValueOrDefault(name); }
	}
	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// A file under Resources/ beside the program, found by its name without the extension.
		public static Object Load (string path) {
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	/// <summary>
	/// Equality comes from the record and is exact, unlike Unity's == on vectors, which counts
	/// differences below about 1e-5 as equal; the same holds for Vector2.
	/// </summary>
	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public record struct Vector2 (float x, float y) {
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	}

	// Held as its Euler angles: the scripts only make rotations from angles and read them back.
	public record struct Quaternion (Vector3 eulerAngles) {
		public static Quaternion identity { get { return default; } }
		public static Quaternion Euler (Vector3 euler) { return new Quaternion(euler); }
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion(new Vector3(x, y, z)); }
	}

	public static class Mathf {
		public static int Clamp (int value, int min, int max) { return Math.Clamp(value, min, max); }
		public static float Clamp (float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		// The device's width; a scene sets it.
		public static int width { get; set; } = 1280;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static bool isPlaying { get; internal set; }
	}

	/// <summary>
	/// Values live in memory only and are gone when the program ends, unlike Unity, which saves
	/// them between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt (string key, int defaultValue = 0) { return values.GetValueOrDefault(key) is int v ? v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static float GetFloat (string key, float defaultValue = 0) { return values.GetValueOrDefault(key) is float v ? v : defaultValue; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }
	}

	public struct LayerMask {
		// The engine's built-in layers; a scene adds the project's own, as its settings would.
		public static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		public static int NameToLayer (string layerName) { return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1; }
	}

	public abstract class PropertyAttribute : Attribute { }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute (string tooltip) { } }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute (string header) { } }
	public class ContextMenu : Attribute { public ContextMenu (string itemName) { } }

	public static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(float due, Action run)> timers = new List<(float, Action)>();

		// Enters play: every active object that is built gets its Awake, in the order it was built.
		public static void Play () {
			Application.isPlaying = true;
			foreach (GameObject go in objects.ToList()) go.Wake();
		}

		// One frame: Start for the behaviours that haven't had it, Update for the active ones, then
		// the Invoke calls that are due.
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b != null && b.enabled && b.gameObject.activeInHierarchy)) Call(b, "Update");
			foreach (var timer in timers.Where(t => t.due <= Time.time).ToList()) {
				timers.Remove(timer);
				timer.run();
			}
		}

		// Leaves an empty scene in edit mode at time 0.
		public static void Clear () {
			objects.ToList().ForEach(Object.Destroy);
			timers.Clear();
			Time.time = 0;
			Application.isPlaying = false;
		}

		internal static void Call (object target, string method, object value = null) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp (PointerEventData eventData); }
}
