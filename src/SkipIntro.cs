using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipIntro : MonoBehaviour
{
	private int delay;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		for (int i = 0; i < 6; i++) {
			if (Settings.metagame.inputDevices[i] != null && Settings.metagame.controlSets[i].cA.WasReleased) {
				SceneManager.LoadScene("globe");
			}
		}
	}
}
