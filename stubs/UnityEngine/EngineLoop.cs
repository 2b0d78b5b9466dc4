// Stand-in for the Unity player's frame loop (UnityEngine is not to be had here): what Unity does
// for a scene and no game code calls. Awake runs when a behaviour is added to an active object, or
// when its object first becomes active; Start runs before its first Update; Update runs once a
// frame on active objects. Each frame sets Time and the keys Input reports; the clock advances by
// the frame's length, so realtimeSinceStartup is frame time. Application.Quit is recorded here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Where each started sound and each log line goes, one line at a time.
        /// </summary>
        public static Action<string> Output = Console.WriteLine;

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Empties the scene and restarts the clock, the keys and the quit request.
        /// </summary>
        public static void Reset()
        {
            gameObjects.Clear();
            behaviours.Clear();
            QuitRequested = false;
            Time.deltaTime = 0.0f;
            Time.realtimeSinceStartup = 0.0f;
            Input.held.Clear();
            Input.heldLastFrame.Clear();
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds with these keys held.
        /// </summary>
        public static void Step(float deltaTime, ICollection<KeyCode> keysHeld)
        {
            Time.deltaTime = deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.heldLastFrame = Input.held;
            Input.held = new HashSet<KeyCode>(keysHeld);

            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
        }

        internal static void AwakeActiveBehaviours()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        /// <summary>
        /// Calls the behaviour's method of that name, public or not, if it has one.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
