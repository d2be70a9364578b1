// Stands in for the Unity engine's math types: vectors, quaternions, colours, rectangles and Mathf.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2 (0f, 0f);
        public float magnitude => (float) Math.Sqrt (x * x + y * y);

        public static float Distance (Vector2 a, Vector2 b) => (a - b).magnitude;

        public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
        /// <summary>
        /// Components are compared exactly here. Unity's Vector2 == instead counts two vectors as
        /// equal when the squared distance between them is below 1e-5 squared.
        /// </summary>
        public static bool operator == (Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator != (Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);
        public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

        public override bool Equals (object o) => o is Vector2 v && this == v;
        public override int GetHashCode () => (x, y).GetHashCode ();
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3 (0f, 0f, 0f);
        public static Vector3 one => new Vector3 (1f, 1f, 1f);
        public static Vector3 forward => new Vector3 (0f, 0f, 1f);
        public static Vector3 up => new Vector3 (0f, 1f, 0f);
        public static Vector3 right => new Vector3 (1f, 0f, 0f);
        public float magnitude => (float) Math.Sqrt (x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01 (t);
            return a + (b - a) * t;
        }

        public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);

        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
        public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
        /// <summary>
        /// This is an exact comparison, unlike Unity's Vector3 ==. Unity treats vectors whose
        /// squared distance is under 1e-5 squared as equal, so results that differ by rounding
        /// compare equal there but not here.
        /// </summary>
        public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals (object o) => o is Vector3 v && this == v;
        public override int GetHashCode () => (x, y, z).GetHashCode ();
        public override string ToString () => string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4 (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion (float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion (0f, 0f, 0f, 1f);

        public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>Rotates the point: q * p * q⁻¹.</summary>
        public static Vector3 operator * (Quaternion q, Vector3 p)
        {
            Quaternion r = q * new Quaternion (p.x, p.y, p.z, 0f) * Inverse (q);
            return new Vector3 (r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color (float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color grey => new Color (0.5f, 0.5f, 0.5f);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect (float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static int Clamp (int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01 (float value) => Clamp (value, 0f, 1f);
        public static int Min (int a, int b) => a < b ? a : b;
        public static float Min (float a, float b) => a < b ? a : b;
        public static int Max (int a, int b) => a > b ? a : b;
        public static float Max (float a, float b) => a > b ? a : b;
        public static int CeilToInt (float f) => (int) Math.Ceiling (f);
        public static float Sqrt (float f) => (float) Math.Sqrt (f);
    }
}
