// Stand-in for the Unity engine: vectors, rotations, colours and Mathf, with Unity's conventions
// (left-handed, y up, z forward, Euler angles applied z, then x, then y, in degrees).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString ()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }

		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Angle (Vector3 from, Vector3 to)
		{
			// A zero vector normalizes to zero here, so the angle comes out as 90; Unity returns 0
			// when either vector is near zero.
			float d = Mathf.Clamp (Dot (from.normalized, to.normalized), -1, 1);
			return (float)Math.Acos (d) * Mathf.Rad2Deg;
		}

		public override string ToString ()
		{
			return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ", " + z.ToString ("0.##") + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion axis (float angle, float ax, float ay, float az)
		{
			float h = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return axis (y, 0, 1, 0) * axis (x, 1, 0, 0) * axis (z, 0, 0, 1);
		}

		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin (Mathf.Clamp (-2 * (y * z - w * x), -1, 1));
				float ey = Mathf.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = Mathf.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (wrap (ex * Mathf.Rad2Deg), wrap (ey * Mathf.Rad2Deg), wrap (ez * Mathf.Rad2Deg));
			}
		}

		static float wrap (float a)
		{
			a %= 360;
			return a < 0 ? a + 360 : a;
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler ((float)Math.Asin (Mathf.Clamp (-f.y, -1, 1)) * Mathf.Rad2Deg, Mathf.Atan2 (f.x, f.z) * Mathf.Rad2Deg, 0);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }

		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Floor (float f)
		{
			return (float)Math.Floor (f);
		}

		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Min (int a, int b)
		{
			return a < b ? a : b;
		}

		public static int Max (int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0, 1);
		}

		public static float Atan2 (float y, float x)
		{
			return (float)Math.Atan2 (y, x);
		}

		// Smooth value noise between 0 and 1 on a grid of hashed corners.
		public static float PerlinNoise (float x, float y)
		{
			// For a given point the numbers differ from Unity's PerlinNoise, which blends
			// gradients instead of hashed corner values.
			int ix = (int)Math.Floor (x), iy = (int)Math.Floor (y);
			float fx = x - ix, fy = y - iy;
			fx = fx * fx * (3 - 2 * fx);
			fy = fy * fy * (3 - 2 * fy);
			float top = Lerp (corner (ix, iy), corner (ix + 1, iy), fx);
			float bottom = Lerp (corner (ix, iy + 1), corner (ix + 1, iy + 1), fx);
			return Lerp (top, bottom, fy);
		}

		static float corner (int x, int y)
		{
			uint h = (uint)(x * 374761393 + y * 668265263);
			h = (h ^ (h >> 13)) * 1274126177;
			return (h ^ (h >> 16)) / (float)uint.MaxValue;
		}
	}
}
