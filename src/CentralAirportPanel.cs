/*
 * Fills a popup panel with the details of one central airport and plays its show or hide clip.
 * AnimateIn sets the header and fills up to five departure rows, each with a destination name, a
 * flight ID, three stars drawn from saved per-level star counts, and a lock icon that follows the
 * destination's own lock sprite. Start must run first, because both animate methods play clips on
 * the Animation component it caches.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CentralAirportPanel : MonoBehaviour {

	Animation animation;
	GlobeControl globeControl;
	public Sprite starEmpty,starFull;
	public TextMeshProUGUI totalStars;
	public TextMeshProUGUI header;
	public RectTransform[] departureTable = new RectTransform[6];

	private void Start () {
		animation = GetComponent<Animation> ();
		globeControl = Camera.main.GetComponent<GlobeControl> ();
	}
	
	private void Update () {	}

	public void AnimateIn(CentralAirport cA) {
		animation.Play ("CentralAirportPanelIn");
		header.text = cA.name;
		// Calculate sum of stars collected in this CA
		int starSum = 0;

		// Only rows 0 to 4 are read. Rows with no matching destination are blanked rather than
		// hidden.
		for(int i = 0; i < 5; i++) {
			RectTransform row		= departureTable [i];
			TextMeshProUGUI time		= row.Find ("Time")			.GetComponent<TextMeshProUGUI>();
			TextMeshProUGUI destination	= row.Find ("To")			.GetComponent<TextMeshProUGUI>();
			TextMeshProUGUI flightNro	= row.Find ("FlightNro")	.GetComponent<TextMeshProUGUI>();
			Image			star1		= row.Find ("Star1")		.GetComponent<Image> ();
			Image			star2		= row.Find ("Star2")		.GetComponent<Image> ();
			Image			star3		= row.Find ("Star3")		.GetComponent<Image> ();
			Image			lockP		= row.Find ("Locked_route")	.GetComponent<Image> ();

			if (i <= cA.destinations.Count - 1) {
				destination.text = cA.destinations [i].airportName;
				flightNro.text	= cA.destinations [i].flightID;

				// The saved count is looked up by the destination's level number. For example, a
				// count of 2 gives the stars full, full, empty.
				int numStars = Settings.metagame.starsCollected[cA.destinations [i].levelnum];
				if(numStars < 1)	star1.sprite = starEmpty; else star1.sprite = starFull;
				if(numStars > 1)	star2.sprite = starFull; else star2.sprite = starEmpty;
				if(numStars > 2)	star3.sprite = starFull; else star3.sprite = starEmpty;
				// Add numStars to starSum
				starSum += numStars;

				if(cA.destinations[i].lockSprite.enabled) {
					lockP.enabled = true;
				}else{
					lockP.enabled = false;
				}

			} else {
				destination.text = string.Empty;
				flightNro.text	= string.Empty;
				star1.sprite = starEmpty;
				star2.sprite = starEmpty;
				star3.sprite = starEmpty;
				lockP.enabled = false;
			}

			// This is rewritten on every pass, so the text from the last row stays. For example,
			// four destinations holding 2, 3, 0 and 1 stars show "6/12".
			totalStars.text = starSum.ToString () + "/" + (cA.destinations.Count * 3).ToString ();
		}
	}

	public void AnimateOut() {
		animation.Play ("CentralAirportPanelOut");
	}
}
