// Stand-in for Unity's physics queries, trigger messages and gizmos: every collider is an axis-aligned box around
// its transform's world position, and the gizmos are recorded as text so that a run can show them.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = new Vector3 (N.Vector3.Normalize (direction.numerics));
		}
	}

	public struct RaycastHit {
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		static List<BoxCollider> Boxes () => Object.FindObjectsOfType<BoxCollider> ().Where (c => c.enabled).ToList ();

		static N.Vector3 Min (BoxCollider box) => box.transform.position.numerics - box.size.numerics * 0.5f;
		static N.Vector3 Max (BoxCollider box) => box.transform.position.numerics + box.size.numerics * 0.5f;

		// The nearest box that the ray enters within maxDistance; a ray that starts inside a box doesn't hit it.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			float nearest = float.MaxValue;
			Collider hit = null;
			N.Vector3 o = ray.origin.numerics, inverse = N.Vector3.One / ray.direction.numerics;
			foreach (BoxCollider box in Boxes ()) {
				N.Vector3 a = (Min (box) - o) * inverse, b = (Max (box) - o) * inverse;
				N.Vector3 near = N.Vector3.Min (a, b), far = N.Vector3.Max (a, b);
				float enter = MathF.Max (near.X, MathF.Max (near.Y, near.Z));
				float exit = MathF.Min (far.X, MathF.Min (far.Y, far.Z));
				if (enter > 0 && enter <= exit && enter <= maxDistance && enter < nearest) {
					nearest = enter;
					hit = box;
				}
			}
			hitInfo = new RaycastHit { distance = hit != null ? nearest : 0, collider = hit };
			return hit != null;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			N.Vector3 low = N.Vector3.Max (Min (a), Min (b)), high = N.Vector3.Min (Max (a), Max (b));
			return low.X <= high.X && low.Y <= high.Y && low.Z <= high.Z;
		}

		// Each frame: OnTriggerStay to each trigger for each collider that overlaps it, OnTriggerExit once it stops.
		internal static void Triggers () {
			List<BoxCollider> boxes = Boxes ();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			foreach (BoxCollider trigger in boxes.Where (c => c.isTrigger))
				foreach (BoxCollider other in boxes)
					if (other != trigger && Overlap (trigger, other))
						now.Add ((trigger, other));
			foreach ((BoxCollider trigger, BoxCollider other) in now)
				trigger.gameObject.SendMessage ("OnTriggerStay", other);
			foreach ((BoxCollider trigger, BoxCollider other) in touching.Except (now))
				trigger.gameObject.SendMessage ("OnTriggerExit", other);
			touching = now;
		}
	}

	public static class Gizmos {
		public static List<string> drawn = new List<string> ();

		public static void DrawLine (Vector3 from, Vector3 to) {
			drawn.Add ("line " + from + " " + to);
		}

		public static void DrawSphere (Vector3 center, float radius) {
			drawn.Add ("sphere " + center + " " + radius);
		}

		public static void DrawCube (Vector3 center, Vector3 size) {
			drawn.Add ("cube " + center + " " + size);
		}
	}
}
