/*
 * Replaces a legacy UI Text with the string for locID in the current language, at start and on
 * Loc, except in english, where the text set on the component stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localize_PlainText : MonoBehaviour {

	public string locID;

	void Start () {
		if (Settings.languages.language != "english") {
			GetComponent<Text>().text = Settings.languages.GetLocString(Settings.languages.language, locID);
		}
	}

	public void Loc () {
		if (Settings.languages.language != "english") {
			GetComponent<Text>().text = Settings.languages.GetLocString(Settings.languages.language, locID);
		}
	}

}
