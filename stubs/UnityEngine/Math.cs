// Stand-in for Unity's value types and maths (UnityEngine): Vector2, Vector3, Color, Bounds,
// Mathf and Random, as Unity defines them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color Lerp (Color x, Color y, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	/// <summary>
	/// Only the centre and size are kept here. Unity's Bounds also derives extents, min and max
	/// from them.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0, 1); }

		/// <summary>Critically damped spring towards target, as Unity documents it.</summary>
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			// Here maxSpeed and deltaTime must both be passed. Unity's SmoothDamp lets maxSpeed
			// default to Mathf.Infinity and deltaTime to Time.deltaTime.
			smoothTime = Math.Max (0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = Clamp (current - target, -maxSpeed * smoothTime, maxSpeed * smoothTime);
			float originalTo = target;
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (originalTo - current > 0f == output > originalTo) {
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}

namespace UnityEngine.UI
{
}
