using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J17 serving by a player, J18 stations, J19 players: keyboard set 0 drives the single-player pair (AutoHostess, then
// the second character) that a straight start at "level_01" brings. Layout: example/LevelParts.cs (1 unit = 12 frames).
public class PlayersAndStationsTests {
	static Control control;

	static Control Level(int level = 1, string second = null) {
		Game.Start("level_01");
		if (level != 1 || second != null) {
			Settings.metagame.charactersSelected[1] = second ?? Settings.metagame.charactersSelected[1];
			Settings.level = new Settings.Level(level);
			SceneManager.LoadScene("level_01");
			Host.Frame();
		}
		Settings.level.maxNumberOfNotSeatedPassengers = 0;		// no walkers leaving their seats by chance
		Game.Run("Return", "wait 160", "Return", "wait 10", "Return", "wait 10", "Return", "wait 10");
		Assert.Equal(1f, Time.timeScale);
		return control = Game.Find<Control>();
	}

	static GameObject Player => control.spCurrentChar;
	static Throwing Hands => Player.GetComponent<Throwing>();

	static void Walk(float dx, float dz) {
		if (dx != 0) Game.Run((dx > 0 ? "RightArrow " : "LeftArrow ") + Mathf.RoundToInt(Mathf.Abs(dx) * 12));
		if (dz != 0) Game.Run((dz > 0 ? "UpArrow " : "DownArrow ") + Mathf.RoundToInt(Mathf.Abs(dz) * 12));
	}

	static void Use() => Game.Run("RightControl", "wait 15");

	// Puts the current player in front of a station, facing it along dir
	static void Face(Component station, Vector3 dir) {
		Player.transform.position = new Vector3(station.transform.position.x, 0, station.transform.position.z) - dir * 0.9f;
		Player.transform.rotation = Quaternion.LookRotation(dir);
		Game.Run("wait 1");
	}

	static T Named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

	static void NoException() => Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));

	[Fact]
	public void APlayerCarriesTheOrderedItemFromADispenserToThePassengerThenBinsTheTrash() {
		Level();
		Passenger p = control.passengers.First(x => x.currentOrder != null);		// the first order comes 150 ticks in
		string item = p.currentOrder.ingredients.First(i => i != string.Empty);
		float dispenser = item == "Coffee" ? -3 : -4;
		Walk(dispenser + 5, 2.5f);
		Use();
		Assert.Equal(item, Hands.heldObj.name);
		Walk(0, -1.6f);
		Walk(p.transform.position.x - dispenser, p.transform.position.z > 0 ? 0.5f : -0.5f);
		float bar = control.starTransforms[0].localPosition.y;
		Use();
		Assert.Null(Hands.heldObj);
		Assert.True(p.currentOrder.ready);
		Assert.Equal(Settings.level.orderDelivered * Settings.level.scoreMultiplier, control.score, 3);
		Assert.True(control.starTransforms[0].localPosition.y > bar);
		Assert.True(p.customerSatisfaction > 0.5f);

		Settings.level.trashCleaned = 0.3f;
		Game.Run("wait 960");		// eaten within passengerEatTime (9-15 s): the used item lies in front of the seat
		Transform trash = control.trashInPlane.Single();
		Walk(trash.position.x - Player.transform.position.x, 0);
		Walk(0, p.transform.position.z > 0 ? 0.4f : -0.4f);
		Use();
		Assert.Same(trash.gameObject, Hands.heldObj);
		float score = control.score;
		Face(Named<Container>("Trashpin"), Vector3.back);
		Use();
		Assert.Equal(score + 0.3f * Settings.level.scoreMultiplier, control.score, 3);
		Assert.Empty(control.trashInPlane);
		Assert.True(Settings.level.trashCanUsed);
		NoException();
	}

	static Container Table(float x, float z) => Object.FindObjectsOfType<Container>().First(c => Mathf.Abs(c.transform.position.x - x) < 0.01f && Mathf.Abs(c.transform.position.z - z) < 0.01f);

	static void Take(string dispenser) {
		Face(Named<IngredientsDispenser>("Dispenser_" + dispenser), dispenser.StartsWith("ingredient") ? Vector3.left : Vector3.forward);
		Use();
	}

	static void Drop() {
		Player.transform.position = new Vector3(-2, 0, 0);
		Use();
	}

	[Fact]
	public void TheKnifeChopsMeatOnAContainerAndOnTheChoppingTableAndMovingAwayAbortsIt() {
		Level();
		Container table = Table(-14.5f, 0);
		Take("Meat");
		Assert.Equal("Meat", Hands.heldObj.name);
		Face(table, Vector3.back);
		Use();
		Assert.Equal("Meat", table.heldObj.name);
		Face(Table(-5.4f, -3), Vector3.back);
		Use();
		Assert.Equal("Chopping_Knife", Hands.heldObj.name);
		Face(table, Vector3.back);
		Game.Run("RightControl", "wait 30", "LeftArrow 6");
		Game.Run("wait 60");
		Assert.True(table.canBeInteractedWith);
		Assert.False(table.progressRenderer.enabled);
		Assert.Equal("Meat", table.heldObj.name);		// the progress so far is kept for the next go
		Face(table, Vector3.back);
		Game.Run("RightControl", "wait 110");
		Assert.Null(table.heldObj);
		Assert.Equal(new[] { "MeatChop", "MeatChop" }, table.chops.Select(c => c.name));
		Face(Table(-5.4f, -3), Vector3.back);
		Use();
		Face(table, Vector3.back);
		Use();
		Assert.Equal("MeatChop", Hands.heldObj.name);
		Assert.Equal("MeatChop", table.heldObj.name);		// the last chop stays on the table as its item
		Assert.Empty(table.chops);
		NoException();
	}

	[Fact]
	public void TheChoppingTableChopsWhileThePlayerStaysAndTheSkewerGrillsReadyThenRuined() {
		Level();
		ChoppingTable table = Object.FindObjectOfType<ChoppingTable>();
		table.variableActivationTime = 4;		// 60 ticks of work
		Settings.level.grillSpeed = 0.1f;		// ready past 5.8 (58 ticks), ruined past 12.5
		Take("Pineapple");
		Face(table, Vector3.back);
		Use();
		Assert.Equal("ready to chop", table.mode);
		Game.Run("RightControl", "wait 20", "LeftArrow 3", "wait 60");
		Assert.Equal("ready to chop", table.mode);
		Face(table, Vector3.back);
		Game.Run("RightControl", "wait 70");
		Assert.Equal("chopped pieces", table.mode);
		Use();
		Assert.Equal("PineappleChop", Hands.heldObj.name);

		Container skewers = Table(-7.8f, -3);
		Skewer skewer = skewers.heldObj.GetComponent<Skewer>();
		Face(skewers, Vector3.back);
		Use();
		Assert.Equal("PineappleChop", skewer.ingredients[0].name);
		Use();
		Assert.Same(skewer.gameObject, Hands.heldObj);
		Grill grill = Object.FindObjectsOfType<Grill>().First();
		Face(grill, Vector3.back);
		Use();
		Assert.Same(skewer.gameObject, grill.heldObj);
		Game.Run("wait 60");
		Assert.Equal("grilled", skewer.state);
		Assert.True(skewer.ingredients[0].cooked);
		Game.Run("wait 70");
		Assert.Equal("ruined", skewer.state);
		Assert.True(skewer.ingredients[0].trashed);
		Use();
		Assert.Same(skewer.gameObject, Hands.heldObj);
		Assert.Null(grill.heldObj);
		NoException();
	}

	[Fact]
	public void TheShakerMakesTheShakeOfItsFruitPairAndKeepsASecondOfTheSameFruit() {
		Level();
		ShakerMachine m = Object.FindObjectOfType<ShakerMachine>();
		string Shake(params string[] fruit) {
			foreach (string f in fruit) {
				Take(f);
				Face(m, Vector3.back);
				Use();
			}
			Use();
			Assert.Equal("working", m.mode);
			Game.Run("wait 110");
			Assert.Equal("ready", m.mode);
			Use();
			Assert.Equal("waiting", m.mode);
			string shake = Hands.heldObj.name;
			Drop();
			return shake;
		}
		Assert.Equal("ShakePurple", Shake("ingredient_strawberry", "ingredient_blueberry"));
		Assert.Equal("ShakeRed", Shake("ingredient_strawberry", "ingredient_strawberry"));
		Assert.Equal("ingredient_strawberry", m.ingredientContainer2.heldObj.name);
		Assert.Equal("ShakeOrange", Shake("ingredient_banana"));
		Assert.Null(m.ingredientContainer2.heldObj);
		NoException();
	}
}
