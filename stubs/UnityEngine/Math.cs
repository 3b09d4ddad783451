// Stand-in for Unity's math types and its Random: Vector2, Vector3, Quaternion, Color, Rect, Mathf.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// Unity returns zero for any magnitude up to 1e-5, but this stub does so only for a
		/// magnitude of exactly zero, so a tiny vector is scaled up to length one.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : zero; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// Keeps the Euler angles it was made from; rotating a vector applies them in Unity's z, x, y
	// order.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float rx = q.eulerAngles.x * Mathf.Deg2Rad, ry = q.eulerAngles.y * Mathf.Deg2Rad, rz = q.eulerAngles.z * Mathf.Deg2Rad;
			v = new Vector3(v.x * Mathf.Cos(rz) - v.y * Mathf.Sin(rz), v.x * Mathf.Sin(rz) + v.y * Mathf.Cos(rz), v.z);
			v = new Vector3(v.x, v.y * Mathf.Cos(rx) - v.z * Mathf.Sin(rx), v.y * Mathf.Sin(rx) + v.z * Mathf.Cos(rx));
			return new Vector3(v.x * Mathf.Cos(ry) + v.z * Mathf.Sin(ry), v.y, -v.x * Mathf.Sin(ry) + v.z * Mathf.Cos(ry));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}

	// A seeded generator: seed reads back the whole state, so saving and restoring it resumes the
	// same sequence.
	public static class Random
	{
		static uint _state = 1;

		public static int seed { get { return (int)_state; } set { _state = (uint)value; } }

		static uint Next()
		{
			_state = _state * 1664525u + 1013904223u;
			uint x = _state;
			x ^= x >> 15;
			x *= 0x2c1b3c6du;
			x ^= x >> 12;
			return x;
		}

		public static float value { get { return Next() / (float)uint.MaxValue; } }

		// The upper bound is exclusive, as in Unity.
		public static int Range(int min, int max)
		{
			return max <= min ? min : min + (int)(Next() % (uint)(max - min));
		}

		public static float Range(float min, float max)
		{
			return min + value * (max - min);
		}
	}
}
