// Stand-in of the Unity engine: vectors, time, screen, input, logging, random numbers and quitting.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in 3D.
    /// </summary>
    public struct Vector3
    {
        /// <summary>
        /// The components.
        /// </summary>
        public float x, y, z;

        /// <summary>
        /// Creates the vector.
        /// </summary>
        public Vector3(float pX, float pY, float pZ)
        {
            x = pX;
            y = pY;
            z = pZ;
        }

        /// <summary>
        /// (0, 0, 0).
        /// </summary>
        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        /// <summary>
        /// (1, 1, 1).
        /// </summary>
        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        /// <summary>
        /// Adds the components.
        /// </summary>
        public static Vector3 operator +(Vector3 pA, Vector3 pB)
        {
            return new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
        }

        /// <summary>
        /// Subtracts the components.
        /// </summary>
        public static Vector3 operator -(Vector3 pA, Vector3 pB)
        {
            return new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
        }

        /// <summary>
        /// The distance between two points.
        /// </summary>
        public static float Distance(Vector3 pA, Vector3 pB)
        {
            Vector3 d = pA - pB;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        /// <summary>
        /// The point at the fraction of the way from A to B.
        /// </summary>
        public static Vector3 Lerp(Vector3 pA, Vector3 pB, float pT)
        {
            return new Vector3(pA.x + (pB.x - pA.x) * pT, pA.y + (pB.y - pA.y) * pT, pA.z + (pB.z - pA.z) * pT);
        }

        /// <summary>
        /// The components with two decimals.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A point or direction in 2D.
    /// </summary>
    public struct Vector2
    {
        /// <summary>
        /// The components.
        /// </summary>
        public float x, y;

        /// <summary>
        /// Creates the vector.
        /// </summary>
        public Vector2(float pX, float pY)
        {
            x = pX;
            y = pY;
        }

        /// <summary>
        /// Drops z.
        /// </summary>
        public static implicit operator Vector2(Vector3 pVector)
        {
            return new Vector2(pVector.x, pVector.y);
        }
    }

    /// <summary>
    /// A half-line from an origin.
    /// </summary>
    public struct Ray
    {
        /// <summary>
        /// Where the ray starts and where it goes.
        /// </summary>
        public Vector3 origin, direction;
    }

    /// <summary>
    /// Math helpers.
    /// </summary>
    public static class Mathf
    {
        /// <summary>
        /// Rounds to the nearest whole number, halves to even.
        /// </summary>
        public static int RoundToInt(float pValue)
        {
            return (int)Math.Round(pValue);
        }
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// A whole number from the minimum up to, not including, the maximum.
        /// </summary>
        public static int Range(int pMin, int pMax)
        {
            return _random.Next(pMin, pMax);
        }
    }

    /// <summary>
    /// Frame time: each frame moves it by a fixed step.
    /// </summary>
    public static class Time
    {
        internal const float STEP = 0.02f;

        /// <summary>
        /// How fast game time runs; 0 pauses it.
        /// </summary>
        public static float timeScale = 1;

        /// <summary>
        /// The last frame's scaled length.
        /// </summary>
        public static float deltaTime { get; private set; }

        /// <summary>
        /// Scaled time since the start.
        /// </summary>
        public static float time { get; private set; }

        /// <summary>
        /// Unscaled time since the start.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance()
        {
            deltaTime = STEP * timeScale;
            time += deltaTime;
            realtimeSinceStartup += STEP;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = realtimeSinceStartup = 0;
        }
    }

    /// <summary>
    /// The window's size in pixels.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// Width in pixels.
        /// </summary>
        public static int width { get; private set; } = 1920;

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// Sets the size.
        /// </summary>
        public static void SetResolution(int pWidth, int pHeight, bool pFullscreen)
        {
            width = pWidth;
            height = pHeight;
        }
    }

    /// <summary>
    /// The keys that the player's key command presses.
    /// </summary>
    public enum KeyCode
    {
        None,
        Return,
        Escape,
        T
    }

    /// <summary>
    /// Keyboard and mouse, set by the text-mode player; presses and releases last one frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        internal static bool _mouseDown;
        internal static bool _mouseUp;

        /// <summary>
        /// The mouse in screen pixels, from the bottom left.
        /// </summary>
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// True in the frame the key is pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode pKey)
        {
            return _keysDown.Contains(pKey);
        }

        /// <summary>
        /// True in the frame button 0 is pressed.
        /// </summary>
        public static bool GetMouseButtonDown(int pButton)
        {
            return pButton == 0 && _mouseDown;
        }

        /// <summary>
        /// True in the frame button 0 is released.
        /// </summary>
        public static bool GetMouseButtonUp(int pButton)
        {
            return pButton == 0 && _mouseUp;
        }

        internal static void EndFrame()
        {
            _keysDown.Clear();
            _mouseDown = _mouseUp = false;
        }
    }

    /// <summary>
    /// The console.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Prints the message.
        /// </summary>
        public static void Log(object pMessage)
        {
            Console.WriteLine(pMessage);
        }

        /// <summary>
        /// Prints the message as an error.
        /// </summary>
        public static void LogError(object pMessage)
        {
            Console.WriteLine("Error: " + pMessage);
        }
    }

    /// <summary>
    /// The running player.
    /// </summary>
    public static class Application
    {
        internal static bool _quitting;

        /// <summary>
        /// Saves the prefs and closes the player after the current frame.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            _quitting = true;
        }
    }
}
