using UnityEngine;

// The host's part: builds in code the scenes that the engine would load, with the names that the scripts look up.
public static class Scenes {

	// The checkpoints and the waypoints lie on one square around the bots' spawn points (150 + 15i, 40, 380 + 15i).
	public static readonly Vector3[] corners = { new Vector3 (120, 40, 350), new Vector3 (220, 40, 350), new Vector3 (220, 40, 450), new Vector3 (120, 40, 450) };

	public static GameObject Make (string name, Vector3 position = default, Transform parent = null, string tag = "Untagged") {
		GameObject go = new GameObject (name) { tag = tag };
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static GameObject Route (string name) {
		GameObject root = Make (name, corners [0]);
		for (int i = 1; i < corners.Length; i++)
			Make (name + i, corners [i], root.transform);
		return root;
	}

	// A bot car: AICarScripts and LapSystemScript on a root tagged "Bot", with the four pivots that its side rays start from.
	public static GameObject Bot (string name, Vector3 position = default) {
		GameObject bot = Make (name, position, tag: "Bot");
		bot.AddComponent<AICarScripts> ();
		bot.AddComponent<LapSystemScript> ().distanceForPath = 10;
		bot.AddComponent<Rigidbody> ();
		bot.AddComponent<BoxCollider> ();
		foreach (string pivot in new[] { "Left Front Pivot", "Right Front Pivot", "Left Rear Pivot", "Right Rear Pivot" })
			Make (pivot, position + new Vector3 (pivot.StartsWith ("Left") ? -1 : 1, 0, pivot.Contains ("Front") ? 1.5f : -1.5f), bot.transform);
		return bot;
	}

	static UILabel Label (string name, Transform parent) => Make (name, default, parent).AddComponent<UILabel> ();

	// The race scene, for the race type stored under PlayerPrefs "TypeOfRace". Returns the LapTable on "MainCar".
	public static LapTable Race () {
		foreach (string bot in new[] { "GelikAI", "RangeAI", "HummerAI", "q7AI", "x5AI" })
			Resources.Add (bot, Bot (bot));

		GameObject path1 = Route ("Waypoints"), path2 = Route ("Checkpoints");
		path1.AddComponent<AI> ();
		// A braking sector over the first bot's spawn point, and a solid box ahead of the second bot, a little to its right.
		BoxCollider sector = Make ("BreakingSector", new Vector3 (150, 40, 380)).AddComponent<BoxCollider> ();
		sector.size = new Vector3 (10, 10, 10);
		sector.isTrigger = true;
		sector.gameObject.AddComponent<BreakingSector> ();
		Make ("Box", new Vector3 (161.6f, 40.5f, 401.2f)).AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 2);
		TypeOfRace race = Make ("RaceType").AddComponent<TypeOfRace> ();
		race.botPos = new GameObject [3];
		race.path1 = path1;
		race.path2 = path2;

		GameObject hud = Make ("Other");
		GameController controller = Make ("NGUIController").AddComponent<GameController> ();
		controller.Arrow = Make ("Arrow", default, hud.transform);
		controller.Other = hud;
		controller.GameMenu = new[] { Make ("Buttons", default, hud.transform), Make ("Tilt", default, hud.transform) };
		controller.timeGame = 15;

		GameObject car = Make ("MainCar", new Vector3 (120, 40, 340), tag: "Player");
		LapSystemScript system = car.AddComponent<LapSystemScript> ();
		system.distanceForPath = 5;
		system.checkSystem = path2.transform;
		system.gameContrller = controller;
		LapTable table = car.AddComponent<LapTable> ();
		table.Player = car;
		table.Position = Label ("Position", hud.transform);
		table.Laps = Label ("Laps", hud.transform);
		table.gameTIme = Label ("Clock", hud.transform);
		table.endGame = Make ("EndGame");
		table.time = Label ("EndTime", table.endGame.transform);
		table.pos = Label ("EndPosition", table.endGame.transform);
		table.Victorie = Make ("Victorie", default, table.endGame.transform);
		table.GameOver = Make ("GameOver", default, table.endGame.transform);
		table.Victorie.SetActive (false);
		table.GameOver.SetActive (false);
		table.endGame.SetActive (false);

		GameObject countdown = Make ("Countdown");
		countdown.AddComponent<StartRace> ().text = countdown.AddComponent<UILabel> ();

		GameObject camera = Make ("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<rot> ().enabled = false;
		return table;
	}

	// The main menu: items that slide in, a button bar and a showroom car. Returns the MoveObject.
	public static MoveObject Menu () {
		MoveObject menu = Make ("Menu").AddComponent<MoveObject> ();
		menu.Mainmenu = true;
		menu.speed = 1000;
		menu.duraction = 0.1f;
		menu.Objects = new[] { Make ("Play", new Vector3 (0, 100, 0)), Make ("Garage"), Make ("Exit", new Vector3 (0, -100, 0)) };
		foreach (GameObject item in menu.Objects)
			item.AddComponent<BoxCollider> ();
		Make ("ButtonBar").AddComponent<ButtonArray> ().buttonArray = new[] { Make ("Race"), Make ("Shop"), Make ("Settings"), Make ("Quit") };
		GameObject car = Make ("ShowroomCar");
		car.AddComponent<Renderer> ().material = new Material ();
		car.AddComponent<RandomColor> ();
		car.AddComponent<rot> ();
		return menu;
	}
}
