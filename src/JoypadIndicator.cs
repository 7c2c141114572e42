/*
 * Mirrors the connection state of input slots 1 to 4 onto four indicator objects and plays a sound
 * once for each new connection. Pressing F5 while time runs at normal speed clears all six slots.
 * In the globe or SaveMenu scene it then rebuilds keyboard slots 0 and 5 and loads their saved
 * bindings for the current save slot.
 */
using UnityEngine;
using InControl;
using UnityEngine.SceneManagement;

public class JoypadIndicator : MonoBehaviour {

	public AudioSource audio;
	public GameObject[] controllers = new GameObject[4];

	void Start (){

	}

	void Update () {
		// Slot i drives controllers[i - 1], so the array needs four entries; slots 0 and 5 have no
		// indicator here.
		for (int i = 1; i < 5; i ++) {
			if (Settings.metagame.inputDevices[i] != null) {
				// The per-slot flag makes the sound play only on the first frame a device appears,
				// and clearing it on disconnect arms it again.
				if (Settings.joyPadConnectedAudioPlayed[i] == false) {
					Settings.joyPadConnectedAudioPlayed[i] = true;
					audio.Play();
				}
				controllers[i -1].SetActive(true);
			}else{
				Settings.joyPadConnectedAudioPlayed[i] = false;
				controllers[i -1].SetActive(false);
			}
		}

		// Requiring timeScale 1 stops F5 from acting while time is scaled, for example at 0.
		if (Input.GetKeyUp(KeyCode.F5) && Time.timeScale == 1) {
			for (int i = 0; i < 6; i++) {//reset players
				Settings.metagame.inputDevices[i] = null;
			}
			// In any other scene every slot stays empty after the reset, the keyboard slots
			// included.
			if (SceneManager.GetActiveScene().name.Equals("globe") || SceneManager.GetActiveScene().name.Equals("SaveMenu")) {
				if (SceneManager.GetActiveScene().name.Equals("globe")) {
					GlobeControl gc = Camera.main.GetComponent<GlobeControl>();
					gc.levelSetup.ResetCharSelection();
				}
				Settings.metagame.inputDevices[0] = new InputDevice();//setup keyboardlayout
				Settings.metagame.controlSets[0] = new ControlSet(0, null);
				Settings.metagame.controlSets[0].ListenOptions = new BindingListenOptions();
				Settings.metagame.controlSets[0].ListenOptions.IncludeControllers = false;
				Settings.metagame.controlSets[0].ListenOptions.IncludeModifiersAsFirstClassKeys = true;

				Settings.metagame.inputDevices[5] = new InputDevice();
				Settings.metagame.controlSets[5] = new ControlSet(5, null);
				Settings.metagame.controlSets[5].ListenOptions = new BindingListenOptions();
				Settings.metagame.controlSets[5].ListenOptions.IncludeControllers = false;
				Settings.metagame.controlSets[5].ListenOptions.IncludeModifiersAsFirstClassKeys = true;

				// Bindings are keyed by slot and save slot, so slot 0 in save slot 2 reads
				// Bindings_0_2; without that key the new control set is left as constructed.
				if (FileBasedPrefs.HasKey("Bindings_" + 0 + "_" + Settings.metagame.saveSlot)) {
					string allBindingsData = FileBasedPrefs.GetString("Bindings_" + 0 + "_" + Settings.metagame.saveSlot, string.Empty);
					Settings.metagame.controlSets[0].Load(allBindingsData);
				}
				if (FileBasedPrefs.HasKey("Bindings_" + 5 + "_" + Settings.metagame.saveSlot)) {
					string allBindingsData = FileBasedPrefs.GetString("Bindings_" + 5 + "_" + Settings.metagame.saveSlot, string.Empty);
					Settings.metagame.controlSets[5].Load(allBindingsData);
				}

			}
		}
	}

}
