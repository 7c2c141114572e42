/*
 * Lets any filled input slot call PlayButtonPressed on the main camera by releasing its A control.
 * The button is animated with a pop-in followed by an endless pulse.
 */
using UnityEngine;

public class LoadingScreenButton : MonoBehaviour {

	int animationphase;

	void Start () {
		
	}

	void Update () {
		for (int i = 0; i < 6; i++) {
			if (Settings.metagame.inputDevices[i] != null) {
				// If several devices release A in the same frame, the message is sent once per
				// device.
				if (Settings.metagame.controlSets[i].cA.WasReleased) {
					Camera.main.SendMessage("PlayButtonPressed");
				}
			}
		}

		// Phase 0 grows by 0.05 per frame past 1, and phase 1 shrinks by 0.1, then snaps to 1 and
		// plays the sound. Phases 2 and 3 then pulse between 0.9 and 1 in steps of 0.005. The
		// steps are per frame, so the speed follows the frame rate.
		switch (animationphase) {
		case 0:
			transform.localScale = transform.localScale + new Vector3 (0.05f, 0.05f, 0.05f);
			if (transform.localScale.x > 1f) {
				animationphase = 1;
			}
			break;
		case 1:
			transform.localScale = transform.localScale - new Vector3 (0.1f, 0.1f, 0.1f);
			if (transform.localScale.x < 1f) {
				animationphase = 2;
				transform.localScale = new Vector3(1f,1f,1f);
				GetComponent<AudioSource>().Play();
			}
			break;
		case 2:
			transform.localScale = transform.localScale - new Vector3 (0.005f, 0.005f, 0.005f);
			if (transform.localScale.x < 0.9f) {
				animationphase = 3;
			}
			break;
		case 3:
			transform.localScale = transform.localScale + new Vector3 (0.005f, 0.005f, 0.005f);
			if (transform.localScale.x > 1f) {
				animationphase = 2;
			}
			break;
		}
	}
}
