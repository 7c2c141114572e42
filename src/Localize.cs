/*
 * Sets this object's TextMeshProUGUI text to the string for locID in the current language at
 * start; Loc repeats the lookup on demand.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Localize : MonoBehaviour {

	public string locID;

	void Start () {
		GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, locID);
	}

	public void Loc () {
		GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, locID);
	}

}
