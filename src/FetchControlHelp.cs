/*
 * Fills a control hint for one action from the current bindings. CheckSystem prefers the first
 * listed pad set (1 to 4) that has a device, showing its glyph, or the binding text when there is
 * no glyph. Failing that, it uses the first listed keyboard set (0 or 5) with a device, shortened
 * and upper-cased. When neither exists, the hint keeps what it showed. GetBindingName picks the
 * action's first binding from the set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FetchControlHelp : MonoBehaviour {

	public enum ButtonType { Use, Sprint, Special, Switch, Start, Select };

	public ButtonType buttonType;
	public int[] keyboardControllerNros = new int[] { 0 };
	public int[] joypadControllerNros = new int[] { 1 };
	public TextMeshProUGUI keyText;
	public Image padImage;

	void Start () {		// runs once the component is first enabled (MainMenuControl enables it after loading the bindings)
		CheckSystem();
	}

	public void CheckSystem () {		// a connected pad of the list shows its glyph, else the first keyboard set its key name
		foreach (int nro in joypadControllerNros) {
			if (nro > 0 && nro < 5 && Settings.metagame.inputDevices[nro] != null) {
				string binding = GetBindingName(Settings.metagame.controlSets[nro]);
				Sprite glyph = control_help.GetJoyPadControl(binding);
				if (glyph != null) {
					padImage.sprite = glyph;
					padImage.enabled = true;
					keyText.enabled = false;
				} else {
					ShowText(binding);
				}
				// Returning here means the keyboard sets are not consulted while a listed pad is
				// present.
				return;
			}
		}
		foreach (int nro in keyboardControllerNros) {
			if ((nro == 0 || nro == 5) && Settings.metagame.inputDevices[nro] != null) {
				string binding = GetBindingName(Settings.metagame.controlSets[nro]).ToLower();
				// For example, "Left Shift" becomes "left shift", then "lshift", and is shown as
				// "LSHIFT".
				if (binding.Contains("left") || binding.Contains("right")) {
					binding = binding.Replace("left", "l").Replace("right", "r").Replace(" ", string.Empty);
				}
				ShowText(binding.ToUpper());
				return;
			}
		}
	}

	void ShowText (string s) {
		keyText.text = s;
		keyText.enabled = true;
		padImage.enabled = false;
	}

	string GetBindingName (ControlSet set) {
		switch (buttonType) {
			case ButtonType.Use:
				return set.cY.Bindings[0].Name;
			case ButtonType.Sprint:
				return set.cA.Bindings[0].Name;
			case ButtonType.Special:
				return set.cX.Bindings[0].Name;
			case ButtonType.Switch:
				return set.cB.Bindings[0].Name;
			case ButtonType.Start:
				return set.start.Bindings[0].Name;
		}
		return set.select.Bindings[0].Name;
	}
}
