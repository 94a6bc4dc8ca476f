// Stand-in for the rest of Unity's engine surface that the scripts call (UnityEngine, UnityEngine.SceneManagement):
// camera, physics on boxes, input from the typed commands, immediate GUI, PlayerPrefs in a file, the application,
// sound as printed lines, and plain components that only keep what the scripts set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1);
		public float orthographicSize = 100;
		public float nearClipPlane = 0.3f;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		/// <summary>
		/// Every camera is treated as orthographic, with orthographicSize as half the view height;
		/// a Unity camera can also be perspective.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2 - 1) * HalfWidth, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / HalfWidth + 1) / 2 * Screen.width, (l.y / orthographicSize + 1) / 2 * Screen.height, l.z);
		}

		/// <summary>Straight into the screen (orthographic).</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider on an active object whose box the ray crosses within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default(RaycastHit);
			float best = maxDistance;
			// Only enabled BoxColliders are tested, so a ray never hits any other collider type,
			// unlike Unity's Physics.Raycast, which tests every collider kind and filters by
			// layer.
			foreach (BoxCollider box in Player.LiveComponents().OfType<BoxCollider>().Where(b => b.enabled))
			{
				Quaternion inv = Quaternion.Inverse(box.transform.rotation);
				Vector3 s = box.transform.lossyScale;
				Vector3 o = inv * (ray.origin - box.transform.position), d = inv * ray.direction;
				float[] lo = { o.x / s.x - box.center.x, o.y / s.y - box.center.y, o.z / s.z - box.center.z };
				float[] dir = { d.x / s.x, d.y / s.y, d.z / s.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float enter = 0, exit = best;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (Math.Abs(dir[i]) < 1e-6f) { if (Math.Abs(lo[i]) > half[i]) enter = float.MaxValue; continue; }
					float t1 = (-half[i] - lo[i]) / dir[i], t2 = (half[i] - lo[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter < best)
				{
					best = enter;
					hit = new RaycastHit { collider = box, distance = enter };
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, down, up;
		internal static string key;
		public static Vector3 mousePosition => mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetMouseButton(int button) => button == 0 && held;
		/// <summary>
		/// GetKey is true only on the frame of a key command, the same as GetKeyDown; in Unity,
		/// GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(string name) => key == name;
		public static bool GetKeyDown(string name) => key == name;

		internal static void Release()
		{
			mouse = Vector3.zero;
			held = down = up = false;
			key = null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 × 768, where Unity reports the actual window size.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
	}

	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
		/// <summary>
		/// A fixed step of 1/targetFrameRate, or 1/60 when no rate is set, where Unity measures
		/// each frame's real duration.
		/// </summary>
		public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
	}

	public enum SystemLanguage { English, French, German, Spanish, Japanese }

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("fr") ? SystemLanguage.French : lang.StartsWith("de") ? SystemLanguage.German
					: lang.StartsWith("es") ? SystemLanguage.Spanish : lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		/// <summary>Ends the program: the player stops after this frame, PlayerPrefs written as Unity does on quit.</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Player.quit = true;
		}

		public static void OpenURL(string url) => Debug.Log("open " + url);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static int loadedLevel => Player.loaded;
		public static string loadedLevelName => Player.scenes[Player.loaded].name;
		public static int levelCount => Player.scenes.Count;

		/// <summary>A real PNG of the screen's size; nothing is rendered here, so it holds the main camera's background.</summary>
		public static void CaptureScreenshot(string path)
		{
			Color c = Camera.main.backgroundColor;
			int w = Screen.width, h = Screen.height;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + w * 3];
				for (int x = 0; x < w; x++) { row[1 + x * 3] = Byte(c.r); row[2 + x * 3] = Byte(c.g); row[3 + x * 3] = Byte(c.b); }
				for (int y = 0; y < h; y++) z.Write(row);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			header.Write(BigEndian(w)); header.Write(BigEndian(h)); header.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			File.WriteAllBytes(path, png.ToArray());
		}

		static byte Byte(float v) => (byte)Math.Round(Math.Clamp(v, 0, 1) * 255);
		static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian(data.Length));
			s.Write(body);
			s.Write(BigEndian((int)~crc));
		}
	}

	/// <summary>Kept in a file under $HOME/.config/unity3d/, written by Save and on quit.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".config", "unity3d", "playerprefs");

		internal static void Load() =>
			values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Resources
	{
		public static Object Load(string name, Type type) => Player.resources.TryGetValue(name, out Object o) && type.IsInstanceOfType(o) ? o : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Player.output.WriteLine(message);
		public static void LogError(object message) => Player.output.WriteLine("error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, and reseeded by Player.Reset, so every run draws the same sequence;
		/// Unity's generator starts from a different seed each run.
		/// </summary>
		internal static System.Random state = new System.Random(0);
		public static float Range(float min, float max) => min + (float)state.NextDouble() * (max - min);
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public class Texture : Object { }
	public class GUISkin : Object { }

	/// <summary>Immediate mode: controls answer a click inside their rect (GUI space, y down, through matrix).
	/// What was drawn is kept for `look`, with points in the typed commands' coordinates.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		public static bool changed;
		internal static List<string> drawn = new List<string>();

		static bool Draw(string kind, Rect r, string text)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height));
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" at ({2:F0}, {3:F0})", kind, text, (a.x + b.x) / 2, Screen.height - (a.y + b.y) / 2));
			Vector3 m = new Vector3(Input.mouse.x, Screen.height - Input.mouse.y);
			return m.x >= a.x && m.x < b.x && m.y >= a.y && m.y < b.y;
		}

		public static void Label(Rect r, string text) => Draw("label", r, text);
		public static void Box(Rect r, string text) => Draw("box", r, text);

		/// <summary>True on the frame the mouse is released inside.</summary>
		public static bool Button(Rect r, string text)
		{
			bool hit = Draw("button", r, text) && Input.up;
			changed |= hit;
			return hit;
		}

		public static bool Button(Rect r, Texture image, string style) => Button(r, image?.name);
		public static bool RepeatButton(Rect r, string text) => Draw("button", r, text) && Input.held;

		public static int Toolbar(Rect r, int selected, string[] texts)
		{
			int chosen = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				float w = r.width / texts.Length;
				if (Draw(i == selected ? "toolbar (chosen)" : "toolbar", new Rect(r.x + i * w, r.y, w, r.height), texts[i]) && Input.up) chosen = i;
			}
			changed |= chosen != selected;
			return chosen;
		}
	}

	public class Renderer : Behaviour
	{
		public Material[] sharedMaterials = new Material[0];
		/// <summary>
		/// The getter copies only the array, so the Material objects stay shared, whereas Unity's
		/// materials getter gives the renderer its own copies of each material.
		/// </summary>
		public Material[] materials { get => (Material[])sharedMaterials.Clone(); set => sharedMaterials = (Material[])value.Clone(); }
		public Material material { get => sharedMaterials.FirstOrDefault(); set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; } }
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>The speakers' stand-in: a sound is a printed line naming the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Nothing is heard: each play prints a "sound" line with the clip's name, and the volume
		/// argument is ignored.
		/// </summary>
		public void Play() => Debug.Log("sound " + clip?.name);
		public void PlayOneShot(AudioClip one, float volume) => Debug.Log("sound " + one?.name);
	}

	public class Animation : Behaviour
	{
		public bool isPlaying = true;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying = true;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class CanvasGroup : Behaviour
	{
		float a = 1;
		public float alpha { get => a; set => a = Math.Clamp(value, 0, 1); }
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadScene(string name) => LoadScene(Player.scenes.FindIndex(s => s.name == name));

		public static void LoadScene(int index)
		{
			if (index < 0 || index >= Player.scenes.Count) Debug.LogError("scene " + index + " is not in the build");
			else Player.pending = index;
		}
	}
}
