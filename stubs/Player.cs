// Stand-in for the Unity player itself: it builds the host's scenes, runs the frames in Unity's order on
// simulated time, and feeds the game typed commands (mouse, keys, waits) in place of a real screen and mouse.
// `look` prints what would be drawn. Not part of Unity's API: the host and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool running, quit;
		internal static int loaded = -1, pending = -1, frame;
		internal static TextWriter output = Console.Out;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Forgets every object, scene and asset, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear(); doomed.Clear(); routines.Clear(); scenes.Clear(); resources.Clear();
			running = quit = false;
			loaded = pending = -1;
			Time.time = 0;
			Application.targetFrameRate = -1;
			Cursor.visible = true;
			Input.Release();
			Random.state = new System.Random(0);
			PlayerPrefs.Load();
		}

		/// <summary>Registers a scene's builder; the order of the calls is the build order.</summary>
		public static void Scene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Takes an object out of the scene: a prefab, never updated, found or destroyed by a load.</summary>
		public static GameObject Asset(GameObject g)
		{
			foreach (GameObject o in g.Tree(true).ToList()) { o.asset = true; objects.Remove(o); }
			return g;
		}

		public static void Resource(string name, GameObject g) => resources[name] = Asset(g);

		/// <summary>Starts on a scene (name or build index) and runs the commands until they end or the game quits.</summary>
		public static void Run(string scene, TextReader input, TextWriter writer)
		{
			output = writer;
			Load(int.TryParse(scene, out int i) ? i : Math.Max(0, scenes.FindIndex(s => s.name == scene)));
			running = true;
			string line;
			while (!quit && (line = input.ReadLine()) != null) Command(line.Trim());
			running = false;
			PlayerPrefs.Save();
			output.Flush();
		}

		static void Command(string line)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			try { Do(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { output.WriteLine("unknown command: " + line); }
		}

		static void Do(string[] w)
		{
			Vector3 At(int k) => new Vector3(float.Parse(w[k], CultureInfo.InvariantCulture), float.Parse(w[k + 1], CultureInfo.InvariantCulture));
			switch (w[0])
			{
				case "click" when w.Length == 3: Input.mouse = At(1); Click(); break;
				case "click" when w.Length == 2: ClickNamed(w[1]); break;
				case "down": Input.mouse = At(1); Input.down = Input.held = true; Frame(); break;
				case "move": Input.mouse = At(1); Frame(); break;
				case "up": Input.up = true; Input.held = false; Frame(); break;
				case "key": Input.key = w[1]; Frame(); break;
				case "wait":
					float end = Time.time + float.Parse(w[1], CultureInfo.InvariantCulture);
					do Frame(); while (Time.time < end && !quit);
					break;
				case "look": Frame(); output.Write(Look()); break;
				case "quit": quit = true; break;
				default: throw new FormatException();
			}
		}

		static void Click()
		{
			Input.down = Input.held = true;
			Frame();
			Input.up = true;
			Input.held = false;
			Frame();
		}

		static void ClickNamed(string name)
		{
			GameObject g = GameObject.Find(name);
			Selectable ui = g?.GetComponent<Selectable>();
			if (ui != null)
			{
				if (ui.interactable && Ancestors(g).Prepend(g).All(a => a.GetComponent<CanvasGroup>()?.interactable != false)) ui.Press();
				Frame();
			}
			else if (g?.GetComponent<Collider>() is BoxCollider box)
			{
				Input.mouse = Camera.main.WorldToScreenPoint(box.transform.TransformPoint(box.center));
				if (OnScreen(Input.mouse)) Click();
				else output.WriteLine(name + " is off the screen");
			}
			else output.WriteLine("nothing to click named " + name);
		}

		static bool OnScreen(Vector3 p) => p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;

		static IEnumerable<GameObject> Ancestors(GameObject g)
		{
			for (Transform t = g.transform.parent; t != null; t = t.parent) yield return t.gameObject;
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

		internal static IEnumerable<Component> LiveComponents() => Live().SelectMany(g => g.components).Where(c => !c.destroyed);

		static List<MonoBehaviour> Behaviours(bool enabledOnly) =>
			LiveComponents().OfType<MonoBehaviour>().Where(b => b.enabled || !enabledOnly).ToList();

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			foreach (MonoBehaviour b in Behaviours(false)) Wake(b);
			foreach (MonoBehaviour b in Behaviours(true))
				if (!b.started && b.enabled && !b.destroyed)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
			Each("Update");
			foreach (Coroutine c in routines.ToList()) Step(c);
			routines.RemoveAll(c => c.done);
			Each("LateUpdate");
			GUI.drawn.Clear();
			// OnGUI runs once per enabled behaviour per frame with that frame's mouse state, while
			// Unity calls OnGUI several times per frame, once for layout and once per input event.
			foreach (MonoBehaviour b in Behaviours(true))
			{
				GUI.matrix = Matrix4x4.identity;
				GUI.changed = false;
				Call(b, "OnGUI");
			}
			Flush();
			if (pending >= 0) Load(pending);
			frame++;
			// Time moves by the fixed deltaTime each frame, not by measured real time as in Unity,
			// so "wait 1" at the default rate runs 60 frames.
			Time.time += Time.deltaTime;
			Input.down = Input.up = false;
			Input.key = null;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Behaviours(true)) if (b.enabled && !b.destroyed) Call(b, method);
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		static object Call(MonoBehaviour b, string method)
		{
			if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
				methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			return m == null ? null : Call(b, m, null);
		}

		/// <summary>Calls a script; its exception is printed, as Unity's console would, and the game goes on.</summary>
		internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, b.GetType().Name + "." + m.Name); }
			return null;
		}

		static void Report(Exception e, string where) => output.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + where + ")");

		internal static void Step(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
			if (c.done || c.frame == frame || Time.time < c.until - 1e-4f || c.waitFor != null && !c.waitFor.done) return;
			c.frame = frame;
			try { c.done = !c.routine.MoveNext(); }
			catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); c.done = true; }
			if (c.done) return;
			c.waitFor = null;
			c.until = 0;
			if (c.routine.Current is WaitForSeconds w) c.until = Time.time + w.seconds;
			else if (c.routine.Current is Coroutine inner) c.waitFor = inner;
			else if (c.routine.Current is IEnumerator nested) c.waitFor = c.owner.StartCoroutine(nested);
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			objects.Remove(g);
		}

		static void Flush()
		{
			foreach (Object o in doomed.ToList())
			{
				if (o is GameObject g)
				{
					foreach (GameObject d in g.Tree(true).ToList()) Kill(d);
					g.transform.SetParent(null);
				}
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			doomed.Clear();
		}

		internal static void Load(int index)
		{
			pending = -1;
			foreach (GameObject g in objects.ToList().Where(g => !g.transform.root.gameObject.keep))
				doomed.Add(g);
			Flush();
			loaded = index;
			bool wasRunning = running;
			running = false;
			scenes[index].build();
			running = wasRunning;
			foreach (MonoBehaviour b in Behaviours(false)) Wake(b);
			Flush();
		}

		/// <summary>Instantiate: the whole hierarchy, each component made with its constructor, then its public and
		/// [SerializeField] fields copied, references into the copied hierarchy pointing at the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
							f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
			// Unity calls Awake inside Instantiate; here clones are woken at once only while
			// commands run, and during a scene build (running false) they wait until Load wakes
			// every behaviour after the builder returns.
			if (running) foreach (GameObject g in copy.Tree(false)) g.components.ForEach(Wake);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(g.transform);
			return g;
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			// Only Object references and arrays of Object are remapped or copied. Any other array
			// or class held by a field ends up the same instance in the original and the copy,
			// whereas Unity's Instantiate gives the copy its own serialized arrays and lists.
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Object[] a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a[i], map), i);
				return copy;
			}
			return v;
		}

		/// <summary>The screen's stand-in: what would be drawn this frame, a line each.</summary>
		public static string Look()
		{
			var s = new StringBuilder();
			string P(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "({0:F0}, {1:F0})", p.x, p.y);
			s.AppendLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
			Camera cam = Camera.main;
			if (cam) s.AppendLine("camera " + cam.name + " background " + cam.backgroundColor);
			foreach (GameObject g in Live())
			{
				Renderer r = g.GetComponent<Renderer>();
				Vector3 at = cam ? cam.WorldToScreenPoint(g.transform.position) : Vector3.zero;
				if (g.GetComponent<RageSpline>() is RageSpline rs && (r == null || r.enabled) && OnScreen(at))
					s.AppendLine("spline " + g.name + " " + rs.GetFillColor1() + (rs.GetOutlineColor1() != new Color(0, 0, 0, 1) ? " outline " + rs.GetOutlineColor1() : "")
						+ (r?.materials.Length > 0 ? " " + r.materials[0]?.name : "") + " at " + P(at));
				if (g.GetComponent<Text>() is Text t && t.enabled) s.AppendLine("text " + g.name + ": " + t.text);
				if (g.GetComponent<Image>() is Image i && i.enabled) s.AppendLine("image " + g.name + " " + i.color);
				if (g.GetComponent<Toggle>() is Toggle tg && tg.enabled) s.AppendLine("toggle " + g.name + (tg.isOn ? " on" : " off"));
				if (g.GetComponent<CanvasGroup>() is CanvasGroup cg) s.AppendLine("canvas " + g.name + " alpha " + cg.alpha.ToString("F2", CultureInfo.InvariantCulture) + (cg.interactable ? " clickable" : " not clickable"));
				if (g.GetComponent<GUIText>() is GUIText gt && gt.enabled) s.AppendLine("guitext " + g.name + ": " + gt.text);
			}
			GUI.drawn.ForEach(d => s.AppendLine(d));
			s.AppendLine("system cursor " + (Cursor.visible ? "shown" : "hidden"));
			return s.ToString();
		}
	}
}
