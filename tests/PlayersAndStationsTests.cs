using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayersAndStationsTests {
	[Fact]
	public void Explore() {
		Game.Start("level_01");
		var w = new StringWriter();
		Game.Run("Return", "wait 60");
		Control c = Game.Find<Control>();
		w.WriteLine("sp " + Settings.metagame.singlePlayer + " cur " + c.spCurrentChar?.name + " c2 " + c.spChar2?.name);
		foreach (var p in c.players) if (p != null) w.WriteLine("player " + p.name + " " + p.transform.position + " rot " + p.transform.eulerAngles);
		foreach (var p in c.passengers) w.WriteLine("pass " + p.passengerSeat.seatIdentifier + " " + p.transform.position + " fwd " + p.transform.forward + " " + p.state + " " + p.currentOrder?.GetType().Name);
		Game.Run("wait 120");
		foreach (var p in c.passengers) if (p.currentOrder != null) w.WriteLine("order " + p.passengerSeat.seatIdentifier + " " + p.currentOrder.GetType().Name + " " + string.Join(",", p.currentOrder.ingredients) + "|" + string.Join(",", p.currentOrder.cooked));
		GameObject pl = c.spCurrentChar;
		var pm = pl.GetComponent<PlayerMove>();
		w.WriteLine("ts " + Time.timeScale + " tut " + c.tutorialPanel.gameObject.activeSelf + " pm " + pm.enabled + " cs " + (pm.controlSet != null) + " thr " + pl.GetComponent<Throwing>().enabled + " shown " + string.Join(",", Settings.metagame.shownTutorials));
		Game.Run("UpArrow 30");
		w.WriteLine("after up30 " + pl.transform.position + " rot " + pl.transform.eulerAngles + " front " + pl.GetComponent<Throwing>().collidersInFront);
		w.WriteLine(string.Join("\n", Host.Log.Where(l => l.Contains("Exception"))));
		File.WriteAllText("/tmp/pst/explore.txt", w.ToString());
	}
}
