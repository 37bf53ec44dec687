/*
 * Ranks every car by its LapsSystem score each frame to show the player's position and lap count,
 * and ends the race. The game ends when the player passes LapValue laps, or when an elimination
 * request finds the player last; otherwise that request destroys the last car.
 */
using UnityEngine;
using System.Linq;

public class LapTable : MonoBehaviour {

	public LapSystemScript[] cars;

	public UILabel Position;
	public UILabel Laps;
	public GameObject Player;
	public LapSystemScript PlayerSystem;
	public int LapValue;
	int playerPos;


	public GameObject Victorie;
	public GameObject GameOver;
	public GameObject endGame;


	public GameController GController;

	public UILabel gameTIme, time, pos;

	public bool dest = false;

	void Start () {
		GetCars ();
		PlayerSystem = Player.GetComponent <LapSystemScript> ();
		GController = GameObject.Find ("NGUIController").GetComponent <GameController> ();
	}

	void GetCars () {
		cars = FindObjectsOfType <LapSystemScript> ();
	}

	void Update () {
		// Highest score comes first, so index 0 leads; sorting also runs each car's LapsSystem.
		cars = cars.OrderByDescending (car => car.LapsSystem()).ToArray(); 

		for (int i = 0; i < cars.Length; i++) {
			if (cars[i].name == Player.name ) {
				Position.text = "Pos  " + (i + 1).ToString() + "/" + cars.Length;
				playerPos = i + 1;
				break;
			}
		}

		if (PlayerSystem.Laps > LapValue) {
			GameOverFunc (true);
		}

		Laps.text = "Laps  " + PlayerSystem.Laps.ToString () + "/" + LapValue; 

		if (dest) {
			dest = false;
			GameObject lastCar = cars[cars.Length - 1].gameObject;
			
			if (lastCar.tag == "Player") {
				GameOverFunc (false);
			} else {
				// The car is removed from the array before it is destroyed, so later sorts don't
				// call into it.
				cars = cars.Except( new LapSystemScript[] { cars[cars.Length-1] } ).ToArray();
				Destroy( lastCar );
			}		
		}



	}
	
	public void GameOverFunc (bool finished) {
		// A time scale of 0 pauses the game under the end screen.
		Time.timeScale = 0f;
		GController.Other.SetActive (false);
		GController.GameMenu [GController.controllType].SetActive (false);
		pos.text = "Pos  " +  playerPos.ToString () + "/" + cars.Length;
		time.text = gameTIme.text;
		endGame.SetActive (true);
		GController.RotCamera ();
		if (finished) {
			if (playerPos == 1) {
				Victorie.SetActive (true);
				// A win is stored per race type only when the player finished first.
				PlayerPrefs.SetInt ("WinType" + PlayerPrefs.GetInt ("TypeOfRace"), 1);
			} else {
				GameOver.SetActive (true);
			}
		} else {
			GameOver.SetActive (true);
		}

	}



}
