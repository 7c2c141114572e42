/*
 * Holds a list of order bubble objects for the canvas.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICanvas : MonoBehaviour {

	public List<GameObject> orderBubbles = new List<GameObject>();
}
