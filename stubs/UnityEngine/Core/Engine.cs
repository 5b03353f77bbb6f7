// Stand-in for the Unity engine's player loop: scenes, lifecycle messages, frames, Instantiate and Destroy.
// The host program (player/, tests) drives it through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<GameObject> keep = new HashSet<GameObject>();
		static int deferWake, prefabBuild, nextOrder;
		static string pendingScene;
		static float fixedAccumulator;
		public static string ResourcesFolder;
		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static int ExceptionCount { get; private set; }

		/// Starts a fresh world: no objects, time at zero, the random seed and the prefs file set.
		public static void Reset(int seed = 1, string prefsFile = null)
		{
			foreach (var go in scene) go.destroyed = true;
			scene = new List<GameObject>();
			prefabs.Clear(); toDestroy.Clear(); keep.Clear(); sceneBuilders.Clear(); prefabBuilders.Clear();
			deferWake = prefabBuild = 0; pendingScene = null; fixedAccumulator = 0; ActiveScene = null; QuitRequested = false; ExceptionCount = 0;
			Time.Reset();
			// Unity seeds Random differently at each start. Here every reset seeds it with the
			// given value, 1 unless another is passed, so a run repeats its random numbers.
			Random.InitState(seed);
			Input.Reset();
			PlayerPrefs.Open(prefsFile);
		}

		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }
		public static void RegisterPrefab(string path, Func<GameObject> builder) { prefabBuilders[path] = builder; }
		/// Any other asset at a Resources path (a sound, a sprite), made when first loaded.
		public static void RegisterAsset(string path, Func<Object> builder) { prefabBuilders[path] = builder; }
		public static bool HasScene(string name) { return sceneBuilders.ContainsKey(name); }

		/// A prefab or asset: built once by its registered builder, kept out of the scene, never woken.
		public static Object Prefab(string path)
		{
			Object asset;
			if (prefabs.TryGetValue(path, out asset)) return asset;
			Func<Object> builder;
			if (!prefabBuilders.TryGetValue(path, out builder)) return null;
			prefabBuild++;
			try { asset = builder(); } finally { prefabBuild--; }
			prefabs[path] = asset;
			return asset;
		}

		/// Builds a scene now: every object is built first, then all of them get Awake and OnEnable.
		public static void LoadSceneNow(string name)
		{
			foreach (var go in new List<GameObject>(scene))
				if (go.transform.parent == null && !keep.Contains(go)) DestroyNow(go);
			scene.RemoveAll(g => g.destroyed);
			Action builder;
			if (!sceneBuilders.TryGetValue(name, out builder)) throw new ArgumentException("Scene '" + name + "' is not registered");
			ActiveScene = name;
			deferWake++;
			var before = new HashSet<GameObject>(scene);
			try { builder(); } finally { deferWake--; }
			foreach (var go in new List<GameObject>(scene))
				if (!before.Contains(go)) WakeObject(go);
		}
		internal static void RequestScene(string name) { pendingScene = name; }

		internal static void Register(GameObject go)
		{
			go.order = nextOrder++;
			if (prefabBuild > 0) return;
			go.inScene = true;
			scene.Add(go);
		}
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (var go in scene.ToArray()) if (!go.destroyed) yield return go;
		}
		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (var go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { yield return go; continue; }
				foreach (var c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- lifecycle ----
		static bool Live(GameObject go) { return go.inScene && deferWake == 0 && !go.destroyed; }
		internal static void ComponentAdded(Component c)
		{
			if (Live(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
		}
		static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			}
			if (c.IsEnabledForUpdate) Call(c, "OnEnable");
		}
		static void WakeObject(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) if (!c.awoken) Wake(c);
		}
		static void Subtree(Transform t, List<GameObject> l)
		{
			l.Add(t.gameObject);
			foreach (var c in t.children) Subtree(c, l);
		}
		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			if (!Live(root)) return;
			var all = new List<GameObject>();
			Subtree(root.transform, all);
			foreach (var go in all)
			{
				if (go.destroyed || (go != root && !go.m_ActiveSelf)) continue;
				if (go.activeInHierarchy != nowActive) continue;
				foreach (var c in go.components.ToArray())
				{
					if (c.destroyed) continue;
					if (nowActive) { if (!c.awoken) Wake(c); else if (c.IsEnabledForUpdate) Call(c, "OnEnable"); }
					else
					{
						if (c.awoken && c.IsEnabledForUpdate) Call(c, "OnDisable");
						var mb = c as MonoBehaviour;
						if (mb != null) mb.StopAllCoroutines();
					}
				}
			}
		}
		internal static void ParentChanged(Transform t, bool wasActive)
		{
			var go = t.gameObject;
			if (!go.inScene && t.parent != null && t.parent.gameObject.inScene)
			{
				// An object built out of the scene joins it through its new parent.
				var all = new List<GameObject>();
				Subtree(t, all);
				foreach (var g in all) { g.inScene = true; if (!scene.Contains(g)) scene.Add(g); }
				if (deferWake == 0) foreach (var g in all) WakeObject(g);
				return;
			}
			if (wasActive != go.activeInHierarchy) ActivationChanged(go, !wasActive);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[(type, name)] = m;
			return m;
		}
		/// Sends a message (Awake, Update, OnTriggerEnter, ...) to a script, as the engine does; an exception is logged, not thrown.
		public static void Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour)) return;
			var m = FindMethod(c.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				var e = r as IEnumerator;
				if (e != null) ((MonoBehaviour)c).StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
		}
		internal static void LogException(Exception ex)
		{
			ExceptionCount++;
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		internal static void KeepOnLoad(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			// Here any object keeps its whole root hierarchy. Unity's DontDestroyOnLoad works only
			// on root objects and warns when given a child.
			if (go != null) keep.Add(go.transform.root.gameObject);
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy && Live(go)) ActivationChanged(go, false);
				var all = new List<GameObject>();
				Subtree(go.transform, all);
				foreach (var g in all)
				{
					foreach (var c in g.components.ToArray())
					{
						if (c.awoken) Call(c, "OnDestroy");
						c.destroyed = true;
					}
					g.destroyed = true;
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
				foreach (var g in all) keep.Remove(g);
				return;
			}
			var comp = o as Component;
			if (comp != null)
			{
				// Unity refuses to destroy a Transform and logs an error. This stub destroys its
				// whole GameObject instead.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				if (comp.awoken && comp.gameObject.activeInHierarchy && comp.IsEnabledForUpdate) Call(comp, "OnDisable");
				if (comp.awoken) Call(comp, "OnDestroy");
				var mb = comp as MonoBehaviour;
				if (mb != null) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		// ---- frames ----
		static List<Component> LiveComponents()
		{
			var l = new List<Component>();
			foreach (var go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.components) if (!c.destroyed && c.awoken) l.Add(c);
			return l;
		}
		static void StartIfNeeded(Component c)
		{
			if (c.started || c.destroyed || !c.IsEnabledForUpdate || !c.gameObject.activeInHierarchy) return;
			c.started = true;
			Call(c, "Start");
		}
		static bool Runs(Component c) { return !c.destroyed && c.IsEnabledForUpdate && c.gameObject.activeInHierarchy; }

		/// Runs one frame of 1/60 s of real time.
		public static void Frame()
		{
			// Every frame lasts exactly 1/60 s here, with no real clock behind it. Unity's frame
			// length follows the actual frame rate.
			Time.BeginFrame(1f / 60f);
			foreach (var c in LiveComponents()) StartIfNeeded(c);
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.InFixedStep(true);
				foreach (var c in LiveComponents()) { StartIfNeeded(c); if (Runs(c)) Call(c, "FixedUpdate"); }
				foreach (var c in LiveComponents()) if (Runs(c)) c.EngineFixedUpdate(Time.fixedDeltaTime);
				Physics.Simulate(Time.fixedDeltaTime);
				Time.InFixedStep(false);
			}
			foreach (var c in LiveComponents()) { StartIfNeeded(c); if (Runs(c)) Call(c, "Update"); }
			RunInvokes();
			RunCoroutines();
			foreach (var c in LiveComponents()) if (Runs(c)) c.EngineUpdate(Time.deltaTime);
			foreach (var c in LiveComponents()) if (Runs(c) && c.started) Call(c, "LateUpdate");
			GUI.drawn.Clear();
			// OnGUI runs once per frame here. Unity calls it several times a frame, once for each
			// layout, repaint and input event.
			foreach (var c in LiveComponents()) if (Runs(c) && c.started) Call(c, "OnGUI");
			EndFrame();
		}
		/// The application gains or loses focus (the host's window or the phone's app switcher).
		public static void Focus(bool focus)
		{
			foreach (var c in LiveComponents()) Call(c, "OnApplicationFocus", focus);
		}
		public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
		public static void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds * 60f)); }

		static void RunInvokes()
		{
			foreach (var go in SceneObjects())
				foreach (var c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || !mb.awoken || mb.invokes.Count == 0) continue;
					foreach (var inv in mb.invokes.ToArray())
					{
						if (inv.time > Time.time + 1e-5f || !mb.invokes.Contains(inv)) continue;
						if (inv.repeat > 0) inv.time += inv.repeat; else mb.invokes.Remove(inv);
						Call(mb, inv.method);
					}
				}
		}
		static void RunCoroutines()
		{
			foreach (var go in SceneObjects())
				foreach (var c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || mb.coroutines.Count == 0) continue;
					foreach (var co in mb.coroutines.ToArray()) if (!co.done) StepCoroutine(co, true);
				}
		}
		internal static void StepCoroutine(Coroutine co, bool frame = false)
		{
			if (frame)
			{
				if (co.waitingOn is Coroutine && !((Coroutine)co.waitingOn).done) return;
				if (co.waitingOn is WaitForSeconds && Time.time + 1e-5f < co.waitUntil) return;
				if (co.waitingOn is WaitForSecondsRealtime && Time.realtimeSinceStartup + 1e-5f < co.waitUntil) return;
			}
			co.waitingOn = null;
			while (co.stack.Count > 0 && !co.done)
			{
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); more = false; co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				// Any other yielded value, such as null, WaitForFixedUpdate or WaitForEndOfFrame,
				// resumes in the next frame's pass after Update. Unity resumes a
				// WaitForFixedUpdate after the next fixed step and a WaitForEndOfFrame at the end
				// of the same frame.
				co.waitingOn = y;
				if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				if (y is WaitForSecondsRealtime) co.waitUntil = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds;
				return;
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}

		static void EndFrame()
		{
			var due = toDestroy.FindAll(p => p.Value <= Time.time + 1e-5f);
			toDestroy.RemoveAll(p => p.Value <= Time.time + 1e-5f);
			foreach (var p in due) DestroyNow(p.Key);
			scene.RemoveAll(g => g.destroyed);
			Input.EndFrame();
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadSceneNow(s);
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldPositionStays)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			prefabBuild++;
			GameObject copy;
			try { copy = CloneHierarchy(srcGo.transform, map).gameObject; }
			finally { prefabBuild--; }
			foreach (var kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			copy.name = srcGo.name + "(Clone)";
			var t = copy.transform;
			if (parent != null)
			{
				t.m_Parent = parent; parent.children.Add(t);
				if (worldPositionStays) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
			}
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			bool toScene = parent == null || parent.gameObject.inScene;
			if (toScene)
			{
				var all = new List<GameObject>();
				Subtree(t, all);
				foreach (var g in all) { g.inScene = true; scene.Add(g); }
				if (deferWake == 0) foreach (var g in all) WakeObject(g);
			}
			return original is GameObject ? (Object)copy : (Object)map[original];
		}
		static Transform CloneHierarchy(Transform src, Dictionary<object, object> map)
		{
			var sg = src.gameObject;
			var go = new GameObject(sg.name, src is RectTransform ? new[] { typeof(RectTransform) } : null);
			go.tag = sg.tag; go.layer = sg.layer; go.m_ActiveSelf = sg.m_ActiveSelf;
			go.transform.CopyFrom(src);
			map[sg] = go; map[src] = go.transform;
			foreach (var c in sg.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (var ch in src.children)
			{
				if (ch.destroyed) continue;
				var nt = CloneHierarchy(ch, map);
				nt.m_Parent = go.transform; go.transform.children.Add(nt);
			}
			return go.transform;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(src);
					bool engineField = t.Assembly == engineAssembly;
					bool serialized = engineField || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
					if (t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Object))
					{
						if (f.Name == "m_GameObject" || f.Name == "awoken" || f.Name == "started" || f.Name == "destroyed") continue;
						if (t == typeof(MonoBehaviour)) v = null;
					}
					// Inside a plain object every field is copied, private ones too. Unity
					// serializes only public or SerializeField fields of a class marked
					// Serializable, and leaves an unmarked class to its initialiser.
					if (!serialized && !(src is Component)) serialized = true;
					f.SetValue(dst, serialized ? CopyValue(v, map, f.FieldType) : DefaultOf(f.FieldType, dst, f));
				}
			}
			if (dst is MonoBehaviour)
			{
				var mb = (MonoBehaviour)dst;
				mb.invokes = new List<MonoBehaviour.Invocation>();
				mb.coroutines = new List<Coroutine>();
			}
		}
		static object DefaultOf(Type t, object dst, FieldInfo f)
		{
			// A field Unity does not serialize keeps what the script's initialiser gives it.
			var fresh = freshCache.TryGetValue(dst.GetType(), out var o) ? o : (freshCache[dst.GetType()] = TryCreate(dst.GetType()));
			return fresh != null ? CopyValue(f.GetValue(fresh), new Dictionary<object, object>(ReferenceEqualityComparer.Instance), t) : (t.IsValueType ? Activator.CreateInstance(t) : null);
		}
		static readonly Dictionary<Type, object> freshCache = new Dictionary<Type, object>();
		static object TryCreate(Type t)
		{
			prefabBuild++;
			try { return Activator.CreateInstance(t, true); } catch { return null; } finally { prefabBuild--; }
		}
		static object CopyValue(object v, Dictionary<object, object> map, Type declared)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object m;
			// A plain object reached through two fields stays one shared object in the clone.
			// Unity's serializer, without SerializeReference, gives each field its own copy.
			if (map.TryGetValue(v, out m)) return m;
			if (v is Object) return v;
			var type = v.GetType();
			if (type.IsValueType) return v;
			// Unity does not serialize delegate fields, so its clone keeps the initialiser's
			// value. Here the delegate is copied and, when its target is inside the cloned
			// hierarchy, bound to the copy.
			if (v is Delegate)
			{
				var d = (Delegate)v;
				if (d.Target != null && map.TryGetValue(d.Target, out m)) return Delegate.CreateDelegate(d.GetType(), m, d.Method);
				return d;
			}
			if (v is Array)
			{
				var a = (Array)v;
				var na = Array.CreateInstance(type.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, type.GetElementType()), i);
				return na;
			}
			if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				var l = (IList)Activator.CreateInstance(type);
				map[v] = l;
				foreach (var e in (IList)v) l.Add(CopyValue(e, map, null));
				return l;
			}
			// Unity does not serialize dictionaries, so its clone gets the field's initial value.
			// Here the entries are copied one by one.
			if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				var dct = (IDictionary)Activator.CreateInstance(type);
				map[v] = dct;
				foreach (DictionaryEntry e in (IDictionary)v) dct[CopyValue(e.Key, map, null)] = CopyValue(e.Value, map, null);
				return dct;
			}
			if (type.Namespace != null && type.Namespace.StartsWith("System")) return v;
			var n = RuntimeHelpers.GetUninitializedObject(type);
			map[v] = n;
			CopyFields(v, n, map);
			return n;
		}
	}
}
