// Stand-in for Unity's player loop (plain: lifecycle calls by reflection, hierarchy cloning, deferred destroy, scene switching).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine {
	internal static class Engine {
		internal sealed class Life { internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy; }
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Component> pending = new List<Component>();
		static List<(Component c, Action a)> fixers = new List<(Component, Action)>(), updaters = new List<(Component, Action)>(), laters = new List<(Component, Action)>();
		static readonly Dictionary<Type, List<Component>> byType = new Dictionary<Type, List<Component>>();
		static readonly Dictionary<Type, List<Component>[]> kinds = new Dictionary<Type, List<Component>[]>();
		static bool killed;
		static List<Object> doomed = new List<Object>();
		static List<(Object o, double t)> timed = new List<(Object, double)>();
		internal static int deferring;
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int activeScene = -1, nextScene = -1;
		static readonly Dictionary<Type, Life> lives = new Dictionary<Type, Life>();
		static readonly Dictionary<(Type, string), MethodInfo[]> receivers = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly HashSet<Type> core = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		internal static void Clear() {
			foreach (GameObject g in objects.ToArray()) Kill(g, false);
			objects.Clear(); pending.Clear(); fixers.Clear(); updaters.Clear(); laters.Clear(); byType.Clear(); kinds.Clear(); doomed.Clear(); timed.Clear(); scenes.Clear();
			deferring = 0; activeScene = nextScene = -1;
		}

		// Lifecycle
		static Life L(Component c) {
			if (c.life != null) return c.life;
			Type t = c.GetType();
			if (!lives.TryGetValue(t, out Life l)) {
				lives[t] = l = new Life();
				foreach (FieldInfo f in typeof(Life).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) {
					for (Type k = t; !core.Contains(k) && f.GetValue(l) == null; k = k.BaseType) f.SetValue(l, k.GetMethod(f.Name, All, null, Type.EmptyTypes, null));
				}
			}
			return c.life = l;
		}
		internal static void Register(Component c) {
			if (!byType.TryGetValue(c.GetType(), out List<Component> l)) { byType[c.GetType()] = l = new List<Component>(); kinds.Clear(); }
			l.Add(c);
		}
		static void Purge() {
			if (!killed) return;
			killed = false;
			objects.RemoveAll(g => g.destroyed); fixers.RemoveAll(e => e.c.destroyed); updaters.RemoveAll(e => e.c.destroyed); laters.RemoveAll(e => e.c.destroyed);
			foreach (List<Component> l in byType.Values) l.RemoveAll(c => c.destroyed);
		}
		static void Bind(Component c, MethodInfo m, List<(Component, Action)> into) {
			if (m != null) into.Add((c, m.ReturnType == typeof(void) ? (Action)m.CreateDelegate(typeof(Action), c) : () => Call(c, m)));
		}
		internal static void Call(Component c, MethodInfo m, object[] args = null) {
			if (m == null) return;
			try { if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e); }
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException ?? x); }
		}
		static bool Enabled(Component c) => !(c is Behaviour b) || b.en;
		internal static bool Live(GameObject g) {
			for (Transform t = g.tr; ; t = t.parentT) { if (!t.go.active || t.go.destroyed) return false; if (t.parentT is null) return !t.go.asset; }
		}
		static void Wake(Component c) {
			if (c is Transform || c.destroyed || !c.go.activeInHierarchy) return;
			if (!c.awoken) { Life l = L(c); c.awoken = true; Bind(c, l.FixedUpdate, fixers); Bind(c, l.Update, updaters); Bind(c, l.LateUpdate, laters); pending.Add(c); Call(c, l.Awake); }
			if (!c.onEnabled && Enabled(c) && !c.destroyed && c.go.activeInHierarchy) { c.onEnabled = true; Call(c, L(c).OnEnable); }
		}
		static void Sleep(Component c) {
			if (c is MonoBehaviour mb) Coroutines.Stop(mb, k => true);
			if (c.onEnabled) { c.onEnabled = false; Call(c, L(c).OnDisable); }
		}
		internal static void Activate(GameObject g) {
			foreach (Component c in g.comps.ToArray()) Wake(c);
			foreach (Transform t in g.tr.children.ToArray()) if (t.go.active && g.activeInHierarchy) Activate(t.go);
		}
		static void Deactivate(GameObject g) {
			foreach (Component c in g.comps.ToArray()) Sleep(c);
			foreach (Transform t in g.tr.children.ToArray()) if (t.go.active) Deactivate(t.go);
		}
		internal static void Added(Component c) { if (deferring == 0 && !c.go.IsAsset) Wake(c); }
		internal static void ActiveChanged(GameObject g, bool was) {
			bool now = g.activeInHierarchy;
			if (deferring > 0 || was == now || g.IsAsset) return;
			if (now) Activate(g); else Deactivate(g);
		}
		internal static void EnabledChanged(Behaviour b) {
			if (deferring > 0 || !b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
			if (b.en) Wake(b); else if (b.onEnabled) { b.onEnabled = false; Call(b, L(b).OnDisable); }
		}
		static void Starts() {
			for (int i = 0, n = pending.Count; i < n; i++) {
				Component c = pending[i];
				if (!c.started && !c.destroyed && Enabled(c) && c.go.activeInHierarchy) { c.started = true; Call(c, L(c).Start); }
			}
			pending.RemoveAll(c => c.started || c.destroyed);
		}
		static void Tick(List<(Component c, Action a)> list) {
			for (int i = 0, n = list.Count; i < n; i++) {
				(Component c, Action a) = list[i];
				if (c.started && !c.destroyed && Enabled(c) && c.go.activeInHierarchy) try { a(); } catch (Exception x) { Debug.LogException(x is TargetInvocationException t ? t.InnerException : x); }
			}
		}

		// The frame
		internal static void Frame() {
			Input.Next();
			Time.frames++; Time.ut += Time.step; Time.t += Time.step * Time.timeScale;
			Starts();
			// Fixed steps run until fixed time catches up, with no cap like Unity's maximum
			// allowed timestep.
			while (Time.ft + Time.fstep <= Time.t + 1e-9) {
				Time.ft += Time.fstep; Time.inFixed = true;
				try { Tick(fixers); Physics.Step(); } finally { Time.inFixed = false; }
			}
			Tick(updaters);
			Coroutines.Run(false);
			Tick(laters);
			Coroutines.Run(true);
			for (int i = timed.Count - 1; i >= 0; i--) if (timed[i].t <= Time.t + 1e-6) { Destroy(timed[i].o, 0f); timed.RemoveAt(i); }
			while (doomed.Count > 0) { Object[] d = doomed.ToArray(); doomed.Clear(); foreach (Object o in d) Kill(o, true); }
			Purge();
			if (nextScene >= 0) { int s = nextScene; nextScene = -1; LoadNow(s); }
		}

		// Scenes and host builds
		internal static void LoadNow(int index) {
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.tr.parentT is null && !g.keep && !g.asset) Kill(g, true);
			Purge();
			activeScene = index;
			Build(scenes[index].build);
		}
		internal static void Build(Action build) {
			deferring++;
			try { build?.Invoke(); } finally { deferring--; }
			objects.RemoveAll(g => g.destroyed || g.IsAsset);
			if (deferring == 0) foreach (GameObject g in objects.ToArray()) if (g.tr.parentT is null && g.active && !g.destroyed) Activate(g);
		}

		// Destroy
		internal static void Destroy(Object o, float t) {
			if (o is null || o.destroyed) return;
			if (t > 0f) timed.Add((o, Time.t + t));
			else if (!o.dying) { o.dying = true; doomed.Add(o); }
		}
		internal static void Kill(Object o, bool callbacks) {
			if (o.destroyed) return;
			killed = true;
			if (o is GameObject g) {
				if (callbacks && g.activeInHierarchy && !g.IsAsset) Deactivate(g);
				if (!(g.tr.parentT is null)) g.tr.parentT.children.Remove(g.tr);
				g.tr.parentT = null;
				KillTree(g, callbacks);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) {
				if (callbacks) { Sleep(c); if (c.awoken) Call(c, L(c).OnDestroy); }
				if (c is MonoBehaviour mb) Coroutines.Stop(mb, k => true);
				c.destroyed = true; c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void KillTree(GameObject g, bool callbacks) {
			g.destroyed = true;
			foreach (Component c in g.comps.ToArray()) {
				if (callbacks && c.awoken && !c.destroyed) Call(c, L(c).OnDestroy);
				if (c is MonoBehaviour mb) Coroutines.Stop(mb, k => true);
				c.destroyed = true;
			}
			foreach (Transform t in g.tr.children.ToArray()) KillTree(t.go, callbacks);
		}

		// Finding
		internal static List<Object> FindAll(Type type) {
			var r = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject))) foreach (GameObject g in objects) if (Live(g)) r.Add(g);
			if (!kinds.TryGetValue(type, out List<Component>[] ls)) kinds[type] = ls = byType.Where(k => type.IsAssignableFrom(k.Key)).Select(k => k.Value).ToArray();
			foreach (List<Component> l in ls) foreach (Component c in l) if (!c.destroyed && Live(c.go)) r.Add(c);
			return r;
		}
		internal static GameObject FindGo(string path) {
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects) {
				if (g._name != parts[parts.Length - 1] || !Live(g)) continue;
				Transform t = g.tr; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parentT; ok = !(t is null) && t.go._name == parts[i]; }
				if (ok && (!path.StartsWith("/") || t.parentT is null)) return g;
			}
			return null;
		}

		// Messages
		internal static void Message(GameObject g, string name, object arg, SendMessageOptions options, bool broadcast) {
			bool any = false;
			foreach (GameObject o in broadcast ? g.GetComponentsInChildren<Transform>().Select(t => t.go).ToArray() : g.activeInHierarchy ? new[] { g } : new GameObject[0])
				foreach (Component c in o.comps.ToArray()) {
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = Receiver(c.GetType(), name, arg);
					if (m == null) continue;
					any = true;
					ParameterInfo[] ps = m.GetParameters();
					Call(c, m, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		static MethodInfo Receiver(Type type, string name, object arg) {
			if (!receivers.TryGetValue((type, name), out MethodInfo[] ms)) {
				var l = new List<MethodInfo>();
				for (Type k = type; !core.Contains(k); k = k.BaseType) l.AddRange(k.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				receivers[(type, name)] = ms = l.ToArray();
			}
			return ms.FirstOrDefault(m => arg != null && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				?? ms.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? ms.FirstOrDefault(m => arg == null);
		}

		// Instantiate
		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, bool hasParent) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src is null) { Object o = original.Copy(); o._name = original._name + "(Clone)"; o.dying = false; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var comps = new List<Component>();
			GameObject g = Tree(src, map, comps);
			g._name = src._name + "(Clone)";
			foreach (Component c in comps) CopyFields(c, map[c], map);
			Transform t = g.tr;
			if (pos.HasValue || !hasParent || worldStays) { t.lp = pos ?? src.tr.position; t.lr = rot ?? src.tr.rotation; }
			if (!(parent is null)) {
				t.parentT = parent; parent.children.Add(t);
				if (pos.HasValue || worldStays) { t.position = pos ?? src.tr.position; t.rotation = rot ?? src.tr.rotation; }
			}
			if (deferring == 0 && !g.IsAsset && g.activeInHierarchy) Activate(g);
			return (Object)map[original];
		}
		static GameObject Tree(GameObject s, Dictionary<object, object> map, List<Component> comps) {
			var g = new GameObject(s._name) { tag = s.tag, layer = s.layer, active = s.active };
			map[s] = g;
			foreach (Component c in s.comps) {
				Component n;
				if (c is Transform st) { Transform nt = c is RectTransform ? Transform.ToRect(g) : g.tr; nt.lp = st.lp; nt.lr = st.lr; nt.ls = st.ls; n = nt; }
				else { n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.comps.Add(n); Register(n); }
				map[c] = n; comps.Add(c);
			}
			foreach (Transform ch in s.tr.children) { GameObject cg = Tree(ch.go, map, comps); cg.tr.parentT = g.tr; g.tr.children.Add(cg.tr); }
			return g;
		}
		/// <summary>
		/// Every instance field of the component's own types is copied, private and non-serialized
		/// ones too; Unity's Instantiate copies only serialized fields.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			for (Type k = from.GetType(); !core.Contains(k); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(All)) f.SetValue(to, Map(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).en = b.en;
		}
		static object Map(object v, Dictionary<object, object> map) {
			if (v is null) return null;
			if (map.TryGetValue(v, out object r)) return r;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a) {
				var n = (Array)a.Clone();
				if (!t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Map(e, map));
				return n;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.Assembly != typeof(object).Assembly) {
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n; CopyFields(v, n, map);
				return n;
			}
			// Dictionaries and other unmapped class instances end up shared by the original and
			// the clone; Unity does not copy fields it cannot serialize.
			return v;
		}
	}
}
