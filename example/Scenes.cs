// The host's scene list (build order as in the game's build settings) and the prefabs Resources.Load asks for.
using UnityEngine;
using InControl;

public static partial class Scenes {
	public static void Register() {
		Host.RegisterScene("SaveMenu", SaveMenu);
		Host.RegisterScene("globe", Globe);
		Host.RegisterPrefab("InControl/InControl", InControlPrefab);
		Host.RegisterScene("level_01", Level);
		foreach (string n in LevelParts.Levels) Host.RegisterPrefab("Levels/" + n, () => LevelParts.LevelPrefab(n));
		foreach (string n in LevelParts.Planes) Host.RegisterPrefab("Planes/" + n, () => LevelParts.PlanePrefab(n));
		foreach (string n in LevelParts.Characters) Host.RegisterPrefab("Characters/" + n, () => LevelParts.CharacterPrefab(n));
		foreach (string n in LevelParts.LoadingScreens) Host.RegisterPrefab("LoadingScreens/" + n, () => LevelParts.LoadingScreenPrefab(n));
		foreach (string n in LevelParts.Backgrounds) Host.RegisterPrefab("Backgrounds/" + n, () => Host.Prefab(n));
		for (int i = 1; i <= 4; i++) Host.RegisterScene("Cinematic" + i, Cinematic(i));
	}

	// A scene or level booted straight into plays save slot 0: never saved, it is erased first, as the menu's LoadSlot does
	public static void EraseSlot0IfNeverSaved() {
		if (FileBasedPrefs.GetInt("Empty_0", 0) == 0) {
			SaveSystem.EraseGame(0);
		}
	}

	// The input system's object, kept across scenes: InControlMain with the pad glyphs.
	static GameObject InControlPrefab() {
		GameObject go = Host.Prefab("InControl");
		go.AddComponent<InControlManager>();
		InControlMain main = go.AddComponent<InControlMain>();
		for (int i = 0; i < main.buttonSprites.Length; i++) {
			main.buttonSprites[i] = new Sprite { name = "glyph" + i };
		}
		return go;
	}
}
