// Stand-in for the Unity engine: time, the mouse, the screen, the log, saved settings (kept in
// memory), scene loading, and the attributes that the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        public static int frameCount;

        /// <summary>A fixed 1/60 s a frame, scaled.</summary>
        public static float deltaTime
        {
            get { return timeScale / 60f; }
        }
    }

    public static class Input
    {
        internal static bool held;
        internal static int downFrame = -1;

        /// <summary>
        /// Both input methods ignore the button argument, unlike Unity, which tells the left, right
        /// and middle buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return held && downFrame == Time.frameCount;
        }

        public static bool GetMouseButton(int button)
        {
            return held;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _ints[key] = value;
        }

        /// <summary>
        /// Does nothing in this stub; Unity writes the preferences to disk.
        /// </summary>
        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            _ints.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignores the type; Unity adds that component alongside the script.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
