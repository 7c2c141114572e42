// Stand-in for Unity's Debug (plain: messages go to Host.Log, nothing to the console; drawing does nothing).
using System;
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) => Host.Log.Add(Text(message));
		public static void LogWarning(object message) => Host.Log.Add("Warning: " + Text(message));
		public static void LogError(object message) => Host.Log.Add("Error: " + Text(message));
		public static void LogException(Exception exception) {
			// Keeps only the first stack-trace line.
			string at = exception.StackTrace?.Split('\n')[0].Trim();
			Host.Log.Add("Exception: " + exception.GetType().Name + ": " + exception.Message + (at == null ? "" : " (" + at + ")"));
		}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		static string Text(object m) => m is null ? "Null" : m.ToString();
	}
}
