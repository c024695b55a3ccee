// Stand-in for the Unity 4 engine: vectors, the 2D rotation, Mathf, Color, Random and Time.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
	public void Normalize() { float m = magnitude; if (m > 1e-5f) { x /= m; y /= m; } else { x = y = 0; } }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	/// <summary>
	/// Two decimals here, while Unity's Vector2.ToString prints one.
	/// </summary>
	public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
		Vector3 d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
	}

	// A critically damped spring that reaches target in about smoothTime.
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
		float omega = 2f / Mathf.Max(0.0001f, smoothTime);
		float x = omega * Time.deltaTime;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		Vector3 change = current - target;
		Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
		currentVelocity = (currentVelocity - temp * omega) * exp;
		return target + (change + temp) * exp;
	}
}

/// <summary>A rotation about z only: the scripts turn sprites in 2D.</summary>
public struct Quaternion {
	internal float angle;
	/// <summary>
	/// x and y are dropped here, while Unity's Quaternion.Euler rotates about all three axes.
	/// </summary>
	public static Quaternion Euler(float x, float y, float z) { return new Quaternion { angle = z }; }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Rad2Deg = 180f / PI;
	public const float Deg2Rad = PI / 180f;
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Max(float a, float b) { return Math.Max(a, b); }
	public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color green { get { return new Color(0, 1, 0); } }
}

public static class Random {
	static System.Random generator = new System.Random();

	/// <summary>
	/// Only a setter here, while Unity 4's Random.seed can also be read.
	/// </summary>
	public static int seed { set { generator = new System.Random(value); } }

	// max is excluded, also when it lies below min.
	public static int Range(int min, int max) { return min + (int)(generator.NextDouble() * (max - min)); }

	// max is included.
	public static float Range(float min, float max) { return min + (max - min) * (generator.Next(16777217) / 16777216f); }
}

public static class Time {
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
}
}
