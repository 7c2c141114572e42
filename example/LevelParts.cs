// The level's Resources prefabs (planes, level layouts, characters, loading screens, end backgrounds), the items the
// stations hand out and the small makers they share. One plain layout serves every level and plane name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

public static class LevelParts {
	/// <summary>
	/// Twenty-seven layout names, the same count as the globe's sites.
	/// </summary>
	public static readonly string[] Levels = { "Level_1_1_Objects", "Level_1_2_Objects", "Level_1_3_Objects", "Level_1_4_Objects",
		"Level_1_5_Objects", "Level_1_7_Objects", "Level_2_2_Objects", "Level_2_3_Objects", "Level_2_4_Objects", "Level_2_5_Objects",
		"Level_2_6_Objects", "Level_2_8_Objects", "Level_3_1_Objects", "Level_3_2_Objects", "Level_3_3_Objects", "Level_3_4_Objects",
		"Level_3_5_Objects", "Level_3_6_Objects", "Level_3_7_Objects", "Level_3_8_Objects", "Level_3_9_Objects", "Level_4_1_Objects",
		"Level_4_2_Objects", "Level_4_3_Objects", "Level_4_4_Objects", "Level_4_5_Objects", "Level_4_7_Objects" };
	public static readonly string[] Planes = { "Plane1", "Plane_chicken", "Plane_dhull", "Plane_ufo", "plane_PAA" };
	public static readonly string[] LoadingScreens = { "loadingscreen1_NY", "loadingscreen2_paris", "loadingscreen3_riyadh",
		"loadingscreen4_helsinki", "loadingscreen5_nuuk", "loadingscreen6_LA", "loadingscrn7_anchorage", "loadingscrn8_vladivostok",
		"loadingscrn9_moscow", "loadingscrn10_kazakhstan", "loadingscrn11_kolkata", "loadingscrn12_changi", "loadingscrn13_pyongyang",
		"loadingscrn14_tokyo", "loadingscrn15_sidney", "loadingscrn16_wellington", "loadingscrn17_honolulu", "loadingscrn18_mexicocity",
		"loadingscrn19_venezuela", "loadingscrn20_miami", "loadingscrn21_lima", "loadingscrn22_capetown", "loadingscrn23_nigeria",
		"loadingscrn24_egypt", "loadingscrn25_riodejaneiro", "loadingscrn26_kourou", "loadingscrn27_area51" };
	public static readonly string[] Backgrounds = { "NewYork", "Wellington", "Capetown", "Tokyo", "Moscow", "Sydney", "Riyadh", "Helsinki" };
	public static readonly string[] Characters = { "Player_Autohostess", "Player_Undead", "Player_Reptilian", "Player_Lothar",
		"Passenger_kid", "Passenger_trasherman", "Passenger_VIP" };
	/// <summary>
	/// Twelve wall dispensers along z 3 and four back dispensers along x -17; LevelPrefab places
	/// them by index.
	/// </summary>
	static readonly string[] wallItems = { "Coffee", "IceCream", "Juice", "Potato", "Fries", "Burger", "Meat", "Pineapple", "Cucumber", "Umbrella", "Cherry", "Cream" };
	static readonly string[] backItems = { "ingredient_strawberry", "ingredient_blueberry", "ingredient_banana", "VomitBag" };
	/// <summary>
	/// Nine entries with "ShakePlain" twice, so the machine's items get two separate ShakePlain
	/// items at indices 0 and 1.
	/// </summary>
	static readonly string[] shakes = { "ShakePlain", "ShakePlain", "ShakePurple", "ShakeGreen", "ShakeOrange", "ShakeBlue", "ShakeYellow", "ShakeRed", "ShakePuke" };

	// Makers

	public static MeshRenderer Rend(GameObject g, int materials = 1) {
		// Each material slot gets its own new Material named after the object and set as the
		// shared materials; materials 2 gives two.
		MeshRenderer r = g.AddComponent<MeshRenderer>();
		Material[] m = new Material[materials];
		for (int i = 0; i < materials; i++) {
			m[i] = new Material { name = g.name };
		}
		r.sharedMaterials = m;
		return r;
	}

	public static Transform Spot(string name, Transform parent, Vector3 pos) {
		Transform t = Go(name, parent).transform;
		t.localPosition = pos;
		return t;
	}

	/// <summary>
	/// The collider centre is raised by half the height, so the box stands on pos; for example,
	/// size y 3 puts the centre at 1.5 and the box from 0 to 3 locally.
	/// </summary>
	public static GameObject Solid(string name, Transform parent, Vector3 pos, Vector3 size, bool trigger = false) {
		GameObject g = Spot(name, parent, pos).gameObject;
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = size;
		c.center = new Vector3(0, size.y / 2, 0);
		c.isTrigger = trigger;
		Rend(g);
		return g;
	}

	public static GameObject Particles(string name) {
		GameObject g = Host.Prefab(name);
		g.AddComponent<ParticleSystem>();
		g.AddComponent<DestroyParticleSystem>();
		return g;
	}

	/// <summary>
	/// Starts inactive, so the particle system plays only when the object is shown.
	/// </summary>
	static ParticleSystem Effect(string name, Transform parent) {
		GameObject g = Go(name, parent);
		g.SetActive(false);		// plays when shown
		return g.AddComponent<ParticleSystem>();
	}

	// A pick-up item (a prefab unless a parent is given): tag "Pickup", Health, Rigidbody, collider, renderer
	public static GameObject Item(string name, Transform parent = null) {
		GameObject g = parent == null ? Host.Prefab(name) : Go(name, parent);
		g.tag = "Pickup";
		g.AddComponent<Rigidbody>();
		BoxCollider c = g.AddComponent<BoxCollider>();
		// Each item gets a 0.4 cube collider, a Rigidbody and a Health whose renderer is the
		// item's own.
		c.size = new Vector3(0.4f, 0.4f, 0.4f);
		Health h = g.AddComponent<Health>();
		h.renderer = Rend(g);
		h.defaultPos = new Vector3(0, 1, 0);
		return g;
	}

	static GameObject Cookable(string name) {
		GameObject g = Item(name);
		// The grilled material is named "<name>_cooked", for example "Potato_cooked".
		g.GetComponent<Health>().grilledMaterial = new Material { name = name + "_cooked" };
		return g;
	}

	static GameObject ItemPrefab(string name) {
		// Meat, Pineapple and Cucumber become choppable with chopAmount 2 and a cookable
		// "<name>Chop" prefab (so "Meat" gives "MeatChop" with "MeatChop_cooked"); Potato, Fries
		// and Burger are cookable as they are; everything else is a plain item.
		if (name == "Meat" || name == "Pineapple" || name == "Cucumber") {
			GameObject g = Item(name);
			Choppable c = g.AddComponent<Choppable>();
			c.chopAmount = 2;
			c.chopPrefab = Cookable(name + "Chop");
			c.audioSource = Audio(g);
			return g;
		}
		return name == "Potato" || name == "Fries" || name == "Burger" ? Cookable(name) : Item(name);
	}

	static GameObject Skewer(Transform parent) {
		GameObject g = Item("Skewer", parent);
		Skewer s = g.AddComponent<Skewer>();
		for (int i = 0; i < 3; i++) {
			// Three points at x -0.2, 0 and 0.2, 0.1 above the skewer.
			s.skewerPoints.Add(Spot("Point" + i, g.transform, new Vector3(0.2f * i - 0.2f, 0.1f, 0)).gameObject);
		}
		return g;
	}

	// Characters

	public static GameObject CharacterPrefab(string name) {
		// Names starting "Passenger_" get the passenger build, and the kid also gets a Kid with
		// its voice clip.
		if (name.StartsWith("Passenger_")) {
			GameObject p = PassengerPrefab(name);
			if (name == "Passenger_kid") {
				p.AddComponent<Kid>().kidVoice = new AudioClip();
			}
			return p;
		}
		// Only "Player_Autohostess" changes, to the "Player_AutoHostess" root; every other name is
		// used as given.
		string root = name == "Player_Autohostess" ? "Player_AutoHostess" : name;
		GameObject g = Host.Prefab(root);
		g.tag = "Player";
		// The player cannot move up or down or tip over; only x/z movement is left to physics.
		g.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		CapsuleCollider body = g.AddComponent<CapsuleCollider>();
		body.radius = 0.35f;
		body.height = 1.6f;
		body.center = new Vector3(0, 0.8f, 0);
		BoxCollider front = g.AddComponent<BoxCollider>();		// the trigger in front that Throwing keeps
		front.isTrigger = true;
		front.center = new Vector3(0, 0.6f, 0.7f);
		front.size = new Vector3(0.8f, 1.2f, 0.8f);
		GameObject model = Go("Model", g.transform);
		g.AddComponent<Health>().renderer = Rend(model);
		g.AddComponent<PlayerMove>();
		g.AddComponent<AutoHostessGoBackUp>();
		Throwing t = g.AddComponent<Throwing>();
		t.animator = model.AddComponent<Animator>();
		GameObject select = Host.Prefab(root + "_Selection");		// end screen: Animator on child 6, the last child has two
		select.AddComponent<Rigidbody>();
		// Six Part children come first, so the Model made next is child 6, with Body and Head
		// under it.
		for (int i = 0; i < 6; i++) {
			Go("Part" + i, select.transform);
		}
		GameObject selectModel = Go("Model", select.transform);
		selectModel.AddComponent<Animator>();
		Go("Body", selectModel.transform);
		Go("Head", selectModel.transform);
		t.selectionAnimatorSource = select;
		RectTransform label = Ui("Label", g.transform);
		// Substring(7) drops the seven letters of "Player_", so "Player_Lothar" shows "Lothar" and
		// "Player_AutoHostess" shows "AutoHostess".
		label.gameObject.AddComponent<Text>().text = root.Substring(7);
		AlignCharUI align = label.gameObject.AddComponent<AlignCharUI>();
		align.target = g;
		align.rectTransform = label;
		return g;
	}

	public static GameObject PassengerPrefab(string name) {
		GameObject g = Host.Prefab(name);
		g.tag = "Passenger";
		CapsuleCollider c = g.AddComponent<CapsuleCollider>();
		c.radius = 0.3f;
		c.height = 1.6f;
		c.center = new Vector3(0, 0.8f, 0);
		Rigidbody rb = g.AddComponent<Rigidbody>();
		// Kinematic with no gravity: the passenger is moved by its NavMeshAgent, not by forces.
		rb.isKinematic = true;
		rb.useGravity = false;
		g.AddComponent<NavMeshAgent>();
		Audio(g);
		GameObject model = Go("Model", g.transform);
		model.AddComponent<Animator>();
		g.AddComponent<Health>().renderer = Rend(model);
		Passenger p = g.AddComponent<Passenger>();
		p.failureClip = new AudioClip();
		p.vomitPrefab = Item("Puke");
		return g;
	}

	// Plane, loading screen

	public static GameObject PlanePrefab(string name) {
		GameObject g = Host.Prefab(name);
		Audio(g);
		// Camera limit markers at local x -44 at the front and +40 at the back.
		Spot("FrontCamLimit", g.transform, new Vector3(-44, 0, 0));
		Spot("BackCamLimit", g.transform, new Vector3(40, 0, 0));
		Rend(Go("plane_top", g.transform));
		Rend(Go("Model", g.transform, "PlaneModel"));
		return g;
	}

	// The captions (text_* with a TMP child, the teleport ones two) of what the current level brings
	public static GameObject LoadingScreenPrefab(string name) {
		// Reads Settings.level and its order sets, so a level must be set before this is called;
		// null order sets count as empty.
		GameObject g = Host.Prefab(name);
		g.AddComponent<RectTransform>();
		g.AddComponent<Image>();
		g.AddComponent<LoadingScreen>();
		Settings.Level lv = Settings.level;
		var items = new HashSet<string>();
		foreach (Order[] set in new[] { lv.smallOrders, lv.largeOrders, lv.paraOrders }) {
			foreach (Order o in set ?? new Order[0]) {
				// Collects every ingredient, cooked item and order type of all small, large and
				// para orders into one set.
				items.UnionWith(o.ingredients.Concat(o.cooked).Append(o.orderType));
			}
		}
		// True when any large order has more than one non-empty entry across ingredients and
		// cooked; for example, ingredients {"Coffee", ""} with cooked {"Burger"} counts 2.
		bool large = lv.largeOrders != null && lv.largeOrders.Any(o => o.ingredients.Concat(o.cooked).Count(i => i != string.Empty) > 1);
		var captions = new List<string>();
		// Adds the names only when the condition holds, so captions keep the order of the calls
		// below.
		void Add(bool when, params string[] names) { if (when) captions.AddRange(names); }
		Add(items.Contains("Coffee"), "text_Coffee");
		Add(items.Contains("IceCream"), "text_IceCream");
		Add(items.Contains("Juice"), "text_Water");
		Add(items.Contains("Fries"), "text_Fries");
		Add(items.Contains("Burger"), "text_Burger");
		// One oven caption if any of Potato, Fries or Burger is ordered.
		Add(items.Contains("Potato") || items.Contains("Fries") || items.Contains("Burger"), "text_Oven");
		Add(items.Any(i => i.StartsWith("Shake")), "text_ShakesMachine", "text_ShakesIngredients");
		// EndsWith is case-sensitive here, so only the lowercase endings "umbrella", "cherry" and
		// "cream" count as toppings.
		Add(items.Any(i => i.StartsWith("Shake") && (i.EndsWith("umbrella") || i.EndsWith("cherry") || i.EndsWith("cream"))), "text_ShakesToppings");
		Add(items.Any(i => i.EndsWith("Chop")), "text_Knife", "text_skewer", "text_GrillIngredients", "text_Grill");
		Add(items.Contains("paradrop"), "text_Hatch", "text_HatchLever", "text_Luggage");
		Add(lv.levelPrefabName.StartsWith("Level_4_"), "text_Teleport_characters", "text_Teleport_items");
		// tiltingEvents must not be null, since its Count is read with no check.
		Add(lv.tiltingEvents.Count > 0, "text_WatchOut");
		Add(lv.nauseaEventInterval.x > 0, "text_BarfBag");
		Add(large, "text_Trays");
		// The trash caption is always added, and it comes last.
		captions.Add("text_Trash");
		// Each caption holder gets Text, then Text2 for the teleport captions, then Icon, so Icon
		// is child 1, or child 2 for the teleport captions.
		foreach (string c in captions) {
			RectTransform holder = Ui(c, g.transform);
			Tmp("Text", holder);
			if (c.StartsWith("text_Teleport")) {
				Tmp("Text2", holder);
			}
			Img("Icon", holder);
		}
		return g;
	}

	// The level layout: cabin seats towards -x, galley at the front (x < -2), stations along its walls; the cabin's floor
	// and walls (inner faces at x -17.5 and 13.5, z -3.5 and 3.5) are solid boxes

	public static GameObject LevelPrefab(string name) {
		GameObject root = Host.Prefab(name);
		Transform t = root.transform;
		// The floor spans x -19.5 to 15.5 and y -1 to 0, so its top is at y 0, where every spot
		// stands; the end walls are 4 thick, so their inner faces are 2 in from their centres.
		Solid("Floor", t, new Vector3(-2, -1, 0), new Vector3(35, 1, 11));
		Solid("Wall", t, new Vector3(-19.5f, 0, 0), new Vector3(4, 3, 11));
		Solid("Wall", t, new Vector3(15.5f, 0, 0), new Vector3(4, 3, 11));
		Solid("Wall", t, new Vector3(-2, 0, -5.5f), new Vector3(35, 3, 4));
		Solid("Wall", t, new Vector3(-2, 0, 5.5f), new Vector3(35, 3, 4));
		Instances ins = root.AddComponent<Instances>();
		ins.seatsParent = Go("Seats", t);
		for (int i = 0; i < 16; i++) {
			// Seat i is in row i/2 + 1 with A for even i and B for odd i; for example, i = 5 gives
			// "3B" at x 3, z 1.5, and rows 1 to 8 run from x 0 to 10.5.
			string id = (i / 2 + 1) + (i % 2 == 0 ? "A" : "B");
			Transform seat = Spot("Seat" + id, ins.seatsParent.transform, new Vector3(i / 2 * 1.5f, 0, i % 2 == 0 ? -1.5f : 1.5f));
			seat.localEulerAngles = new Vector3(0, 180, 0);		// transform.right, the facing, is -x
			seat.gameObject.AddComponent<PassengerSeat>().seatIdentifier = id;
		}
		foreach (float x in new[] { 1f, 5f, 9f, 11.5f }) {
			ins.standingPositions.Add(Spot("StandingPosition", t, new Vector3(x, 0, 0)));
		}
		for (int i = 0; i < 4; i++) {
			// Players start in pairs: i 0 and 1 at x -5, i 2 and 3 at x -7, on z -0.8 and 0.8.
			ins.playerPositions.Add(Spot("PlayerPosition" + i, t, new Vector3(-5 - 2 * (i / 2), 0, i % 2 == 0 ? -0.8f : 0.8f)));
		}
		foreach (Vector3 p in new[] { new Vector3(0.75f, 0, -2.8f), new Vector3(3.75f, 0, 2.8f), new Vector3(5.25f, 0, -2.8f), new Vector3(8.25f, 0, 2.8f) }) {
			Transform spawn = Spot("LuggageSpawn", t, p);
			spawn.gameObject.AddComponent<LuggageSpawn>().luggagePoint = Spot("LuggagePoint", spawn, new Vector3(0, 0.5f, 0));
		}

		Transform area = Spot("HatchArea", t, new Vector3(7, 0, 0));		// the hatch before its lever: it registers in Start first
		GameObject hatch = Go("Hatch", area);
		hatch.AddComponent<Animator>();
		BoxCollider hatchCollider = hatch.AddComponent<BoxCollider>();
		hatchCollider.isTrigger = true;
		hatchCollider.size = new Vector3(1.2f, 0.6f, 1.4f);
		// The hatch trigger starts disabled.
		hatchCollider.enabled = false;
		hatch.AddComponent<Hatch>();
		Go("Blocker", area).AddComponent<NavMeshObstacle>();
		GameObject lever = Solid("HatchLever", t, new Vector3(-3, 0, -3), new Vector3(0.5f, 1.2f, 0.5f));
		lever.tag = "HatchLever";
		GameObject handle = Go("Handle", lever.transform);
		handle.AddComponent<Animator>();
		Rend(handle);
		lever.AddComponent<HatchLever>();
		Audio(lever);
		ins.listForStuffForKidToUse.Add(lever.transform);

		for (int i = 0; i < wallItems.Length; i++) {
			// Wall dispenser i stands at x -3 - i, so the twelve run from -3 to -14.
			Dispenser(wallItems[i], t, new Vector3(-3 - i, 0, 3));
		}
		for (int i = 0; i < backItems.Length; i++) {
			Dispenser(backItems[i], t, new Vector3(-17, 0, -1.5f + i));
		}

		// The counter row at z -3 runs every 1.2 from the bin at -4.2 through the knife, chopping,
		// skewer, grill and oven spots to the tray table at -15.
		GameObject bin = Solid("Trashpin", t, new Vector3(-4.2f, 0, -3), new Vector3(0.8f, 1, 0.8f));
		bin.AddComponent<Container>().trashPinAnimator = bin.AddComponent<Animation>();
		Container knife = Table(t, new Vector3(-5.4f, 0, -3));
		knife.heldObj = Item("Chopping_Knife", knife.transform);
		GameObject chopping = Solid("ChoppingTable", t, new Vector3(-6.6f, 0, -3), new Vector3(1, 1, 0.8f));
		ChoppingTable table = chopping.AddComponent<ChoppingTable>();
		// A progress renderer with two material slots.
		table.progressRenderer = Rend(Go("Progress", chopping.transform), 2);
		table.variableActivationTime = 1;		// 240 work a chop: four seconds of standing at the table
		Audio(chopping);
		foreach (float x in new[] { -7.8f, -9f }) {
			Container c = Table(t, new Vector3(x, 0, -3));
			c.heldObj = Skewer(c.transform);
		}
		foreach (float x in new[] { -10.2f, -11.4f }) {
			Grill(t, new Vector3(x, 0, -3));
		}
		foreach (float x in new[] { -12.6f, -13.8f }) {
			GameObject oven = Solid("Oven", t, new Vector3(x, 0, -3), new Vector3(1, 1, 0.8f));
			Oven o = oven.AddComponent<Oven>();
			o.itemLocationTransform = Spot("ItemLocation", oven.transform, new Vector3(0, 0.6f, 0));
			o.progressRenderers = new Renderer[] { Rend(Go("Progress", oven.transform)) };
			oven.AddComponent<Animation>();
			Audio(oven);
		}
		Container trayTable = Table(t, new Vector3(-15, 0, -3));
		trayTable.heldObj = Item("Tray", trayTable.transform);
		trayTable.heldObj.AddComponent<Tray>();
		Table(t, new Vector3(-14.5f, 0, 0));

		GameObject shaker = Solid("ShakerMachine", t, new Vector3(-12, 0, 0), new Vector3(1, 1.4f, 0.8f));
		shaker.tag = "ShakeMachine";
		ShakerMachine m = shaker.AddComponent<ShakerMachine>();
		Audio(shaker);
		m.animator = Go("Model", shaker.transform).AddComponent<Animator>();
		m.shakeMonitorRenderer = Rend(Go("Monitor", shaker.transform), 3);
		m.shakeTankRenderer = Rend(Go("Tank", shaker.transform));
		m.progressBarRenderer = Rend(Go("Progress", shaker.transform));
		// Both ingredient tables are children of the machine, 1 to either side of it.
		m.ingredientContainer1 = Table(shaker.transform, new Vector3(-1, 0, 0));
		m.ingredientContainer2 = Table(shaker.transform, new Vector3(1, 0, 0));
		m.spawnPoint = Spot("SpawnPoint", shaker.transform, new Vector3(0, 1, -0.6f));
		BoxCollider spawnTrigger = m.spawnPoint.gameObject.AddComponent<BoxCollider>();		// the ready shake, seen in front, blocks nobody
		spawnTrigger.isTrigger = true;
		spawnTrigger.enabled = false;
		// One item per entry of shakes, in the same order.
		m.items = shakes.Select(s => Item(s)).ToArray();
		m.acceptedItems.AddRange(new[] { "ingredient_strawberry", "ingredient_blueberry", "ingredient_banana", "VomitBag_Used" });
		m.startSound = new AudioClip();
		m.readySound = new AudioClip();
		ins.listForStuffForKidToUse.Add(shaker.transform);

		GameObject belt = Solid("Conveyor", t, new Vector3(-9, 0, 0), new Vector3(2, 1, 0.8f), true);
		// Turned -90 about y, so the collider size is given in local axes as (0.8, 1, 2): its
		// 2-long side runs along world x, as the size passed to Solid gives.
		belt.transform.localEulerAngles = new Vector3(0, -90, 0);
		belt.GetComponent<BoxCollider>().size = new Vector3(0.8f, 1, 2);
		belt.AddComponent<Conveyor>().beltRenderer = Rend(Go("Belt", belt.transform));

		foreach (Vector3 p in new[] { new Vector3(-1.5f, 0, -2.7f), new Vector3(-1.5f, 0, 2.7f), new Vector3(-17, 0, -2.7f), new Vector3(-17, 0, 2.7f) }) {
			Solid("CrewSeat", t, p, new Vector3(0.7f, 1, 0.7f)).AddComponent<CrewSeat>();
		}
		GameObject toilet = Solid("Toilet", t, new Vector3(12.5f, 0, 2.2f), new Vector3(1, 2, 1));
		ins.toilet = toilet.AddComponent<Toilet>();
		ins.toilet.doorAnimation = Go("Door", toilet.transform).AddComponent<Animation>();
		Audio(toilet);
		GameObject view = Go("Camera_U", t, "MainCamera");		// Instances' extra view on U (Y goes back), looking at player 1; Camera.main while on
		view.transform.localPosition = new Vector3(-2, 6, -6);
		ins.cam2_U = view.AddComponent<Camera>();
		view.AddComponent<CameraLookAt>();

		if (name == "Level_2_8_Objects") {		// the level with snakes (Settings sets its snakeFrequency)
			GameObject snake = Host.Prefab("Snake");
			snake.tag = "Snake";
			snake.AddComponent<SphereCollider>().isTrigger = true;
			snake.AddComponent<NavMeshAgent>().speed = 1.5f;
			snake.AddComponent<Snake>();
			Rend(snake);
			Solid("SnakeBox", t, new Vector3(12.5f, 0, -2.2f), new Vector3(0.8f, 0.6f, 0.8f)).AddComponent<SnakeBox>().snakePrefab = snake;
		}
		if (name.StartsWith("Level_4_")) {		// the UFO plane: character and item teleporters, a battery loader
			for (int i = 1; i <= 2; i++) {
				// Teleporters come in pairs: index i is 1 or 2, and its counterpart 3 - i is the
				// other one.
				GameObject pad = Solid("CharacterTeleport", t, i == 1 ? new Vector3(-15.8f, 0, 1.8f) : new Vector3(12.5f, 0, 0), new Vector3(0.8f, 0.3f, 0.8f), true);
				CharacterTeleport ct = pad.AddComponent<CharacterTeleport>();
				ct.teleporterIndex = i;
				ct.teleporterCounterpartIndex = 3 - i;
				ct.teleportIn = Effect("In", pad.transform);
				ct.teleportOut = Effect("Out", pad.transform);
				Audio(pad);
				Container it = Solid("Container", t, i == 1 ? new Vector3(-16, 0, -1.8f) : new Vector3(12.5f, 0, -2.2f), new Vector3(0.8f, 0.3f, 0.8f), true).AddComponent<Container>();		// a pad
				it.itemTeleporter = true;
				it.teleporterIndex = i;
				it.teleporterCounterpartIndex = 3 - i;
				// Both throw targets point inwards: +1.5 from the pad at x -16 and -1.5 from the
				// pad at x 12.5.
				it.teleporterThrowTarget = Spot("ThrowTarget", it.transform, new Vector3(i == 1 ? 1.5f : -1.5f, 0, 0));
				it.teleportIn = Effect("In", it.transform);
				it.teleportOut = Effect("Out", it.transform);
				Audio(it.gameObject);
			}
			Container loader = Table(t, new Vector3(-14.5f, 0, 1.5f));
			loader.loaderContainer = true;
			loader.loaderProgressRenderer = Rend(Go("LoaderProgress", loader.transform), 2);
			// This loader takes only "Battery" and starts holding one.
			loader.onlyAccepts = "Battery";
			loader.specialContainerHeldobjPos = new Vector3(0, 1, 0);
			loader.heldObj = Item("Battery", loader.transform);
			loader.heldObj.AddComponent<PickUpBattery>();
		}
		return root;
	}

	static Container Table(Transform parent, Vector3 pos) {
		// A 1 by 1 by 0.8 box with a Container; the counter tables, the shaker's ingredient tables
		// and the loader are made with it.
		return Solid("Container", parent, pos, new Vector3(1, 1, 0.8f)).AddComponent<Container>();
	}

	static void Dispenser(string item, Transform parent, Vector3 pos) {
		GameObject g = Solid("Dispenser_" + item, parent, pos, new Vector3(0.8f, 1, 0.8f));
		IngredientsDispenser d = g.AddComponent<IngredientsDispenser>();
		// One prefab, one empty spawn mode, and the dispenser's own transform as its spawn type.
		d.spawnPrefabs = new[] { ItemPrefab(item) };
		d.spawnModes = new[] { string.Empty };
		d.spawnTypes = new[] { g.transform };
		g.AddComponent<Animation>();
	}

	static void Grill(Transform parent, Vector3 pos) {
		GameObject g = Solid("Grill", parent, pos, new Vector3(1, 1, 0.8f));
		g.tag = "Grill";
		Grill grill = g.AddComponent<Grill>();
		grill.sizzlingAudio = Audio(Go("Sizzle", g.transform));
		grill.readyAudio = Audio(Go("Ready", g.transform));
		grill.ruinedClip = new AudioClip();
		// The needle is a child of "Meter", and the meter renderer goes on Meter, the needle's
		// parent.
		grill.grillMeter = Go("Needle", Go("Meter", g.transform).transform).transform;
		grill.grillMeterRenderer = Rend(grill.grillMeter.parent.gameObject);
		grill.progressRenderer = Rend(Go("Progress", g.transform), 2);
	}
}
