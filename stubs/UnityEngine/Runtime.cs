// Stands in for the Unity engine's runtime services: Application (isPlaying, data paths, OpenURL),
// Screen (auto-rotation flags, sleep timeout, size), Time, Input (the back key), Random and Debug (the
// console log).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string m_persistentDataPath;

        /// True once the player loop has been reset for a run (host or tests).
        public static bool isPlaying { get; internal set; }

        /// `~/.local/share/Program`, or the PROGRAM_DATA environment variable; host and tests may set it
        /// (PlayerPrefs already in memory stay; the next Save writes there).
        public static string persistentDataPath
        {
            get
            {
                if (m_persistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("PROGRAM_DATA");
                    m_persistentDataPath = !string.IsNullOrEmpty(env) ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
                }
                return m_persistentDataPath;
            }
            internal set { m_persistentDataPath = value; }
        }

        /// The `StreamingAssets` folder next to the program.
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// There is no browser: the address is logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Screen
    {
        // The device's settings the game makes; there is no device to apply them to.
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static int sleepTimeout;
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        /// Seconds of a frame: the player loop's fixed step.
        public static float deltaTime { get { return PlayerLoop.Step; } }

        /// The player loop's seconds since the scene started, counted as deltaTime counts them.
        public static float realtimeSinceStartup { get { return (float)PlayerLoop.time; } }
    }

    /// The keys the game reads: Android's back key reaches the engine as Escape.
    public enum KeyCode { Escape }

    public static class Input
    {
        static KeyCode pressed;
        internal static int downFrame;

        /// Presses the key (the device's part, as UICamera.Click is for taps): it is down for the
        /// next frame.
        public static void Press(KeyCode key)
        {
            pressed = key;
            downFrame = PlayerLoop.frameCount + 1;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == pressed && downFrame == PlayerLoop.frameCount;
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        /// A whole number from min up to but not including max.
        public static int Range(int min, int max)
        {
            return rng.Next(min, max);
        }

        /// A number from min to max, both included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(rng.Next(0, 0x1000001) / (double)0x1000000);
        }
    }

    public static class Debug
    {
        /// The messages logged since the last PlayerLoop.Reset (the latest 1000).
        internal static readonly List<string> log = new List<string>();

        static void Write(string text)
        {
            log.Add(text);
            if (log.Count > 1000) log.RemoveAt(0);
            Console.WriteLine(text);
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e); }
    }
}
