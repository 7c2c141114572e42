// The host's side of the engine stand-in (not a Unity API): registers scenes and assets, runs frames, presses keys, collects the log.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	public static class Host {
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;
		public static string PersistentDataPath;
		public static void Reset() {
			Engine.Clear(); Coroutines.all.Clear(); Resources.Clear(); Time.Reset(); Input.Clear();
			Screen.Reset(); QualitySettings.Reset(); Cursor.visible = true; Application.targetFrameRate = -1;
			Log.Clear(); QuitRequested = false;
		}
		public static void RegisterScene(string name, Action build) => Engine.scenes.Add((name, build));
		public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.builders[path] = build; Resources.assets.Remove(path); }
		public static void RegisterResource(string path, Object asset) { if (asset is GameObject g) { g.asset = true; Engine.objects.Remove(g); } Resources.assets[path] = asset; }
		public static GameObject Prefab(string name) { var g = new GameObject(name) { asset = true }; Engine.objects.RemoveAt(Engine.objects.Count - 1); return g; }
		public static void Start() => Engine.LoadNow(0);
		public static void Frame() => Engine.Frame();
		public static void Press(KeyCode key) => Input.Press(key);
		public static void Release(KeyCode key) => Input.Release(key);
	}
}
