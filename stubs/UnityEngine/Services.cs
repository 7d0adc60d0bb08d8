// Stand-in for the Unity engine's services: Time, Input (fed by the host), Application, Screen,
// PlayerPrefs (in memory, kept in a file when the host names one), Debug, Camera (the orthographic
// camera of a 1280x720 screen), Physics and colliders (boxes), Rigidbody, Social, WWW (a real HTTP
// GET, pointed at a server on this machine) and the data holders that draw or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeScale { get; set; }
		public static int frameCount { get; internal set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static void Reset() { time = deltaTime = unscaledTime = levelLoadTime = 0; timeScale = 1; frameCount = 0; }
	}

	public enum KeyCode { None, A, D, S, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static Vector3 mouse, lastMouse;
		static bool held;
		static int downFrame = -1, upFrame = -1;
		static float wheel;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>();

		internal static void Reset() { mouse = lastMouse = Vector3.zero; held = false; downFrame = upFrame = -1; wheel = 0; keys.Clear(); buttons.Clear(); }
		internal static void EndFrame() { lastMouse = mouse; wheel = 0; buttons.Clear(); }

		// host side: what the player does before the next frame
		public static void HostMouseMove(Vector3 screen) { mouse = screen; }
		public static void HostMouseDown(Vector3 screen) { mouse = lastMouse = screen; held = true; downFrame = Time.frameCount + 1; }
		public static void HostMouseUp() { held = false; upFrame = Time.frameCount + 1; }
		public static void HostKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void HostButton(string name) { buttons.Add(name); }
		public static void HostWheel(float delta) { wheel = delta; }

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0, the host's one mouse button, exists in this stub; Unity also reports
		/// buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && held; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && downFrame == Time.frameCount; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && upFrame == Time.frameCount; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Unity throws for a button name that is not set up in its input settings; in this stub
		/// any name is accepted, and a name other than Fire1 is true only in a frame in which the
		/// host pressed it.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Contains(name) || name == "Fire1" && held; }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) || name == "Fire1" && GetMouseButtonDown(0); }
		/// <summary>
		/// Every axis except the scroll wheel reads 0 here, while Unity reports its configured axes
		/// and throws for unknown names.
		/// </summary>
		public static float GetAxis(string name) { return name == "Mouse ScrollWheel" ? wheel : 0; }
		public static int touchCount { get { return Host.Mobile && (held || GetMouseButtonUp(0)) ? 1 : 0; } }
		public static Touch GetTouch(int i)
		{
			// The index is ignored: any i gives the single touch, which is made from the mouse,
			// whereas Unity throws for an index past touchCount.
			if (touchCount == 0) throw new ArgumentException("Index out of bounds.");
			var phase = GetMouseButtonDown(0) ? TouchPhase.Began : GetMouseButtonUp(0) ? TouchPhase.Ended
				: mouse != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = mouse, phase = phase };
		}
	}

	public enum RuntimePlatform { WindowsPlayer, Android }
	public enum SystemLanguage { English, Russian, Ukrainian, Belarusian, Chinese }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.Mobile ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer; } }
		public static bool isMobilePlatform { get { return Host.Mobile; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static NetworkReachability internetReachability
		{
			get { return Host.WebBase != null ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
		public static int targetFrameRate { get; set; }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
		public static AsyncOperation LoadLevelAsync(int index) { return Host.LoadSceneAsync(index); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed here; Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Host: keep the keys in this file (loaded now, written on each change).</summary>
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				object v = p[1] == "i" ? (object)int.Parse(p[2]) : p[1] == "f" ? (object)float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : string.Join("\t", p.Skip(2));
				values[p[0]] = v;
			}
		}
		internal static void Reset() { file = null; values.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(v => v.Key, StringComparer.Ordinal); } }

		/// <summary>
		/// Unity writes its keys to disk only on quit or PlayerPrefs.Save; this stub rewrites the
		/// whole file on every change.
		/// </summary>
		static void Set(string key, object v) { values[key] = v; Write(); }
		static void Write()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ (p.Value is float ? ((float)p.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString())));
		}
		static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }

		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int fallback) { return Get(key, fallback); }
		public static string GetString(string key, string fallback = "") { return Get(key, fallback); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Write(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Out.WriteLine(message); }
		public static void LogWarning(object message) { Host.Out.WriteLine("warning: " + message); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 50;
		public static Camera main
		{
			get
			{
				return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		/// <summary>As in Unity, the point's z is not read: the ray starts at the camera.</summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
		/// <summary>
		/// Only an orthographic camera that is not rotated is modelled: the camera's rotation is
		/// ignored, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) / 2; } }
	}

	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				// The box stays aligned to the world axes and ignores the object's rotation,
				// unlike Unity's bounds, which enclose the rotated box.
				var c = transform.TransformPoint(LocalCenter);
				var s = Vector3.Scale(transform.lossyScale, LocalSize) / 2;
				s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds { min = c - s, max = c + s };
			}
		}

		internal bool Hit(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			var b = bounds;
			// Because near starts at 0, a ray that starts inside a box hits it at distance 0;
			// Unity's raycasts miss colliders that contain the ray's origin.
			float near = 0, far = maxDistance;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
				float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
				float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z, hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hit = new RaycastHit { collider = this, distance = near, point = ray.origin + ray.direction * near };
			return true;
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			if (!enabled || !gameObject.activeInHierarchy) { hit = default(RaycastHit); return false; }
			return Hit(ray, maxDistance, out hit);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Host.LiveColliders())
			{
				RaycastHit h;
				if (c.Hit(ray, maxDistance, out h)) hits.Add(h);
			}
			// Unity leaves the order of RaycastAll results unspecified; this stub sorts them
			// nearest first.
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			var all = RaycastAll(ray, maxDistance);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwards)
		{
			var d = transform.position - position;
			float dist = d.magnitude;
			if (radius > 0 && dist > radius) return;
			float falloff = radius > 0 ? 1 - dist / radius : 1;
			var dir = dist > 1e-5f ? d / dist : Vector3.up;
			// Unlike Unity, velocity changes at once by force times falloff times frame time, with
			// no mass, and upwards only tilts the direction.
			velocity += (dir + Vector3.up * upwards * 0.1f).normalized * (force * falloff * Host.FrameTime);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source) { name = source.name; foreach (var c in source.colors) colors[c.Key] = c.Value; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public bool HasProperty(string property) { return colors.ContainsKey(property); }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		[NonSerialized] bool own;
		[NonSerialized] Material instance;
		public Material sharedMaterial;
		public bool enabled = true;
		/// <summary>Like the engine: the first read gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get
			{
				if (!own && sharedMaterial != null) { instance = new Material(sharedMaterial); own = true; sharedMaterial = instance; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and the pivot are ignored here.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class AudioClip : Object
	{
		public bool isReadyToPlay = true;
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Pause or Stop, while in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public static class Social
	{
		public static void ReportProgress(string id, double progress, Action<bool> callback)
		{
			Debug.Log("Social.ReportProgress " + id + " " + progress);
			if (callback != null) callback(true);
		}
	}

	/// <summary>A real HTTP GET. Scheme and host of every address are replaced by Host.WebBase, a server on
	/// this machine; with no such setting nothing is fetched and the request fails.</summary>
	public class WWW
	{
		readonly Task<byte[]> task;
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (Host.WebBase == null) { error = "no network"; return; }
			var u = new Uri(url);
			task = client.GetByteArrayAsync(Host.WebBase.TrimEnd('/') + u.PathAndQuery);
		}

		public bool isDone { get { return task == null || task.IsCompleted; } }
		string failure;
		public string error
		{
			get { return task != null && task.IsFaulted ? task.Exception.InnerException.Message : failure; }
			private set { failure = value; }
		}
		public byte[] bytes { get { return task != null && task.IsCompleted && !task.IsFaulted ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				var b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				// Only the width and height are read from the PNG header; no pixels are decoded,
				// unlike Unity.
				return png ? new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23])
					: new Texture2D(8, 8);
			}
		}
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			return new AudioClip { name = Uri.UnescapeDataString(System.IO.Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)), isReadyToPlay = isDone && error == null };
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { public Sprite sprite; }
	public class Text : MonoBehaviour { public string text = ""; }
}
