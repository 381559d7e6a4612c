// Stand-in for the Unity player's running side, the part that the host drives: it holds the live
// objects, loads scenes from the host's build list, runs frames and calls each script's own message
// methods (Awake, Start, Update, OnTriggerEnter, OnTriggerExit), private as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The real time that one frame stands for: 1/32 s, exact in a float.</summary>
        public const float step = 1f / 32;

        /// <summary>Where print(...) goes.</summary>
        public static TextWriter log = TextWriter.Null;

        /// <summary>Set by Application.Quit: the run ends.</summary>
        public static bool quit;

        internal static string[] levels;
        internal static int pending = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static Action<string> build;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        /// <summary>
        /// Starts a fresh run: no objects, no PlayerPrefs, time running. build makes the objects of
        /// the scene that it is given by name; levels is the build list, by index.
        /// </summary>
        public static void Begin(string[] levels, Action<string> build)
        {
            Engine.levels = levels;
            Engine.build = build;
            objects.Clear();
            routines.Clear();
            PlayerPrefs.ints.Clear();
            Input.released.Clear();
            Time.timeScale = 1;
            Application.loadedLevel = 0;
            pending = -1;
            quit = false;
        }

        /// <summary>
        /// One frame: a scene asked for is loaded, then each active script gets Start once and
        /// Update, then coroutines whose wait has passed in scaled time go on.
        /// </summary>
        public static void Frame()
        {
            if (pending >= 0)
            {
                foreach (GameObject gameObject in objects.Where(o => !o.kept).ToList())
                    Object.Destroy(gameObject);
                Application.loadedLevel = pending;
                pending = -1;
                build(levels[Application.loadedLevel]);
            }
            Time.deltaTime = step * Time.timeScale;
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>())
            {
                if (behaviour.destroyed || !behaviour.gameObject.activeSelf)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                Send(behaviour, "Update");
            }
            routines.RemoveAll(routine => routine.owner.destroyed);
            foreach (Routine routine in routines.ToList())
                if ((routine.wait -= Time.deltaTime) <= 0)
                    Resume(routine);
            Input.released.Clear();
        }

        /// <summary>Tells each script on gameObject that it entered or left other ("OnTriggerEnter", "OnTriggerExit").</summary>
        public static void Trigger(GameObject gameObject, string message, Collider other)
        {
            foreach (Component component in gameObject.components.ToList())
                Send(component, message, other);
        }

        /// <summary>The key was released: Input.GetKeyUp sees it in the next frame.</summary>
        public static void KeyUp(KeyCode key)
        {
            Input.released.Add(key);
        }

        internal static List<Component> Components()
        {
            return objects.SelectMany(o => o.components).Where(c => !c.destroyed).ToList();
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, args);
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.steps.MoveNext())
            {
                routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
                routines.Add(routine);
            }
        }
    }
}
