// Stand-in for the Unity engine, which is not rebuilt: only the UnityEngine members that the game's scripts
// call, a frame loop (Engine) for the menu host, and a stand-in Android activity that records its calls and shows no ad.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate(Object original) {
			var clone = new GameObject(original.name + "(Clone)");
			foreach (var c in ((GameObject)original).components)
				clone.Add((Component)c.MemberwiseClone());
			Engine.scene.Add(clone);
			foreach (var c in clone.components)
				Engine.Send(c, "Awake");
			return clone;
		}

		/// <summary>
		/// The cast means passing a component throws here, while Unity accepts a component and
		/// keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }
	}

	public class GameObject : Object {
		public readonly List<Component> components = new();
		public bool activeSelf = true;
		internal bool kept;

		public GameObject(string name) { this.name = name; }

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.scene.Find(o => o.activeSelf && o.name == name);
		public void SetActive(bool value) { activeSelf = value; }
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		/// <summary>
		/// Reaches only this object's own components and does nothing when none has the method.
		/// Unity also reaches children and by default logs an error when nothing receives the
		/// message.
		/// </summary>
		public void BroadcastMessage(string method, object value = null) => components.ForEach(c => Engine.Send(c, method, value));
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public AudioSource audio => gameObject.components.OfType<AudioSource>().FirstOrDefault();
	}

	public class MonoBehaviour : Component {
		public void Invoke(string method, float time) { Engine.invokes.Add((this, method, Engine.time + time)); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public bool loop;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> played = new();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Texture : Object {
		public int width, height;
	}

	public class GUIStyle {
		public string name;
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero => new Vector2(0, 0);
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Matrix4x4 {
		public Vector3 position, scale;
		/// <summary>
		/// The rotation is dropped, unlike Unity's TRS, which builds it into the matrix.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x} {y} {width} {height})";
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		static Vector2 origin;

		static Rect Place(Rect r) => new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
		static void Paint(string what, Rect r) { Engine.painted.Add(what + " " + Place(r)); }

		public static void DrawTexture(Rect r, Texture texture) { Paint(texture.name, r); }
		public static void Box(Rect r, string text) { Paint("box", r); }

		// True when the frame's click, taken back through matrix into the layout, falls inside r; it is then used up.
		public static bool Button(Rect r, string text, GUIStyle style) {
			Paint(style.name, r);
			if (Engine.click is not Vector2 c || !Place(r).Contains(new Vector2((c.x - matrix.position.x) / matrix.scale.x, (c.y - matrix.position.y) / matrix.scale.y)))
				return false;
			Engine.click = null;
			return true;
		}

		public static Vector2 BeginScrollView(Rect view, Vector2 scroll, Rect content) {
			scroll.y = Math.Clamp(scroll.y + Engine.wheel, 0, Math.Max(0, content.height - view.height));
			Engine.wheel = 0;
			origin = new Vector2(view.x - scroll.x, view.y - scroll.y);
			return scroll;
		}

		public static void EndScrollView() { origin = Vector2.zero; }
	}

	public enum KeyCode { Escape = 27 }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static void Quit() { Engine.quit = true; }
		public static void LoadLevel(string name) { Engine.loading = name; }
	}

	// Kept in a file in the working folder, one key=value a line.
	public static class PlayerPrefs {
		public const string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Load() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

		public static int GetInt(string key) => Load().GetValueOrDefault(key);

		public static void SetInt(string key, int value) {
			var prefs = Load();
			prefs[key] = value;
			// Each SetInt writes the file at once, whereas Unity keeps the values in memory until
			// Save or quit.
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public class AndroidJavaObject {
		public static readonly List<string> calls = new();

		public void Call(string method, params object[] args) {
			calls.Add(method + "(" + string.Join(", ", args) + ")");
			Console.WriteLine("activity: " + calls.Last());
		}
	}

	// Serves only UnityPlayer.currentActivity: the stand-in activity on Android, null elsewhere.
	public class AndroidJavaClass {
		public AndroidJavaClass(string className) {}
		public T GetStatic<T>(string field) where T : class => Application.platform == RuntimePlatform.Android ? new AndroidJavaObject() as T : null;
	}

	// The engine's frame loop and shared state, driven by the menu host and the tests.
	public static class Engine {
		public static readonly List<GameObject> scene = new();
		public static readonly List<string> painted = new();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new();
		public static float time;
		public static string level;
		internal static string loading;
		public static bool quit;
		public static Vector2? click;
		public static float wheel;
		public static KeyCode? key;

		public static void Reset() {
			scene.Clear();
			invokes.Clear();
			AndroidJavaObject.calls.Clear();
			File.Delete(PlayerPrefs.path);
			time = 0;
			level = null;
			quit = false;
			Application.platform = RuntimePlatform.Android;
			Screen.width = 1280;
			Screen.height = 800;
		}

		static List<Component> Live() => scene.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

		// Start on new components, due Invokes, Update, then OnGUI once for the input and once to paint; a level loads at the end.
		public static void Frame() {
			for (Component c; (c = Live().Find(x => !x.started)) != null; ) {
				c.started = true;
				Send(c, "Start");
			}
			foreach (var due in invokes.FindAll(i => i.due <= time)) {
				invokes.Remove(due);
				Send(due.target, due.method);
			}
			Live().ForEach(c => Send(c, "Update"));
			Live().ForEach(c => Send(c, "OnGUI"));
			click = null;
			wheel = 0;
			key = null;
			painted.Clear();
			Live().ForEach(c => Send(c, "OnGUI"));
			if (loading != null) {
				level = loading;
				loading = null;
				scene.Where(o => !o.kept).SelectMany(o => o.components.OfType<AudioSource>()).ToList().ForEach(a => a.Stop());
				scene.RemoveAll(o => !o.kept);
				invokes.RemoveAll(i => !scene.Contains(i.target.gameObject));
			}
		}

		// Calls a method found by name, public or not, with the value only when it takes a parameter.
		internal static void Send(Component c, string method, object value = null) {
			var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
}
