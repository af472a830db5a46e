// Stand-in for the game engine's value types and small services (UnityEngine): vectors, angles,
// rectangles, bounds, random numbers, logging, storage path, resources, keys and attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m < 1e-5f ? zero : new Vector2(x / m, y / m); } }
        public static Vector2 operator *(float d, Vector2 v) { return new Vector2(d * v.x, d * v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        internal static Vector3 Rotate(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Vector4 zero { get { return new Vector4(0, 0, 0, 0); } }
        public static implicit operator Color(Vector4 v) { return new Color { r = v.x, g = v.y, b = v.z, a = v.w }; }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    // Only the angle about z counts in 2D; AngleAxis takes the sign of the axis' z.
    public struct Quaternion
    {
        internal float angle;
        internal Quaternion(float angle) { this.angle = angle; }
        public static Quaternion identity { get { return new Quaternion(0); } }
        public static Quaternion AngleAxis(float angle, Vector3 axis) { return new Quaternion(axis.z < 0 ? -angle : angle); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        /// <summary>
        /// Only x and y are compared in this stub, unlike Unity, whose Bounds also test the z
        /// extent.
        /// </summary>
        public bool Intersects(Bounds b)
        {
            return Math.Abs(center.x - b.center.x) * 2 <= size.x + b.size.x && Math.Abs(center.y - b.center.y) * 2 <= size.y + b.size.y;
        }
        public bool Contains(Vector3 p) { return Math.Abs(p.x - center.x) * 2 <= size.x && Math.Abs(p.y - center.y) * 2 <= size.y; }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static int Abs(int value) { return Math.Abs(value); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// The result never reaches max in this stub, unlike Unity, whose float Range includes both
        /// ends.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        /// <summary>
        /// Never returns 1 in this stub, unlike Unity, whose value includes both 0 and 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed folder under the system temp directory, unlike Unity, where the path depends on
        /// platform and application.
        /// </summary>
        public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "persistentDataPath"); } }
    }

    public static class Resources
    {
        // Reads the PNG under Resources/ beside the program; only its size matters here.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            // Any type but Texture2D gives null in this stub, unlike Unity, which loads any asset
            // type from a Resources folder.
            if (typeof(T) != typeof(Texture2D) || !File.Exists(file)) return null;
            byte[] head = new byte[24];
            using (FileStream s = File.OpenRead(file)) s.ReadExactly(head);
            Func<int, int> be = i => head[i] << 24 | head[i + 1] << 16 | head[i + 2] << 8 | head[i + 3];
            return (T)(Object)new Texture2D { width = be(16), height = be(20), name = Path.GetFileName(path) };
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
    }

    public class Sprite : Object
    {
        internal Vector2 size;

        // 100 pixels per unit; the rectangle must lie inside the texture.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException("Could not create sprite: the rectangle lies outside the texture.");
            return new Sprite { size = new Vector2(rect.width / 100, rect.height / 100), name = texture.name };
        }
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 1 second in this stub, unlike Unity, where length is the clip's real
        /// duration.
        /// </summary>
        public float length = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode
    {
        Space, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, W, S
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored and AddComponent never adds it, unlike Unity, which adds the
        /// required component automatically.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
