/*
 * Sets a bot's isBreaking while it stays in this trigger and clears it on exit.
 */
using UnityEngine;

public class BreakingSector : MonoBehaviour {


	void OnTriggerStay (Collider other) {
		if (other.gameObject.tag == "Bot") {
			// Colliders may sit on children, so the script is taken from the root.
			other.transform.root.GetComponent<AICarScripts>().isBreaking = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.tag == "Bot") {
			other.transform.root.GetComponent<AICarScripts>().isBreaking = false;
		}
	}

}
