/*
 * Draws the child transforms as a Scene-view waypoint path: lines join consecutive points, cubes
 * mark them, and spheres are added while selected.
 */
using UnityEngine;

public class AI : MonoBehaviour {

	public Transform[] path;
	public Color rayColor = Color.white;

	void OnDrawGizmosSelected() {
			// Index 0 is this object's own transform, so the drawn path starts at it.
			path = transform.GetComponentsInChildren<Transform> ();

			for (int i = 1; i < path.Length; i++) {
				Gizmos.DrawLine (path [i-1].position, path [i].position);
				Gizmos.DrawSphere (path[i].position, 2.0f);
			}
	}

	void OnDrawGizmos() {
		path = transform.GetComponentsInChildren<Transform> ();
		
		for (int i = 1; i < path.Length; i++) {
			Gizmos.DrawLine (path [i-1].position, path [i].position);
			Gizmos.DrawCube (path[i].position, new Vector3 (1.0f, 1.0f, 1.0f));
		}

	}

}
