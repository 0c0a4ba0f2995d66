// Stand-in for Unity's Vector3, Quaternion, Rect, Color and Mathf (Unity is the host engine and is
// not rebuilt here). Quaternion.Euler(x, y, z) turns about z, then x, then y, as Unity's does.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString()
        {
            // Prints at most two decimals and drops trailing zeros, and adding 0f turns negative
            // zero into 0, so (1, 0, -0) prints as (1, 0, 0); Unity prints a fixed number of
            // decimals instead, as in (1.00, 0.00, 0.00).
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x + 0f, y + 0f, z + 0f);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(axis, v);
            return v + q.w * t + Vector3.Cross(axis, t);
        }

        /// <summary>Angles in [0, 360) such that Euler(angles) gives this rotation.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                double m12 = 2.0 * (y * z - w * x);
                double ex, ey, ez;
                if (Math.Abs(m12) < 0.99999)
                {
                    ex = Math.Asin(-m12);
                    ey = Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y));
                    ez = Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z));
                }
                else
                {
                    ex = -Math.Sign(m12) * Math.PI / 2;
                    ey = Math.Atan2(-2.0 * (x * z - w * y), 1 - 2.0 * (y * y + z * z));
                    ez = 0;
                }
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            float degrees = (float)(radians * 180 / Math.PI) % 360;
            degrees += degrees < 0 ? 360 : 0f;
            return degrees >= 360 ? 0 : degrees;
        }

        /// <summary>The rotation whose forward is direction, with up kept toward world up.</summary>
        public static Quaternion LookRotation(Vector3 direction)
        {
            // A zero direction falls through to fx = right and fy = zero, giving trace 1 and the
            // quaternion (0, 0, 0, 0.71), which is not unit length; Unity logs a message and
            // returns identity for a zero direction.
            Vector3 fz = direction.normalized;
            Vector3 fx = Vector3.Cross(Vector3.up, fz).normalized;
            if (fx.magnitude < 0.5f)
                fx = Vector3.right;
            Vector3 fy = Vector3.Cross(fz, fx);
            float trace = fx.x + fy.y + fz.z;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((fy.z - fz.y) / s, (fz.x - fx.z) / s, (fx.y - fy.x) / s, s / 4);
            }
            if (fx.x > fy.y && fx.x > fz.z)
            {
                float s = (float)Math.Sqrt(1 + fx.x - fy.y - fz.z) * 2;
                return new Quaternion(s / 4, (fy.x + fx.y) / s, (fz.x + fx.z) / s, (fy.z - fz.y) / s);
            }
            if (fy.y > fz.z)
            {
                float s = (float)Math.Sqrt(1 + fy.y - fx.x - fz.z) * 2;
                return new Quaternion((fy.x + fx.y) / s, s / 4, (fz.y + fy.z) / s, (fz.x - fx.z) / s);
            }
            float t = (float)Math.Sqrt(1 + fz.z - fx.x - fy.y) * 2;
            return new Quaternion((fz.x + fx.z) / t, (fz.y + fy.z) / t, t / 4, (fx.y - fy.x) / t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public override string ToString()
        {
            // Trailing zeros are dropped here as well, while Unity's Rect prints a fixed number of
            // decimals.
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:0.##}, y:{1:0.##}, width:{2:0.##}, height:{3:0.##})", x, y, width, height);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }

        public override string ToString()
        {
            // Channels print with at most two decimals, while Unity's Color prints three fixed
            // decimals, as RGBA(1.000, 1.000, 1.000, 1.000).
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static readonly float Epsilon = float.Epsilon;

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Abs(float f) { return Math.Abs(f); }
    }
}
