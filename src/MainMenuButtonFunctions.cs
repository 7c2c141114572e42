/*
 * Button handlers for the main menu, each acting on the MainMenuControl on the same object. They
 * set menu.mode, swap screens or prompts, and snap the cursor to a button of the new view. A save
 * slot either loads into the globe scene or is erased after a confirm prompt that returns the
 * cursor to that slot. Language and resolution step through their lists with wrap-around, and a
 * resolution change waits on a keep-or-revert prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections.Generic;

public class MainMenuButtonFunctions : MonoBehaviour {

	private MainMenuControl menu;

	void Awake () {
		menu = GetComponent<MainMenuControl>();
	}

	public void Play () {
		menu.mode = "play";
		menu.mainmenuScreen.SetActive(false);
		menu.playScreen.SetActive(true);
		menu.cursorIndex = 0;
		// playXindex 0 is the load column and 1 the erase column, as CloseErasePrompt uses them.
		menu.playXindex = 0;
		menu.SnapCursorToButton(menu.loadButtons[0]);
	}

	public void OpenSettings () {
		menu.mode = "settings";
		menu.mainmenuScreen.SetActive(false);
		menu.settingsScreen.SetActive(true);
		menu.cursorIndex = 0;
		menu.SnapCursorToButton(menu.settingsButtons[0]);
	}

	public void Credits () {
		menu.mode = "credits";
		menu.creditScreens[0].SetActive(true);
	}

	public void RemotePlayInfo () {
		menu.mode = "RemotePlayInfo";
		menu.remotePlayScreen.SetActive(true);
	}

	public void Exit () {
		menu.mode = "exit";
		// Time scale 0 freezes scaled time while the exit prompt is open.
		Time.timeScale = 0;
		menu.exitPrompt.SetActive(true);
	}

	public void BackToMain () {
		menu.playScreen.SetActive(false);
		menu.settingsScreen.SetActive(false);
		menu.mainmenuScreen.SetActive(true);
		menu.mode = "main";
		menu.cursorIndex = 0;
		menu.SnapCursorToButton(menu.mainmenutButtons[0]);
	}

	public void LoadSlot (int slot) {
		// A slot whose "Empty_" key is 0, or missing, is wiped before loading.
		if (FileBasedPrefs.GetInt("Empty_" + slot, 0) == 0) {
			SaveSystem.EraseGame(slot);		// a new slot starts at level 1
		}
		// The unlock list starts fresh and empty before LoadGame runs.
		Settings.metagame.levelsToBeUnlocked = new List<int>();
		SaveSystem.LoadGame(slot);
		SceneManager.LoadScene("globe");
	}

	public void EraseSlot (int slot) {
		menu.saveSlotToErase = slot;
		menu.mode = "eraseprompt";
		menu.erasePanel.SetActive(true);
		// The cursor lands on the prompt button at erasePromptPos, which is kept from earlier
		// prompts.
		menu.SnapCursorToButton(menu.erasePromptButtons[menu.erasePromptPos]);
	}

	public void ConfirmErase () {
		SaveSystem.EraseGame(menu.saveSlotToErase);
		RefreshSlots();
		CloseErasePrompt();
	}

	public void CloseErasePrompt () {
		menu.erasePanel.SetActive(false);
		menu.mode = "play";
		// The cursor returns to the row of the slot just handled, read before saveSlotToErase is
		// reset to -1. If that slot's erase button is hidden, the cursor goes to its load button
		// instead.
		menu.cursorIndex = menu.saveSlotToErase;
		menu.saveSlotToErase = -1;
		if (menu.eraseButtons[menu.cursorIndex].gameObject.activeSelf) {
			menu.playXindex = 1;
			menu.SnapCursorToButton(menu.eraseButtons[menu.cursorIndex]);
		} else {
			menu.playXindex = 0;
			menu.SnapCursorToButton(menu.loadButtons[menu.cursorIndex]);
		}
	}

	public void ChangeLanguage (int direction) {
		List<string> languages = Settings.languages.localizations;
		// Count is added before % so that stepping back from the first entry wraps: with 3
		// languages, index 0 and direction -1, (0 - 1 + 3) % 3 = 2.
		int index = (languages.IndexOf(Settings.languages.language) + direction + languages.Count) % languages.Count;
		Settings.languages.language = languages[index];
		menu.languageText.text = Settings.languages.language;

		Transform screens = menu.mainmenuScreen.transform.parent;		// the hidden screens re-localise too
		foreach (Localize l in screens.GetComponentsInChildren<Localize>(true)) {
			l.Loc();
		}
		foreach (Localize_PlainText l in screens.GetComponentsInChildren<Localize_PlainText>(true)) {
			l.Loc();
		}
		RefreshSlots();
	}

	public void FlipResolutions (int direction) {
		Resolution[] resolutions = Screen.resolutions;
		// The old resolution is kept so RevertResolution can restore it.
		menu.oldResolution = Screen.currentResolution;
		int index = System.Array.FindIndex(resolutions, r => r.width == menu.oldResolution.width && r.height == menu.oldResolution.height);
		// The double modulo wraps both ways: 5 sizes, index 0 and direction -1 give (-1 % 5 + 5) %
		// 5 = 4. A size not in the list (index -1) with direction 1 lands on 0.
		index = ((index + direction) % resolutions.Length + resolutions.Length) % resolutions.Length;
		Screen.SetResolution(resolutions[index].width, resolutions[index].height, Screen.fullScreen);

		menu.resopromptText.text = resolutions[index].width + " x " + resolutions[index].height;
		menu.resoPanel.SetActive(true);
		menu.mode = "resoprompt";
		menu.SnapCursorToButton(menu.resoPromptButtons[menu.resoPromptPos]);
	}

	public void KeepResolution () {
		menu.resoPanel.SetActive(false);
		menu.mode = "settings";
		menu.SnapCursorToButton(menu.settingsButtons[menu.cursorIndex]);
	}

	public void RevertResolution () {
		Screen.SetResolution(menu.oldResolution.width, menu.oldResolution.height, Screen.fullScreen);
		// The prompt is closed through KeepResolution, which also returns to the settings screen.
		KeepResolution();
	}

	public void SwitchKeys (int controlSetIndex) {		// keyboard sets 0 and 5; pads use Y in MainMenuControl
		ChangeKeysControl changeKeys = menu.switchKmenu.GetComponent<ChangeKeysControl>();
		changeKeys.controlSet = Settings.metagame.controlSets[controlSetIndex];
		changeKeys.oldControlSet = Settings.metagame.controlSets[controlSetIndex];
		changeKeys.controlSetIndex = controlSetIndex;
		string keysString = Settings.languages.GetLocString(Settings.languages.language, "0024");
		string setX = Settings.languages.GetLocString(Settings.languages.language, "0025");
		// Set 0 is titled as set 1, and any other index as set 2.
		menu.switchKmenu.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = keysString + (controlSetIndex == 0 ? " 1 " : " 2 ") + setX;
		menu.mode = "switchkeys";
		menu.settingsScreen.SetActive(false);
		menu.switchKmenu.SetActive(true);
	}

	public void TestSave2 () {
		SaveSystem.TestSave2(Settings.metagame.saveSlot);
		RefreshSlots();
	}

	void RefreshSlots () {		// star totals for used slots, "empty" and no erase button for the others
		// All three slots are reset first, then MainMenuControl refills them, so a slot just
		// erased keeps none of its old text.
		for (int i = 0; i < 3; i++) {
			menu.eraseButtons[i].gameObject.SetActive(true);
			menu.loadButtons[i].GetChild(1).GetComponent<TextMeshProUGUI>().text = string.Empty;
		}
		menu.CalculateStarAmounts();
		menu.CheckEraseButtons();
	}
}
