/*
 * Holds the scene references used by the level end sequence and provides three helpers: a random
 * trash sound, a coroutine that moves passengers past a counter, and an optional background load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelEnd : MonoBehaviour {

	public Camera cam;
	public Transform endCameraPassengerTargetTransform;
	public Transform trashDropOffPoint;
	public Transform passengerDropOffPoint;
	public Transform[] playerEndpositions = new Transform[3];
	public Camera endCamera;
	public Transform backgroundParent;
	public GameObject background;
	public GameObject levelEndCanvas;
	public Transform[] endStarTransforms;
	public int happyCustomers;
	public int unhappyCustomers;
	public TextMeshProUGUI happyCustomerCounter;
	public TextMeshProUGUI unhappyCustomerCounter;
	public TextMeshProUGUI trashCounter;
	public bool fastScore;
	public GameObject highscoreStamp;
	public Transform passengerLevelEndCounter;
	public Transform passengerTarget;
	public Control control;
	public AudioSource trashAudioSource;
	public AudioClip[] trashClips;

	void Start () {
		
	}

	void Update () {
		
	}

	public void PlayTrashSound () {
		// The integer Random.Range excludes its upper bound, so every clip can be chosen; an empty
		// trashClips array fails at the index.
		trashAudioSource.clip = trashClips[Random.Range(0, trashClips.Length)];
		trashAudioSource.Play();
	}

	/// <summary>
	/// Places each passenger at the counter, then 0.1 s later at the target, so passengers move one
	/// by one, 0.1 s apart, in list order.
	/// </summary>
	IEnumerator QuickLevelEnd () {
		foreach (Passenger p in control.passengers) {
			p.transform.position = passengerLevelEndCounter.position;
			yield return new WaitForSeconds (0.1f);
			p.transform.position = passengerTarget.position;
		}
	}

	public void LoadBackground (){
		// An empty name skips the load; otherwise the named prefab is loaded from Backgrounds
		// under Resources and placed at the parent's origin.
		if (Settings.level.levelEndBackground != string.Empty) {
			GameObject g = (GameObject)Instantiate (Resources.Load ("Backgrounds/" + Settings.level.levelEndBackground));
			g.transform.parent = backgroundParent;
			g.transform.localPosition = Vector3.zero;
		}
	}

}
