/*
 * Drives AICarScripts, BreakingSector and AI through the frame loop on small hand-built scenes,
 * then checks the steering, waypoint, motor, handbrake and gizmo values that they leave. Each
 * scene starts from FrameLoop.Clear because the scene list and the trigger pairs are static and
 * would otherwise carry over from one test to the next.
 */
using UnityEngine;
using Xunit;

public class AITests {

	// A bot at the origin facing +z, steering along a route of three points, after its first frame.
	static AICarScripts Bot () {
		FrameLoop.Clear ();
		Time.timeScale = 1;
		GameObject track = Scenes.Make ("Track", new Vector3 (20, 0, 20));
		Scenes.Make ("Point1", new Vector3 (20, 0, 60), track.transform);
		Scenes.Make ("Point2", new Vector3 (-20, 0, 60), track.transform);
		AICarScripts ai = Scenes.Bot ("Bot").GetComponent<AICarScripts> ();
		// Disabled behaviours are never started or updated, so only the bot's steering runs in
		// these tests.
		ai.GetComponent<LapSystemScript> ().enabled = false;
		ai.Track = track.transform;
		FrameLoop.Step ();
		return ai;
	}

	static BoxCollider Box (Vector3 position, Vector3 size) {
		BoxCollider box = Scenes.Make ("Box", position).AddComponent<BoxCollider> ();
		box.size = size;
		return box;
	}

	[Fact]
	public void SteersTowardTheWaypointAndMovesOnWithinDistanceForPath () {
		AICarScripts ai = Bot ();
		// 0.707 is 20/√800, the sideways part of the unit direction from the origin to the first
		// target, (20, 0, 20).
		Assert.Equal (0.707f, ai.newSteer, 3);
		Assert.Equal (0, ai.currentPoint);
		// This is 8 from (20, 0, 20), inside the distanceForPath of 10 that Scenes.Bot sets, so
		// the bot moves on to the next point.
		ai.transform.position = new Vector3 (20, 0, 12);
		FrameLoop.Step ();
		Assert.Equal (1, ai.currentPoint);
		ai.currentPoint = 2;
		FrameLoop.Step ();
		Assert.True (ai.newSteer < 0);
		// This is 5 from the last point, (-20, 0, 60), and the index wraps back to 0.
		ai.transform.position = new Vector3 (-20, 0, 55);
		FrameLoop.Step ();
		Assert.Equal (0, ai.currentPoint);
	}

	[Fact]
	public void SideObstaclePushesTheSteerAway () {
		AICarScripts ai = Bot ();
		// The box spans x from -4 to -2, just beside the left pivots at x = -1.
		BoxCollider box = Box (new Vector3 (-3, 0, 0), new Vector3 (2, 2, 4));
		FrameLoop.Step ();
		Assert.Equal (0.707f + 0.04f, ai.newSteer, 3);
		Assert.Equal (0, ai.currentPoint);
		box.transform.position = new Vector3 (3, 0, 0);
		FrameLoop.Step ();
		Assert.Equal (0.707f, ai.newSteer, 3);
		// Ahead on the left, out of the side rays' reach: the angled ray hits at 4.81 and the left forward one at 4.
		box.transform.position = new Vector3 (-3.25f, 0, 6);
		box.size = new Vector3 (5.5f, 2, 2);
		FrameLoop.Step ();
		Assert.Equal (0.707f + 0.0519f + 0.06f, ai.newSteer, 3);
	}

	[Fact]
	public void FrontObstacleSlowsAndBlockedFrontReverses () {
		AICarScripts ai = Bot ();
		BoxCollider box = Box (new Vector3 (0, 0, 8), new Vector3 (1, 2, 1));
		FrameLoop.Step ();
		Assert.Equal (0.95f, ai.motorInput, 3);
		// Only the right forward ray meets it.
		box.transform.position = new Vector3 (1.2f, 0, 8);
		box.size = new Vector3 (0.6f, 2, 1);
		FrameLoop.Step ();
		// 0.9025 is 0.95 times 0.95.
		Assert.Equal (0.9025f, ai.motorInput, 3);
		box.transform.position = new Vector3 (0, 0, 8);
		// At 12 wide, the box blocks every forward ray.
		box.size = new Vector3 (12, 2, 1);
		FrameLoop.Step ();
		Assert.Equal (-1f, ai.motorInput);
	}

	[Fact]
	public void BrakesInsideASectorAndReleasesOnLeaving () {
		AICarScripts ai = Bot ();
		BoxCollider sector = Box (default, new Vector3 (10, 10, 10));
		sector.isTrigger = true;
		sector.gameObject.AddComponent<BreakingSector> ();
		// The bot's own box at the origin lies inside the sector, and the frame loop sends trigger
		// messages before Update.
		FrameLoop.Step ();
		Assert.True (ai.handbrake);
		// At 30 ahead the boxes no longer overlap, so the pair ends with OnTriggerExit.
		ai.transform.position = new Vector3 (0, 0, 30);
		FrameLoop.Step ();
		Assert.False (ai.handbrake);
	}

	[Fact]
	public void RouteIsDrawnBetweenConsecutivePoints () {
		AI route = Bot ().Track.gameObject.AddComponent<AI> ();
		Gizmos.drawn.Clear ();
		// Call drops the argument when the message takes no parameters, so null is enough here.
		route.gameObject.SendMessage ("OnDrawGizmos", null);
		Assert.Equal (new[] {
			"line (20.0, 0.0, 20.0) (20.0, 0.0, 60.0)", "cube (20.0, 0.0, 60.0) (1.0, 1.0, 1.0)",
			"line (20.0, 0.0, 60.0) (-20.0, 0.0, 60.0)", "cube (-20.0, 0.0, 60.0) (1.0, 1.0, 1.0)" }, Gizmos.drawn);
	}
}
