// Stand-in for Unity's SceneManager and Scene (plain: scenes are host-registered build actions; a load happens at the end of the frame).
using System;
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex { get; internal set; }
		public string name => buildIndex >= 0 && buildIndex < Engine.scenes.Count ? Engine.scenes[buildIndex].name : "";
	}

	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			int i = Engine.scenes.FindIndex(s => string.Equals(s.name, sceneName, StringComparison.OrdinalIgnoreCase));
			if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
			else Engine.nextScene = i;
		}
		public static void LoadScene(int sceneBuildIndex) {
			if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
			else Engine.nextScene = sceneBuildIndex;
		}
		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
	}
}
