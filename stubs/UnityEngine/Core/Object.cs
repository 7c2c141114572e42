// Stand-in for Unity's UnityEngine.Object (plain: name, destroyed state that compares == null, Instantiate/Destroy/Find statics).
using System;
using System.Linq;
namespace UnityEngine {
	public class Object {
		internal string _name = "";
		internal bool destroyed, dying;
		public string name { get => this is Component c ? c.go._name : _name; set { if (this is Component c) c.go._name = value; else _name = value; } }
		internal Object Copy() => (Object)MemberwiseClone();
		public static bool operator ==(Object a, Object b) { bool an = a is null || a.destroyed, bn = b is null || b.destroyed; return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, true, null, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null, null, true);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, null, null, true);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, position, rotation, false);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, true, position, rotation, true);
		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		/// <summary>
		/// The whole hierarchy's root is kept here even when a child is passed, unlike Unity, which
		/// applies this only to root objects or components on them and just warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { GameObject g = target as GameObject ?? (target as Component)?.go; if (!(g is null)) g.tr.root.go.keep = true; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => Engine.FindAll(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) { var l = Engine.FindAll(type); Array a = Array.CreateInstance(type, l.Count); for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i); return (Object[])a; }
	}
}
