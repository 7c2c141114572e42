// Scene "globe": the camera with GlobeControl, the globe (one airport per level, the hubs, the cinematic platforms, the routes),
// the HUD, the settings and quit prompt, and the lobby (LevelSetup) far below it that the airport camera drives to.
using System.Globalization;
using Dreamteck.Splines;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using static Build;

public static partial class Scenes {
	/// <summary>
	/// Radius of the World sphere collider; airports sit 20 above it and hubs 50 above it, so their
	/// own colliders stand out from the sphere.
	/// </summary>
	const float GlobeRadius = 5000f;
	// Per level: code|city|latitude|longitude|the level whose route leads there.
	static readonly string[] Sites = { null,
		"JFK|New York|40.6|-73.8|4", "CDG|Paris|49|2.5|1", "RUH|Riyadh|24.9|46.7|2", "HEL|Helsinki|60.3|25|3", "GOH|Nuuk|64.2|-51.7|4",
		"LAX|Los Angeles|33.9|-118.4|5", "ANC|Anchorage|61.2|-150|6", "VVO|Vladivostok|43.4|132.1|7", "SVO|Moscow|56|37.4|8",
		"NQZ|Astana|51|71.5|9", "CCU|Kolkata|22.7|88.4|10", "SIN|Singapore|1.4|104|11", "FNJ|Pyongyang|39.2|125.7|11",
		"HND|Tokyo|35.5|139.8|11", "SYD|Sydney|-33.9|151.2|14", "WLG|Wellington|-41.3|174.8|15", "HNL|Honolulu|21.3|-157.9|16",
		"MEX|Mexico City|19.4|-99.1|17", "CCS|Caracas|10.6|-67|17", "MIA|Miami|25.8|-80.3|17", "LIM|Lima|-12|-77.1|20",
		"CPT|Cape Town|-34|18.6|21", "LOS|Lagos|6.6|3.3|22", "CAI|Cairo|30.1|31.4|22", "GIG|Rio de Janeiro|-22.8|-43.2|22",
		"CAY|Kourou|4.8|-52.4|25", "XTA|Area 51|37.2|-115.8|26" };

	/// <summary>
	/// Builds the whole globe scene in one pass, setting each component's fields directly; Lobby
	/// runs last and switches the lobby off only after everything in it is wired.
	/// </summary>
	static void Globe() {
		if (Settings.metagame == null) {		// booted straight in: GlobeControl loads slot 0
			EraseSlot0IfNeverSaved();
		}
		GameObject cam = Go("Main Camera", null, "MainCamera");		// first, so GlobeControl wakes before the scripts that read Settings.metagame
		cam.AddComponent<Camera>().backgroundColor = new Color(0.05f, 0.1f, 0.3f);
		cam.AddComponent<AudioListener>();
		cam.AddComponent<PostProcessingBehaviour>();
		Audio(cam);
		// JetSound is a child of the camera, so it moves with it; of the two sources on the
		// camera, only this one loops.
		Audio(Go("JetSound", cam.transform)).loop = true;
		GlobeControl gc = cam.AddComponent<GlobeControl>();
		gc.audioMixer = new AudioMixer();
		gc.routeRedactionColor = Color.gray;
		// The airport screen hangs 2 units in front of the camera at a scale of 1.6 by 0.9, which
		// is a 16:9 ratio.
		gc.airPortScreenTransform = Go("AirportScreen", cam.transform).transform;
		gc.airPortScreenTransform.gameObject.AddComponent<MeshRenderer>();
		gc.airPortScreenTransform.localPosition = new Vector3(0, 0, 2);
		gc.airPortScreenTransform.localScale = new Vector3(1.6f, 0.9f, 1);
		gc.airPortScreenFrame = Go("AirportScreenFrame", gc.airPortScreenTransform).transform;
		gc.airportUnlockedParticleEffect = Host.Prefab("AirportUnlockedEffect");
		gc.airportUnlockedParticleEffect.AddComponent<ParticleSystem>();
		gc.airportUnlockedParticleEffect.AddComponent<DestroyParticleSystem>();
		// Jet i starts at x -20000, height 1500 + 800i and z 8000, and moves along +x at 1500 +
		// 300i units a second; for example, i = 2 flies at height 3100 and 2100 units a second.
		gc.jetPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++) {		// jets crossing the view for ambience
			gc.jetPrefabs[i] = Host.Prefab("Jet" + (i + 1));
			gc.jetPrefabs[i].transform.position = new Vector3(-20000, 1500 + 800 * i, 8000);
			gc.jetPrefabs[i].AddComponent<AutoMoveAndRotate>().moveUnitsPerSecond = new Vector3(1500 + 300 * i, 0, 0);
		}

		// The globe, with the earth (sites by latitude and longitude) inside it unturned: north along the globe's up, about which
		// GlobeControl turns it for left/right, and longitude 0 towards the camera at the globe's rest rotation.
		GameObject globe = Go("Globe");
		// The camera stays at the origin looking along +z, so the globe's centre is 15000 straight
		// ahead and its nearest surface is 10000 away.
		globe.transform.position = new Vector3(0, 0, 15000);
		globe.AddComponent<AutoMoveAndRotate>();		// no idle spin: the globe stays where the player left it
		gc.globe = globe;
		Transform earth = Go("Earth", globe.transform).transform;
		// World is tagged "World" and nested in Earth inside Globe, so its GlobeRadius collider
		// turns with every turn of the globe.
		gc.world = Go("World", earth, "World");
		gc.world.AddComponent<SphereCollider>().radius = GlobeRadius;
		Audio(gc.world).loop = true;

		// byLevel is indexed by level number; slot 0 stays null like the first entry of Sites, so
		// both loops start at 1.
		Airport[] byLevel = new Airport[Sites.Length];
		for (int l = 1; l < Sites.Length; l++) {
			// s[0] is the code, s[1] the city, s[2] and s[3] the latitude and longitude (parsed by
			// F), and s[4] the opening level, which the next loop reads.
			string[] s = Sites[l].Split('|');
			Airport a = Site(s[0], earth, F(s[2]), F(s[3]), Airport.AirportType.Normal);
			a.airportCode = s[0];
			a.airportName = s[1];
			// Flight IDs run from "GA 101" for level 1 to "GA 127" for level 27, the last entry of
			// Sites.
			a.flightID = "GA " + (100 + l);
			a.levelnum = l;
			a.routeColor = new Color(1f, 0.75f, 0.2f);
			a.airportTag = Img("Tag", a.transform).gameObject;
			// Names the sprite that Img created, so each tag's sprite carries its code, for
			// example "tag CDG".
			a.airportTag.GetComponent<Image>().sprite.name = "tag " + s[0];
			a.airportTag.AddComponent<AlignAirportTag>();
			a.airportTag.SetActive(false);
			byLevel[l] = a;
		}
		// This has to be a second loop because it looks up departure airports by the level in
		// field 4, and those airports must all exist first; for example, Paris (level 2) names
		// level 1, so its route's departure is the New York airport.
		for (int l = 1; l < Sites.Length; l++) {		// each route from the airport that opens it, drawn by a spline
			Airport a = byLevel[l];
			// Routes are children of Earth, so they turn along with the sites they join.
			GameObject route = Go("Route_" + a.airportCode, earth);
			route.AddComponent<MeshRenderer>();
			a.departureAirportObjects = new[] { byLevel[int.Parse(Sites[l].Split('|')[4])].gameObject };
			a.splineComputers = new[] { route.AddComponent<SplineComputer>() };
			a.splineRenderers = new[] { route.AddComponent<SplineRenderer>() };
			gc.splines.Add(route);
		}
		// The copy fills slots 0 to 27 (slot 0 null), and slot 0 is then set to level 1, so slots
		// 28 and 29 remain null.
		gc.airports = new Airport[30];
		System.Array.Copy(byLevel, gc.airports, byLevel.Length);
		gc.airports[0] = byLevel[1];		// index 0 is the first airport too (the first visit opens it)
		// Only slots 0 to 3 are filled by the loop below; slot 4 stays null.
		gc.cineSites = new Airport[5];
		// Each row is latitude, then longitude, placed by Site in the same way as the airports.
		float[,] platforms = { { 25, -135 }, { 22, 152 }, { -22, -92 }, { 45, -104 } };
		for (int i = 0; i < 4; i++) {		// platforms that replay the cinematics
			Airport c = Site("Cinematic" + (i + 1), earth, platforms[i, 0], platforms[i, 1], Airport.AirportType.Cine);
			c.cineSceneName = "Cinematic" + (i + 1);
			// The platform's lock renderer is turned off at once, so no lock shows on it.
			c.lockSprite.enabled = false;
			gc.cineSites[i] = c;
		}
		// Hub fields are name, latitude, longitude, then three level numbers whose airports go on
		// the board; for example, "Asia Central" lists levels 12, 13 and 14.
		string[] hubs = { "Asia Central|25|123|12|13|14", "Caribbean Central|5|-90|18|19|20", "Atlantic Central|-10|-15|23|24|25" };
		foreach (string h in hubs) {		// hubs whose board lists a level group
			string[] s = h.Split('|');
			GameObject hub = Go(s[0], earth);
			// Hubs sit 50 above the surface, above the airports at 20, with a smaller collider
			// (150 against 250).
			hub.transform.localPosition = OnGlobe(F(s[1]), F(s[2]), GlobeRadius + 50);
			hub.AddComponent<SphereCollider>().radius = 150;
			CentralAirport ca = hub.AddComponent<CentralAirport>();
			for (int k = 3; k < 6; k++) {
				ca.destinations.Add(byLevel[int.Parse(s[k])]);
			}
		}

		// The HUD over the globe.
		Transform hud = Go("GlobeCanvas").transform;
		gc.uiCanvas = hud.gameObject;
		gc.crossHair = (RectTransform)Img("Crosshair", hud).transform;
		// White at alpha 0: the crosshair is there but invisible at the start.
		gc.crossHair.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		gc.selectRouteUI = Ui("SelectRoute", hud, false).gameObject;
		gc.selectRouteUItext = Tmp("label", gc.selectRouteUI.transform);
		gc.airportPanel = Ui("AirportPanelHolder", hud, false);
		// RectTransform.position is a world position, so the holder is placed in world space, not
		// relative to the canvas.
		gc.airportPanel.position = new Vector3(0, -300, 1000);
		AirportPanel panel = Ui("AirportPanel", gc.airportPanel).gameObject.AddComponent<AirportPanel>();
		panel.gameObject.AddComponent<Animation>();
		panel.airportNameText = Tmp("AirportName", panel.transform);
		panel.flightText = Tmp("Flight", panel.transform);
		// Keyboard set 0 and pad 1 for the panel's press-A hint.
		Hint("PressA", panel.transform, FetchControlHelp.ButtonType.Sprint, 0, 1);
		CentralAirportPanel board = Ui("CentralAirportPanel", hud).gameObject.AddComponent<CentralAirportPanel>();
		board.gameObject.AddComponent<Animation>();
		gc.centralAirportPanel = board.transform;
		board.starEmpty = new Sprite { name = "starEmpty" };
		board.starFull = new Sprite { name = "starFull" };
		board.header = Tmp("Header", board.transform);
		board.totalStars = Tmp("TotalStars", board.transform);
		// One row for each slot of the component's own departureTable array; each row gets three
		// texts and then four images, so those are its children 0 to 2 and 3 to 6.
		for (int i = 0; i < board.departureTable.Length; i++) {
			RectTransform row = board.departureTable[i] = Ui("Row" + (i + 1), board.transform);
			foreach (string n in new[] { "Time", "To", "FlightNro" }) {
				Tmp(n, row);
			}
			foreach (string n in new[] { "Star1", "Star2", "Star3", "Locked_route" }) {
				Img(n, row);
			}
		}
		Transform mission = Go("MissionCanvas").transform;		// outside the HUD: Start reads the mission text also when the lobby opened at once
		gc.starsNeededPanelRoot = Img("MissionFrame", mission).gameObject;
		gc.starsNeededPanel = Ui("MissionPanel", mission).gameObject.AddComponent<Animation>();
		Tmp("Mission", gc.starsNeededPanel.transform);
		gc.f1ButtonGlobe = Img("F1Button", hud).gameObject;
		gc.routeUnlockedText = Tmp("RouteUnlocked", hud);
		gc.routeUnlockedText.gameObject.SetActive(false);

		// Pause, settings (with the key rebinding screen), pad indicator, achievements.
		Transform menu = Go("MenuCanvas").transform;
		// The pause prompt starts inactive, like the settings panel made next.
		gc.quitPrompt = Ui("QuitPrompt", menu, false).gameObject;
		Txt("QuitText", gc.quitPrompt.transform, "Paused: Escape to go on");
		// Passing the mixer set on GlobeControl earlier gives the settings panel the same
		// AudioMixer object.
		SettingsControl sc = gc.settingsMenu = SettingsPanel(menu, gc.audioMixer);
		// switchKmenu comes from KeysScreen, which builds it through Ui, so its transform is a
		// RectTransform and the cast holds.
		gc.switchKeysMenu = (RectTransform)sc.switchKmenu.transform;
		JoypadIndicator pads = Ui("JoypadIndicator", menu).gameObject.AddComponent<JoypadIndicator>();
		pads.audio = Audio(pads.gameObject);
		// All four pad images start inactive.
		for (int i = 0; i < 4; i++) {
			pads.controllers[i] = Img("Pad" + (i + 1), pads.transform, false).gameObject;
		}
		Go("Achievements").AddComponent<Achievements>();

		Lobby(gc, cam);
	}

	// The lobby: pedestals, characters, ready and control-help signs, its canvas; the airport camera drives there from above.
	static void Lobby(GlobeControl gc, GameObject cam) {
		// The lobby is 20000 below the origin, far from the globe, which sits 15000 along z.
		GameObject lobby = Go("LevelSetup");
		lobby.transform.position = new Vector3(0, -20000, 0);
		LevelSetup ls = lobby.AddComponent<LevelSetup>();
		gc.levelSetup = ls;
		ls.playerPedestals = new GameObject[4];
		// Pedestals stand 2 apart at local x -3, -1, 1 and 3, centred on the lobby.
		for (int i = 0; i < 4; i++) {
			ls.playerPedestals[i] = Go("Pedestal" + (i + 1), lobby.transform);
			ls.playerPedestals[i].transform.localPosition = new Vector3(-3 + 2 * i, 0, 0);
		}
		string[] characters = { "Player_Autohostess", "Player_Reptilian", "Player_Lothar", "Player_Undead" };
		ls.characterModels = new GameObject[characters.Length];
		for (int i = 0; i < characters.Length; i++) {		// "<name>_selection": the lobby cuts the suffix to name the level's character
			ls.characterModels[i] = Host.Prefab(characters[i] + "_selection");
			Go("Model", ls.characterModels[i].transform).AddComponent<Animator>();
		}
		ls.characterAssignments = new[] { -1, -1, -1, -1 };
		ls.playerSlots = new[] { -1, -1, -1, -1, -1, -1 };
		ls.shuffleCharSound = new AudioClip();
		ls.activateCharSound = new AudioClip();
		ls.deactivateCharSound = new AudioClip();
		ls.countDown = new AudioClip();
		ls.readyUIbgs = new[] { new Sprite { name = "keyboard1" }, new Sprite { name = "keyboard2" } };
		ls.readyUIPrefab = ReadyUI("ReadyUI");
		ls.readyUIPrefab2 = ReadyUI("ReadyUI2");
		// Control-help prefabs for keyboard set 0, keyboard set 5 and the pad (set 1); for set 1,
		// ControlHelpUI gives -1 as the keyboard set.
		ls.controlHelpUIprefabs = new[] { ControlHelpUI("ControlHelp_Keyboard1", 0), ControlHelpUI("ControlHelp_Keyboard2", 5), ControlHelpUI("ControlHelp_Pad", 1) };
		ls.worldspaceCanvas = Ui("WorldspaceCanvas", lobby.transform);
		CloudGenerator clouds = Go("CloudGenerator", lobby.transform).AddComponent<CloudGenerator>();
		clouds.transform.localPosition = new Vector3(600, 40, 200);
		clouds.clouds.Add(Host.Prefab("Cloud"));
		clouds.clouds[0].AddComponent<RollingCloud>();

		// A camera separate from Main Camera; GlobeControl gets its Camera and both marker
		// transforms.
		GameObject airportCam = Go("AirportCamera");
		airportCam.AddComponent<Camera>();
		airportCam.AddComponent<PostProcessingBehaviour>();
		gc.airportCamera = airportCam.GetComponent<Camera>();
		gc.airportCameraStart = Go("AirportCameraStart", lobby.transform).transform;
		gc.airportCameraStart.localPosition = new Vector3(0, 30, -60);
		// LookAt works on world positions, which are right here because the parent lobby has
		// already been moved; both markers aim at the lobby origin, the start from 30 up and 60
		// back, the target from 2 up and 8 back.
		gc.airportCameraStart.LookAt(lobby.transform);
		gc.airportCameraTarget = Go("AirportCameraTarget", lobby.transform).transform;
		gc.airportCameraTarget.localPosition = new Vector3(0, 2, -8);
		gc.airportCameraTarget.LookAt(lobby.transform);
		// The pose is read only after the marker's position and LookAt are set, so the airport
		// camera starts exactly on the start marker.
		airportCam.transform.position = gc.airportCameraStart.position;
		airportCam.transform.rotation = gc.airportCameraStart.rotation;

		Transform ui = Go("LobbyCanvas", lobby.transform).transform;
		ls.levelSetupUIcanvas = ui;
		gc.airPortBottomPanel = Ui("AirportBottomPanel", ui).gameObject;
		gc.airPortBottomPanel.AddComponent<Animation>();
		gc.selectionHelp = Ui("SelectionHelp", ui, false).gameObject;
		Tmp("label", gc.selectionHelp.transform, "< choose your character >");
		gc.tutorialHelpImg = Img("TutorialHelp", ui, false).gameObject;
		Tmp("label", gc.tutorialHelpImg.transform, "F1");
		gc.airPortBackButton = Ui("BackButton", ui, false).gameObject;
		gc.airPortBackButton.AddComponent<Animation>();
		// Tmp builds its object through Ui, so the text's transform is a RectTransform.
		ls.backText = (RectTransform)Tmp("label", gc.airPortBackButton.transform, "Hold B: back").transform;
		ls.endCounter = (RectTransform)Tmp("EndCounter", ui).transform;
		ls.endCounter.gameObject.SetActive(false);
		ls.debugLevelField = Ui("DebugLevel", ui, false).gameObject.AddComponent<InputField>();
		ls.loadingScreenBG = Img("LoadingScreenBG", ui, false).gameObject;
		ls.loadingScreen = Ui("LoadingScreen", ui, false).gameObject;
		gc.loadingScreen = ls.loadingScreen.transform;
		// Clear white; LevelSetup and GlobeControl share this same Image as their fade.
		ls.fadeImage = Img("Fade", ui);
		ls.fadeImage.color = new Color(1, 1, 1, 0);
		gc.fadeScreen = ls.fadeImage;
		AddPlayerHelp help = Ui("AddPlayerHelp", ui).gameObject.AddComponent<AddPlayerHelp>();
		help.levelSetup = ls;
		// Six hints, i from 0 to 5, each passing i as both the keyboard set and the pad number.
		for (int i = 0; i < 6; i++) {		// "<button> to join" for each controller that has not joined
			help.joypadHelps[i] = Hint("Join" + i, help.transform, FetchControlHelp.ButtonType.Sprint, i, i).gameObject;
			Tmp("label", help.joypadHelps[i].transform, "to join");
			help.joypadHelps[i].SetActive(false);
		}
		ls.tutorialPanel = Ui("TutorialPanel", ui, false).gameObject.AddComponent<TutorialPanel>();
		// Pages become children Page1 to Page4 in this order.
		string[] pages = { "Serve the passengers what they order", "Keep the cabin clean", "Move with the stick, A sprint, Y use, X special, B switch", "Work together to earn stars" };
		for (int i = 0; i < pages.Length; i++) {
			Txt("Page" + (i + 1), ls.tutorialPanel.transform, pages[i]);
		}
		ls.tutorialPanel.fadeImage = Img("TutorialFade", ui, false);
		// Switched off only after all its parts are built and wired; the whole lobby stays hidden
		// until something turns it on.
		lobby.SetActive(false);
	}

	/// <summary>
	/// The invariant culture reads "40.6" as 40.6 even where the system culture uses a decimal
	/// comma.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Latitude and longitude to a point at the given distance from the centre: y = sin(lat), so
	/// north is +y; (0, 0) gives (0, 0, -height), facing the camera, and (0, 90) gives (height, 0,
	/// 0).
	/// </summary>
	static Vector3 OnGlobe(float lat, float lon, float height) {
		float la = lat * Mathf.Deg2Rad, lo = lon * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(la) * Mathf.Sin(lo), Mathf.Sin(la), -Mathf.Cos(la) * Mathf.Cos(lo)) * height;
	}

	static Airport Site(string name, Transform earth, float lat, float lon, Airport.AirportType type) {
		// Tagged "Airport", placed 20 above the surface with a 250-radius collider; lockSprite is
		// the MeshRenderer of a "Lock" child.
		GameObject go = Go(name, earth, "Airport");
		go.transform.localPosition = OnGlobe(lat, lon, GlobeRadius + 20);
		go.AddComponent<SphereCollider>().radius = 250;
		Airport a = go.AddComponent<Airport>();
		a.airportType = type;
		a.lockSprite = Go("Lock", go.transform).AddComponent<MeshRenderer>();
		return a;
	}

	// A button hint: the key name or pad glyph of a button for the given control sets.
	static FetchControlHelp Hint(string name, Transform parent, FetchControlHelp.ButtonType button, int keyboard, int pad) {
		// Each set is given as a one-element array.
		FetchControlHelp f = Ui(name, parent).gameObject.AddComponent<FetchControlHelp>();
		f.buttonType = button;
		f.keyboardControllerNros = new[] { keyboard };
		f.joypadControllerNros = new[] { pad };
		f.keyText = Tmp("key", f.transform);
		f.padImage = Img("pad", f.transform);
		return f;
	}

	// The sign over a pedestal: background, "Ready?" (child 0, red until ready) and the hint of the button that readies.
	static GameObject ReadyUI(string name) {
		GameObject go = Host.Prefab(name);
		go.AddComponent<RectTransform>();
		go.AddComponent<Image>();
		// Unlike Hint, this leaves buttonType and the control sets at their defaults.
		FetchControlHelp f = go.AddComponent<FetchControlHelp>();
		Tmp("Text", go.transform);
		f.keyText = Tmp("key", go.transform);
		f.padImage = Img("pad", go.transform);
		return go;
	}

	// The control hints over a joined player: one per button, for a keyboard set or (set 1) a pad picked later.
	static GameObject ControlHelpUI(string name, int set) {
		// Label i is cast to ButtonType i, so the label order must follow that enum's order; set 1
		// gives keyboard -1 and pad 1, and any other set n gives keyboard n and pad n.
		GameObject go = Host.Prefab(name);
		go.AddComponent<RectTransform>();
		string[] labels = { "use", "sprint", "special", "switch" };
		for (int i = 0; i < labels.Length; i++) {
			FetchControlHelp f = Hint(labels[i], go.transform, (FetchControlHelp.ButtonType)i, set == 1 ? -1 : set, set);
			Tmp("label", f.transform, labels[i]);
			if (set == 1) {
				f.gameObject.AddComponent<FetchControlHelp_forSpesificJoy>();
			}
		}
		return go;
	}

	// The key rebinding screen (child 0 is its title), as in the main menu.
	// The settings panel of the globe and the level (SettingsControl: music, sound, quality, keys) with its key rebinding screen.
	public static SettingsControl SettingsPanel(Transform parent, AudioMixer mixer) {
		// Starts inactive; its sliders go on the first three rows, and the two keyboard rows get
		// none.
		RectTransform panel = Ui("Settings", parent, false);
		SettingsControl sc = panel.gameObject.AddComponent<SettingsControl>();
		sc.audioMixer = mixer;
		sc.highlightedFont = new TMP_FontAsset();
		sc.cursor = (RectTransform)Img("Cursor", panel).transform;
		string[] rows = { "Music", "Sound", "Quality", "Keyboard 1", "Keyboard 2" };
		sc.buttons = new RectTransform[rows.Length];
		for (int i = 0; i < rows.Length; i++) {
			sc.buttons[i] = Ui("Row" + rows[i], panel);
			sc.blinkTexts[i] = Tmp("label", sc.buttons[i], rows[i]);
		}
		// Music and sound range from -20 to 0, and quality from 0 to 5.
		sc.sliders = new[] { Sld("MusicSlider", sc.buttons[0], -20, 0), Sld("SoundSlider", sc.buttons[1], -20, 0), Sld("QualitySlider", sc.buttons[2], 0, 5) };
		// The key screen is built under the same parent, as a sibling of the settings panel rather
		// than inside it.
		sc.switchKmenu = KeysScreen(parent);
		return sc;
	}

	static GameObject KeysScreen(Transform parent) {
		// Starts inactive; Title is child 0, then each action adds a prompt and a key text, so
		// action i has its prompt at child 1 + 2i and its key at 2 + 2i (Switch, i = 7, at 15 and
		// 16).
		GameObject go = Ui("SwitchKeys", parent, false).gameObject;
		ChangeKeysControl keys = go.AddComponent<ChangeKeysControl>();
		Tmp("Title", go.transform);
		string[] prompts = { "Left", "Right", "Up", "Down", "Use", "Sprint", "Special", "Switch" };
		keys.textPrompts = new RectTransform[8];
		keys.selectedPrompts = new RectTransform[8];
		for (int i = 0; i < 8; i++) {
			keys.textPrompts[i] = (RectTransform)Tmp("Prompt" + prompts[i], go.transform, "Press a key for " + prompts[i]).transform;
			keys.selectedPrompts[i] = (RectTransform)Tmp("Key" + prompts[i], go.transform).transform;
		}
		return go;
	}
}
