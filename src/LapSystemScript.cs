/*
 * Tracks a car's progress around a loop of checkpoints as one score that LapTable sorts by.
 * LapsSystem advances the checkpoint once the car is within distanceForPath, counts laps, adds
 * each finished leg to intDistance and adds how far along the current leg the car is. Update also
 * aims the player's arrow at the next checkpoint and respawns a bot that reaches no checkpoint for
 * carRespawnTime seconds.
 */
using UnityEngine;

public class LapSystemScript : MonoBehaviour {

	public float distanceForPath;

	public Transform[] checkPoint;
	public Transform checkSystem;

	public int currentCheckPoint;
	public int Laps = 1;
	public float intDistance;
	public float someDistance;
	public float carRespawnTime = 5f;
	public float timer;
	public int currentRespawnPoint;

	public GameController gameContrller;

	int counter;

	void Start () {
		timer = carRespawnTime;
		// Index 0 is checkSystem itself; at least two entries are needed for the line below.
		checkPoint = checkSystem.GetComponentsInChildren<Transform> ();

		// Progress starts at the first leg's length, measured level at the car's height.
		intDistance = checkPoint [0].InverseTransformPoint (new Vector3 (checkPoint [1].position.x, this.transform.position.y,  checkPoint[1].position.z)).magnitude;
	}

	void Update () {
		if (this.gameObject.tag == "Player") {
			if (currentCheckPoint >= checkPoint.Length - 1) {
				gameContrller.Arrow.transform.LookAt (checkPoint [0]);
			} else {
				gameContrller.Arrow.transform.LookAt (checkPoint [currentCheckPoint + 1]);
			}
		}

		// Both indices are assigned together in LapsSystem, so this countdown runs every frame and
		// each reached checkpoint restarts it.
		if (currentCheckPoint == currentRespawnPoint) {
			if (timer < 0){
				RespawnSystem (this.gameObject);
				timer = carRespawnTime;
			} else {
				timer -= Time.deltaTime;
			}
		}

		LapsSystem ();
	}

	/// <summary>
	/// Not read-only: each call may advance the checkpoint, so LapTable's sort also moves progress
	/// along.
	/// </summary>
	public float LapsSystem () {

		Vector3 legVector;

		if (currentCheckPoint != 0) {
			legVector = checkPoint [currentCheckPoint - 1].InverseTransformPoint (new Vector3(checkPoint[currentCheckPoint].position.x, this.transform.position.y,  checkPoint[currentCheckPoint].position.z));
		} else {
			legVector = checkPoint [checkPoint.Length - 1].InverseTransformPoint (new Vector3 ( checkPoint[currentCheckPoint].position.x, this.transform.position.y,  checkPoint[currentCheckPoint].position.z));
		}

		if (this.transform.InverseTransformPoint ( new Vector3 ( checkPoint[currentCheckPoint].position.x, this.transform.position.y,  checkPoint[currentCheckPoint].position.z) )
		    .magnitude <= distanceForPath) {
			currentCheckPoint++;
			
			currentRespawnPoint = currentCheckPoint;
			timer = carRespawnTime;
			// In race type 3, every fifth checkpoint reached adds 20 to the game timer.
			if (PlayerPrefs.GetInt ("TypeOfRace") == 3) {
				counter ++;
				if (counter == 5) {
					gameContrller.timeGame += 20;
					counter = 0;
				}
			}

			// Adds the finished leg plus the reach radius, as the car counts as arriving
			// distanceForPath short of the checkpoint.
			intDistance += distanceForPath + legVector.magnitude;

			if (currentCheckPoint >= checkPoint.Length) {
				currentCheckPoint = 0;
				currentRespawnPoint = 0;
				Laps ++;
				// When the player completes a lap in race type 1, LapTable is told to drop the
				// last-placed car.
				if (this.gameObject.tag == "Player" && PlayerPrefs.GetInt ("TypeOfRace") == 1) {
					LapTable table = GameObject.Find ("MainCar").GetComponent<LapTable> ();
					table.dest = true;					
				}
			}
		}

		if (currentCheckPoint == 0) {
			someDistance = - this.transform.InverseTransformPoint (new Vector3 (checkPoint[0].position.x, this.transform.position.y,  checkPoint[0].position.z)).magnitude +
				checkPoint [checkPoint.Length - 1].InverseTransformPoint (new Vector3 (checkPoint[0].position.x, this.transform.position.y,  checkPoint[0].position.z)).magnitude;
		} else {
			// Progress within the leg is the leg length minus the car's distance to its target: a
			// 40-unit leg with the car 15 away adds 25.
			someDistance = -this.transform.InverseTransformPoint ( new Vector3 ( checkPoint [currentCheckPoint].position.x, this.transform.position.y,  checkPoint [currentCheckPoint].position.z )).magnitude +
				checkPoint[currentCheckPoint - 1].InverseTransformPoint ( new Vector3 ( checkPoint [currentCheckPoint].position.x, this.transform.position.y,  checkPoint [currentCheckPoint].position.z )).magnitude;
		}



		return intDistance + someDistance;
	}

	public void RespawnSystem(GameObject someCar) {
		if (this.gameObject.tag == "Bot") {
			// Points the AI at the path entry with the same index as the current checkpoint.
			this.gameObject.GetComponent<AICarScripts>().currentPoint = currentCheckPoint;
			someCar.rigidbody.freezeRotation = true;
			// The car is placed 5 above the checkpoint with its rotation, and all motion is
			// cleared.
			someCar.transform.position = checkPoint [currentCheckPoint].transform.position + new Vector3 (0, 5f, 0);
			someCar.transform.rotation = checkPoint [currentCheckPoint].transform.rotation;
			someCar.rigidbody.velocity = Vector3.zero;
			someCar.rigidbody.angularVelocity = Vector3.zero;
			someCar.rigidbody.freezeRotation = false;
		}
	}

		 


}
