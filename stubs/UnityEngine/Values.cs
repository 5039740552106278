// A stand-in for the Unity engine: the value types and maths that the game uses.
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

        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized
        {
            get { float theLength = magnitude; return theLength > 1e-5f ? new Vector2(x / theLength, y / theLength) : zero; }
        }

        // The unsigned angle in degrees; 0 when either vector is zero.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float theLengths = from.magnitude * to.magnitude;
            if (theLengths < 1e-15f)
            {
                return 0;
            }
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / theLengths, -1, 1)) * 180 / Math.PI);
        }
    }

    /// <summary>
    /// This stub defines no == for Vector3 or Quaternion, so comparisons go through the struct's
    /// exact field-by-field Equals. Unity's == allows a small tolerance.
    /// </summary>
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        // Unity's order: z first, then x, then y.
        internal static Quaternion Euler(Vector3 theEulers)
        {
            return Axis(0, 1, 0, theEulers.y) * Axis(1, 0, 0, theEulers.x) * Axis(0, 0, 1, theEulers.z);
        }

        static Quaternion Axis(float theX, float theY, float theZ, float theDegrees)
        {
            double theHalf = theDegrees * Math.PI / 360;
            float theSin = (float)Math.Sin(theHalf);
            return new Quaternion(theX * theSin, theY * theSin, theZ * theSin, (float)Math.Cos(theHalf));
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion theResult = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(theResult.x, theResult.y, theResult.z);
        }
    }

    // Row-major 4x4 matrix; only the affine part is used for the GUI.
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; }
        }

        internal Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return new Vector3(
                m00 * point.x + m01 * point.y + m02 * point.z + m03,
                m10 * point.x + m11 * point.y + m12 * point.z + m13,
                m20 * point.x + m21 * point.y + m22 * point.z + m23);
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

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        // Unity's Sign: 1 for zero too.
        public static float Sign(float f)
        {
            return f >= 0 ? 1 : -1;
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Asin(float f)
        {
            return (float)Math.Asin(f);
        }
    }
}
