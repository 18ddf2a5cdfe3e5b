// Stand-in for Unity's engine (UnityEngine), not Unity itself: vectors, rectangles, colours and the
// maths that the game's scripts call. Matrices and rotations are the renderer's, so they carry nothing.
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
			get
			{
				return new Vector2(0, 0);
			}
		}

		public float magnitude
		{
			get
			{
				return (float)Math.Sqrt(x * x + y * y);
			}
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		public static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		// The angle between two vectors in degrees, 0 to 180.
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if(lengths == 0)
			{
				return 0;
			}
			float cosine = Math.Max(-1f, Math.Min(1f, (from.x * to.x + from.y * to.y) / lengths));
			return (float)(Math.Acos(cosine) * 180 / Math.PI);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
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

		public static Vector3 up
		{
			get
			{
				return new Vector3(0, 1, 0);
			}
		}

		public static Vector3 right
		{
			get
			{
				return new Vector3(1, 0, 0);
			}
		}

		public static Vector3 forward
		{
			get
			{
				return new Vector3(0, 0, 1);
			}
		}

		public static Vector3 one
		{
			get
			{
				return new Vector3(1, 1, 1);
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get
			{
				// In this stub all four parts are zero. Unity's identity has w set to 1.
				return new Quaternion();
			}
		}
	}

	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4();
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4();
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
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get
			{
				return new Color(1, 1, 1);
			}
		}

		public static Color black
		{
			get
			{
				return new Color(0, 0, 0);
			}
		}

		public static Color red
		{
			get
			{
				return new Color(1, 0, 0);
			}
		}

		public static Color green
		{
			get
			{
				return new Color(0, 1, 0);
			}
		}

		public static Color clear
		{
			get
			{
				return new Color(0, 0, 0, 0);
			}
		}

		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public class Mathf
	{
		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static float Clamp01(float value)
		{
			return Math.Max(0f, Math.Min(1f, value));
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public class Random
	{
		private static System.Random s_random = new System.Random();

		public static int Range(int min, int max)
		{
			return s_random.Next(min, max);
		}
	}
}
