// Stand-in for Unity's Random (seedable; Range(int,int) excludes max, Range(float,float) and value include 1).
namespace UnityEngine {
	public sealed class Random {
		static System.Random rng = new System.Random();
		static int lastSeed;
		/// <summary>
		/// Seeds System.Random, so a given seed yields different numbers than Unity.
		/// </summary>
		public static void InitState(int seed) { lastSeed = seed; rng = new System.Random(seed); }
		public static int seed { get => lastSeed; set => InitState(value); }
		public static float value => rng.Next(0x1000001) / (float)0x1000000;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max > min ? min + rng.Next(max - min) : max < min ? min - rng.Next(min - max) : min;
	}
}
