// Part of the stand-in for the Unity engine: value types (Vector2/3, Quaternion, Color, Rect), Mathf, Random (as the code uses them).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : new Vector2(0, 0); } }
		public void Normalize() { this = normalized; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float deg, int axis)
		{
			float h = deg * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h), c = (float)Math.Cos(h);
			return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, c);
		}
		// Unity applies Z, then X, then Y.
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 1) * Axis(x, 0) * Axis(z, 2); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public Vector3 eulerAngles
		{
			get
			{
				float sx = 2f * (w * x - y * z);
				float ex = Math.Abs(sx) >= 0.99999f ? Math.Sign(sx) * 90f : (float)Math.Asin(sx) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(ex, 360f), Mathf.Repeat(ey, 360f), Mathf.Repeat(ez, 360f));
			}
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
		public static bool operator ==(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static bool operator ==(Color x, Color y)
		{
			Color d = x - y;
			return d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a < 9.99999944E-11f;
		}
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static int Abs(int i) { return Math.Abs(i); }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		/// <summary>
		/// Unlike Unity's Mathf.Repeat, which clamps its result to 0..length, this stub returns t -
		/// Floor(t / length) * length without a clamp, so float rounding can leave the result just
		/// outside that range. Repeat(-90, 360) gives 270 in both.
		/// </summary>
		public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		// max is exclusive (min when max <= min).
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
