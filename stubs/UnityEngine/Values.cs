// Stands in for the engine (Unity): its plain value types, maths, time, randomness and log.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static float Distance(Vector3 a, Vector3 b) { return (float) Math.Sqrt(Dot(a - b, a - b)); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public Vector3 normalized { get { return this * (1 / (float) Math.Sqrt(Dot(this, this))); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Mathf
    {
        public const float PI = (float) Math.PI;
        public static float Sin(float f) { return (float) Math.Sin(f); }
        public static float Cos(float f) { return (float) Math.Cos(f); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static int FloorToInt(float f) { return (int) Math.Floor(f); }
        public static int CeilToInt(float f) { return (int) Math.Ceiling(f); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /** Max excluded. */
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
