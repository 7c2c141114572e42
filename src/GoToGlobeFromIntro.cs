/*
 * Loads the globe scene on the second enable of this component, and logs the name of every
 * AudioListener found on each enable.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using TMPro;


public class GoToGlobeFromIntro : MonoBehaviour
{
	int enables;

	void OnEnable () {
		AudioListener[] audios;
		audios = FindObjectsOfType (typeof(AudioListener)) as AudioListener[];
		foreach (AudioListener audio in audios) {
			Debug.Log (audio.name);
		}
		enables++;
		// Only the exact second enable loads the scene; earlier and later enables just add to the
		// count.
		if (enables == 2) {
			GoToGlobe ();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void GoToGlobe () {
		SceneManager.LoadScene ("globe");
	}
}
