/*
 * Drives a bot car along a waypoint path by setting newSteer and motorInput from raycast sensors
 * each frame. Update first copies isBreaking, which BreakingSector sets, into handbrake, then
 * Sensors casts side, forward and angled rays. Obstacles on a side push newSteer away from them;
 * when both sides are clear, newSteer instead aims at the current waypoint, which advances and
 * wraps once the car is close. Forward hits slow the car, or set it to reverse when all five
 * forward-facing rays hit.
 */
using UnityEngine;

public class AICarScripts : MonoBehaviour {

	public Transform Track;
	/// <summary>
	/// Filled in Start from Track's hierarchy; index 0 is Track itself, so it counts as a waypoint
	/// too.
	/// </summary>
	public Transform[] path;
	/// <summary>
	/// Index into path of the waypoint being steered toward; LapSystemScript.RespawnSystem sets it
	/// to the bot's checkpoint index.
	/// </summary>
	public int currentPoint = 0;


	/// <summary>
	/// Throttle set in Sensors: 1 when the way ahead is clear, decaying near obstacles and -1 when
	/// boxed in; its sign also flips waypoint steering.
	/// </summary>
	public	float motorInput = 1f;
	public float forwardRaycastValue = 1f;
	public float sideForwardRaycastValue = 1f;
	public float sideRaycastValue = 0.5f;
	public float raycastForwardLength = 20f;
	public float raycastSideForwardLength = 10f;
	public float raycastSideLength = 2.5f;

	public float distanceForPath = 10f;

	/// <summary>
	/// Written only in Sensors: obstacle corrections accumulate across frames, while a frame with
	/// clear sides replaces it outright.
	/// </summary>
	public float newSteer;

	public bool handbrake = false;
	public bool isBreaking = false;

	void Start () {
		path = Track.GetComponentsInChildren<Transform> ();

	}

	// Update is called once per frame
	void Update () {
		BreakingEffects ();
		Sensors ();
	}

	void BreakingEffects () {
		// Mirrors the flag BreakingSector sets while the bot is inside a braking trigger.
		handbrake = isBreaking;
	}

	void Sensors () {

		//FRONT RAYCASTS
		Vector3 someVectorForCasting = new Vector3 (this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
		// The forward origin sits 0.5 above the car's pivot and forwardRaycastValue ahead along
		// its facing.
		someVectorForCasting += transform.TransformDirection (Vector3.forward * forwardRaycastValue);

		Vector3 leftForwardPoint = someVectorForCasting + transform.TransformDirection (Vector3.left * sideForwardRaycastValue);
		Vector3 rightForwardPoint = someVectorForCasting + transform.TransformDirection (Vector3.right * sideForwardRaycastValue);

		Ray frontCastRay = new Ray (someVectorForCasting, this.transform.TransformDirection (Vector3.forward));

		Ray leftCastRay = new Ray (leftForwardPoint, this.transform.TransformDirection (Vector3.forward));
		Ray rightCastRay = new Ray (rightForwardPoint, this.transform.TransformDirection (Vector3.forward));

		//SIDE RAYCASTS
		Vector3 leftCastPointFront = this.transform.FindChild ("Left Front Pivot").position + transform.TransformDirection (Vector3.left * sideRaycastValue);
		// Each side ray starts at a pivot child looked up by name every frame, moved outward by
		// sideRaycastValue, and points straight sideways.
		Ray leftCastRayFront = new Ray (leftCastPointFront, this.transform.TransformDirection (Vector3.left));

		Vector3 rightCastPointFront = this.transform.FindChild ("Right Front Pivot").position + transform.TransformDirection (Vector3.right * sideRaycastValue);
		Ray rightCastRayFront = new Ray (rightCastPointFront, this.transform.TransformDirection (Vector3.right));

		Vector3 leftCastPointRear = this.transform.FindChild ("Left Rear Pivot").position + transform.TransformDirection (Vector3.left * sideRaycastValue);
		Ray leftCastRayRear = new Ray (leftCastPointRear, this.transform.TransformDirection (Vector3.left));

		Vector3 rightCastPointRear = this.transform.FindChild ("Right Rear Pivot").position + transform.TransformDirection (Vector3.right * sideRaycastValue);
		Ray rightCastRayRear = new Ray (rightCastPointRear, this.transform.TransformDirection (Vector3.right));

		//SIDE FORWARD RAYCASTS
		Vector3 leftSideForwardPoint = someVectorForCasting + transform.TransformDirection (Vector3.left * sideForwardRaycastValue);
		// Angled rays go 1 sideways for every 1.5 forward, about 34 degrees off the car's facing.
		Ray leftSideForwardRay = new Ray (leftSideForwardPoint, this.transform.TransformDirection (new Vector3 (-1, 0, 1.5f)));

		Vector3 rightSideForwardPoint = someVectorForCasting + transform.TransformDirection (Vector3.right * sideForwardRaycastValue);
		Ray rightSideForwardRay = new Ray (rightSideForwardPoint, this.transform.TransformDirection (new Vector3 (1, 0, 1.5f)));

		//DEBUG SIDE RAY CASTS
		Debug.DrawRay (leftCastPointFront, transform.TransformDirection (Vector3.left) * raycastSideLength, Color.green);
		Debug.DrawRay (rightCastPointFront, transform.TransformDirection (Vector3.right) * raycastSideLength, Color.green);
		Debug.DrawRay (leftCastPointRear, transform.TransformDirection (Vector3.left) * raycastSideLength, Color.green);
		Debug.DrawRay (rightCastPointRear, transform.TransformDirection (Vector3.right) * raycastSideLength, Color.green);

		//DEBUG FRONT RAYCASTS
		Debug.DrawRay (leftForwardPoint, this.transform.TransformDirection (Vector3.forward) * raycastForwardLength, Color.red);
		Debug.DrawRay (rightForwardPoint, this.transform.TransformDirection (Vector3.forward) * raycastForwardLength, Color.red);
		Debug.DrawRay (someVectorForCasting, this.transform.TransformDirection (Vector3.forward) * raycastForwardLength, Color.red);

		//DEBUG SIDE FORWARD RAYCAST
		Debug.DrawRay (rightSideForwardPoint, transform.TransformDirection (new Vector3 (1, 0, 1.5f)) * raycastSideForwardLength, Color.blue);
		Debug.DrawRay (leftSideForwardPoint, transform.TransformDirection (new Vector3 (-1, 0, 1.5f)) * raycastSideForwardLength, Color.blue);

		//----------------------------------------------------------------------------------
		RaycastHit leftRearHit;
		// Every ray of a side is cast, and each one that hits adds 0.01 times its length less the
		// hit distance. With length 2.5, a left rear hit at 1.0 alone gives 0.015.
		RaycastHit leftFrontHit;
		RaycastHit rightRearHit;
		RaycastHit rightFrontHit;
		RaycastHit rightForwardHit;
		RaycastHit frontHit;
		RaycastHit leftSideForwardHit;
		RaycastHit rightSideForwardHit;
		RaycastHit leftForwardHit;

		// Stays true only if no ray on either side hits, and chooses between obstacle avoidance
		// and waypoint steering below.
		bool sidesClear = true;

		//Side hits
		if (Physics.Raycast (leftCastRayRear, out leftRearHit, raycastSideLength) | Physics.Raycast (leftCastRayFront, out leftFrontHit, raycastSideLength) |
		    Physics.Raycast (leftSideForwardRay, out leftSideForwardHit, raycastSideForwardLength) | Physics.Raycast (leftCastRay, out leftForwardHit, raycastSideForwardLength)) {
			sidesClear = false;
			// Left hits add positive steer and right hits subtract, with closer hits weighing
			// more; a miss leaves collider null, so that ray adds 0.
			newSteer += 0.01f * (leftRearHit.collider != null ? raycastSideLength - leftRearHit.distance : 0) +
				0.01f * (leftFrontHit.collider != null ? raycastSideLength - leftFrontHit.distance : 0) + 0.01f * (leftSideForwardHit.collider != null ? raycastSideForwardLength - leftSideForwardHit.distance : 0) + 0.01f * (leftForwardHit.collider != null ? raycastSideForwardLength - leftForwardHit.distance : 0);
		}

		if (Physics.Raycast (rightCastRayRear, out rightRearHit, raycastSideLength) | Physics.Raycast (rightCastRayFront, out rightFrontHit, raycastSideLength) |
		    Physics.Raycast (rightSideForwardRay, out rightSideForwardHit, raycastSideForwardLength) | Physics.Raycast (rightCastRay, out rightForwardHit, raycastSideForwardLength)) {
			sidesClear = false;
			newSteer -= 0.01f * (rightRearHit.collider != null ? raycastSideLength - rightRearHit.distance : 0) +
				0.01f * (rightFrontHit.collider != null ? raycastSideLength - rightFrontHit.distance : 0) + 0.01f * (rightSideForwardHit.collider != null ? raycastSideForwardLength - rightSideForwardHit.distance : 0) + 0.01f * (rightForwardHit.collider != null ? raycastSideForwardLength - rightForwardHit.distance : 0);
		}
										
		if (sidesClear) {
			// The target is taken at the car's own height so the vector lies level; in local space
			// x is the sideways offset and z is ahead.
			Vector3 relativePoint = transform.InverseTransformPoint (new Vector3 (path [currentPoint].position.x, transform.position.y, path [currentPoint].position.z));

				if (motorInput > 0) {
					// x over magnitude is the sine of the angle to the target: a point at local
					// (5, 0, 5) gives about 0.71, and one straight ahead gives 0.
					newSteer = relativePoint.x / relativePoint.magnitude;
				} else {
					// When motorInput is zero or below, the steering sign is inverted for
					// reversing.
					newSteer = -(relativePoint.x / relativePoint.magnitude);
				}
			 
			if (relativePoint.magnitude <= distanceForPath) {
				currentPoint++;
				
				// Wrapping to the first waypoint drives the path as a loop; waypoints only advance
				// on frames with clear sides.
				if (currentPoint >= path.Length) {
					currentPoint = 0;
				}
				
			}

		}

		//Front hits
		if (Physics.Raycast (frontCastRay, out frontHit, raycastForwardLength) && Physics.Raycast (leftCastRay, out leftForwardHit, raycastSideForwardLength) &&
		    Physics.Raycast (rightCastRay, out rightForwardHit, raycastSideForwardLength) && Physics.Raycast (leftSideForwardRay, out leftSideForwardHit, raycastSideForwardLength) && Physics.Raycast (rightSideForwardRay, out rightSideForwardHit, raycastSideForwardLength)) {
			// && stops at the first miss, so reverse is chosen only when the front ray, both
			// offset forward rays and both angled rays all hit.
			motorInput = -1f;
		} else if (Physics.Raycast (frontCastRay, out frontHit, raycastForwardLength) || Physics.Raycast (leftCastRay, out leftForwardHit, raycastSideForwardLength) ||
		           Physics.Raycast (rightCastRay, out rightForwardHit, raycastSideForwardLength)) {
			// Partly blocked ahead: the throttle shrinks by 5% a frame. From 1 it drops below 0.15
			// on the 37th frame and jumps to 0.3, which then lasts 14 frames; a negative value,
			// such as -1 after reversing, goes straight to 0.3.
			motorInput *= 0.95f;
			if (motorInput < 0.15f) {
				motorInput = 0.3f;
			}
		} else {
			// No forward ray hits, so full throttle.
			motorInput = 1f;
		}

		if (motorInput < -1f) {
			motorInput = -1f;
		}

	}

}
