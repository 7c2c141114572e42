/*
 * Shows one child page over a dimmed backdrop and pauses the game until a close input arrives.
 * Left and right from any connected player turn the pages, but only when the panel was opened by
 * the user, and the page number is clamped to the first and last page.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour {

	public bool userInitiated;
	public Image fadeImage;

	private int currentPage;
	private bool inLobby;
	private bool openedThisFrame;

	public void SelectPage(int page, bool lobby) {
		inLobby = lobby;
		currentPage = Mathf.Clamp(page, 0, transform.childCount - 1);
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(i == currentPage);
		}
		fadeImage.gameObject.SetActive(true);
		fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 0.75f);
		Time.timeScale = 0f;
		// Makes the first LateUpdate after opening return early, so the press that opened the
		// panel does not also close it.
		openedThisFrame = true;
	}

	void LateUpdate () {		// after the other scripts' Update, so the closing key does not act on them too
		if (openedThisFrame) {
			openedThisFrame = false;
			return;
		}

		bool close = Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.F1);
		int turn = 0;

		// Six control-set slots are polled; if left and right are both pressed in one frame, left
		// wins.
		for (int i = 0; i < 6; i++) {
			if (Settings.metagame.inputDevices[i] != null) {
				ControlSet set = Settings.metagame.controlSets[i];
				if (set.cA.WasReleased || set.cB.WasReleased || set.start.WasReleased) {
					close = true;
				}
				if (set.right.WasPressed) {
					turn = 1;
				}
				if (set.left.WasPressed) {
					turn = -1;
				}
			}
		}

		if (close) {
			Time.timeScale = 1f;
			fadeImage.gameObject.SetActive(false);
			if (inLobby) {
				Camera.main.GetComponent<GlobeControl>().levelSetup.interactable = true;
			}
			gameObject.SetActive(false);
		} else if (turn != 0 && userInitiated) {
			SelectPage(currentPage + turn, inLobby);
		}
	}
}
