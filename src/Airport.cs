/*
 * Globe marker for one level. Start unlocks a Normal airport that has stars for its level, and
 * paints a still-locked one's routes in GlobeControl's redaction colour. Unlock hides the lock
 * sprite, then sets the routes at once or grows them through DrawRoute. SetRoute clips and colours
 * the first departureAirportObjects.Length route renderers, so splineRenderers needs at least that
 * many entries.
 */
using System.Collections;
using UnityEngine;
using Dreamteck.Splines;

public class Airport : MonoBehaviour {

	public enum AirportType { Normal, Cine };

	public AirportType airportType;
	public Renderer lockSprite;		// locked while enabled
	public GameObject airportTag;
	public string airportCode;
	public string airportName;
	public string flightID;
	public int levelnum;
	public string cineSceneName;
	public GameObject[] departureAirportObjects = new GameObject[0];
	public SplineComputer[] splineComputers = new SplineComputer[0];
	public SplineRenderer[] splineRenderers = new SplineRenderer[0];
	public Color routeColor = Color.white;
	[HideInInspector] public Vector3 startScale;

	void Awake () {
		startScale = transform.localScale;
	}

	void Start () {
		if (airportType == AirportType.Normal && Settings.metagame.starsCollected[levelnum] > 0) {		// a finished level stays open
			Unlock(true);
		}
		if (lockSprite.enabled) {
			SetRoute(1, Camera.main.GetComponent<GlobeControl>().routeRedactionColor);
		}
	}

	public void Unlock (bool instant) {
		lockSprite.enabled = false;
		if (instant) {
			SetRoute(1, routeColor);
		} else {
			StartCoroutine(DrawRoute());
		}
	}

	public void RemovePath () {
		GlobeControl globeControl = Camera.main.GetComponent<GlobeControl>();
		if (globeControl.projectedFlightPathSite == gameObject) {
			globeControl.projectedFlightPathSite = null;
		}
		SetRoute(1, routeColor);
	}

	IEnumerator DrawRoute () {
		// The clip grows by 0.02 a frame, so the route takes about 50 frames to draw. The closing
		// SetRoute(1) makes the end exact, because the summed doubles need not land on 1.
		for (double clip = 0; clip < 1; clip += 0.02) {
			SetRoute(clip, routeColor);
			yield return null;
		}
		SetRoute(1, routeColor);
	}

	void SetRoute (double clipTo, Color color) {
		for (int i = 0; i < departureAirportObjects.Length; i++) {
			splineRenderers[i].SetClipRange(0, clipTo);
			splineRenderers[i].color = color;
			splineRenderers[i].GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", color);
		}
	}
}
