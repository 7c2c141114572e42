// Stand-in for Unity's Application, Screen, Resolution, QualitySettings and Cursor (plain: keep what is set; paths under the program folder).
using System;
using System.IO;
namespace UnityEngine {
	public static class Application {
		public static int targetFrameRate = -1;
		public static bool isEditor => false;
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string persistentDataPath { get { string p = Host.PersistentDataPath ?? Path.Combine(dataPath, "persistent"); Directory.CreateDirectory(p); return p; } }
		public static void Quit() => Host.QuitRequested = true;
	}

	public struct Resolution {
		public int width, height, refreshRate;
		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;
		/// <summary>
		/// A fixed list, unlike Unity, which reports the display's own modes.
		/// </summary>
		public static Resolution[] resolutions => new[] { R(1280, 720), R(1600, 900), R(1920, 1080) };
		public static Resolution currentResolution => R(width, height);
		/// <summary>
		/// The size changes at once here; Unity applies a new resolution at the end of the frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
		static Resolution R(int w, int h) => new Resolution { width = w, height = h, refreshRate = 60 };
		internal static void Reset() { SetResolution(1920, 1080, true); }
	}

	public static class QualitySettings {
		static int level = 5;
		public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Math.Clamp(index, 0, 5);
		internal static void Reset() => level = 5;
	}

	public static class Cursor {
		public static bool visible = true;
	}
}
