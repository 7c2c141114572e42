/*
 * Grills whatever skewer is in heldObj, once per physics step, by adding the level's grill speed
 * to the skewer's meter. It turns a dial and blinks its colour until the meter passes the ready
 * limit, then marks the skewer grilled, and past the ruined limit marks it ruined. heldObj is
 * public and only ever cleared here, by SkewerTaken, which also resets the progress value,
 * sizzling sound, dial angle and colour. Awake caches the starting yaw and colour that those
 * resets return to, and Start adds the grill to the shared grills list.
 */
using UnityEngine;
#pragma warning disable 612,618

public class Grill : MonoBehaviour {

	public GameObject heldObj;
	Control control;
	public Joint joint;
	public Transform grillMeter;
	float grillMeterStartY;
	float grillMeterYarea;
	public AudioSource sizzlingAudio;
	public AudioSource readyAudio;
	public Renderer progressRenderer;
	public AudioClip ruinedClip;
	AudioClip readyClip;

	public Renderer grillMeterRenderer;
	Color grillMeterMaterialColor;

	int rendererColorTimer;

	public bool skewerReady;

	public void Awake() {
		control = Camera.main.GetComponent<Control>();
		sizzlingAudio.loop = true;
		// The dial's resting yaw, which the turn is added to and which SkewerTaken restores.
		grillMeterStartY = grillMeter.localEulerAngles.y;
		grillMeterYarea = 250f;
		// Points the dial's parent straight down.
		grillMeter.parent.forward = Vector3.up*-1f;

		// Original dial colour, used both as one state of the blink and as the value restored on
		// reset.
		grillMeterMaterialColor = grillMeterRenderer.material.color;
		readyClip = readyAudio.clip;
	}

	public void Start() {
		control.references.grills.Add(gameObject);
	}

	public void EnteredInFront(Throwing t) {
		if(heldObj) {
			heldObj.SendMessage("EnteredInFront", t, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SkewerTaken() {
		progressRenderer.materials[1].SetFloat("_Progress", 0f);
		sizzlingAudio.Stop();
		heldObj = null;
		grillMeterRenderer.material.color = grillMeterMaterialColor;
		grillMeter.localEulerAngles = new Vector3(grillMeter.localEulerAngles.x, grillMeterStartY, grillMeter.localEulerAngles.z);
	}

	public void StartAudio() {
		sizzlingAudio.Play();
	}

	public void ExitedInFront() {
		if(heldObj) {
			heldObj.SendMessage("ExitedInFront", SendMessageOptions.DontRequireReceiver);
		}
	}

	void FixedUpdate() {
		if(heldObj != null) {
			Skewer skewer = heldObj.GetComponent<Skewer>();
			skewer.grillMeter  += Settings.level.grillSpeed;
			float progress = skewer.grillMeter /Settings.level.grillFoodMeterTotalLimit ;

			// The dial turns 250 degrees per full total limit and stops moving once the meter
			// reaches twice that limit. For example, a progress of 0.4 sets the yaw 100 degrees
			// past the start.
			if(progress < 2f) {
				progress *= grillMeterYarea;
				grillMeter.localEulerAngles = new Vector3(grillMeter.localEulerAngles.x, grillMeterStartY+progress, grillMeter.localEulerAngles.z);
			}

			if(skewer.grillMeter < Settings.level.grillFoodReadyLimit) {
				// Below the ready limit the timer counts 1 to 11, so every 11th step the colour
				// toggles between the original and the original brightened by 0.3 per channel.
				rendererColorTimer += 1;
				if(rendererColorTimer > 10) {
					rendererColorTimer = 0;
					if(grillMeterRenderer.material.color == grillMeterMaterialColor) {
					    grillMeterRenderer.material.color = grillMeterRenderer.material.color+new Color(0.3f, 0.3f, 0.3f, 1);
					} else {
						grillMeterRenderer.material.color = grillMeterMaterialColor;
					}
				}
			} else {
				skewerReady = true;

			}

			// Runs at most once per skewer, because setting the state to grilled makes later steps
			// skip this block.
			if(skewer.state != "grilled" && skewer.state != "ruined" && skewer.grillMeter > Settings.level.grillFoodReadyLimit) {
				grillMeterRenderer.material.color = Color.green;
				skewer.state = "grilled";
				// readyAudio plays both the ready and the ruined sound, so its clip is set again
				// before each play.
				readyAudio.clip = readyClip;
				readyAudio.Play();
				Instantiate(control.references.grillItemReadyParticles, transform.position+Vector3.up, Quaternion.identity);
				
				progressRenderer.materials[1].SetFloat("_Progress", 0.5f);

				Health[] healths = skewer.GetComponentsInChildren<Health>();
				
				foreach(Health hs in healths) {
					// Only Health parts that have a grilledMaterial are marked cooked and
					// reskinned.
					if(hs.grilledMaterial != null) {
						hs.cooked = true;
						hs.renderer.material = hs.grilledMaterial; 
					}
				}
				
				
			}

			// Ruining can follow grilling, and it also happens only once, because the state then
			// stays ruined.
			if(skewer.state != "ruined" && skewer.grillMeter > Settings.level.grillFoodRuinedLimit) {
				skewer.state = "ruined";
				grillMeterRenderer.material.color = grillMeterMaterialColor;
				readyAudio.clip = ruinedClip;
				readyAudio.Play();

				Health[] healths = skewer.GetComponentsInChildren<Health>();
				
				foreach(Health hs in healths) {
					hs.trashed = true;
					hs.renderer.material.color = Color.black;   // to make shaved off food stay black even bit overcooked
				}
				Instantiate(control.references.grillItemBurnedParticles, transform.position+Vector3.up, Quaternion.identity);

				skewer.GetComponent<Renderer>().material.color = Color.white;


			}
		}
	}



}
