/*
 * Spins the object 0.3 degrees about its y axis every frame.
 */
using UnityEngine;

public class rot : MonoBehaviour {
	
	void Update () {
	  gameObject.transform.Rotate(new Vector3(0,0.3f,0));	
	}
}
