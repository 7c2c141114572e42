/*
 * Drops listed objects once they are no longer children of the tray; null entries are kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tray : MonoBehaviour {

	public List<GameObject> attachedObjects = new List<GameObject>();

	void Update() {
		for (int i = attachedObjects.Count - 1; i >= 0; i--) {
			if (attachedObjects[i] != null && attachedObjects[i].transform.parent != transform) {
				attachedObjects.RemoveAt(i);
			}
		}
	}
}
