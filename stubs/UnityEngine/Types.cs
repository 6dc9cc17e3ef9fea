// Stand-in for the Unity engine's value types, components and static services (Vector3,
// Quaternion, Color, Rect, Camera, MeshRenderer, ParticleEmitter, Random, Time, Mathf, Input,
// Application): only the members that the game's scripts, the example and the tests call.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    // Kept as the Euler angles it was made from.
    public struct Quaternion
    {
        /// <summary>
        /// Angles stay as given and are not wrapped, so -20 reads back as -20, where Unity would
        /// report 340.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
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

    public class Camera : Behaviour
    {
        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float fieldOfView = 60;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // Between 0 and 1.
        public static float value { get { return (float)source.NextDouble(); } }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s in this stub, while Unity reports each frame's real duration.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Max(params float[] values)
        {
            // An empty list throws here, while Unity's Mathf.Max returns 0.
            float max = values[0];
            foreach (float value in values)
            {
                max = Math.Max(max, value);
            }
            return max;
        }

        public static int Max(params int[] values)
        {
            int max = values[0];
            foreach (int value in values)
            {
                max = Math.Max(max, value);
            }
            return max;
        }
    }

    public static class Input
    {
        static float dragX;
        static float dragY;
        static bool held;

        // The host's setter: the left button is held and the mouse moves by dx, dy for one frame.
        public static void Drag(float dx, float dy)
        {
            dragX = dx;
            dragY = dy;
            held = true;
        }

        internal static void EndFrame()
        {
            dragX = 0f;
            dragY = 0f;
            held = false;
        }

        public static bool GetMouseButton(int button)
        {
            return held && button == 0;
        }

        public static float GetAxis(string axisName)
        {
            // Any other axis name gives 0 here, unlike Unity, which throws for an axis that is not
            // set up.
            return axisName == "Mouse X" ? dragX : axisName == "Mouse Y" ? dragY : 0f;
        }
    }

    public static class Application
    {
        // The folder for the player's save data; the host may point it elsewhere.
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
    }
}
