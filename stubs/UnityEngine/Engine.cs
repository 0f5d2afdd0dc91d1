// Stand-in for the Unity engine: time, coroutines, logging, stored preferences, the platform and
// the player loop. PlayerLoop is not the engine's API: it is the part the engine runs by itself,
// which the example and the tests drive one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
    }

    public static class Application
    {
        /// <summary>This machine is a desktop player; a test may set another platform.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public static class PlayerLoop
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;
        private static float time;

        /// <summary>Forgets the loaded scene, before another is loaded.</summary>
        public static void Unload()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
        }

        /// <summary>
        /// One frame: Start on behaviours that have not started, Update on every enabled behaviour
        /// of each active object, then the coroutines that are due, then the destroyed objects go.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;

            foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }

            foreach (MonoBehaviour behaviour in Running().Where(b => b.started))
            {
                behaviour.Call("Update");
            }

            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < frame && time >= routine.wakeAt)
                {
                    Resume(routine);
                }
            }

            foreach (GameObject gameObject in doomed)
            {
                gameObject.MarkDestroyed();
            }

            doomed.Clear();
            routines.RemoveAll(r => r.owner == null);
        }

        private static List<MonoBehaviour> Running() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>Runs the coroutine to its next yield: null or a number waits a frame, WaitForSeconds that much game time.</summary>
        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.frame = frame;
                routine.wakeAt = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
                routines.Add(routine);
            }
        }
    }
}
