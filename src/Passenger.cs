/*
 * Runs one airplane passenger: seat and NavMesh walks, timed orders shown in a bubble and a
 * call-service icon, serving and rejecting items, eating and the clean-up wait, nausea,
 * knock-downs, destruction with respawn, and falling through a hatch with paradrop scoring. Walk,
 * get-up and back-to-seat coroutines share walkId. Sitting, falling or a new walk bumps it, and a
 * running coroutine quits when its id or expected state no longer matches. An open order ticks
 * down in FixedUpdate only while the turbulence button is "waiting". Paradrop chains, a root with
 * childOrders, are judged together.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Passenger : MonoBehaviour {

	public enum PassengerType { normal, kid, Trashman, VIP }

	public PassengerType passengerType;
	public string state = "Idle";		// "Idle" (seated and free), "notseated", "runtoseat", "down", "resurrecting"
	public Order currentOrder;
	public bool nausea;
	/// <summary>
	/// Kept in 0..1 by ChangeCustomerSatisfaction. At the level end it is compared with
	/// customerHappyLimit, but only once hasShownEmotion is set.
	/// </summary>
	public float customerSatisfaction = 0.5f;
	public bool hasShownEmotion;
	public bool justGotUp;
	/// <summary>
	/// True leaves the passenger standing after Start; Sit clears it.
	/// </summary>
	public bool spawnStanding;
	/// <summary>
	/// The seat position set by SetSeat; GoBackToSeat walks here.
	/// </summary>
	public Vector3 startPos;
	public PassengerSeat passengerSeat;
	public Collider passengerSeatHolderCollider;
	public Transform arrow;
	public Luggage luggage;
	public RectTransform call_service;
	public GameObject orderBubble;
	public GameObject customerReactionBubble;
	public Animator animator;
	public NavMeshAgent navMeshAgent;
	public AudioSource audioSource;
	public GameObject heldObj;
	public Kid kid;
	public Throwing lastPickedUpBy;
	/// <summary>
	/// Handle of the current walk, get-up or back-to-seat coroutine, so StartWalkEvent and GoDown
	/// can stop it before starting another.
	/// </summary>
	public IEnumerator walk;
	public AudioClip failureClip;
	public GameObject vomitPrefab;

	Control control;
	Rigidbody body;
	/// <summary>
	/// Items taken for the current order and not yet let go; Let removes each one it releases.
	/// </summary>
	List<GameObject> served = new List<GameObject>();
	/// <summary>
	/// orderOpen: ticking and counted by ModifyOrderCount. falling: dropping through a hatch. dead:
	/// hidden until Resurrect. faced: a Throwing faces it. alarmed: the scared pose is on.
	/// </summary>
	bool orderOpen, falling, dead, faced, alarmed;
	/// <summary>
	/// Countdown in FixedUpdate steps: waitTime × orderTimeMultiplier × 60, for example 25 × 1 × 60
	/// = 1500 steps.
	/// </summary>
	float orderTicks, orderTicksMax;
	/// <summary>
	/// walkId is the generation number the walk coroutines check. nauseaTimes counts bouts against
	/// maxNauseaTimes and is never reset.
	/// </summary>
	int walkId, nauseaTimes;
	IEnumerator reaction;

	void Awake () {
		// Settings.level.control must be set before a passenger wakes.
		control = Settings.level.control;
		body = GetComponent<Rigidbody>();
		navMeshAgent = GetComponent<NavMeshAgent>();
		audioSource = GetComponent<AudioSource>();
		if (animator == null) {
			animator = GetComponentInChildren<Animator>();
		}
	}

	void Start () {
		Initialize();
		// Sit reads passengerSeat, so SetSeat must have run before Start for a seated spawn.
		if (!spawnStanding) {
			Sit();
		}
	}

	// Speed, order bubble (UICanvas), call service and reaction bubble (InGameCanvas), made once
	public void Initialize () {
		navMeshAgent.speed = Settings.level.basePassengerSpeed;
		// orderBubble doubles as the made-once flag: later calls, such as the one from SetOrder,
		// only reapply the speed.
		if (orderBubble != null) {
			return;
		}
		Transform inGameCanvas = GameObject.FindGameObjectWithTag("InGameCanvas").transform;
		orderBubble = Instantiate(control.orderBubblePrefab);
		// Passing false keeps the prefab's local layout under the canvas.
		orderBubble.transform.SetParent(control.uiCanvas.transform, false);
		orderBubble.GetComponent<OrderUIFollow>().SetFollow(transform);
		orderBubble.SetActive(false);
		call_service = Instantiate(control.references.call_servicePrefab).GetComponent<RectTransform>();
		call_service.SetParent(inGameCanvas, false);
		call_service.GetComponent<CallServiceFollow>().SetFollow(transform);
		call_service.gameObject.SetActive(false);
		customerReactionBubble = Instantiate(control.reactionBubblePrefab);
		customerReactionBubble.transform.SetParent(inGameCanvas, false);
		customerReactionBubble.SendMessage("SetFollow", transform, SendMessageOptions.DontRequireReceiver);
		customerReactionBubble.SetActive(false);
	}

	public void SetSeat (PassengerSeat seat) {
		passengerSeat = seat;
		startPos = seat.transform.position;
	}

	public void SetForwardRotation () {
		// Faces along the seat's right axis, keeping only the yaw so the body stays upright.
		transform.rotation = Quaternion.Euler(0, Quaternion.LookRotation(passengerSeat.transform.right).eulerAngles.y, 0);
	}

	void Sit () {
		// A passenger that is tagged "Pickup", falling or dead is left where it is.
		if (tag == "Pickup" || falling || dead) {
			return;
		}
		// Bumping walkId makes any pending walk coroutine quit at its next check.
		walkId++;
		walk = null;
		navMeshAgent.enabled = false;
		body.velocity = Vector3.zero;
		// The agent is off and the body kinematic, so the seat position set next is not moved.
		body.isKinematic = true;
		transform.position = passengerSeat.transform.position;
		SetForwardRotation();
		animator.SetBool("sitting", true);
		animator.SetBool("godown", false);
		state = "Idle";
		spawnStanding = false;
		// A seated passenger is no longer a walker.
		control.walkers.Remove(this);
	}

	void Update () {
		bool showArrow = !control.ended && !falling && state != "Idle" && (faced || tag == "Pickup");
		// SetActive is called only when the wanted state differs from the current one.
		if (arrow.gameObject.activeSelf != showArrow) {
			arrow.gameObject.SetActive(showArrow);
		}
	}

	void FixedUpdate () {
		if (control.ended || falling) {
			return;
		}
		// The scared pose starts on the first FixedUpdate in which the turbulence button leaves
		// "waiting"; DisableAlarm turns it off.
		if (!alarmed && control.turbulenceButton.mode != "waiting") {
			alarmed = true;
			animator.SetBool("scared", true);
		}
		if (orderOpen && control.turbulenceButton.mode == "waiting") {		// the order clock stops while the alarm is on
			// One tick per FixedUpdate: with 1500 ticks the bar reads 0.5 at 750 left, and Expire
			// runs at 0.
			orderTicks -= 1;
			SetTimeBar(orderTicks / orderTicksMax);
			if (orderTicks <= 0) {
				Expire();
			}
		}
	}

	public void DisableAlarm () {
		alarmed = false;
		animator.SetBool("scared", false);
	}

	// ORDERS

	public void SetOrder (Order order, int paraID) {
		// Initialize runs first so the bubble and icon exist even when SetOrder runs before Start.
		Initialize();
		currentOrder = order;
		order.passenger = this;
		if (paraID != -1) {		// paradrop icon pair: paraID without luggage, paraID + 1 with it
			order.orderSpriteIndexWithLuggage = paraID + 1;
			// With paraID 44: luggage present and Random.value under luggageProbability (0.6 in
			// Paradrop) gives 45, which ChainDropped then ties to the luggage falling too.
			// Otherwise the sprite is 44.
			order.orderSpriteIndex = luggage != null && Random.value < order.luggageProbability ? paraID + 1 : paraID;
		}
		orderTicksMax = order.waitTime * Settings.level.orderTimeMultiplier * 60f;
		orderTicks = orderTicksMax;
		orderOpen = true;
		// Added once per order. CloseOrder subtracts only while orderOpen, so closing twice cannot
		// miscount.
		control.references.ModifyOrderCount(1);
		// orderSpriteIndex must lie within control.orderSprites.
		Sprite sprite = control.orderSprites[order.orderSpriteIndex];
		orderBubble.GetComponentInChildren<Image>(true).sprite = sprite;
		orderBubble.SetActive(true);
		control.uiCanvas.orderBubbles.Add(orderBubble);
		ShowCall(sprite);
	}

	void ShowCall (Sprite sprite) {
		// The icon sits at child 0 of child 0; "Time" is the fill bar that SetTimeBar drives.
		Image icon = call_service.GetChild(0).GetChild(0).GetComponent<Image>();
		icon.sprite = sprite;
		icon.color = Color.white;
		call_service.Find("Time").gameObject.SetActive(true);
		SetTimeBar(1f);
		call_service.gameObject.SetActive(true);
	}

	void SetTimeBar (float fraction) {
		call_service.Find("Time").GetComponent<Image>().fillAmount = fraction;
	}

	void CloseOrder () {
		if (orderOpen) {
			orderOpen = false;
			control.references.ModifyOrderCount(-1);
		}
		// The bubble and icon are hidden even when the order was already closed.
		control.uiCanvas.orderBubbles.Remove(orderBubble);
		orderBubble.SetActive(false);
		call_service.gameObject.SetActive(false);
	}

	void ClearOrder () {
		CloseOrder();
		// ToArray is needed because ThrowItem reaches Let, which removes from served during the
		// loop.
		foreach (GameObject g in served.ToArray()) {
			if (g != null) {
				ThrowItem(g.GetComponent<Health>(), false);
			}
		}
		served.Clear();
		currentOrder = null;
	}

	void DropOrder () {		// ends the order without scoring; a paradrop order takes its whole chain with it
		if (currentOrder != null && currentOrder.orderType == "paradrop") {
			RemoveFailedChainOrder(currentOrder);
		} else {
			ClearOrder();
		}
	}

	void Expire () {
		// The order is kept in a local because DropOrder can null currentOrder before the
		// satisfaction and vomit steps.
		Order order = currentOrder;
		// A chained paradrop (chainedAmount > 0) costs chainOrderFailed; any other order costs
		// orderNotDeliveredDeduction.
		control.ChangeScore(order.orderType == "paradrop" && order.chainedAmount > 0 ? Settings.level.chainOrderFailed : Settings.level.orderNotDeliveredDeduction);
		DropOrder();
		ChangeCustomerSatisfaction(order.orderSize, "expired");
		audioSource.clip = failureClip;
		audioSource.Play();
		if (order.orderType == "vomitbag") {
			Vomit();
		}
	}

	List<Order> Chain (Order order) {
		// From any member, the root is parentOrder or the order itself. The chain is the root's
		// childOrders plus the root, placed last, and goes one level deep.
		Order root = order.parentOrder ?? order;
		List<Order> chain = new List<Order>(root.childOrders);
		chain.Add(root);
		return chain;
	}

	public void RemoveFailedChainOrder (Order order) {
		foreach (Order o in Chain(order)) {
			// Members whose passenger holds a different order, or none, are skipped.
			if (o.passenger != null && o.passenger.currentOrder == o) {
				o.passenger.ClearOrder();
			}
		}
	}

	// SERVING: Throwing hands over its held item; true when the passenger took it (kept, or rejected and thrown back)

	public bool ServeItem (Health item, Throwing by) {
		// Paradrop orders are never taken by hand; Fall settles them.
		if (item == null || currentOrder == null || !orderOpen || currentOrder.orderType == "paradrop" || falling || dead || state == "down" || state == "resurrecting" || tag == "Pickup") {
			return false;
		}
		GameObject g = item.gameObject;
		List<Health> parts = new List<Health>();
		Tray tray = g.GetComponent<Tray>();
		if (tray != null) {
			foreach (GameObject o in tray.attachedObjects) {
				if (o != null) {
					parts.Add(o.GetComponent<Health>());
				}
			}
			// An empty tray is refused without being taken.
			if (parts.Count == 0) {
				return false;
			}
		} else {
			parts.Add(item);
		}
		// Matching runs on copies, so a failed serve leaves the order's lists as they were.
		List<string> raw = new List<string>(currentOrder.ingredients);
		List<string> cooked = new List<string>(currentOrder.cooked);
		bool match = true;
		foreach (Health h in parts) {
			if (h.name.Contains("Puke")) {
				Settings.level.barfShakeServed = true;
			}
			// Consume is on the left of && so it still runs for the parts after a miss.
			match = Consume(h, raw, cooked) && match;
		}
		// The item is taken in both outcomes; a rejection then throws it back out of the
		// passenger's hands.
		Take(g);
		// Even a full match is refused with probability foodRejectionRate, with no loss of score
		// or satisfaction.
		if (!match || Random.value < Settings.level.foodRejectionRate) {
			if (!match) {
				control.ChangeScore(Settings.level.wrongOrderDeduction);
				ChangeCustomerSatisfaction(currentOrder.orderSize, "wrong");
				audioSource.clip = failureClip;
				audioSource.Play();
			}
			ThrowItem(item, false);
			return true;
		}
		// Coffee as an example: raw ["", "Coffee"] and cooked [""] become [""] and [""] after a
		// coffee, and the empty placeholders count as done below.
		currentOrder.ingredients = raw;
		currentOrder.cooked = cooked;
		served.Add(g);
		if (raw.TrueForAll(string.IsNullOrEmpty) && cooked.TrueForAll(string.IsNullOrEmpty)) {
			Delivered();
		}
		return true;
	}

	bool Consume (Health h, List<string> raw, List<string> cooked) {		// raw items by name, cooked ones by name and Health.cooked
		if (h == null || h.trashed) {
			return false;
		}
		Skewer skewer = h.GetComponent<Skewer>();
		if (skewer == null) {
			// A name still wanted raw matches first. Otherwise the item needs Health.cooked and a
			// matching cooked entry, such as cooked "Fries".
			return raw.Remove(h.name) || (h.cooked && cooked.Remove(h.name));
		}
		bool any = false;
		foreach (Health piece in skewer.ingredients) {
			if (piece != null) {
				// Every piece must be cooked, untrashed and wanted, or the whole skewer fails.
				if (!piece.cooked || piece.trashed || !cooked.Remove(piece.name)) {
					return false;
				}
				any = true;
			}
		}
		// A skewer with no pieces matches nothing.
		return any;
	}

	void Take (GameObject g) {
		foreach (Collider c in g.GetComponents<Collider>()) {
			c.enabled = false;
		}
		Rigidbody rb = g.GetComponent<Rigidbody>();
		rb.velocity = Vector3.zero;
		rb.isKinematic = true;
		g.transform.SetParent(transform);
		// Held half a unit ahead and above until eaten or let go.
		g.transform.position = transform.position + transform.forward * 0.5f + Vector3.up * 0.5f;
	}

	void Delivered () {
		// ready marks the order as met. currentOrder stays set until Eat ends, which also holds
		// Nauseous off.
		currentOrder.ready = true;
		CloseOrder();
		control.ChangeScore(Settings.level.orderDelivered);
		ChangeCustomerSatisfaction(currentOrder.orderSize, "delivered");
		if (currentOrder.orderType == "vomitbag") {
			nausea = false;
			animator.SetBool("feelil", false);
		}
		StartCoroutine(Eat());
	}

	// eats, leaves the used things in front as trash and calls for clean-up for as long as the order waited
	IEnumerator Eat () {
		// Eats for a random time between passengerEatTime.x and .y seconds.
		yield return new WaitForSeconds(Random.Range(Settings.level.passengerEatTime.x, Settings.level.passengerEatTime.y));
		Vector3 spot = transform.position + transform.forward * 0.7f + Vector3.up * 0.5f;
		List<GameObject> left = new List<GameObject>();
		foreach (GameObject g in served.ToArray()) {
			if (g == null) {
				continue;
			}
			if (currentOrder.orderType == "vomitbag") {
				g.name = "VomitBag_Used";
			}
			UseUp(g);
			Let(g, Vector3.zero, g.GetComponent<Skewer>() == null);		// a skewer is a dish, not trash
			left.Add(g);
		}
		ShowCall(control.cleanUpSprite);
		audioSource.clip = control.references.trashPickupOrder;
		audioSource.Play();
		// The clean-up window is waitTime × orderTimeMultiplier seconds, counted in 0.1 s steps:
		// 25 × 1 gives 250 steps.
		float total = currentOrder.waitTime * Settings.level.orderTimeMultiplier;
		float t = total;
		// The wait ends early once none of the left items is still loose (no parent) within 1 of
		// the spot where Let put them.
		while (t > 0 && left.Exists(g => g != null && g.transform.parent == null && Vector3.Distance(g.transform.position, spot) < 1f)) {
			t -= 0.1f;
			SetTimeBar(t / total);
			yield return new WaitForSeconds(0.1f);
		}
		// Only running out of time costs orderNotCleanedUpDeduction.
		if (t <= 0) {
			control.ChangeScore(Settings.level.orderNotCleanedUpDeduction);
		}
		call_service.gameObject.SetActive(false);
		// Only now, after eating and clean-up, is currentOrder cleared.
		currentOrder = null;
	}

	void UseUp (GameObject g) {		// eaten: a tray's or skewer's contents, or the item itself
		Tray tray = g.GetComponent<Tray>();
		Skewer skewer = g.GetComponent<Skewer>();
		if (tray != null) {
			foreach (GameObject o in tray.attachedObjects) {
				if (o != null) {
					UseUp(o);
				}
			}
		} else if (skewer != null) {
			foreach (Health piece in skewer.ingredients) {
				if (piece != null) {
					UseUp(piece.gameObject);
				}
			}
		} else {
			// Leaf items get trashed and take the used material; the recursion also covers a
			// skewer lying on a tray.
			Health h = g.GetComponent<Health>();
			h.trashed = true;
			h.renderer.material = control.usedMaterial;
		}
	}

	public void ThrowItem (Health item, bool silent) {		// silent: just let go (level end), no throw and no trash listing
		// A thrown item flies 3 forward and 2 up; only an item already trashed is listed as trash.
		Let(item.gameObject, silent ? Vector3.zero : transform.forward * 3f + Vector3.up * 2f, !silent && item.trashed);
	}

	public void DropItem () {
		if (heldObj != null) {
			// heldObj must carry a Health.
			Let(heldObj, Vector3.zero, heldObj.GetComponent<Health>().trashed);
		}
	}

	void Let (GameObject g, Vector3 velocity, bool asTrash) {
		if (heldObj == g) {
			heldObj = null;
		}
		// Let drops the item from served, and from heldObj, before releasing it.
		served.Remove(g);
		g.transform.SetParent(null);
		// The same spot, 0.7 ahead and 0.5 up, that Eat watches for clean-up.
		g.transform.position = transform.position + transform.forward * 0.7f + Vector3.up * 0.5f;
		foreach (Collider c in g.GetComponents<Collider>()) {
			c.enabled = true;
		}
		Rigidbody rb = g.GetComponent<Rigidbody>();
		rb.isKinematic = false;
		rb.velocity = velocity;
		// The Contains check keeps trashInPlane free of duplicates.
		if (asTrash && !control.trashInPlane.Contains(g.transform)) {
			control.trashInPlane.Add(g.transform);
		}
	}

	public void ChangeCustomerSatisfaction (Order.OrderSize size, string reason) {		// "delivered" raises it, anything else lowers it
		bool happy = reason == "delivered";
		// The step is 0.1 per size rank: small 0.1, medium 0.2, large 0.3. A wrong large order at
		// 0.5 leaves 0.2, and a delivered medium at 0.9 clamps to 1.
		float amount = 0.1f * ((int) size + 1);
		customerSatisfaction = Mathf.Clamp01(customerSatisfaction + (happy ? amount : -amount));
		hasShownEmotion = true;
		animator.SetFloat("customersatisfaction", customerSatisfaction);
		// The running reaction is stopped so its 2 s timer cannot hide the new bubble early.
		if (reaction != null) {
			StopCoroutine(reaction);
		}
		reaction = ShowReaction(happy);
		StartCoroutine(reaction);
	}

	IEnumerator ShowReaction (bool happy) {
		customerReactionBubble.GetComponentInChildren<Image>(true).sprite = happy ? control.happyCustomerSprite : control.sadCustomerSprite;
		customerReactionBubble.SetActive(true);
		// The reaction layer is weighted in for 2 s, then out.
		int layer = animator.GetLayerIndex("Base_reactions");
		animator.SetLayerWeight(layer, 1f);
		yield return new WaitForSeconds(2f);
		animator.SetLayerWeight(layer, 0f);
		customerReactionBubble.SetActive(false);
	}

	// NAUSEA: once free, asks for a vomit bag; if it does not come the passenger throws up and makes the ones near sick

	public void InduceNausea () {
		// nauseaTimes only grows, so a passenger has at most maxNauseaTimes bouts.
		if (nausea || falling || dead || nauseaTimes >= Settings.level.maxNauseaTimes) {
			return;
		}
		nausea = true;
		nauseaTimes++;
		animator.SetBool("feelil", true);
		StartCoroutine(Nauseous());
	}

	IEnumerator Nauseous () {
		// Polls every 0.5 s until the passenger is seated ("Idle") with no order, then asks for a
		// vomit bag.
		while (currentOrder != null || state != "Idle") {
			yield return new WaitForSeconds(0.5f);
		}
		SetOrder(new VomitBag(), -1);
	}

	void Vomit () {
		nausea = false;
		animator.SetBool("feelil", false);
		// The vomit is trash from the start and goes on trashInPlane.
		GameObject vomit = Instantiate(vomitPrefab, transform.position + transform.forward * 0.7f, Quaternion.identity);
		vomit.GetComponent<Health>().trashed = true;
		control.trashInPlane.Add(vomit.transform);
		foreach (Passenger p in control.passengers.ToArray()) {
			// Only seated passengers within vomitNauseaDistance catch it, and each may vomit in
			// turn if its own bag never comes.
			if (p != this && p.state == "Idle" && Vector3.Distance(p.transform.position, transform.position) < Settings.level.vomitNauseaDistance) {
				p.InduceNausea();
			}
		}
	}

	// SPECIAL PASSENGERS

	public void ResolveSpecialPassengerAction () {
		switch (passengerType) {
			case PassengerType.kid:
				kid.ResolveKidAction();
				break;
			case PassengerType.Trashman:
				Settings.level.hoarderMet = true;
				control.TriggerWalker(this);
				break;
			case PassengerType.VIP:
				// A VIP orders only when the level defines smallOrders.
				if (Settings.level.smallOrders != null) {
					control.CreateOrder(this);
				}
				break;
		}
	}

	// WALKING

	public bool IsTheCharacterMoving () {
		// pathPending counts as moving, so a freshly set destination is not taken as an arrival.
		// The 0.1 margin keeps near-arrivals from counting as movement.
		return navMeshAgent.enabled && (navMeshAgent.pathPending || navMeshAgent.remainingDistance > navMeshAgent.stoppingDistance + 0.1f);
	}

	public void StartWalkEvent (Vector3 target, bool stay) {		// stay: remains at the spot instead of walking back
		if (walk != null) {
			StopCoroutine(walk);
		}
		walk = WalkTo(target, stay);
		StartCoroutine(walk);
	}

	IEnumerator WalkTo (Vector3 target, bool stay) {
		// ++walkId supersedes older walks; this one quits once another starts or the state leaves
		// "notseated".
		int id = ++walkId;
		state = "notseated";
		// justGotUp keeps OnTriggerEnter from reseating the passenger until it has left its seat
		// trigger.
		justGotUp = true;
		animator.SetBool("sitting", false);
		navMeshAgent.enabled = true;
		navMeshAgent.SetDestination(target);
		// The do-while waits 0.25 s before the first movement check.
		do {
			yield return new WaitForSeconds(0.25f);
			if (id != walkId || state != "notseated") {
				yield break;
			}
		} while (IsTheCharacterMoving());
		if (stay) {
			yield break;
		}
		// Lingers a random waitTimeInSecondsBeforeWalkingBack.x..y seconds, then heads back if
		// this is still the same walk.
		yield return new WaitForSeconds(Random.Range(Settings.level.waitTimeInSecondsBeforeWalkingBack.x, Settings.level.waitTimeInSecondsBeforeWalkingBack.y));
		if (id == walkId && state == "notseated") {
			walk = GoBackToSeat();
			StartCoroutine(walk);
		}
	}

	public IEnumerator GoBackToSeat () {
		int id = ++walkId;
		state = "runtoseat";
		animator.SetBool("godown", false);
		animator.SetBool("sitting", false);
		yield return new WaitForSeconds(0.5f);		// lands first when thrown
		if (id != walkId || state != "runtoseat") {
			yield break;
		}
		// Stopped and kinematic so only the agent moves it. Arrival calls Sit, or OnTriggerEnter
		// at the seat holder does so sooner.
		body.velocity = Vector3.zero;
		body.isKinematic = true;
		navMeshAgent.enabled = true;
		navMeshAgent.SetDestination(startPos);
		while (IsTheCharacterMoving()) {
			yield return new WaitForSeconds(0.1f);
			if (id != walkId || state != "runtoseat") {
				yield break;
			}
		}
		Sit();
	}

	public IEnumerator DelayedAddToPassengers () {
		yield return new WaitForSeconds(1f);
		// Skipped after the level end, for a falling passenger, or when the passenger is already
		// listed.
		if (!control.ended && !falling && !control.passengers.Contains(this)) {
			control.passengers.Add(this);
		}
	}

	void OnTriggerEnter (Collider other) {		// thrown or walked onto its own seat
		if (other == passengerSeatHolderCollider && state == "runtoseat" && !justGotUp && tag != "Pickup" && !control.ended) {
			Sit();
		}
	}

	void OnTriggerExit (Collider other) {
		// Once the seat trigger is left, walking back into it may reseat the passenger.
		if (other == passengerSeatHolderCollider) {
			justGotUp = false;
		}
	}

	void EnteredInFront (Throwing throwing) {
		faced = true;
	}

	public void ExitedInFront () {
		faced = false;
	}

	// level end: walks straight to the counter (counted happy or unhappy if it has shown emotion), then on
	public IEnumerator WalkStraight () {
		LevelEnd levelEnd = control.levelEnd;
		Transform[] stops = { levelEnd.passengerLevelEndCounter, levelEnd.passengerTarget };
		for (int i = 0; i < stops.Length; i++) {
			// The target keeps the current height, so the walk is flat.
			Vector3 target = new Vector3(stops[i].position.x, transform.position.y, stops[i].position.z);
			// Moves at basePassengerSpeed per second until within 0.05 of the target.
			while (Vector3.Distance(transform.position, target) > 0.05f) {
				transform.rotation = Quaternion.LookRotation(target - transform.position);
				transform.position = Vector3.MoveTowards(transform.position, target, Settings.level.basePassengerSpeed * Time.deltaTime);
				yield return null;
			}
			// Counted at the counter, the first stop; a passenger that never showed emotion counts
			// as neither.
			if (i == 0 && hasShownEmotion) {
				if (customerSatisfaction >= Settings.level.customerHappyLimit) {
					levelEnd.happyCustomers++;
				} else {
					levelEnd.unhappyCustomers++;
				}
				levelEnd.happyCustomerCounter.text = levelEnd.happyCustomers.ToString();
				levelEnd.unhappyCustomerCounter.text = levelEnd.unhappyCustomers.ToString();
			}
		}
	}

	// KNOCKED DOWN, KILLED, FALLEN

	public void GoDown () {
		if (state == "down" || state == "resurrecting" || falling || dead) {
			return;
		}
		// The running walk is replaced by GetUp.
		if (walk != null) {
			StopCoroutine(walk);
		}
		DropItem();
		state = "down";
		navMeshAgent.enabled = false;
		animator.SetBool("godown", true);
		control.ChangeScore(Settings.level.passengerDown);
		walk = GetUp();
		StartCoroutine(walk);
	}

	IEnumerator GetUp () {
		int id = ++walkId;
		// Stays down a random passengerTurbulenceRecoveryTime.x..y seconds, spends 1 s getting up,
		// then walks back. A new walk, Sit or Destroyed in between ends it.
		yield return new WaitForSeconds(Random.Range(Settings.level.passengerTurbulenceRecoveryTime.x, Settings.level.passengerTurbulenceRecoveryTime.y));
		if (id != walkId || state != "down") {
			yield break;
		}
		state = "resurrecting";
		animator.SetBool("godown", false);
		yield return new WaitForSeconds(1f);
		if (id == walkId && state == "resurrecting") {
			walk = GoBackToSeat();
			StartCoroutine(walk);
		}
	}

	public void Destroyed () {		// a cart (or a stuck kid): gone, back in the seat after resurrectionTime
		if (dead || falling || control.ended) {
			return;
		}
		dead = true;
		walkId++;
		// StopAllCoroutines also ends Eat, Nauseous and any reaction running on this passenger.
		StopAllCoroutines();
		walk = null;
		DropItem();
		DropOrder();
		nausea = false;
		animator.SetBool("feelil", false);
		customerReactionBubble.SetActive(false);
		control.ChangeScore(Settings.level.passengerDown);
		// "resurrecting" keeps GoDown and ServeItem away while the passenger is hidden.
		state = "resurrecting";
		navMeshAgent.enabled = false;
		Show(false);
		// Runs on control, so a StopAllCoroutines on this passenger, as in Fall, cannot cancel it.
		control.StartCoroutine(Resurrect());
	}

	void Show (bool on) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = on;
		}
		foreach (Collider c in GetComponents<Collider>()) {
			c.enabled = on;
		}
	}

	IEnumerator Resurrect () {
		yield return new WaitForSeconds(Settings.level.resurrectionTime);
		// Unity's == null is true if this passenger was destroyed in the meantime.
		if (this == null) {
			yield break;
		}
		Show(true);
		dead = false;
		// After the level end the passenger only reappears, without sitting.
		if (!control.ended) {
			Instantiate(control.references.respawnParticles, passengerSeat.transform.position, Quaternion.identity);
			Sit();
		}
	}

	public void Fall (Vector3 hatchCenter) {		// through an open hatch: the seat is freed for the toilet spawn
		if (falling || dead) {
			return;
		}
		falling = true;
		walkId++;
		StopAllCoroutines();
		walk = null;
		DropItem();
		navMeshAgent.enabled = false;
		body.isKinematic = true;
		foreach (Collider c in GetComponents<Collider>()) {
			c.enabled = false;
		}
		arrow.gameObject.SetActive(false);
		customerReactionBubble.SetActive(false);
		Instances instances = control.instances;
		instances.listOfAvailableSeats.Add(passengerSeat);
		instances.listOfAvailableSeatHolderColliders.Add(passengerSeatHolderCollider);
		// Taken off the passenger, special and walker lists, while paradroppedPassengers holds it
		// for Falling.
		control.passengers.Remove(this);
		control.specialPassengers.Remove(this);
		control.walkers.Remove(this);
		instances.paradroppedPassengers.Add(this);
		if (passengerType == PassengerType.kid) {
			Settings.metagame.kidDroppedFromPlane = true;
		}
		// A paradrop order is met by falling, so it is marked ready and kept for the chain check.
		// Any other order is dropped and the current satisfaction is recorded.
		if (currentOrder != null && currentOrder.orderType == "paradrop") {
			currentOrder.ready = true;
			control.references.ParaDropStart(currentOrder.orderSpriteIndex);
		} else {
			DropOrder();
			instances.listOfPassengerHappinessess.Add(customerSatisfaction);
		}
		nausea = false;
		StartCoroutine(Falling(hatchCenter));
	}

	// falls, then waits for the hatch to close (HatchLever judges the unmet paradrops): a chain succeeds once all of
	// it (and the luggage asked for) went down in this opening
	IEnumerator Falling (Vector3 hatchCenter) {
		// The same 40-step sink that Health uses for items.
		for (int i = 0; i < 40; i++) {
			transform.position = Vector3.Lerp(transform.position, hatchCenter, 0.2f) + Vector3.down * 0.15f;
			yield return new WaitForSeconds(0.02f);
		}
		// Checks every 0.1 s while listed. Success clears currentOrder through ClearOrder, so it
		// is scored once.
		while (control.instances.paradroppedPassengers.Contains(this)) {
			if (currentOrder != null && ChainDropped()) {
				ParadropSucceeded();
			}
			yield return new WaitForSeconds(0.1f);
		}
		// An order still held after leaving the list has failed. The first member to get here
		// clears the whole chain, so the others find no order.
		if (currentOrder != null) {
			Order root = currentOrder.parentOrder ?? currentOrder;
			control.ChangeScore(root.chainedAmount > 0 ? Settings.level.chainOrderFailed : Settings.level.orderNotDeliveredDeduction);
			root.passenger.RemoveFailedChainOrder(root);
		}
		// 3 s later the UI made in Initialize is destroyed along with the passenger.
		yield return new WaitForSeconds(3f);
		Destroy(orderBubble);
		Destroy(call_service.gameObject);
		Destroy(customerReactionBubble);
		Destroy(gameObject);
	}

	bool ChainDropped () {
		foreach (Order o in Chain(currentOrder)) {
			// Each member must be ready and still hold its order. A luggage variant, whose sprite
			// equals orderSpriteIndexWithLuggage, also needs that passenger's luggage dropped.
			if (!o.ready || o.passenger.currentOrder != o || (o.orderSpriteIndex == o.orderSpriteIndexWithLuggage && !control.instances.CheckIfPassengerLuggageDropped(o.passenger))) {
				return false;
			}
		}
		return true;
	}

	void ParadropSucceeded () {
		Order root = currentOrder.parentOrder ?? currentOrder;
		// A chain scores chainOrderSucceeded and a single paradrop orderDelivered. Every member
		// then gets the delivered boost, is recorded and has its order cleared.
		control.ChangeScore(root.chainedAmount > 0 ? Settings.level.chainOrderSucceeded : Settings.level.orderDelivered);
		control.references.StartCoroutine(control.references.MultiParadropOutcome(root.orderSpriteIndex, true));
		foreach (Order o in Chain(root)) {
			o.passenger.ChangeCustomerSatisfaction(o.orderSize, "delivered");
			control.instances.listOfPassengerHappinessess.Add(o.passenger.customerSatisfaction);
			o.passenger.ClearOrder();
		}
	}
}
