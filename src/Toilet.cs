/*
 * Plays the door's animation and this object's sound together when the door is opened.
 */
using UnityEngine;

public class Toilet : MonoBehaviour {

	public Animation doorAnimation;

	public void OpenDoor() {
		doorAnimation.Play();
		GetComponent<AudioSource>().Play();
	}
}
