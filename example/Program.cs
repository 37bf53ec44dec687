/*
 * Drives the game scripts without an engine: it builds a scene through Scenes, steps frames and
 * prints what a player would see. With "menu" it loads the menu twice, adding the Android objects
 * only on the first load, and steps until the menu has slid in. Otherwise it stores the race type
 * and builds the race. Each frame it then prints HUD text and bot state that changed, moves the
 * player toward its checkpoint and paces the frame, until the end screen is active. Show keeps the
 * last value printed for each key, and Frame paces against a frame counter and a stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using UnityEngine;

// Plays the host's part: builds a scene, runs its frames and prints what a player would see.
// Arguments: N, the race type 0 to 3 (default 0), or "menu".
Dictionary<string, string> shown = new Dictionary<string, string> ();
Stopwatch clock = Stopwatch.StartNew ();
int frames = 0;

if (args.Length > 0 && args [0] == "menu") {
	// The second load shows the menu without the Android objects and without the focus call.
	for (int load = 1; load <= 2; load++) {
		FrameLoop.Clear ();
		Console.WriteLine ("menu, display " + load);
		MoveObject menu = Scenes.Menu ();
		if (load == 1)
			Android ();
		do {
			FrameLoop.Step ();
			Console.WriteLine ("  " + string.Join (", ", menu.Objects.Select (item => item.name + " " + item.transform.position + " collider " + (item.GetComponent<BoxCollider> ().enabled ? "on" : "off"))));
		} while (!Global.mainMenuSlidIn);
		if (load == 1)
			Focus ();
		Console.WriteLine ("Global.mainMenuSlidIn: " + Global.mainMenuSlidIn);
		Console.WriteLine ("buttons on a " + Screen.width + "x" + Screen.height + " screen: " + string.Join (", ", GameObject.Find ("ButtonBar").GetComponent<ButtonArray> ().buttonArray.Select (button => button.transform.localPosition)));
		GameObject car = GameObject.Find ("ShowroomCar");
		Console.WriteLine ("car: _Color " + (Color32)car.renderer.material.GetColor ("_Color") + ", _Color2 " + (Color32)car.renderer.material.GetColor ("_Color2") + ", rotation " + car.transform.rotation.eulerAngles);
	}
	return;
}

// int.Parse throws on an argument that is not a number.
PlayerPrefs.SetInt ("TypeOfRace", args.Length > 0 ? int.Parse (args [0]) : 0);
Console.WriteLine ("race type " + PlayerPrefs.GetInt ("TypeOfRace"));
LapTable table = Scenes.Race ();
Android ();
// The editor's scene view draws the waypoint route.
GameObject.Find ("Waypoints").SendMessage ("OnDrawGizmos", null);
GameObject.Find ("Waypoints").SendMessage ("OnDrawGizmosSelected", null);
foreach (string drawn in Gizmos.drawn)
	Console.WriteLine ("gizmo: " + drawn);
TypeOfRace race = GameObject.Find ("RaceType").GetComponent<TypeOfRace> ();
UILabel countdown = GameObject.Find ("Countdown").GetComponent<UILabel> ();
Frame ();
Focus ();
// Null slots are skipped, so index i counts only spawned bots, and spots keeps each bot's last
// printed position.
GameObject[] bots = race.botPos.Where (bot => bot != null).ToArray ();
Vector3[] spots = bots.Select (bot => bot.transform.position).ToArray ();
for (int i = 0; i < bots.Length; i++)
	Console.WriteLine ("bot " + i + " spawned: " + bots [i].name + " at " + spots [i]);

while (!table.endGame.activeSelf) {
	Show ("countdown", countdown.text == "" ? "go" : countdown.text);
	Show ("position", table.Position.text);
	Show ("laps", table.Laps.text);
	// The clock label holds whole seconds, so a change here gates the per-bot detail to about once
	// a game second.
	bool second = Show ("clock", table.gameTIme.text);
	for (int i = 0; i < bots.Length; i++) {
		AICarScripts ai = bots [i].GetComponent<AICarScripts> ();
		// A bot whose LapSystemScript is no longer in table.cars is reported as eliminated and not
		// inspected further.
		if (!table.cars.Contains (bots [i].GetComponent<LapSystemScript> ())) {
			Show ("bot " + i, "eliminated");
			continue;
		}
		if (second)
			Console.WriteLine ("  bot " + i + ": newSteer " + ai.newSteer.ToString ("F2") + ", motorInput " + ai.motorInput.ToString ("F2") + ", handbrake " + ai.handbrake + ", currentPoint " + ai.currentPoint);
		// Positions are compared in printed form, so only a change visible at print precision
		// counts. Storing the new position makes each move print once.
		if (bots [i].transform.position.ToString () != spots [i].ToString ()) {
			spots [i] = bots [i].transform.position;
			Console.WriteLine ("bot " + i + " respawned at " + spots [i]);
		}
	}
	Drive (table.PlayerSystem);
	Frame ();
}
Console.WriteLine ("end screen: " + (table.Victorie.activeSelf ? "Victorie" : "GameOver") + ", " + table.pos.text + ", time " + table.time.text);

// The Android scripts sit in the first scene.
void Android () {
	GameObject android = new GameObject ("Android");
	android.AddComponent<HideSoftKeys> ();
	android.AddComponent<LeadBoltAd> ().Advert = "123456789";
	android.AddComponent<ReEngarment> ();
}

// As a device does when the app comes back, then what the Android bridge received.
void Focus () {
	GameObject.Find ("Android").SendMessage ("OnApplicationFocus", true);
	foreach (string call in AndroidJavaObject.calls)
		Console.WriteLine ("android: " + call);
}

// One frame every 20 ms of wall-clock time, as on a device.
void Frame () {
	FrameLoop.Step ();
	// Sleeps until frames × 20 ms have passed since start. For example, frame 3 at 45 ms sleeps 15
	// ms. A late frame sleeps 0, so later frames catch up.
	Thread.Sleep (Math.Max (0, ++frames * 20 - (int)clock.ElapsedMilliseconds));
}

bool Show (string what, string value) {
	// An unseen key gives null, so the first non-null value for a key always prints.
	bool changed = shown.GetValueOrDefault (what) != value;
	if (changed)
		Console.WriteLine (what + ": " + value);
	shown [what] = value;
	return changed;
}

// Stands in for the driver: heads for the next checkpoint at 60 units a second of game time.
void Drive (LapSystemScript player) {
	Transform car = player.transform, target = player.checkPoint [player.currentCheckPoint];
	Vector3 way = target.position - car.position;
	float step = 60 * Time.deltaTime;
	// Caps the move at step so the car doesn't overshoot. At deltaTime 0.02 the step is 1.2 units,
	// and a target nearer than that is reached exactly.
	if (way.magnitude > step)
		way = way * (step / way.magnitude);
	car.position = car.position + way;
}
