// Stand-in for the Unity player's engine loop: scenes and prefabs, waking (Awake, OnEnable, Start),
// the frame loop (FixedUpdate, triggers, mouse messages, Update, Invoke, coroutines, Destroy),
// messages by name, Instantiate, and the host-facing calls that the example and the tests use to
// load scenes, step frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame here lasts exactly this long in unscaled time, while Unity's frames last as
		/// long as they take. The fixed step uses the same value, so at timeScale 1 FixedUpdate
		/// runs once a frame, at 0.5 every second frame, and at 0 never.
		/// </summary>
		public const float FrameTime = 0.02f;
		public static bool Mobile;
		public static SystemLanguage Language = SystemLanguage.English;
		public static string WebBase;
		public static TextWriter Out = Console.Out;
		/// <summary>Exceptions the game's scripts threw; like the player, the loop logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static int LoadedScene = -1;
		/// <summary>Plug-in stand-ins (tweens) step here once a frame, after Update.</summary>
		public static event Action PerFrame;
		/// <summary>Plug-in stand-ins forget their state here when the host resets.</summary>
		public static event Action Resetting;

		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static int building;
		static float fixedTime;
		static Collider hovered, pressed;
		static AsyncOperation loading;
		static int loadingScene, loadingFrames;

		class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		// ---- host-facing calls ----
		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>Forgets every object, timer, input and saved key: a fresh player.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) MarkDestroyed(g);
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
			touching.Clear(); scenes.Clear(); Errors.Clear(); OpenedUrls.Clear();
			building = 0; fixedTime = 0; hovered = pressed = null; loading = null; LoadedScene = -1;
			Mobile = false; Language = SystemLanguage.English; WebBase = null;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset();
			if (Resetting != null) Resetting();
		}

		public static void LoadScene(int index)
		{
			foreach (var g in objects.ToArray()) DestroyNow(g);
			building++;
			try { scenes[index](); } finally { building--; }
			LoadedScene = index;
			Time.levelLoadTime = Time.time;
			Wake(objects.ToList());
		}

		/// <summary>Marks a built hierarchy as a prefab: it never wakes, updates or collides.</summary>
		public static GameObject Prefab(GameObject g)
		{
			foreach (var s in Subtree(g)) s.isPrefab = true;
			return g;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledTime += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in behaviours.ToArray())
				if (!b.isDestroyed && b.enableCalled && !b.started)
				{
					b.started = true;
					var r = Call(b, "Start", null, false) as IEnumerator;
					if (r != null) StartCoroutine(b, r, "Start");
				}
			fixedTime += Time.deltaTime;
			while (fixedTime >= FrameTime * 0.999f)
			{
				fixedTime -= FrameTime;
				float dt = Time.deltaTime;
				Time.deltaTime = FrameTime;
				ForEachLive("FixedUpdate");
				MoveBodies();
				Triggers();
				Time.deltaTime = dt;
			}
			MouseMessages();
			ForEachLive("Update");
			if (PerFrame != null) PerFrame();
			RunInvokes();
			RunCoroutines();
			AdvanceLoading();
			RunDestroys();
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>The player is closing: every live script hears OnApplicationQuit.</summary>
		public static void Quit() { ForEachLive("OnApplicationQuit"); }

		/// <summary>The objects not destroyed, in creation order (a destroyed object leaves the list).</summary>
		public static List<GameObject> Live() { return objects.ToList(); }
		public static GameObject Find(string name)
		{
			return objects.FirstOrDefault(g => !g.isDestroyed && g.activeInHierarchy && g.name == name)
				?? objects.FirstOrDefault(g => !g.isDestroyed && !g.isPrefab && g.name == name);
		}

		// ---- object lifetime ----
		internal static void Created(GameObject g) { objects.Add(g); }

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			Refresh(c.gameObject);
		}

		internal static List<GameObject> Subtree(GameObject g)
		{
			var list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++)
				foreach (var c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		/// <summary>Brings the scripts of g's hierarchy in line with its active and enabled state.</summary>
		internal static void Refresh(GameObject g)
		{
			if (building > 0 || g.isPrefab || g.isDestroyed) return;
			Wake(Subtree(g));
		}

		static void Wake(List<GameObject> gos)
		{
			var scripts = gos.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in scripts)
				if (!b.isDestroyed && !b.awoken && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake", null, false);
				}
			foreach (var b in scripts)
			{
				if (b.isDestroyed || !b.awoken) continue;
				bool active = b.gameObject.activeInHierarchy, live = active && b.enabled;
				if (live && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable", null, false); }
				else if (!live && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null, false); }
				if (!active) StopCoroutines(b, null);
			}
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try
			{
				copy = Clone(src, null, map);
				foreach (var pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			finally { building--; }
			copy.name = src.name + "(Clone)";
			if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
			Refresh(copy);
			return map[original];
		}

		static GameObject Clone(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var d = new GameObject(s.name) { tag = s.tag };
			if (!s.activeSelf) d.SetActive(false);
			map[s] = d;
			map[s.transform] = d.transform;
			d.transform.localPosition = s.transform.localPosition;
			d.transform.localRotation = s.transform.localRotation;
			d.transform.localScale = s.transform.localScale;
			if (parent != null) { d.transform.parentTr = parent; parent.children.Add(d.transform); }
			foreach (var c in s.components)
			{
				if (c is Transform || c.isDestroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				d.Attach(n);
				Added(n);
				map[c] = n;
			}
			foreach (var child in s.transform.children) Clone(child.gameObject, d.transform, map);
			return d;
		}

		static readonly Assembly stubs = typeof(Object).Assembly;

		/// <summary>Copies what Unity serializes: public (or [SerializeField]) fields of serializable types;
		/// the stand-ins' own data holders copy all their fields.</summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// A field whose type is a plain [Serializable] class, or an array or List of
					// one, is skipped here and keeps the new instance's default. Unity copies such
					// fields by value.
					if (t.Assembly != stubs && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			var o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var a = v as Array;
			if (a != null)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			return v;
		}

		internal static void Destroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void RunDestroys()
		{
			var due = destroys.Where(d => d.Value <= Time.time + 1e-4f).ToList();
			foreach (var d in due) { destroys.Remove(d); DestroyNow(d.Key); }
		}

		static void DestroyNow(Object obj)
		{
			if (obj.isDestroyed) return;
			var g = obj as GameObject;
			var c = obj as Component;
			if (c is Transform) g = c.gameObject;
			if (g != null)
			{
				var all = Subtree(g);
				var scripts = all.SelectMany(x => x.components.OfType<MonoBehaviour>()).ToList();
				foreach (var b in scripts) if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null, false); }
				foreach (var b in scripts) if (b.awoken) Call(b, "OnDestroy", null, false);
				if (g.transform.parentTr != null) g.transform.parentTr.children.Remove(g.transform);
				foreach (var x in all) MarkDestroyed(x);
			}
			else if (c != null)
			{
				var b = c as MonoBehaviour;
				if (b != null && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null, false); }
				if (b != null && b.awoken) Call(b, "OnDestroy", null, false);
				c.isDestroyed = true;
				c.gameObject.components.Remove(c);
				behaviours.Remove(b);
			}
			else obj.isDestroyed = true;
		}

		static void MarkDestroyed(GameObject g)
		{
			g.isDestroyed = true;
			foreach (var c in g.components)
			{
				c.isDestroyed = true;
				var b = c as MonoBehaviour;
				if (b != null) { behaviours.Remove(b); StopCoroutines(b, null); }
			}
			objects.Remove(g);
		}

		// ---- messages ----
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(x => x.GetParameters().Length == m.GetParameters().Length)));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		internal static bool Send(GameObject g, string method, object value, bool hasArg)
		{
			bool any = false;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.isDestroyed && Methods(b.GetType(), method).Length > 0)
				{
					any = true;
					var r = Call(b, method, value, hasArg) as IEnumerator;
					if (r != null) StartCoroutine(b, r, method);
				}
			return any;
		}

		/// <summary>Calls a script's method by name, with any access level and 0 or 1 argument.</summary>
		internal static object Call(MonoBehaviour b, string method, object value, bool hasArg)
		{
			var ms = Methods(b.GetType(), method);
			if (ms.Length == 0) return null;
			var m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Fail(b.GetType().Name + "." + method, e.InnerException); return null; }
		}

		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
			try { return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); }
			catch (Exception) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		}

		static void Fail(string where, Exception e)
		{
			string text = e.GetType().Name + " in " + where + ": " + e.Message;
			Errors.Add(text + "\n" + e.StackTrace);
			Out.WriteLine(text);
		}

		static void ForEachLive(string method)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.isDestroyed && b.enableCalled && b.started && Methods(b.GetType(), method).Length > 0)
					Call(b, method, null, false);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = b, method = method, at = Time.time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.owner == b && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour b, string method) { return invokes.Any(i => i.owner == b && i.method == method); }

		static void RunInvokes()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				var due = invokes.Where(i => i.at <= Time.time + 1e-4f).OrderBy(i => i.at).ToList();
				if (due.Count == 0) return;
				foreach (var i in due)
				{
					if (!invokes.Contains(i)) continue;
					if (i.owner.isDestroyed) { invokes.Remove(i); continue; }
					if (i.rate >= 0) i.at += Math.Max(i.rate, FrameTime); else invokes.Remove(i);
					Call(i.owner, i.method, null, false);
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = b, method = method };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour b, string method)
		{
			foreach (var co in coroutines.Where(c => c.owner == b && (method == null || c.method == method)).ToList())
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		static void Step(Coroutine co)
		{
			co.waitFor = null;
			co.lastFrame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Fail(co.owner.GetType().Name + " coroutine", ex); break; }
				if (!more) { co.stack.Pop(); continue; }
				var cur = e.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				co.waitFor = cur;
				if (cur is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			var w = co.waitFor;
			if (w is WaitForSeconds) return Time.time + 1e-4f >= co.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			// Any other yielded value, null included, resumes the coroutine in the coroutine pass
			// of a later frame, after Update. Unity resumes WaitForEndOfFrame at the end of the
			// same frame and WaitForFixedUpdate after the next fixed step.
			return co.lastFrame < Time.frameCount;
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.owner.isDestroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (!Ready(co)) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		// ---- scenes loaded in the background ----
		internal static AsyncOperation LoadSceneAsync(int index)
		{
			loading = new AsyncOperation();
			loadingScene = index;
			loadingFrames = 0;
			return loading;
		}

		/// <summary>
		/// A background load here always takes 25 frames, while in Unity the time depends on the
		/// scene. Progress rises 0.036 a frame, capped at 0.9, which it reaches on frame 25. In
		/// that same frame the scene loads and progress jumps to 1.
		/// </summary>
		static void AdvanceLoading()
		{
			if (loading == null) return;
			var op = loading;
			loadingFrames++;
			op.progress = Math.Min(0.9f, loadingFrames * 0.036f);
			if (loadingFrames < 25) return;
			loading = null;
			LoadScene(loadingScene);
			op.progress = 1;
			op.isDone = true;
		}

		// ---- physics ----
		internal static IEnumerable<Collider> LiveColliders()
		{
			foreach (var g in objects.ToArray())
				if (!g.isDestroyed && g.activeInHierarchy)
					foreach (var c in g.components.OfType<Collider>().ToArray())
						if (c.enabled) yield return c;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		static bool Related(Transform a, Transform b)
		{
			for (var t = a; t != null; t = t.parentTr) if (t == b) return true;
			for (var t = b; t != null; t = t.parentTr) if (t == a) return true;
			return false;
		}

		/// <summary>
		/// Every pair of enabled colliders whose world bounds overlap gets trigger messages here,
		/// with no check for isTrigger or a Rigidbody. Unity sends trigger messages only when one
		/// collider is a trigger and one side has a Rigidbody.
		/// </summary>
		static void Triggers()
		{
			var cols = LiveColliders().ToList();
			var bounds = cols.Select(c => c.bounds).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (Overlap(bounds[i], bounds[j]) && !Related(cols[i].transform, cols[j].transform))
						now.Add(cols[i].GetInstanceID() < cols[j].GetInstanceID() ? Tuple.Create(cols[i], cols[j]) : Tuple.Create(cols[j], cols[i]));
			foreach (var p in now)
			{
				string m = touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter";
				if (p.Item1.gameObject.activeInHierarchy && p.Item2) Send(p.Item1.gameObject, m, p.Item2, true);
				if (p.Item2.gameObject.activeInHierarchy && p.Item1) Send(p.Item2.gameObject, m, p.Item1, true);
			}
			foreach (var p in touching)
				if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)
				{
					Send(p.Item1.gameObject, "OnTriggerExit", p.Item2, true);
					Send(p.Item2.gameObject, "OnTriggerExit", p.Item1, true);
				}
			touching = now;
		}

		/// <summary>
		/// Bodies move only by their velocity, once per fixed step, with no gravity, drag or
		/// collision response. In Unity a Rigidbody also falls under gravity by default.
		/// </summary>
		static void MoveBodies()
		{
			foreach (var g in objects.ToArray())
			{
				var body = g.isDestroyed || !g.activeInHierarchy ? null : g.GetComponent<Rigidbody>();
				if (body != null && body.velocity != Vector3.zero) g.transform.position += body.velocity * FrameTime;
			}
		}

		/// <summary>
		/// No OnMouseUp or OnMouseUpAsButton is sent here, unlike Unity, which sends them when the
		/// button is released.
		/// </summary>
		static void MouseMessages()
		{
			var cam = Camera.main;
			if (cam == null) return;
			RaycastHit hit;
			var top = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity) ? hit.collider : null;
			if (top != hovered)
			{
				if (hovered) Send(hovered.gameObject, "OnMouseExit", null, false);
				if (top) Send(top.gameObject, "OnMouseEnter", null, false);
				hovered = top;
			}
			if (Input.GetMouseButtonDown(0)) pressed = top;
			if (Input.GetMouseButton(0) && pressed) Send(pressed.gameObject, "OnMouseDrag", null, false);
			if (!top) return;
			Send(top.gameObject, "OnMouseOver", null, false);
			if (Input.GetMouseButtonDown(0) && top) Send(top.gameObject, "OnMouseDown", null, false);
		}
	}
}
