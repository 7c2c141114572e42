using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as the host does, with its saves in a fresh folder, and finds the scene's objects.
static class Game {
	public static void Start(string scene = null, bool freshSaves = true) {
		if (freshSaves) {
			FreshSaves();
		}
		Program.Boot(scene);
	}

	public static void FreshSaves() {
		Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "galley-tests", Path.GetRandomFileName());
	}

	public static T Find<T>() where T : Object {
		return Object.FindObjectsOfType<T>().FirstOrDefault();
	}

	public static void Run(params string[] lines) {
		foreach (string line in lines) {
			Program.Run(line);
		}
	}
}
