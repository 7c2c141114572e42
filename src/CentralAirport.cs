/*
 * Hub marker that opens its departure board when the globe camera's forward ray (up to 14000) hits
 * it in "roam" mode. It then records itself as the selected site and the current hub; DeletePath
 * clears the hub.
 */
using System.Collections.Generic;
using UnityEngine;

public class CentralAirport : MonoBehaviour {

	public List<Airport> destinations = new List<Airport>();

	private GlobeControl globeControl;

	void Start () {
		globeControl = Camera.main.GetComponent<GlobeControl>();
	}

	void FixedUpdate () {		// the crosshair over a hub opens its departure board, as GlobeControl.RaycastCursor does for airports
		RaycastHit hit;
		if (globeControl.mode == "roam" && Physics.Raycast(globeControl.transform.position, globeControl.transform.forward, out hit, 14000f) && hit.collider.gameObject == gameObject) {
			globeControl.selectedSite = gameObject;
			globeControl.currentCentralAirport = this;
			// Leaving "roam" keeps the next FixedUpdate from opening the board again.
			globeControl.mode = "centralairport";
			globeControl.centralAirportPanel.GetComponent<CentralAirportPanel>().AnimateIn(this);
		}
	}

	public void DeletePath () {
		globeControl.currentCentralAirport = null;
	}
}
