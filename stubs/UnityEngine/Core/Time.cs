// Stand-in for Unity's Time (plain: every frame lasts 1/60 s of real time; scaled time and fixed steps follow timeScale).
namespace UnityEngine {
	public static class Time {
		internal const double step = 1.0 / 60.0;
		internal static double t, ut, ft, fstep = step;
		internal static int frames;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime { get => (float)fstep; set => fstep = value; }
		public static float deltaTime => inFixed ? fixedDeltaTime : (float)(step * timeScale);
		public static float unscaledDeltaTime => (float)step;
		public static float time => (float)(inFixed ? ft : t);
		public static float fixedTime => (float)ft;
		public static float unscaledTime => (float)ut;
		public static float realtimeSinceStartup => (float)ut;
		public static int frameCount => frames;
		internal static void Reset() { t = ut = ft = 0; fstep = step; frames = 0; inFixed = false; timeScale = 1f; }
	}
}
