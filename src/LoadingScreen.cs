/*
 * Fills the loading screen's labels with localized text once, at start. Each direct child is
 * matched by its exact name. The text on its first child, and on its second child for the two
 * teleport entries, is replaced with the string looked up by id in the current language.
 */
using UnityEngine;
using TMPro;

public class LoadingScreen : MonoBehaviour {

	/// <summary>
	/// Text is set only here, so changing Settings.languages.language later does not update this
	/// screen.
	/// </summary>
	void Start () {
		LocalizeLoadingScreenChildren();
	}

	void Update () {

	}

	void LocalizeLoadingScreenChildren(){
		// Iterating a Transform visits only its direct children, so grandchildren with these names
		// are ignored.
		foreach (Transform child in transform) {
			// Matching is exact and case-sensitive, so text_skewer needs its lower-case s while
			// the other names are capitalised. A child that matches no case keeps the text it
			// already has.
			switch (child.name) {
				case "text_Burger":
					// A matched child needs a first child with a TextMeshProUGUI. GetChild throws
					// when there are no children, and a missing component fails with a null
					// reference at the assignment.
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0093");
					break;
				case "text_Coffee":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0094");
					break;
				case "text_Fries":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0095");
					break;
				case "text_Grill":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0096");
					break;
				case "text_GrillIngredients":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0097");
					break;
				case "text_Hatch":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0098");
					break;
				case "text_HatchLever":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0099");
					break;
				case "text_IceCream":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0100");
					break;
				case "text_Knife":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0101");
					break;
				case "text_Luggage":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0102");
					break;
				case "text_Mop":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0103");
					break;
				case "text_Oven":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0104");
					break;
				case "text_ShakesIngredients":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0105");
					break;
				case "text_ShakesMachine":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0106");
					break;
				case "text_ShakesToppings":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0107");
					break;
				case "text_skewer":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0108");
					break;
				// Both teleport entries use id 0109 for the first line and differ only in the
				// second line's id, so each needs at least two children.
				case "text_Teleport_characters":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0109");
					child.GetChild(1).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0110");
					break;
				case "text_Teleport_items":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0109");
					child.GetChild(1).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0111");
					break;
				case "text_Trash":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0112");
					break;
				case "text_Trays":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0113");
					break;
				case "text_WatchOut":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0114");
					break;
				case "text_Water":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0115");
					break;
				// Listed last but matched only by name, so its position among the children does
				// not matter.
				case "text_BarfBag":
					child.GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0081");
					break;
			}
		}
	}
}
