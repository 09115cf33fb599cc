// Stand-in for the Unity engine: only what the scripts call, doing its plain work on the console,
// with the engine's frame loop and level loading (Application.Frame, Application.LoadLevel).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only a null reference converts to false in this stub; in Unity, a destroyed object also
		/// counts as false.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) { this.name = name; Application.objects.Add(this); }

		public bool activeSelf { get { return active; } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (var component in components)
				if (component is T found) return found;
			return null;
		}

		public static GameObject Find(string name) {
			return Application.objects.Find(o => o.active && o.name == name);
		}

		public void SendMessage(string method, object value = null) {
			// A message that no component handles is silently ignored here, whereas Unity's
			// default SendMessage logs an error.
			foreach (var component in components.ToArray()) component.Call(method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public new string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal void Call(string method, object value) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component { }
	public class Collider : Component { }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class TextMesh : Component { public string text; }
	public class GUITexture : Component { public Rect pixelInset; }
	public class GUIText : Component { public Vector2 pixelOffset; public int fontSize; }
	public class GUIStyle { public string name; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound: " + clip.name); }
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x + "," + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity = new Quaternion { w = 1 };
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return "(" + x + "," + y + "," + width + "," + height + ")"; }
	}

	// Only translation and scale: the scripts scale the GUI and never rotate it.
	public struct Matrix4x4 {
		public Vector3 translation, scale;
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			return new Matrix4x4 { translation = position, scale = scale };
		}
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		/// <summary>
		/// These can be set here, unlike in Unity, where the screen size is read-only.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public static class Time {
		/// <summary>
		/// The frame time is fixed at a sixtieth of a second here; in Unity it follows the real
		/// time between frames.
		/// </summary>
		public static float deltaTime = 1 / 60f, time;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs are kept only in memory for the process here, while Unity stores them between
		/// runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out var v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode { Mouse0 }

	public static class Input {
		// Counted from the bottom-left of the screen.
		public static Vector3 mousePosition;
		static bool clicked;

		/// <summary>
		/// The key argument is ignored in this stub: any key reports the injected click, while
		/// Unity reports each key separately.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return clicked; }

		// A click at a screen pixel counted from the top-left, in the next frame only.
		public static void Click(float x, float y) { mousePosition = new Vector3(x, Screen.height - y, 0); clicked = true; }
		internal static void EndFrame() { clicked = false; }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }

	// Looks straight along z, one world unit a screen pixel.
	public class Camera : Component {
		public Ray ScreenPointToRay(Vector3 point) {
			var p = transform.position;
			return new Ray { origin = new Vector3(p.x + point.x, p.y + point.y, p.z) };
		}
	}

	public static class Physics {
		// The nearest active collider whose box lies under the ray's origin, within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			float nearest = distance;
			foreach (var o in Application.objects) {
				var collider = o.GetComponent<Collider>();
				var p = o.transform.position;
				var s = o.transform.localScale;
				float d = p.z - ray.origin.z;
				if (o.activeSelf && collider && d >= 0 && d <= nearest && Math.Abs(p.x - ray.origin.x) <= s.x / 2 && Math.Abs(p.y - ray.origin.y) <= s.y / 2) {
					hit.collider = collider;
					nearest = d;
				}
			}
			return hit.collider;
		}
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static int depth;
		// What the last frame drew, with its rect on the screen.
		public static List<string> drawn = new List<string>();

		static Rect Draw(Rect r, string what) {
			var s = matrix.scale;
			var t = matrix.translation;
			r = new Rect(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
			drawn.Add(what + " " + r);
			return r;
		}

		public static void DrawTexture(Rect position, Texture image) { Draw(position, image.name); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw(position, text); }

		public static bool Button(Rect position, string text, GUIStyle style) {
			var r = Draw(position, text == "" ? style.name : text);
			var m = Input.mousePosition;
			float y = Screen.height - m.y;
			return Input.GetKeyDown(KeyCode.Mouse0) && m.x >= r.x && m.x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}
	}

	public static class Application {
		public static int targetFrameRate, loadedLevel;
		// Builds a level's objects, as the level's scene would.
		public static Action<int> builder;
		internal static List<GameObject> objects = new List<GameObject>();
		static int pending = -1;
		static bool inFrame;

		// Takes effect after the current frame, or at once between frames.
		public static void LoadLevel(int level) {
			pending = level;
			if (!inFrame) Load();
		}

		static void Load() {
			loadedLevel = pending;
			pending = -1;
			objects.Clear();
			builder(loadedLevel);
			foreach (var o in objects.ToArray())
				if (o.activeSelf) o.SendMessage("Awake");
		}

		// Runs one frame; true when a level was loaded after it.
		public static bool Frame() {
			inFrame = true;
			GUI.drawn.Clear();
			foreach (var o in objects)
				foreach (var c in o.components)
					if (o.activeSelf && !c.started) {
						c.started = true;
						c.Call("Start", null);
					}
			foreach (var message in new[] { "FixedUpdate", "Update", "OnGUI" })
				foreach (var o in objects)
					if (o.activeSelf) o.SendMessage(message);
			Time.time += Time.deltaTime;
			Input.EndFrame();
			inFrame = false;
			if (pending < 0) return false;
			Load();
			return true;
		}
	}
}
