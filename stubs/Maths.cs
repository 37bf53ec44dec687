// Stand-in for Unity's maths types (Vector3, Quaternion, Color, Color32), with only the members that src/, the
// example and the tests use. System.Numerics does the maths.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) {}

		internal N.Vector3 numerics => new N.Vector3 (x, y, z);

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);

		public float magnitude => numerics.Length ();

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion {
		internal N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		// The engine turns about z, then x, then y, as yaw-pitch-roll does.
		public static Quaternion Euler (Vector3 euler) {
			const float rad = MathF.PI / 180f;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (euler.y * rad, euler.x * rad, euler.z * rad) };
		}

		public static Quaternion Inverse (Quaternion rotation) => new Quaternion { q = N.Quaternion.Inverse (rotation.q) };

		public Vector3 eulerAngles {
			get {
				N.Quaternion r = q;
				Vector3 e = new Vector3 (MathF.Asin (Math.Clamp (2 * (r.W * r.X - r.Y * r.Z), -1, 1)),
					MathF.Atan2 (2 * (r.X * r.Z + r.W * r.Y), 1 - 2 * (r.X * r.X + r.Y * r.Y)),
					MathF.Atan2 (2 * (r.X * r.Y + r.W * r.Z), 1 - 2 * (r.X * r.X + r.Z * r.Z))) * (180f / MathF.PI);
				return new Vector3 ((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
			}
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
		public static Vector3 operator * (Quaternion rotation, Vector3 point) => new Vector3 (N.Vector3.Transform (point.numerics, rotation.q));
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color blue => new Color (0, 0, 1);

		public static implicit operator Color (Color32 c) => new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		static byte Byte (float f) => (byte)MathF.Round (Math.Clamp (f, 0f, 1f) * 255f);

		public static implicit operator Color32 (Color c) => new Color32 (Byte (c.r), Byte (c.g), Byte (c.b), Byte (c.a));

		public override string ToString () => string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}
}
