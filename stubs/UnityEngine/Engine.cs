// Stand-in for the Unity engine (not the engine itself): the host drives it by calling
// Engine.Frame(deltaTime) once a frame. Each frame runs Start then Update on live behaviours,
// steps coroutines, then carries out Destroy. Engine.Prefab makes an object kept out of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;

        /// <summary>The build's scene list; a scene's build index is its place here.</summary>
        public static string[] BuildScenes = new string[0];

        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
            {
                if (go.Live)
                {
                    behaviours.AddRange(go.components.OfType<MonoBehaviour>());
                }
            }
            foreach (var b in behaviours)
            {
                if (!b.started && b.Live)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (var b in behaviours)
            {
                if (b.started && b.Live)
                {
                    b.Send("Update");
                }
            }
            foreach (var c in coroutines.ToArray())
            {
                c.Resume();
            }
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                o.DestroyNow();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private float resumeTime;
        private int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Engine.coroutines.Add(this);
            Step();
        }

        internal void Resume()
        {
            // Only a destroyed owner ends the routine in this stub, whereas Unity also stops a
            // behaviour's coroutines when its object is deactivated.
            if (owner == null)
            {
                Engine.coroutines.Remove(this);
            }
            else if (Engine.frameCount > frame && Time.time >= resumeTime)
            {
                Step();
            }
        }

        private void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Engine.frameCount;
            // Any yielded value other than WaitForSeconds, such as another Coroutine, resumes on
            // the next frame in this stub, whereas Unity waits for a yielded Coroutine to finish.
            resumeTime = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// A warning prints exactly as Log does in this stub, with none of the warning marking
        /// Unity's console gives it.
        /// </summary>
        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>The max is included.</summary>
        public static float Range(float min, float max)
        {
            return (float)(min + (max - min) * (random.Next(int.MaxValue) / (double)(int.MaxValue - 1)));
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>Android when the setting UNITY_PLATFORM says Android, else the desktop.</summary>
        public static RuntimePlatform platform
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLATFORM") == "Android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; }
        }
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
    }
}
