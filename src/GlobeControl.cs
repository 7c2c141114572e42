/*
 * Runs the world-map globe scene. It turns the globe from stick input, snaps the view onto the
 * nearest open airport, shows airport tags and route animations, and hands off to a level setup
 * view seen through a second camera. Awake and Start read the shared Settings.metagame save state
 * to decide which airports to unlock and write mission text back through FileBasedPrefs. They then
 * either jump straight into level setup or start the camera drive-in. Update and FixedUpdate run
 * every frame, gated by the mode and snap strings, while coroutines set cameraDriveInPhase, which
 * FixedUpdate reads to move the globe and the airport camera.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.PostProcessing;
using UnityStandardAssets.Utility;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using InControl;
using UnityEngine.SceneManagement;

public class GlobeControl : MonoBehaviour {
	public GameObject globe;
	/// <summary>
	/// Holds "wait", "roam", "airport" or "centralairport". "wait" blocks stick, button and
	/// cursor-ray handling in Update and FixedUpdate.
	/// </summary>
	public string mode = "wait";
	Vector3[] frustumCorners = new Vector3[4];
	public Transform planeBlop;
	private Camera camera;
	Color skycolor;
	public Camera airportCamera;
	public Transform airportCameraStart;
	public Transform airportCameraTarget;
	public RenderTexture airportScreen;
	public Transform airPortScreenTransform;
	public Transform airPortScreenFrame;
	bool grab;
	public LayerMask everythingMask;
	LayerMask oldMask;
	public GameObject world;
	public Airport[] airports = new Airport[30];
	public Airport[] cineSites = new Airport[5];
	public GameObject selectedSite;
	public LevelSetup levelSetup;
	public Transform airportPanel;
	public Transform centralAirportPanel;
	float UIdistance;
	public GameObject uiCanvas;
	public GameObject airPortBottomPanel;
	public GameObject airPortBackButton;
	public int DebugLevelOpening = 1;
	public Animation starsNeededPanel;
	public GameObject starsNeededPanelRoot;
	public GameObject selectionHelp;
	public GameObject tutorialHelpImg;

	AutoMoveAndRotate autoMoveAndRotate;
	public GameObject airportTagPrefab;
	public GameObject cineTagPrefab;
	public GameObject routeRendererPrefab;
	public Sprite fullStarImage;

	/// <summary>
	/// Holds "ready", "off", or a string starting with "snapping". SnapToAirport and
	/// RotateGlobeToAirportAtStart keep turning the globe only while this is not "off", so
	/// RotationInput setting it to "off" cancels a snap.
	/// </summary>
	public string snap = "ready";
	/// <summary>
	/// Set again on every stick movement, so CheckNearestSnapPoint runs once each time the stick is
	/// released rather than on every idle frame.
	/// </summary>
	bool snapPointNotChecked = true;
	IEnumerator snapCoroutine;
	public TextMeshProUGUI selectRouteUItext;
	public Transform snapTarget;

	/// <summary>
	/// Index of the single airport that RaycastAirports checks this frame; it wraps back to 0 after
	/// the last array slot.
	/// </summary>
	int airportIterator;
	int centralAirportIterator;
	public Transform airplaneTarget;

	/// <summary>
	/// Fed to TuneJetSound in LateUpdate and then reset to 7000, so it only carries a smaller value
	/// if something lowers this public field before the next LateUpdate.
	/// </summary>
	public float nearestPlanedistanceToCamera = 17000f;

	List<Transform> airportsToOpen;
	string airportsToOpenText = "";
	public TextMeshProUGUI currentCentralAirportIndicator;
	public TextMeshProUGUI nextCentralAirportIndicator;
	public TextMeshProUGUI starsToNextAirportIndicator;

	[HideInInspector] public CentralAirport currentCentralAirport;
	public RectTransform crossHair;
	public GameObject airportUnlockedParticleEffect;
	public AudioSource buttonSound;
	public TextMeshProUGUI routeUnlockedText;

	/// <summary>
	/// -1 idle, 0 globe approaching, 1 globe arrived, 2 airport camera moving to its target, 4
	/// airport camera moving back. FixedUpdate does the motion, and the coroutines wait on this
	/// value changing.
	/// </summary>
	public int cameraDriveInPhase = -1;

	public GameObject[] jetPrefabs;
	AudioSource planePassingbySound;
	public GameObject routeNodePrefab;

	public GameObject settingsButton;
	public SettingsControl settingsMenu;
	public RectTransform switchKeysMenu;

	public UnityEngine.Audio.AudioMixer audioMixer;

	/// <summary>
	/// Rotation rate for the globe, written by RotationInput and applied and damped in FixedUpdate.
	/// </summary>
	Vector2 input = new Vector2(0, 0);
	int lvlGroupStarsCollected = 0;
	public bool lvlGroupPlayedThrough = true;
	public List<string> levelNames = new List<string>();
	float smoothTime = 1f;
	float elapsedTime;
	Vector3 velocity = Vector3.zero;
	bool bottomUIanimated = false;
	public int furthestOpenedLevel = 0;
	public Color routeRedactionColor;
	public UnityEngine.UI.Image fadeScreen;
	public GameObject projectedFlightPathSite;
	public Transform loadingScreen;
	public int jetPrefabsUpperIndex = 3;
	public GameObject quitPrompt;
	/// <summary>
	/// Keeps the list Start took from Settings.metagame before that field is replaced with a new
	/// empty list, so DriveCameraIn can still tell whether this visit unlocked anything.
	/// </summary>
	public List<int> levelsToBeUnlocked = new List<int>();
	GameObject loadingScreenGo;
	public List<GameObject> splines = new List<GameObject>();
	public GameObject f1ButtonGlobe;
	public GameObject selectRouteUI;

	void Awake(){
		Application.targetFrameRate = 60;
		Cursor.visible = false;
		Time.timeScale = 1f;

		//RenderTexture
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		// Height is fixed at 381 pixels and width follows the screen aspect, e.g. 1920x1080 gives
		// (int)(381*1.778) = 677 wide.
		airportScreen = new RenderTexture((int)(381f*aspectRatio),381, 1);
		airPortScreenTransform.GetComponent<Renderer>().material.mainTexture = airportScreen;

		//General settings
		if(Settings.metagame == null){
			Settings.metagame = new Settings.MetaGame();
			SaveSystem.LoadGame(0);
			if (Settings.inControlObject == null) {
				Settings.inControlObject = GameObject.Instantiate (Resources.Load<GameObject>("InControl/InControl"));
			}
		}

		// Quality level 1 turns post-processing off on the main camera; every other level turns it
		// on. GoToLevelSetup applies the same rule to the airport camera.
		if (QualitySettings.GetQualityLevel () == 1) {
			Camera.main.GetComponent<PostProcessingBehaviour> ().enabled = false;
		} else {
			Camera.main.GetComponent<PostProcessingBehaviour> ().enabled = true;
		}
		//Find the furthest opened level
		for (int i = 1; i < 30; i++) {
			if (Settings.metagame.starsCollected [i] != -1) {
				furthestOpenedLevel = i;
			}
		}

		camera = GetComponent<Camera>();
		buttonSound = GetComponent<AudioSource> ();
		skycolor = camera.backgroundColor;
		autoMoveAndRotate = globe.GetComponent<AutoMoveAndRotate>();

		planePassingbySound = transform.GetChild(0).GetComponent<AudioSource>();
		Settings.metagame.musicSource = world.GetComponent<AudioSource>();

		oldMask = camera.cullingMask;
		// Level 1 not yet completed (fewer than 1 star) skips the globe and opens level setup for
		// the first airport, with a fixed globe orientation behind it. Otherwise the camera either
		// drives in or the globe is placed at its saved distance straight away.
		if (Settings.metagame.starsCollected [1] < 1) {
			GoToLevelSetup (airports [0].gameObject);
			selectedSite = airports [0].gameObject;
			RotateGlobeToAirportAfterIntro (airports [0].transform);
			airportCamera.enabled = true;
			projectedFlightPathSite = airports [0].gameObject;
			airportPanel.transform.GetChild (0).GetComponent<AirportPanel> ().LocalizeAirportName (airports [0]);
			StartCoroutine (UnlockLevel1delayed ());
			UnityEngine.UI.Image cross = crossHair.GetComponent<UnityEngine.UI.Image> ();
			cross.color = new Color (1f, 1f, 1f, 1f);
		} else {
			if (Settings.metagame.driveCameraToGlobe) {
				cameraDriveInPhase = 0;
				StartCoroutine (DriveCameraIn ());
			} else {
				globe.transform.position = transform.position + (transform.forward * Settings.metagame.globeDistanceFromCamera);
				mode = "roam";
			}
			airportCamera.enabled = false;
		}

		// Depth between the camera and the airport panel, used by FixedUpdate to measure the view
		// width at that depth.
		UIdistance = Mathf.Abs (airportPanel.transform.position.z - transform.position.z);
	}


	/// <summary>
	/// The half-second wait runs after Start. Each airport tag is then pointed back at this
	/// controller before the first airport receives Unlock(false).
	/// </summary>
	IEnumerator UnlockLevel1delayed(){
		yield return new WaitForSeconds(.5f);
		selectedSite = airports [0].gameObject;
		foreach (Airport a in airports) {
			if (a != null) {
				a.airportTag.GetComponent<AlignAirportTag> ().globeControl = this;
			}
		}
		airports [0].SendMessage ("Unlock", false);
	}

	void LateUpdate(){
		TuneJetSound (nearestPlanedistanceToCamera);
		nearestPlanedistanceToCamera = 7000f;
	}

	/// <summary>
	/// Linear fade: volume = 1 - (dis - 6000) / 1000. For example, 6000 gives 1, 6500 gives 0.5 and
	/// 7000 gives 0, so the default reset distance of 7000 leaves the sound silent.
	/// </summary>
	void TuneJetSound(float dis){
		float dif = dis-6000f;
		dif /= 1000;
		dif = 1f-dif;
		planePassingbySound.volume = dif;
	}

	/// <summary>
	/// Endless chain of spawns: each run waits, spawns one jet and starts the next run.
	/// Random.Range with int arguments returns 2 to 6 seconds and a prefab index below
	/// jetPrefabsUpperIndex, so Floor leaves the value unchanged. StopAllCoroutines ends the chain,
	/// which is why GoBackToGlobeFromLevelSetup restarts it.
	/// </summary>
	IEnumerator SpawnJet(){
		float waitTime = Random.Range (2, 7);
		yield return new WaitForSeconds (waitTime);
		float r = Mathf.Floor (Random.Range (0, jetPrefabsUpperIndex));
		GameObject.Instantiate (jetPrefabs [(int)r]);
		StartCoroutine (SpawnJet ());
	}

	void Start () {
		audioMixer.SetFloat ("soundVol", Settings.metagame.soundVolume);
		audioMixer.SetFloat ("musicVol", Settings.metagame.musicVolume);
		// Start runs after Awake, so a level setup opened in Awake for a new game is already in
		// progress while this builds the mission text.
		Settings.metagame.singlePlayer = -1;
		airportsToOpen = new List<Transform> ();
		levelNames = new List<string> ();
		List<string> lvlGroupLevelNames = new List<string> ();
		string missionText = Settings.languages.GetLocString (Settings.languages.language, "0028"); //Mission: Fly from 

		//New Level Group behavior
		if (Settings.metagame.currentLevelGroup != -1) {
			lvlGroupPlayedThrough = true;
			lvlGroupStarsCollected = 0;
			for (int i = 0; i < Settings.metagame.lvlGroups.Length; i++) {
				if (Settings.metagame.lvlGroups [i] == Settings.metagame.currentLevelGroup) {
					if (Settings.metagame.starsCollected [i] == -1) {
						airportsToOpen.Add (airports [i].transform);
					} else {
						lvlGroupStarsCollected += Settings.metagame.starsCollected [i];
					}
					lvlGroupLevelNames.Add (airports [i].airportCode);
					if (Settings.metagame.starsCollected [i] == 0) {
						levelNames.Add (airports [i].airportCode);
						lvlGroupPlayedThrough = false;
					}
				}
			}

			// For example, a limit of 9 with 7 stars collected leaves 2 stars needed, which goes
			// into the "collect more" text below.
			int starsNeeded = Settings.metagame.lvlGroupStarLimits [Settings.metagame.currentLevelGroup] - lvlGroupStarsCollected;
			// If every member has at least one star and the limit is met, the follow-up level is
			// queued and saved and the group is cleared to -1 in both the save file and memory. A
			// played-through group below the limit instead reopens its locked members and asks for
			// more stars.
			if (lvlGroupPlayedThrough) {
				if (lvlGroupStarsCollected >= Settings.metagame.lvlGroupStarLimits [Settings.metagame.currentLevelGroup]) {
					Settings.metagame.levelsToBeUnlocked.Add (Settings.metagame.lvlToUnlockAfterGroup [Settings.metagame.currentLevelGroup]);
					FileBasedPrefs.SetInt ("CurrentLvlGroup_" + Settings.metagame.saveSlot, -1);
					FileBasedPrefs.SetInt ("levelsToBeUnlocked0_" + Settings.metagame.saveSlot, Settings.metagame.lvlToUnlockAfterGroup [Settings.metagame.currentLevelGroup]);
					airportsToOpen.Add (airports [Settings.metagame.lvlToUnlockAfterGroup [Settings.metagame.currentLevelGroup]].transform);
					airportsToOpenText = airports [Settings.metagame.lvlToUnlockAfterGroup [Settings.metagame.currentLevelGroup]].airportCode;
					Settings.metagame.currentLevelGroup = -1;
					RotateGlobeToAirportAtStart (airportsToOpen);
					starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text = missionText + " " + airportsToOpenText + "!";
				} else {
					string collectMoreStars = Settings.languages.GetLocString (Settings.languages.language, "0029");
					string stars = Settings.languages.GetLocString (Settings.languages.language, "0030");
					string text = collectMoreStars + " " + starsNeeded + " " + stars + " " + CreateLevelNameString (lvlGroupLevelNames) + "!";
					Settings.metagame.missionText = text;
					FileBasedPrefs.SetString ("MissionText_" + Settings.metagame.saveSlot, text);
					foreach (Transform t in airportsToOpen) {
						t.SendMessage ("Unlock", false);
					}
					NoNewLevelsToOpen ();
				}
			} else {
				airportsToOpenText = CreateLevelNameString (levelNames);
				string text = missionText + " " + CreateLevelNameString (levelNames) + "!";
				Settings.metagame.missionText = text;
				FileBasedPrefs.SetString ("MissionText_" + Settings.metagame.saveSlot, text);
				foreach (Transform t in airportsToOpen) {
					t.SendMessage ("Unlock", false);
				}
				NoNewLevelsToOpen ();
			}
		} else {
			// Each queued level gets 0 stars here, which marks it open but unplayed. This is also
			// the state NoNewLevelsToOpen and the check near the end of Start look for.
			for (int i = 0; i < Settings.metagame.levelsToBeUnlocked.Count; i++) {
				airportsToOpen.Add (airports [Settings.metagame.levelsToBeUnlocked [i]].transform);
				Settings.metagame.starsCollected [Settings.metagame.levelsToBeUnlocked [i]] = 0;
				levelNames.Add (airports [Settings.metagame.levelsToBeUnlocked [i]].airportCode);
			}
			airportsToOpenText = CreateLevelNameString (levelNames);
			starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text = missionText + " " + airportsToOpenText + "!";
			Settings.metagame.missionText = starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text;
			FileBasedPrefs.SetString ("MissionText_" + Settings.metagame.saveSlot, starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text);

			//Workaround
			//If no new level could be unlocked and the last played level has not been completed, unlock it again
			if (Settings.metagame.levelsToBeUnlocked.Count == 0 && Settings.metagame.lastPlayedLevel != 1 && Settings.metagame.starsCollected [Settings.metagame.lastPlayedLevel] < 1 && Settings.metagame.lvlGroups [Settings.metagame.lastPlayedLevel] != -1) {
				Settings.metagame.levelsToBeUnlocked.Add (Settings.metagame.lastPlayedLevel); //unlock the level that has not been completed
				starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text = missionText + " " + airports [Settings.metagame.lastPlayedLevel].airportCode + "!";
			}

			// The workaround adds the last played level only to the settings list, not to
			// airportsToOpen. RotateGlobeToAirportAtStart therefore falls back to the last played
			// level when the list is still empty.
			if (Settings.metagame.levelsToBeUnlocked.Count > 0) {
				RotateGlobeToAirportAtStart (airportsToOpen);
			} else {
				NoNewLevelsToOpen ();
			}
		}
		// Raising the bound from 3 to 4 lets the jet spawners also pick the prefab at index 3.
		if (Settings.metagame.lastPlayedLevel > 21) {
			jetPrefabsUpperIndex = 4;
		}
		// Assigns the same list object, not a copy; the metagame field is replaced rather than
		// cleared at the end of Start, so this field keeps the entries.
		levelsToBeUnlocked = Settings.metagame.levelsToBeUnlocked;

		// The text equals the mission prefix followed by " !" only when the joined name string was
		// empty. The loop then names the highest-index level with 0 stars that belongs to no
		// group, since later matches overwrite earlier ones.
		if (starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text == missionText + " !") { //! can only be set when no stars are needed and airportsToOpen doesn't contain any airport
			for (int i = 0; i < Settings.metagame.starsCollected.Length; i++) {
				if (Settings.metagame.starsCollected [i] == 0 && Settings.metagame.lvlGroups [i] == -1) {
					starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text = missionText + " " + airports [i].airportCode + "!";
				}
			}
		}

		Settings.metagame.levelsToBeUnlocked = new List<int> ();
	}

	/// <summary>
	/// Joins names as a localized list. For A, B, C: i=0 adds "A, "; i=1 adds "B" with no comma
	/// because it is second to last; i=2 adds " and C", giving "A, B and C". Two names give "A and
	/// B", one gives "A", and an empty list gives "".
	/// </summary>
	string CreateLevelNameString(List<string> levelNames){
		string s = "";
		string and = Settings.languages.GetLocString (Settings.languages.language, "0026");
		for (int i = 0; i < levelNames.Count; i++) {
			//Add "and" to the city name list (for example, Delhi and Lhasa)
			if (i == (levelNames.Count - 1) && levelNames.Count > 1) {
				s += " " + and + " ";
			}
			s += levelNames [i];
			//Add comma for every city but not the second or the last one
			if (i != (levelNames.Count - 1) && i != (levelNames.Count - 2) && levelNames.Count != 1) {
				s += ", ";
			}
		}
		return s;
	}

	/// <summary>
	/// Toggles the settings menu and pauses the game (time scale 0) while it is open, resuming at 1
	/// when it closes.
	/// </summary>
	public void OpenSettings(){
		if (settingsMenu.gameObject.activeSelf) {
			settingsMenu.gameObject.SetActive (false);
			Time.timeScale = 1.0f;
		} else {
			settingsMenu.gameObject.SetActive (true);
			Time.timeScale = 0f;
		}
	}

	/// <summary>
	/// Restores the saved mission text (empty if none) and opens every airport with exactly 0
	/// stars. If none qualify, it uses the last played airport so the globe still has something to
	/// turn to.
	/// </summary>
	void NoNewLevelsToOpen(){
		//NO NEW LEVELS
		starsNeededPanel.gameObject.GetComponentInChildren<TextMeshProUGUI> ().text = FileBasedPrefs.GetString ("MissionText_" + Settings.metagame.saveSlot, "");
		//Open all levels that have not been completed
		for (int i = 0; i < Settings.metagame.starsCollected.Length; i++) {
			// The bounds and null checks are needed because the star array can be longer than the
			// airports array or have empty slots.
			if (i < airports.Length && airports [i] != null && Settings.metagame.starsCollected [i] == 0) {
				airportsToOpen.Add (airports [i].transform);
				airports [i].Unlock (true);
			}
		}
		if (airportsToOpen.Count == 0) {
			airportsToOpen.Add (airports [Settings.metagame.lastPlayedLevel].transform);
		}
		RotateGlobeToAirportAtStart (airportsToOpen);
	}

	void RunDebugTools(){
	}

	/// <summary>
	/// Applies the same step eight times per physics tick. Each step turns the globe about the
	/// camera's forward axis by an angle in degrees equal to the current x component of the globe's
	/// up vector, re-read before every step. When that component is exactly 0, nothing turns.
	/// </summary>
	void CorrectGlobeRotation () {
		if (globe.transform.up.x > 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x < 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x > 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x < 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x > 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x < 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x > 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
		if (globe.transform.up.x < 0) {
			globe.transform.Rotate (this.transform.forward, globe.transform.up.x*1f);
		}
	}

	/// <summary>
	/// Animates the routes of projectedFlightPathSite only once its lock sprite is off. The clip
	/// end read from the first renderer advances by 0.01 per physics step and wraps to 0 after
	/// passing 0.99, so every route redraws in roughly 100 steps. The loop assumes the spline
	/// arrays are at least as long as departureAirportObjects.
	/// </summary>
	void ProjectFlightPath () {
		Airport airport = projectedFlightPathSite.GetComponent<Airport>();
		if (!airport.lockSprite.enabled) {
			double repeatClipRange = airport.splineRenderers [0].clipTo;
			repeatClipRange += 0.01f;
			if (repeatClipRange > 0.99f) {
				repeatClipRange = 0;
			}
			for (int i = 0; i < airport.departureAirportObjects.Length; i++) {
				// The first three points of each route get sizes 1, 3 and 6, so the line widens
				// along its length.
				airport.splineComputers [i].SetPointSize (0, 1);
				airport.splineComputers [i].SetPointSize (1, 3);
				airport.splineComputers [i].SetPointSize (2, 6);
				airport.splineRenderers [i].SetClipRange(0, repeatClipRange);
				airport.splineRenderers [i].color = airport.routeColor;
				MeshRenderer mesh = airport.splineRenderers [i].GetComponent<MeshRenderer> ();
				Color emissionColor = airport.splineRenderers [i].color;
				emissionColor = airport.routeColor;
				mesh.material.SetColor("_EmissionColor", emissionColor);
			}
		}
	}

	/// <summary>
	/// Stick and button input are read only outside "wait"; the airport tag check runs in every
	/// mode.
	/// </summary>
	void Update () {
		if (mode != "wait" && snap != "snapping") {
			RotationInput();
			ButtonInput();
		}
		RaycastAirports();

		//Escape game button
		if (mode != "wait") {
			// Escape toggles the quit prompt and pauses while it is shown. It will not open the
			// prompt while time is already stopped, which covers the settings menu being open.
			if (Input.GetKeyUp (KeyCode.Escape) && !settingsMenu.gameObject.activeSelf) {
				if (quitPrompt.activeSelf) {
					Time.timeScale = 1;
					quitPrompt.SetActive (false);
				} else if (Time.timeScale != 0) {
					Time.timeScale = 0;
					quitPrompt.SetActive (true);
				}
			}

			//Settings
			if (Input.GetKeyUp (KeyCode.F2) && !quitPrompt.gameObject.activeSelf) {
				OpenSettings ();
			}
		}
		// Escape closes the settings menu unless its key-switching submenu is open.
		if (settingsMenu.gameObject.activeSelf && Input.GetKeyUp (KeyCode.Escape) && !settingsMenu.switchKmenu.activeSelf) {
			OpenSettings ();
		}
	}

	void FixedUpdate () {
		CorrectGlobeRotation();
		if (mode != "wait" && snap != "snapping") {
			RaycastCursor();
		}

		// A stick above 0.1 magnitude stops the automatic spin. Smaller values shrink by 30% each
		// physics step, so a rate of 0.1 falls to 0.07, then 0.049.
		if (input.magnitude > 0.1f) {
			autoMoveAndRotate.enabled = false;
		} else {
			input = input * 0.7f;
		}

		// Full stick deflection (1.0) turns the globe 0.6 degrees per physics step about the
		// camera's right or up axis.
		globe.transform.Rotate (transform.right, input.y*0.6f);
		globe.transform.Rotate (transform.up, input.x*0.6f);

		if (projectedFlightPathSite != null) {
			ProjectFlightPath ();
		}

		//Get Camera Frustum width
		Camera cam = GetComponent < Camera> ();
		// Unity returns the corners in the order bottom-left, top-left, top-right, bottom-right,
		// so index 2 is the top-right corner at the panel's depth. Its x moves the airport panel
		// to the right edge of the view.
		cam.CalculateFrustumCorners(new Rect(0, 0, 1, 1), UIdistance, Camera.MonoOrStereoscopicEye.Mono, frustumCorners);
		for (int i = 0; i < 4; i++) {
			var worldSpaceCorner = cam.transform.TransformVector (frustumCorners[i]);
			Debug.DrawRay(cam.transform.position, worldSpaceCorner, Color.blue);
		}
		airportPanel.position = new Vector3(frustumCorners [2].x, airportPanel.position.y, airportPanel.position.z);

		if (cameraDriveInPhase != -1) {
			if (cameraDriveInPhase == 0) {
				// Each step moves the globe 5% of the remaining way. Switching to phase 1 releases
				// the wait loop in DriveCameraIn.
				globe.transform.position = Vector3.Lerp (globe.transform.position, this.transform.forward * Settings.metagame.globeDistanceFromCamera, .05f);
				if (Vector3.Distance (this.transform.position, globe.transform.position) <= 15000) {
					cameraDriveInPhase = 1;
				}
			}
			if (cameraDriveInPhase == 2) {
				// The blend factor grows with total game time, not time in this phase, so the turn
				// toward the target finishes faster later in a session and jumps straight to it
				// once Time.time passes 100.
				airportCamera.transform.rotation = Quaternion.Slerp (airportCamera.transform.rotation, airportCameraTarget.rotation, Time.time * 0.01f);
				airportCamera.transform.position = Vector3.SmoothDamp (airportCamera.transform.position, airportCameraTarget.position, ref velocity, smoothTime);
				elapsedTime += 0.01f;
				//Animate in UI at specific percentage of intro animation
				if (elapsedTime > smoothTime * 0.85f && !bottomUIanimated) {
					selectionHelp.SetActive (true);
					tutorialHelpImg.SetActive (true);
					bottomUIanimated = true;
					airPortBottomPanel.GetComponent<Animation> ().Play ("AnimateAirportBottomPanel");
					airPortBackButton.GetComponent<Animation> ().Play ("AnimateBackButtonInLevelSelect");
					levelSetup.interactable = true;
					levelSetup.endStarted = false;
				}
				if (Vector3.Distance(airportCamera.transform.position, airportCameraTarget.position) <= .2f) {
					cameraDriveInPhase = -1;
				}
			}
			if (cameraDriveInPhase == 4) {
				airportCamera.transform.position = Vector3.SmoothDamp (airportCamera.transform.position, airportCameraStart.position, ref velocity, smoothTime);
				elapsedTime += 0.01f;
				//Animate in UI at specific percentage of intro animation
				if (elapsedTime > smoothTime * 0.85f && !bottomUIanimated) {
					bottomUIanimated = true;
				}
				// On the way back, rotation only starts blending once the camera is within 5 units
				// of its start. The phase ends within 0.2 units so DriveAirportCameraBack can
				// continue.
				if (Vector3.Distance(airportCamera.transform.position, airportCameraStart.position) < 5) {
					airportCamera.transform.rotation = Quaternion.Slerp (airportCamera.transform.rotation, airportCameraStart.rotation, Time.time * 0.003f);
				}
				if (Vector3.Distance(airportCamera.transform.position, airportCameraStart.position) <= .2f) {
					cameraDriveInPhase = -1;
				}
			}
		}
	}

	/// <summary>
	/// Enlarges airports closer than 15000 units: scale = startScale * (1 + 1.75 * (15000 - d) /
	/// 15000). At d = 7500 that is 1.875, at d = 0 it is 2.75, and at 15000 it is 1. Farther
	/// airports keep their current scale.
	/// </summary>
	void ScaleAirports() {
		foreach (Airport a in airports) {
			if (a != null) {
				float d = Vector3.Distance (a.transform.position, this.transform.position);
				if (d <= 15000) {
					d = 15000 - d;
					d /= 15000f;
					d = (d * 1.75f) + 1f;
					a.transform.localScale = a.startScale * d;
				}
			}
		}
	}

	/// <summary>
	/// Checks one airport per frame in round-robin, so with 30 slots each tag is refreshed every 30
	/// frames. If the first thing the ray hits is tagged Airport the tag is shown and aligned; if
	/// the globe is in the way it is hidden; if nothing is hit the tag is left as it was.
	/// </summary>
	void RaycastAirports () {
		if (airports [airportIterator] != null) {
			RaycastHit raycastAirports;
			Vector3 raycastDirection = (airports [airportIterator].transform.position - transform.position).normalized;
			if (Physics.Raycast (transform.position, raycastDirection, out raycastAirports)) {
				if (raycastAirports.collider.tag == "Airport") {
					airports [airportIterator].airportTag.gameObject.SetActive (true);
					airports [airportIterator].airportTag.gameObject.SendMessage ("Align", SendMessageOptions.DontRequireReceiver);
				} else {
					airports [airportIterator].airportTag.gameObject.SetActive (false);
				}
			}
		}

		airportIterator += 1;
		if (airportIterator > (airports.Length - 1)) {
			airportIterator = 0;
		}
	}

	/// <summary>
	/// Polls all six control slots. Start toggles settings and select toggles the quit prompt, each
	/// blocked while the other overlay is open.
	/// </summary>
	void ButtonInput () {
		for (int i = 0; i < 6; ++i) {
			if (Settings.metagame.inputDevices [i] != null) {
				if (Settings.metagame.controlSets [i].start.WasReleased && !quitPrompt.gameObject.activeSelf) {
					OpenSettings ();	
				}
				if (Settings.metagame.controlSets [i].select.WasReleased && !settingsMenu.gameObject.activeSelf) {
					if (quitPrompt.activeSelf) {
						Time.timeScale = 1;
						quitPrompt.SetActive (false);
					} else if (Time.timeScale != 0) {
						Time.timeScale = 0;
						quitPrompt.SetActive (true);
					}
				}

				switch (mode) {
				case ("airport"):
					// Confirm on a normal airport opens level setup for selectedSite. Other site
					// types reload the save slot and load their own scene.
					if (Settings.metagame.controlSets [i].cA.WasReleased && Time.timeScale != 0) {
						if (selectedSite.GetComponent<Airport> ().airportType == Airport.AirportType.Normal) {
							GoToLevelSetup ();
						} else {
							SaveSystem.LoadGame (Settings.metagame.saveSlot);
							SceneManager.LoadScene(selectedSite.GetComponent<Airport> ().cineSceneName);
						}
					}
					break;
				}

			}
		}
	}

	/// <summary>
	/// Places the globe 135000 units ahead and waits until FixedUpdate pulls it within 15000. It
	/// then moves the routes to layer 5, shortens the far clip plane to 14400, starts the jet
	/// traffic, and after a quarter second hands control to the player.
	/// </summary>
	IEnumerator DriveCameraIn () {
		if (Settings.metagame.starsCollected [(int)LevelList.LEVELS.END] > 0) {
			starsNeededPanelRoot.SetActive (false);
		}
		globe.transform.position = transform.position + (this.transform.forward * 135000f);
		while (cameraDriveInPhase == 0) {
			yield return new WaitForEndOfFrame ();
		}

		//Change layer of aviation routes
		foreach (GameObject spline in splines) {
			spline.layer = 5;
		}
		camera.farClipPlane = 14400f;

		//Throw two jets across the field for ambience
		float r = Mathf.Floor (Random.Range (0, jetPrefabsUpperIndex));
		GameObject.Instantiate (jetPrefabs [(int)r]);
		r = Mathf.Floor (Random.Range (0, jetPrefabsUpperIndex));
		GameObject.Instantiate (jetPrefabs [(int)r]);
		StartCoroutine (SpawnJet ());
		yield return new WaitForSeconds (.25f);
		mode = "roam";
		//Are there new levels that are open?
		if (airportsToOpen.Count > 0) {
			// Uses the list kept in Start, because the settings list is already empty by now. Each
			// newly opened airport gets a particle effect 1300 units outward from the globe
			// centre, parented to the airport, then receives Unlock(false).
			if(levelsToBeUnlocked.Count > 0){
				//Replay mode
				for (int i = 0; i < airportsToOpen.Count; i++) {
					Vector3 dir = (airportsToOpen [i].transform.position - globe.transform.position).normalized;
					GameObject g = Instantiate (airportUnlockedParticleEffect, airportsToOpen [i].transform.position + (dir * 1300f), Quaternion.LookRotation(dir));
					g.transform.parent = airportsToOpen [i].transform;
					airportsToOpen [i].SendMessage ("Unlock", false);
				}
				StartCoroutine (AnimateRouteUnlockedText (airportsToOpen));
				UnityEngine.UI.Image cross = crossHair.GetComponent<UnityEngine.UI.Image> ();
				cross.color = new Color (1f, 1f, 1f, 1f);
			}else{
				//Just driving in
				UnityEngine.UI.Image cross = crossHair.GetComponent<UnityEngine.UI.Image> ();
				cross.color = new Color (1f, 1f, 1f, 1f);
			}
		}
		cameraDriveInPhase = -1;
	}

	/// <summary>
	/// The text starts at the first opened airport and is pulled toward a point 140 units in front
	/// of the main camera, retargeted each frame in case the camera moves, until within 2 units.
	/// </summary>
	IEnumerator AnimateRouteUnlockedText (List<Transform> aToOpen) {
		Transform t = aToOpen [0];
		if (aToOpen.Count > 1) {
			routeUnlockedText.text = airportsToOpenText + "New airports opened!";
		} else {
			routeUnlockedText.text = aToOpen [0].name + " opened!";
		}

		Vector3 startpos = routeUnlockedText.transform.position;
		string w = Settings.languages.GetLocString (Settings.languages.language, "0027"); //...unlocked!
		routeUnlockedText.text = airportsToOpenText + " " + w;
		routeUnlockedText.gameObject.SetActive (true);

		//Move from plane's onboard screen to front
		routeUnlockedText.transform.position = t.position;
		Vector3 target = Camera.main.transform.position + (Camera.main.transform.forward * 140);
		float smoothTime = .3f;
		Vector3 velocity = Vector3.zero;
		while (Vector3.Distance (routeUnlockedText.transform.position, target) > 2f) {
			yield return new WaitForEndOfFrame ();
			routeUnlockedText.transform.position = Vector3.SmoothDamp (routeUnlockedText.transform.position, target, ref velocity, smoothTime);
			target = Camera.main.transform.position + (Camera.main.transform.forward * 140);
		}

		yield return new WaitForSeconds (1.5f);
		UnityEngine.UI.Image img = crossHair.GetComponent<UnityEngine.UI.Image> ();
		// After 1.5 seconds the text fades by 0.05 alpha per frame, about 20 frames from full. The
		// crosshair gains 0.05 per frame once the text is below half, and the loop ends when the
		// text is invisible and the crosshair fully opaque.
		while (routeUnlockedText.color.a > 0 || img.color.a < 1) {
			yield return new WaitForEndOfFrame ();
			routeUnlockedText.color = new Color (routeUnlockedText.color.r, routeUnlockedText.color.g, routeUnlockedText.color.b, routeUnlockedText.color.a - .05f);
			if (routeUnlockedText.color.a < 0.5f) {
				img.color = new Color (img.color.r, img.color.g, img.color.b, img.color.a + .05f);
			}
		}

		routeUnlockedText.enabled = false;

	}

	/// <summary>
	/// Any slot with a nonzero stick sets the rate, and if several are moving the highest slot
	/// index wins. The y axis is inverted, and movement cancels any running snap and hides the
	/// route prompt. With no input anywhere the rate is zeroed and a single snap check runs.
	/// </summary>
	void RotationInput () {
		bool inputDetected = false;
		for (int i = 0; i < 6; ++i) {
			if (Settings.metagame.inputDevices [i] != null) {
				float horizontalInput = Settings.metagame.controlSets [i].move.X;
				float verticalInput = Settings.metagame.controlSets [i].move.Y;
				if (horizontalInput != 0 || verticalInput != 0) {
					inputDetected = true;
					input = new Vector2 (horizontalInput, verticalInput * -1);
					snap = "off";
					snapPointNotChecked = true;
					selectRouteUI.SetActive (false);
				}
			}
		}
		if (!inputDetected) {
			input = new Vector2 (0f, 0f);
			if (snapPointNotChecked) {
				CheckNearestSnapPoint ();
			}
		}
	}

	/// <summary>
	/// The cursor ray follows the camera's forward axis up to 14000 units. In "roam", hitting an
	/// unlocked normal airport or any cine site selects it. In either airport mode, hitting the
	/// globe surface ("World") exits it.
	/// </summary>
	void RaycastCursor () {
		RaycastHit raycastHit;
		if (Physics.Raycast (transform.position, transform.forward, out raycastHit, 14000f)) {
			if (mode == "roam" && raycastHit.collider.tag == "Airport") {
				airportPanel.gameObject.SetActive (true);
				Airport hitSite = raycastHit.collider.GetComponent<Airport> ();
				if (hitSite.airportType == Airport.AirportType.Normal && !hitSite.lockSprite.enabled) {
					GoToAirport (raycastHit.collider.gameObject);
				}
				if (hitSite.airportType == Airport.AirportType.Cine) {
					GoToAirport (raycastHit.collider.gameObject);
				}
			}
			if (mode == "airport" && raycastHit.collider.tag == "World") {
				ExitAirport ();
			}
			if (mode == "centralairport" && raycastHit.collider.tag == "World") {
				ExitCentralAirport ();
			}
		}
	}

	void GoToAirport (GameObject target) {
		// The canvas is off during level setup, so cursor hits are ignored there.
		if (uiCanvas.activeSelf) { 
			selectedSite = target;
			mode = "airport";
			if (target.GetComponent<Airport> ().airportType == Airport.AirportType.Normal) {
				airportPanel.BroadcastMessage ("CheckSystem", SendMessageOptions.DontRequireReceiver);
				airportPanel.gameObject.SetActive (true);
				airportPanel.SetAsLastSibling ();
				airportPanel.BroadcastMessage ("AnimateIn");
			}
		}

	}

	/// <summary>
	/// Picks the airport closest to where the view ray hits, measured 250 units above each airport.
	/// Only unlocked airports and active cine sites count, and the prompt text follows whichever
	/// list the current best came from.
	/// </summary>
	void CheckNearestSnapPoint () {
		Airport snapPoint = null;
		snapPointNotChecked = false;
		float closestDistance = 100000f;
		RaycastHit hitObj;
		Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward, out hitObj);
		// With no hit, the point stays at the zero vector, and that is what this check skips.
		if (hitObj.point != new Vector3 (0f, 0f, 0f)) {
			foreach (Airport a in airports) {
				if (a != null && !a.lockSprite.enabled) { 
					float distanceFromPoint = Vector3.Distance (a.transform.position + new Vector3(0, 250, 0), hitObj.point);
					if (distanceFromPoint < closestDistance) {
						closestDistance = distanceFromPoint;
						snapPoint = a;
						selectRouteUItext.text = Settings.languages.GetLocString(Settings.languages.language, "0033"); //Select route
					}
				}
			}
			foreach (Airport a in cineSites) {
				if (a != null && a.gameObject.activeSelf) { 
					float distanceFromPoint = Vector3.Distance (a.transform.position + new Vector3(0, 250, 0), hitObj.point);
					if (distanceFromPoint < closestDistance) {
						closestDistance = distanceFromPoint;
						snapPoint = a;
						selectRouteUItext.text = Settings.languages.GetLocString(Settings.languages.language, "0131"); //Open platform
					}
				}
			}
			// A match only snaps if it is within 1000 units. Any earlier snap coroutine is stopped
			// first so only one turns the globe.
			if (snapPoint != null && closestDistance < 1000) {
				if (snapCoroutine != null) {
					StopCoroutine (snapCoroutine);
				}
				snapCoroutine = SnapToAirport (snapPoint.gameObject);
				selectRouteUI.SetActive(true);
				StartCoroutine (snapCoroutine);
			}
		}

	}

	/// <summary>
	/// Turns the globe by 0.005 degrees per pixel of screen offset each frame, e.g. 200 pixels
	/// right gives 1 degree. It stops within 0.5 pixels of the centre or when stick input sets snap
	/// to "off".
	/// </summary>
	IEnumerator SnapToAirport (GameObject g) {
		snap = "ready";
		Vector2 screenPos = new Vector2(camera.WorldToScreenPoint (g.transform.position).x, camera.WorldToScreenPoint (g.transform.position).y);
		Vector2 center = new Vector2 (Screen.width / 2, Screen.height / 2);
		Vector2 dif = screenPos-center;

		while (dif.magnitude > .5f && snap != "off") {
			snap = "snapping " + dif.magnitude;
			autoMoveAndRotate.enabled = false;
			globe.transform.Rotate (transform.right, dif.y * -0.005f);
			globe.transform.Rotate (transform.up, dif.x * 0.005f);
			yield return new WaitForEndOfFrame ();
			screenPos = new Vector2(camera.WorldToScreenPoint (g.transform.position).x, camera.WorldToScreenPoint (g.transform.position).y);
			center = new Vector2 (Screen.width / 2, Screen.height / 2);
			dif = screenPos-center;
		}
		StopCoroutine (snapCoroutine);
		snap = "off";
	}

	/// <summary>
	/// Runs to completion within the calling frame. Its first offset uses the airport's screen
	/// position 50 pixels lower; later passes use a point 1445 world units below the airport. It
	/// stops within 0.1 pixel or when snap is "off". An empty list is filled in place with the last
	/// played airport.
	/// </summary>
	void RotateGlobeToAirportAtStart (List<Transform> a) {
		if (a.Count == 0) {
			a.Add (airports [Settings.metagame.lastPlayedLevel].transform);
		}

		Vector2 screenPos = new Vector2 (camera.WorldToScreenPoint (a[0].position).x, camera.WorldToScreenPoint (a[0].position).y-50);
		Vector2 center = new Vector2 (Screen.width / 2, Screen.height / 2f);
		Vector2 dif = screenPos - center;

		while (dif.magnitude > .1f && snap != "off") {
			snap = "snapping ";
			globe.transform.Rotate (transform.right, dif.y * -0.02f);
			globe.transform.Rotate (transform.up, dif.x * 0.010f);
			screenPos = new Vector2(camera.WorldToScreenPoint (a[0].position+new Vector3(0,-1445f,0)).x, camera.WorldToScreenPoint (a[0].position+new Vector3(0,-1445f,0)).y);
			center = new Vector2 (Screen.width / 2, Screen.height / 2f);
			dif = screenPos-center;
		}
		snap = "off";
	}

	/// <summary>
	/// Sets one fixed orientation; the argument is not read.
	/// </summary>
	void RotateGlobeToAirportAfterIntro (Transform a) {
		globe.transform.eulerAngles = new Vector3 (18.114f, -248.748f, -38.641f);
	}

	/// <summary>
	/// Sends Unlock with no argument after a one-second wait.
	/// </summary>
	IEnumerator DelayedUnlock (Transform a) {
		yield return new WaitForSeconds (1);
		a.SendMessage ("Unlock");
	}

	/// <summary>
	/// Ignored while the canvas is hidden. For normal airports the route is removed and the panel
	/// animated out before returning to "roam" with snapping re-armed.
	/// </summary>
	void ExitAirport () {
		if (uiCanvas.activeSelf) {
			if (selectedSite.GetComponent<Airport> ().airportType == Airport.AirportType.Normal) {
				selectedSite.SendMessage ("RemovePath");
				airportPanel.BroadcastMessage ("AnimateOut");
			}
			selectedSite = null;
			mode = "roam";
			snap = "ready";
		}
	}

	/// <summary>
	/// Unlike ExitAirport, this runs whether or not the canvas is shown.
	/// </summary>
	void ExitCentralAirport () {
		selectedSite.SendMessage ("DeletePath");
		selectedSite = null;
		mode = "roam";
		centralAirportPanel.BroadcastMessage("AnimateOut");
		starsNeededPanel.Play ("StarsNeeded_panel_short");
	}

	/// <summary>
	/// Enters level setup for g, or for selectedSite when g is null. It switches the globe to
	/// "wait" with automatic spin, moves routes to layer 0 and builds the level from the airport's
	/// number.
	/// </summary>
	void GoToLevelSetup (GameObject g = null) {
		mode = "wait";
		snap = "off";
		selectRouteUI.SetActive (false);
		airportPanel.gameObject.SetActive (false);
		autoMoveAndRotate.enabled = true;
		airPortBackButton.SetActive (true);
		starsNeededPanelRoot.gameObject.SetActive (false);
		f1ButtonGlobe.gameObject.SetActive (false);
		foreach (GameObject spline in splines) {
			spline.layer = 0;
		}

		if (g == null) {
			Settings.level = new Settings.Level (selectedSite.GetComponent<Airport> ().levelnum);
		} else {
			Settings.level = new Settings.Level (g.GetComponent<Airport> ().levelnum);
		}

		// Only one loading screen exists at a time; the previous instance is destroyed first, and
		// an empty name falls back to the default resource.
		if (loadingScreenGo != null) {
			Destroy (loadingScreenGo);
		}

		if (Settings.level.loadingScreen == "") {
			loadingScreenGo = Instantiate (Resources.Load<GameObject> ("LoadingScreens/loadingscreen1_NY"));
		} else {
			loadingScreenGo = Instantiate (Resources.Load<GameObject> ("LoadingScreens/" + Settings.level.loadingScreen));
		}

		if (QualitySettings.GetQualityLevel () == 1) {
			airportCamera.GetComponent<PostProcessingBehaviour> ().enabled = false;
		} else {
			airportCamera.GetComponent<PostProcessingBehaviour> ().enabled = true;
		}

		// Stretches the loading screen across its parent and puts it first among its siblings, so
		// it draws behind them.
		loadingScreenGo.transform.parent = loadingScreen.transform;
		loadingScreenGo.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
		loadingScreenGo.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
		loadingScreenGo.GetComponent<RectTransform>().sizeDelta = new Vector2(5000, 0);
		loadingScreenGo.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		loadingScreenGo.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		loadingScreenGo.transform.SetAsFirstSibling ();

		//Workaround to get screen back (remove voidspace) after returning from lvl
		camera.forceIntoRenderTexture = true;

		//RenderTexture at HUD centercorner
		camera.targetTexture = airportScreen;
		// This camera now renders into airportScreen, which Awake assigned to the screen object's
		// material, while the airport camera draws the setup view.
		airportCamera.enabled = true;
		levelSetup.gameObject.SetActive (true);
		buttonSound.Play ();
		foreach (Transform a in levelSetup.readyUIs) {
			if (a != null) {
				a.gameObject.GetComponent<FetchControlHelp> ().CheckSystem ();
			}
		}
		foreach (Transform a in levelSetup.readyUI2s) {
			if (a != null) {
				a.gameObject.GetComponent<FetchControlHelp> ().CheckSystem ();
			}
		}
		foreach (Transform a in levelSetup.controlHelpUIs) {
			if (a != null) {
				a.gameObject.BroadcastMessage ("CheckSystem");
			}
		}
		StartCoroutine (DriveAirportCamera());

	}

	/// <summary>
	/// StopAllCoroutines also ends the jet spawn chain and any snap, so jet spawning is restarted
	/// before the camera returns.
	/// </summary>
	public void GoBackToGlobeFromLevelSetup(){
		StopAllCoroutines ();
		StartCoroutine (SpawnJet ());
		StartCoroutine (DriveAirportCameraBack ());
	}

	IEnumerator DriveAirportCamera() {
		levelSetup.endCounter.gameObject.SetActive (false);
		uiCanvas.SetActive (false); //animate out button images
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		float airPortScreenstartScaleX = airPortScreenTransform.localScale.x;
		// The screen's x scale is rebuilt from its y scale times the aspect ratio, and the frame
		// is widened by the same ratio. A 1x1 screen at 16:9 becomes 1.78 wide. On later calls x
		// already matches, so the ratio is 1 and the frame keeps its width.
		airPortScreenTransform.localScale = new Vector3 (airPortScreenTransform.localScale.y * aspectRatio, airPortScreenTransform.localScale.y, 1);
		float sizedUpAmount = airPortScreenTransform.localScale.x / airPortScreenstartScaleX;
		airPortScreenFrame.localScale = new Vector3 (airPortScreenFrame.localScale.x * sizedUpAmount, airPortScreenFrame.localScale.y, airPortScreenFrame.localScale.z);

		globe.GetComponent<AutoMoveAndRotate>().enabled = true;
		smoothTime = 1f;
		elapsedTime = 0;
		velocity = Vector3.zero;
		bottomUIanimated = false;
		// Resets the smoothing state and hands movement to phase 2 of FixedUpdate; this coroutine
		// only waits until that phase ends.
		cameraDriveInPhase = 2;
		while (cameraDriveInPhase == 2) {
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Stops interaction, plays the out animations and uses phase 4 with a faster smoothTime of
	/// 0.5. Once the camera is back, it restores normal rendering, the route layer, roam mode and
	/// the globe UI, and resets the airport camera to its start pose.
	/// </summary>
	IEnumerator DriveAirportCameraBack () {
		mode = "wait";
		levelSetup.interactable = false;
		globe.GetComponent<AutoMoveAndRotate> ().enabled = true;
		airPortBottomPanel.GetComponent<Animation> ().Play ("AnimateAirportBottomOut");
		airPortBackButton.GetComponent<Animation> ().Play ("AnimateBackButtonInLevelSelectOut");
		smoothTime = 0.5f;
		elapsedTime = 0;
		velocity = Vector3.zero;
		bottomUIanimated = false;

		cameraDriveInPhase = 4;
		selectionHelp.SetActive (false);
		tutorialHelpImg.SetActive (false);
		while (cameraDriveInPhase == 4) {
			yield return new WaitForEndOfFrame ();
		}

		//Workaround to get screen back (remove voidspace) after returning from lvl
		camera.forceIntoRenderTexture = false;

		camera.targetTexture = null;

		foreach (GameObject spline in splines) {
			spline.layer = 5;
		}

		mode = "roam";
		uiCanvas.SetActive (true);
		starsNeededPanelRoot.gameObject.SetActive (true);
		f1ButtonGlobe.gameObject.SetActive (true);
		airportCamera.transform.position = airportCameraStart.position;
		airportCamera.transform.rotation = airportCameraStart.rotation;
		airportCamera.enabled = false;
		levelSetup.gameObject.SetActive (false);
		airPortBackButton.SetActive (false);
		levelSetup.ResetCharSelection();
	}
}
