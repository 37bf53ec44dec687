/*
 * Checks the race game by stepping frames by hand. Each test builds a race scene through Race,
 * moves cars onto checkpoints with Pass or runs many frames, then reads the counters, labels and
 * objects that the lap table exposes. Cars are looked up again after each change, so eliminated
 * bots drop out of later checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share the engine's static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RaceTests {

	// The example's race scene of the given type, after its first frame; without the countdown unless asked.
	static LapTable Race (int type, bool countdown = false) {
		// Frames, saved preferences and the time scale are reset first because the countdown and
		// the end screen set the time scale to 0, and one test's state would otherwise carry into
		// the next.
		FrameLoop.Clear ();
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("TypeOfRace", type);
		Time.timeScale = 1;
		LapTable table = Scenes.Race ();
		// With StartRace disabled the race begins on the first frame; the countdown test turns it
		// on and expects the time scale to be 0 until it ends.
		GameObject.Find ("Countdown").GetComponent<StartRace> ().enabled = countdown;
		FrameLoop.Step ();
		return table;
	}

	// Puts the car on the checkpoint it is heading for, and runs a frame.
	static void Pass (LapSystemScript car) {
		// Only the position is set; stepping a frame lets the car's own code register the
		// checkpoint and advance currentCheckPoint.
		car.transform.position = car.checkPoint [car.currentCheckPoint].position;
		FrameLoop.Step ();
	}

	/// <summary>
	/// Bots are found by tag on each call, so a bot removed from the scene no longer appears.
	/// </summary>
	static LapSystemScript[] Bots () => Object.FindObjectsOfType<LapSystemScript> ().Where (car => car.tag == "Bot").ToArray ();

	/// <summary>
	/// Each row gives race type, bot count and lap count; type 3 has no bots and five laps.
	/// </summary>
	[Theory]
	[InlineData (0, 3, 4)]
	[InlineData (1, 3, 3)]
	[InlineData (2, 1, 3)]
	[InlineData (3, 0, 5)]
	public void RaceTypeSetsBotsAndLaps (int type, int bots, int laps) {
		LapTable table = Race (type);
		Assert.Equal (bots, Bots ().Length);
		Assert.All (Bots (), bot => Assert.Equal ("Checkpoints", bot.checkSystem.name));
		Assert.Equal (laps, table.LapValue);
		Assert.Equal ("Laps  1/" + laps, table.Laps.text);
	}

	[Fact]
	public void CountdownShowsThreeTwoOneThenStartsTheRace () {
		Race (0, true);
		UILabel label = GameObject.Find ("Countdown").GetComponent<UILabel> ();
		List<string> shown = new List<string> { label.text };
		Assert.Equal (0, Time.timeScale);
		// Runs until the label empties, with a four-second wall-clock limit, and records only
		// texts that differ from the previous one.
		for (System.DateTime end = System.DateTime.Now.AddSeconds (4); label.text != "" && System.DateTime.Now < end; ) {
			FrameLoop.Step ();
			if (shown.Last () != label.text)
				shown.Add (label.text);
		}
		Assert.Equal (new[] { "3", "2", "1", "" }, shown);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void CheckpointsAdvanceTheScoreTheArrowAndTheLaps () {
		LapTable table = Race (0);
		LapSystemScript player = table.PlayerSystem;
		Transform arrow = table.GController.Arrow.transform;
		float score = player.LapsSystem ();
		Pass (player);
		Assert.Equal (1, player.currentCheckPoint);
		Assert.True (player.LapsSystem () > score);
		FrameLoop.Step ();
		Vector3 toNext = player.checkPoint [2].position - arrow.position;
		// The strings are compared rather than the raw vectors, so float differences smaller than
		// the printed precision still pass.
		Assert.Equal ((toNext * (1 / toNext.magnitude)).ToString (), arrow.TransformDirection (Vector3.forward).ToString ());
		// Passing the remaining checkpoints wraps currentCheckPoint back to 0 and counts the
		// second lap.
		for (int i = 1; i < player.checkPoint.Length; i++)
			Pass (player);
		Assert.Equal (0, player.currentCheckPoint);
		Assert.Equal (2, player.Laps);
		Assert.Equal ("Laps  2/4", table.Laps.text);
	}

	[Fact]
	public void TypeThreeAddsTwentySecondsEveryFiveCheckpointsAndLosesAtZero () {
		LapTable table = Race (3);
		GameController controller = table.GController;
		for (int i = 0; i < 4; i++)
			Pass (table.PlayerSystem);
		float before = controller.timeGame;
		Pass (table.PlayerSystem);
		// Passing the fifth checkpoint adds 20 seconds, less the deltaTime of that same frame,
		// compared to 3 decimals.
		Assert.Equal (before + 20 - Time.deltaTime, controller.timeGame, 3);
		// 1800 frames are enough to run the clock down to exactly 0, which shows Game Over and not
		// the victory screen.
		FrameLoop.Run (1800);
		Assert.Equal (0, controller.timeGame);
		Assert.True (table.GameOver.activeSelf);
		Assert.False (table.Victorie.activeSelf);
	}

	[Fact]
	public void StuckBotRespawnsAtItsCheckpointAfterFiveSeconds () {
		Race (2);
		LapSystemScript bot = Bots () [0];
		Vector3 spawn = bot.transform.position;
		// After 240 frames the bot has not moved; 20 more frames move it 5 units above the first
		// corner, with currentCheckPoint 1.
		FrameLoop.Run (240);
		Assert.Equal (spawn.ToString (), bot.transform.position.ToString ());
		FrameLoop.Run (20);
		Assert.Equal ((Scenes.corners [0] + new Vector3 (0, 5, 0)).ToString (), bot.transform.position.ToString ());
		Assert.Equal (1, bot.currentCheckPoint);
		// Stuck again after completing the lap.
		for (int i = 1; i < bot.checkPoint.Length; i++)
			Pass (bot);
		Assert.Equal (0, bot.currentCheckPoint);
		// After its lap wraps currentCheckPoint to 0, the bot is respawned at the same spot again.
		FrameLoop.Run (260);
		Assert.Equal ((Scenes.corners [0] + new Vector3 (0, 5, 0)).ToString (), bot.transform.position.ToString ());
	}

	[Fact]
	public void StandingsRankTheCarsByProgress () {
		LapTable table = Race (0);
		Assert.Equal ("Pos  1/4", table.Position.text);
		// A large intDistance puts this bot ahead, so the player reads 2/4 and the bot heads the
		// standings.
		Bots () [1].intDistance = 1000;
		FrameLoop.Step ();
		Assert.Equal ("Pos  2/4", table.Position.text);
		Assert.Same (Bots () [1], table.cars [0]);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void EndScreenShowsTheResultAndRecordsAWin (bool leading) {
		LapTable table = Race (0);
		if (!leading)
			Bots () [0].intDistance = 1000;
		// Five laps exceeds this race's four; a win is recorded under WinType0 only when the
		// player leads.
		table.PlayerSystem.Laps = 5;
		FrameLoop.Run (2);
		Assert.True (table.endGame.activeSelf);
		Assert.Equal (leading, table.Victorie.activeSelf);
		Assert.Equal (!leading, table.GameOver.activeSelf);
		Assert.Equal (leading ? 1 : 0, PlayerPrefs.GetInt ("WinType0"));
		Assert.Equal (leading ? "Pos  1/4" : "Pos  2/4", table.pos.text);
		Assert.Equal (table.gameTIme.text, table.time.text);
		Assert.Equal (0, Time.timeScale);
		Assert.False (table.GController.Other.activeSelf);
		Assert.True (Camera.main.GetComponent<rot> ().enabled);
	}

	[Fact]
	public void TypeOneEliminatesTheLastCarAtEachPlayerLap () {
		LapTable table = Race (1);
		LapSystemScript player = table.PlayerSystem;
		// The car last in the standings at the start is the one removed when the player completes
		// a lap.
		LapSystemScript last = table.cars.Last ();
		for (int i = 0; i < player.checkPoint.Length; i++)
			Pass (player);
		Assert.DoesNotContain (last, Bots ());
		FrameLoop.Step ();
		Assert.Equal ("Pos  1/3", table.Position.text);
		foreach (LapSystemScript bot in Bots ())
			bot.intDistance = 1000;
		for (int i = 0; i < player.checkPoint.Length; i++)
			Pass (player);
		// With every bot ahead, the player's next lap ends in Game Over, and the two remaining
		// bots are kept.
		Assert.True (table.GameOver.activeSelf);
		Assert.Equal (2, Bots ().Length);
	}

	[Fact]
	public void RaceClockCountsUpAndStandsStillWhenTimeDoes () {
		LapTable table = Race (0);
		FrameLoop.Run (100);
		Assert.Equal ("2", table.gameTIme.text);
		// With the time scale at 0, the clock label stays at its value.
		Time.timeScale = 0;
		FrameLoop.Run (100);
		Assert.Equal ("2", table.gameTIme.text);
	}
}
