/*
 * A released A button on any device speeds up level-end scoring: fastScore goes on, time scale
 * goes to 3 and the button hides.
 */
using UnityEngine;

public class FastEnd : MonoBehaviour {

	void Update() {
		for (int i = 0; i < 6; i++) {
			if (Settings.metagame.inputDevices[i] != null && Settings.metagame.controlSets[i].cA.WasReleased) {
				Settings.level.control.levelEnd.fastScore = true;
				Time.timeScale = 3f;
				HideButton();
			}
		}
	}

	public void HideButton() {
		gameObject.SetActive(false);
	}
}
