// Stand-in for Unity's runtime services (UnityEngine is not to be had here): time, keyboard input,
// random numbers, logging, the application and resources, with the members the game calls.
// EngineLoop sets the clock and the keys each frame; logs go to EngineLoop.Output.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Return,
        Space,
        A,
        D,
        P,
        S,
        W,
        X,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// True only in the first frame the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldLastFrame.Contains(key);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random(0);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// A float from min to max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        /// <summary>
        /// An int from min up to, but not including, max; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineLoop.Output("log " + message);
        }

        public static void LogWarning(object message)
        {
            EngineLoop.Output("warning " + message);
        }

        public static void LogError(object message)
        {
            EngineLoop.Output("error " + message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        XboxOne
    }

    public static class Application
    {
        /// <summary>
        /// The stand-in runs as a Linux player.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    /// <summary>
    /// Reads assets from the Resources folder copied beside the program, as a Unity build ships
    /// its Resources folders; a path is given without its file extension.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) } as T;
            }
            return null;
        }
    }
}
