/*
 * Shows, for each player that has a Throwing component, the share of interaction presses that did
 * not succeed, rewritten into one UI Text every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;
using UnityEngine.UI;

public class InteractFailsScript : MonoBehaviour {

	Control control;
	public Text text;
	public List<Throwing> throwings = new List<Throwing>();

	/// <summary>
	/// Collects the Throwing components once, so players added to control.players after Start are
	/// not shown.
	/// </summary>
	void Start () {
		control = Camera.main.GetComponent<Control>();
		foreach (GameObject p in control.players) {
			if (p != null) {
				Throwing th = p.GetComponent<Throwing>();
				if (th != null) {
					throwings.Add(th);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		text.text = "Failed interactions";
		foreach (Throwing th in throwings) {
			string s = string.Empty;
			// A player with no presses yet gets an empty entry, which also avoids dividing by
			// zero; with 4 presses and 1 success the entry is 0.75.
			if (th.interactionPressed != 0f) {
				float fails = th.interactionPressed - th.interactionPressedSucceed;
				s += (fails / th.interactionPressed).ToString();
				// Cuts the string rather than rounding it, so 0.6666667 shows as 0.66.
				if (s.Length > 4) {
					s = s.Substring(0, 4);
				}
			}
			text.text += " " + s;
		}
	}
}
