// Stand-in for Unity's Resources and TextAsset (plain: answers with what the host registered; a TextAsset is read from the Resources
// folder that the build copies beside the program, as the player reads its packed assets; unregistered art is a blank placeholder,
// an unknown prefab or text null).
using System;
using System.Collections.Generic;
using System.IO;
namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		internal static Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, Object> blanks = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static void Clear() { builders.Clear(); assets.Clear(); blanks.Clear(); }
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type systemTypeInstance) {
			Type type = systemTypeInstance;
			if (builders.TryGetValue(path, out Func<GameObject> build)) {
				builders.Remove(path);
				GameObject g = null;
				Engine.Build(() => { g = build(); if (!(g is null)) g.asset = true; });
				assets[path] = g;
			}
			if (assets.TryGetValue(path, out Object o) && !(o is null)) {
				if (type.IsInstanceOfType(o)) return o;
				if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			}
			if (type == typeof(TextAsset)) {
				string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
				return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) } : null;
			}
			if (type == typeof(Object) || type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
			string key = type.FullName + ":" + path;
			if (!blanks.TryGetValue(key, out Object b)) {
				blanks[key] = b = (Object)Activator.CreateInstance(type);
				b.name = path.Substring(path.LastIndexOf('/') + 1);
			}
			return b;
		}
	}
}
