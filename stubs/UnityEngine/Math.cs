// Stand-in for the Unity engine: vectors, colours, rectangles, layer masks and math helpers.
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

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}

		public static Vector2 MoveTowards(Vector2 Current, Vector2 Target, float MaxDistanceDelta)
		{
			Vector2 Way = Target - Current;
			float Distance = Way.magnitude;
			if (Distance <= MaxDistanceDelta || Distance == 0f)
			{
				return Target;
			}
			return Current + Way / Distance * MaxDistanceDelta;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object Other) { return Other is Vector2 && this == (Vector2)Other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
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

		public Vector3(float x, float y) : this(x, y, 0f)
		{
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		/// <summary>
		/// Eases towards the target like a critically damped spring that takes about SmoothTime.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 Current, Vector3 Target, ref Vector3 CurrentVelocity, float SmoothTime)
		{
			SmoothTime = Math.Max(0.0001f, SmoothTime);
			float Omega = 2f / SmoothTime;
			float Step = Omega * Time.deltaTime;
			float Decay = 1f / (1f + Step + 0.48f * Step * Step + 0.235f * Step * Step * Step);
			Vector3 Change = Current - Target;
			Vector3 Temp = (CurrentVelocity + Change * Omega) * Time.deltaTime;
			CurrentVelocity = (CurrentVelocity - Temp * Omega) * Decay;
			Vector3 Result = Target + (Change + Temp) * Decay;
			if ((Target - Current).sqrMagnitude > 0f && Vector3.Dot(Target - Current, Result - Target) > 0f)
			{
				Result = Target;
				CurrentVelocity = Vector3.zero;
			}
			return Result;
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object Other) { return Other is Vector3 && this == (Vector3)Other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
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

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color red
		{
			get { return new Color(1, 0, 0, 1); }
		}

		/// <summary>
		/// Colours are compared exactly here, channel by channel. Unity instead treats two colours
		/// as equal when they lie within a tiny distance of each other.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

		public override bool Equals(object Other) { return Other is Color && this == (Color)Other; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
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

		/// <summary>
		/// These four edges can only be read in this stub. Unity's Rect also lets xMin, yMin, xMax
		/// and yMax be set.
		/// </summary>
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
		{
			return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask Mask) { return Mask.value; }
		public static implicit operator LayerMask(int Value) { LayerMask Mask; Mask.value = Value; return Mask; }
	}

	public static class Mathf
	{
		public static float Abs(float Value) { return Math.Abs(Value); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float Value, float Min, float Max) { return Value < Min ? Min : (Value > Max ? Max : Value); }
		public static float Clamp01(float Value) { return Clamp(Value, 0f, 1f); }
	}

	public static class Random
	{
		private static System.Random Source = new System.Random();

		/// <summary>
		/// NextDouble is below 1, so this never returns Max. Unity's float Range includes Max.
		/// </summary>
		public static float Range(float Min, float Max)
		{
			return Min + (float)Source.NextDouble() * (Max - Min);
		}

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int Min, int Max)
		{
			return Max <= Min ? Min : Source.Next(Min, Max);
		}
	}
}
