// Stand-in for the Unity engine: vectors, rotations, colours and random numbers.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 one => new Vector2(1, 1);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => ((N.Vector3)this).Length();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	/// <summary>Unity's conventions: q1 * q2 turns by q2 first; Euler turns about z, then x, then y.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
		public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);

		public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad);
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public Vector3 eulerAngles => new Vector3(
			Degrees(System.MathF.Asin(Mathf.Clamp(-2 * (y * z - w * x), -1, 1))),
			Degrees(System.MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees(System.MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		/// <summary>
		/// This stub always uses world up and has no upwards argument, unlike Unity's LookRotation,
		/// which takes one.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = N.Vector3.Normalize(forward);
			var right = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			var up = N.Vector3.Cross(f, right);
			return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
				right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
		}

		/// <summary>
		/// In this stub a negative maxDegreesDelta is clamped to no turn, while Unity's
		/// RotateTowards then turns away from to.
		/// </summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = 2 * System.MathF.Acos(Mathf.Clamp(System.MathF.Abs(N.Quaternion.Dot(from, to)), 0, 1)) / Rad;
			return angle == 0 ? to : N.Quaternion.Slerp(from, to, Mathf.Clamp01(maxDegreesDelta / angle));
		}

		internal static Quaternion Inverse(Quaternion q) => N.Quaternion.Inverse(q);
		/// <summary>
		/// This takes radians, unlike Unity's AngleAxis, which takes degrees.
		/// </summary>
		internal static Quaternion AngleAxis(float radians, Vector3 axis) => N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), radians);

		const float Rad = Mathf.PI / 180;
		static float Degrees(float radians) => (radians / Rad + 360) % 360;
	}

	public static class Mathf
	{
		public const float PI = System.MathF.PI;

		public static float Sin(float f) => System.MathF.Sin(f);
		public static float Pow(float f, float p) => System.MathF.Pow(f, p);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0, 1);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Random
	{
		static System.Random _random = new System.Random();

		/// <summary>host: starts the numbers from a seed, so that a run repeats.</summary>
		public static void InitState(int seed) => _random = new System.Random(seed);

		public static int Range(int min, int max) => _random.Next(min, max);
		public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
	}
}
