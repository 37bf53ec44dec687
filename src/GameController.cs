using UnityEngine;

public class GameController : MonoBehaviour {

	public GameObject Arrow;
	public GameObject Other;
	public GameObject[] GameMenu;
	public int controllType;

	// The race clock: counts down in race type 3, where zero loses the race, and up from zero in the others.
	public float timeGame;

	LapTable table;

	void Start () {
		table = GameObject.Find ("MainCar").GetComponent<LapTable> ();
		if (PlayerPrefs.GetInt ("TypeOfRace") != 3)
			timeGame = 0;
	}

	void Update () {
		if (PlayerPrefs.GetInt ("TypeOfRace") == 3) {
			timeGame -= Time.deltaTime;
			if (timeGame <= 0) {
				timeGame = 0;
				table.GameOverFunc (false);
			}
		} else {
			timeGame += Time.deltaTime;
		}
		table.gameTIme.text = ((int)timeGame).ToString ();
	}

	public void RotCamera () {
		Camera.main.GetComponent<rot> ().enabled = true;
	}
}
