// A stand-in for the Unity engine, not the engine: its value types and maths. Only what src/ and
// example/ call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any index other than 0 or 1 gives z in this stub, whereas Unity's indexer throws for an
        /// index outside 0..2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float magnitude => MathF.Sqrt(Dot(this, this));

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    /// <summary>
    /// A rotation kept as Euler angles in degrees, each in 0..360.
    /// </summary>
    public struct Quaternion
    {
        Vector3 euler;

        public Vector3 eulerAngles
        {
            get => euler;
            set => euler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
        }

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        // As Unity does: z, then x, then y.
        public static Vector3 operator *(Quaternion rotation, Vector3 point) =>
            Turn(Turn(Turn(point, 2, rotation.euler.z), 0, rotation.euler.x), 1, rotation.euler.y);

        internal Vector3 Undo(Vector3 point) => Turn(Turn(Turn(point, 1, -euler.y), 0, -euler.x), 2, -euler.z);

        static Vector3 Turn(Vector3 v, int axis, float degrees)
        {
            float c = MathF.Cos(degrees * Mathf.Deg2Rad), s = MathF.Sin(degrees * Mathf.Deg2Rad);
            if (axis == 0)
                return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1)
                return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI, Deg2Rad = PI / 180;

        public static float Abs(float f) => Math.Abs(f);
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

        /// <summary>
        /// Lerps from a to b the short way round the circle.
        /// </summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180)
                delta -= 360;
            return a + delta * Math.Clamp(t, 0, 1);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds a frame in this stub, unlike Unity, where deltaTime is the time
        /// the last frame took.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
    }

    public struct Rect
    {
        public float x, y, width, height;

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
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);

        /// <summary>
        /// Prints plain numbers with no spaces, such as RGBA(1,0,0,1), whereas Unity prints each
        /// component with three decimals.
        /// </summary>
        public override string ToString() => $"RGBA({r},{g},{b},{a})";
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(float value) => (int)value;
    }
}
