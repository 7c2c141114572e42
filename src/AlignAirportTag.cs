using UnityEngine;

public class AlignAirportTag : MonoBehaviour {

	public GlobeControl globeControl;

	void Awake () {
		globeControl = Camera.main.GetComponent<GlobeControl>();
	}

	public void Align () {		// the tag is a child of its airport: lift it off the globe's surface and face the camera
		Transform airport = transform.parent;
		Vector3 up = (airport.position - globeControl.globe.transform.position).normalized;
		transform.position = airport.position + up * Settings.metagame.airportTagHeight;
		transform.rotation = globeControl.transform.rotation;
	}
}
