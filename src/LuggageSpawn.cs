/*
 * Registers itself in the camera's Control references during Awake, so the list is filled before
 * Start runs on objects present at scene load.
 */
using UnityEngine;

public class LuggageSpawn : MonoBehaviour {

	public Transform spawnedLuggage;
	Control control;
	public Transform luggagePoint;

	void Awake () {
		control = Camera.main.GetComponent<Control>();
		control.references.luggageSpawns.Add(this);
	}

	void Update () {

	}

}
