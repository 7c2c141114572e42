// Stand-in for Unity's GameObject and SendMessageOptions (plain: components, hierarchy activity, tags, Find, messages by reflection).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool active = true, asset, keep;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, whose setter throws for a
		/// tag not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			_name = name;
			tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			tr.go = this; comps.Add(tr); Engine.Register(tr); Engine.objects.Add(this);
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy { get { for (Transform t = tr; !(t is null); t = t.parentT) if (!t.go.active) return false; return true; } }
		internal bool IsAsset => tr.root.go.asset;
		public bool CompareTag(string t) => tag == t;
		public void SetActive(bool value) { if (value == active) return; bool was = activeInHierarchy; active = value; Engine.ActiveChanged(this, was); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			if (type == typeof(RectTransform)) return tr as RectTransform ?? Transform.ToRect(this);
			var c = (Component)Activator.CreateInstance(type);
			c.go = this; comps.Add(c); Engine.Register(c); Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() { foreach (Component c in comps) if (c is T x) return x; return default; }
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => Children<T>(includeInactive, true).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Children<T>(includeInactive, false).ToArray();
		public T GetComponentInParent<T>() { for (Transform t = tr; !(t is null); t = t.parentT) { T x = t.go.GetComponent<T>(); if (x != null) return x; } return default; }
		List<T> Children<T>(bool inactive, bool first) { var l = new List<T>(); if (inactive || activeInHierarchy) Collect(tr, inactive, first, l); return l; }
		static void Collect<T>(Transform t, bool inactive, bool first, List<T> into) {
			if (!inactive && !t.go.active) return;
			into.AddRange(t.go.comps.OfType<T>());
			foreach (Transform c in t.children) { if (first && into.Count > 0) return; Collect(c, inactive, first, into); }
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Message(this, methodName, value, options, false);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.Message(this, methodName, null, options, false);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.Message(this, methodName, parameter, options, true);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Engine.Message(this, methodName, null, options, true);

		public static GameObject Find(string name) => Engine.FindGo(name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws;
		/// FindGameObjectsWithTag below likewise returns an empty array where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && Engine.Live(g));
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && Engine.Live(g)).ToArray();
	}
}
