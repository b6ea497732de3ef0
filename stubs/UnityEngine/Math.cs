// Plain stand-in for the Unity engine, written from its callers in src/ and example/: the maths types.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float aX, float aY, float aZ)
		{
			x = aX;
			y = aY;
			z = aZ;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)System.Math.Sqrt(x*x + y*y + z*z); } }

		public Vector3 normalized
		{
			get {
				float m = magnitude;
				return m > 1e-5f ? this * (1 / m) : zero;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x*d, a.y*d, a.z*d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		/// <summary>
		/// Compares exactly, unlike Unity, whose == treats vectors within a tiny distance of each
		/// other as equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object aOther) { return aOther is Vector3 && this == (Vector3)aOther; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float aX, float aY, float aZ, float aW)
		{
			x = aX;
			y = aY;
			z = aZ;
			w = aW;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y,
				a.w*b.y - a.x*b.z + a.y*b.w + a.z*b.x,
				a.w*b.z + a.x*b.y - a.y*b.x + a.z*b.w,
				a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);
		}

		/// <summary>
		/// Rotates a vector: q × v × q⁻¹.
		/// </summary>
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		/// <summary>
		/// The rotation that turns +z to aForward, with +y kept up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 aForward)
		{
			// A turn about y to the heading, after a turn about x to the pitch.
			Vector3 f = aForward.normalized;
			double yaw = System.Math.Atan2(f.x, f.z) / 2;
			double pitch = -System.Math.Asin(f.y) / 2;
			return new Quaternion(0, (float)System.Math.Sin(yaw), 0, (float)System.Math.Cos(yaw))
				* new Quaternion((float)System.Math.Sin(pitch), 0, 0, (float)System.Math.Cos(pitch));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			// Takes the shorter way round.
			float sign = a.x*b.x + a.y*b.y + a.z*b.z + a.w*b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign*b.x - a.x) * t, a.y + (sign*b.y - a.y) * t,
				a.z + (sign*b.z - a.z) * t, a.w + (sign*b.w - a.w) * t);
			float m = (float)System.Math.Sqrt(q.x*q.x + q.y*q.y + q.z*q.z + q.w*q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	/// <summary>
	/// Has only r, g and b; Unity's Color also carries an alpha component.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color (float aR, float aG, float aB)
		{
			r = aR;
			g = aG;
			b = aB;
		}

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		/// <summary>
		/// Pure yellow here, while Unity's Color.yellow has a green of about 0.92 and a blue of
		/// about 0.016.
		/// </summary>
		public static Color yellow { get { return new Color(1, 1, 0); } }

		public override string ToString() { return string.Format("rgb({0:0.##}, {1:0.##}, {2:0.##})", r, g, b); }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Vector3 min { get { return center - extents; } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float aX, float aY, float aWidth, float aHeight)
		{
			x = aX;
			y = aY;
			width = aWidth;
			height = aHeight;
		}
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	/// <summary>
	/// Seeded at start, so a run repeats.
	/// </summary>
	public static class Random
	{
		private static System.Random generator = new System.Random(0);

		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>
		/// Never reaches 1, since NextDouble excludes it, while Unity's Random.value can return 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }
	}
}
