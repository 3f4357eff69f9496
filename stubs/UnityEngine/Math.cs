// Stand-in for the Unity engine's math types (Vector3, Quaternion, Matrix4x4, Color, Mathf).
// Rotations hand on to System.Numerics, whose yaw-pitch-roll order is the engine's Z-X-Y.
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public float magnitude => ((N.Vector3)this).Length();
        public Vector3 normalized => magnitude > 0f ? this / magnitude : zero;

        public static Vector3 Min(Vector3 a, Vector3 b) => N.Vector3.Min(a, b);
        public static Vector3 Max(Vector3 a, Vector3 b) => N.Vector3.Max(a, b);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public override string ToString() => $"({Format(x)}, {Format(y)}, {Format(z)})";

        // Rounded first so that a value a hair below zero prints as 0.00, not -0.00.
        internal static string Format(float value) => (System.MathF.Round(value, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture);
    }

    public struct Quaternion
    {
        private N.Quaternion q;

        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad) };

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion { q = N.Quaternion.Inverse(rotation.q) };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);

        internal N.Matrix4x4 ToMatrix() => N.Matrix4x4.CreateFromQuaternion(q);
    }

    public struct Matrix4x4
    {
        private N.Matrix4x4 m;

        public static Matrix4x4 identity => new Matrix4x4 { m = N.Matrix4x4.Identity };

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation) =>
            new Matrix4x4 { m = rotation.ToMatrix() * N.Matrix4x4.CreateTranslation(position) };

        public Vector3 MultiplyPoint(Vector3 point) => N.Vector3.Transform(point, m);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue => new Color(0f, 0f, 1f);

        public override string ToString() => $"RGBA({Vector3.Format(r)}, {Vector3.Format(g)}, {Vector3.Format(b)}, {Vector3.Format(a)})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = System.MathF.PI / 180f;

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0f;
        public static float Abs(float f) => System.MathF.Abs(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
    }
}
