/*
 * Info panel for the globe's selected airport. AnimateIn fills the name and flight texts and makes
 * that site GlobeControl's projected flight-path site, which Airport.RemovePath clears. It then
 * plays the in animation.
 */
using UnityEngine;
using TMPro;

public class AirportPanel : MonoBehaviour {

	public TextMeshProUGUI airportNameText;
	public TextMeshProUGUI flightText;

	public void LocalizeAirportName (Airport airport) {
		airportNameText.text = airport.airportName;
		flightText.text = airport.flightID;
	}

	public void AnimateIn () {
		GlobeControl globeControl = Camera.main.GetComponent<GlobeControl>();
		LocalizeAirportName(globeControl.selectedSite.GetComponent<Airport>());
		globeControl.projectedFlightPathSite = globeControl.selectedSite;
		GetComponent<Animation>().Play("AirportPanelIn");
	}

	public void AnimateOut () {
		GetComponent<Animation>().Play("AirportPanelOut");
	}
}
