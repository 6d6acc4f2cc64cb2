// Stand-in for the Unity engine: the math types that the scripts compute with, computed for real.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		/// <summary>
		/// Only indexes 0 and 1 select x and y here, and any other index, negative or above 2,
		/// reads or writes z, where Unity's Vector3 indexer throws IndexOutOfRangeException.
		/// </summary>
		internal float this[int index] {
			get { return index == 0 ? this.x : index == 1 ? this.y : this.z; }
			set {
				if (index == 0) { this.x = value; } else if (index == 1) { this.y = value; } else { this.z = value; }
			}
		}

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public void Normalize() {
			float length = this.magnitude;
			this = length > 1e-5f ? this / length : zero;
		}

		internal static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>
		/// The angle between the two directions, in degrees.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to) {
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-10f) {
				return 0;
			}
			return (float)(Math.Acos(Math.Clamp(Dot(from, to) / lengths, -1f, 1f)) * 180 / Math.PI);
		}

		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) {
			return inDirection - 2 * Dot(inNormal, inDirection) * inNormal;
		}

		/// <summary>
		/// Turns a's direction toward b's by the fraction t of the angle between them, and blends the lengths.
		/// </summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			float lengthA = a.magnitude;
			float lengthB = b.magnitude;
			if (lengthA < 1e-5f || lengthB < 1e-5f) {
				return a + (b - a) * t;
			}
			Vector3 from = a / lengthA;
			Vector3 to = b / lengthB;
			double angle = Math.Acos(Math.Clamp(Dot(from, to), -1f, 1f));
			double sine = Math.Sin(angle);
			Vector3 direction = from + (to - from) * t;
			if (sine > 1e-5) {
				direction = from * (float)(Math.Sin((1 - t) * angle) / sine) + to * (float)(Math.Sin(t * angle) / sine);
			}
			direction.Normalize();
			return direction * (lengthA + (lengthB - lengthA) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", this.x, this.y, this.z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		Quaternion(N.Quaternion q) {
			this.x = q.X;
			this.y = q.Y;
			this.z = q.Z;
			this.w = q.W;
		}

		N.Quaternion numerics { get { return new N.Quaternion(this.x, this.y, this.z, this.w); } }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		internal Quaternion inverse { get { return new Quaternion(N.Quaternion.Inverse(this.numerics)); } }

		internal static Quaternion Random(double u1, double u2, double u3) {
			double a = Math.Sqrt(1 - u1);
			double b = Math.Sqrt(u1);
			return new Quaternion(new N.Quaternion((float)(a * Math.Sin(2 * Math.PI * u2)), (float)(a * Math.Cos(2 * Math.PI * u2)),
				(float)(b * Math.Sin(2 * Math.PI * u3)), (float)(b * Math.Cos(2 * Math.PI * u3))));
		}

		/// <summary>
		/// The rotation that turns Vector3.forward to forward, keeping Vector3.up as up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			forward.Normalize();
			// A zero direction gives identity here with no message, where Unity also logs that the
			// look rotation viewing vector is zero.
			if (forward.magnitude == 0) {
				return identity;
			}
			Vector3 right = Vector3.Cross(Vector3.up, forward);
			if (right.magnitude < 1e-5f) {
				right = new Vector3(1, 0, 0);
			}
			right.Normalize();
			Vector3 up = Vector3.Cross(forward, right);
			N.Matrix4x4 basis = new N.Matrix4x4(right.x, right.y, right.z, 0, up.x, up.y, up.z, 0, forward.x, forward.y, forward.z, 0, 0, 0, 0, 1);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(basis)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Slerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.numerics * b.numerics);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			N.Vector3 turned = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.numerics);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// An int from min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max) {
			return max > min ? Random.generator.Next(min, max) : min;
		}

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (max - min) * (float)(Random.generator.Next() / (double)(int.MaxValue - 1));
		}

		public static Quaternion rotation {
			get { return Quaternion.Random(Random.generator.NextDouble(), Random.generator.NextDouble(), Random.generator.NextDouble()); }
		}
	}
}
