// Stand-in for the Unity engine (not the engine's code): the host's frame loop, time, input and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The engine's part: the scene, and frames of 0.02 s that run the scripts in Unity's order
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        // A coroutine, or an invoke run as one
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public bool invoke;
            public bool stopped;
            public int due;
        }

        public static void Frame()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>())
            {
                if (!b.started && b.live)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            Each("FixedUpdate");
            foreach (var body in Live<Rigidbody2D>())
                body.Step();
            Each("Update");
            foreach (var r in routines.ToList())
            {
                if (!r.stopped && r.due <= frame && r.owner.live)
                    Advance(r);
            }
            routines.RemoveAll(r => r.stopped || r.owner.destroyed);
            Each("LateUpdate");
            // A key goes down for one frame only
            Input.anyKeyDown = false;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
                Frame();
        }

        // Empties the scene and sets time back to 0
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0;
            Input.horizontal = 0;
            Input.vertical = 0;
            Input.anyKeyDown = false;
        }

        static List<T> Live<T>() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        static void Each(string methodName)
        {
            foreach (var b in Live<MonoBehaviour>())
            {
                if (b.started)
                    b.Call(methodName);
            }
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator steps, bool invoke)
        {
            var r = new Routine { owner = owner, steps = steps, invoke = invoke };
            routines.Add(r);
            Advance(r);
        }

        internal static void Stop(MonoBehaviour owner, bool invoke) => routines.ForEach(r => r.stopped |= r.owner == owner && r.invoke == invoke);

        // Runs to the next yield: WaitForSeconds resumes it that much game time later, anything else next frame
        static void Advance(Routine r)
        {
            if (!r.steps.MoveNext())
                r.stopped = true;
            else
                r.due = frame + (r.steps.Current is WaitForSeconds w ? (int)Math.Round(w.seconds / Time.deltaTime) : 1);
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    // Set by the host before a frame
    public static class Input
    {
        public static float horizontal;
        public static float vertical;
        public static bool anyKeyDown;

        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => horizontal,
            "Vertical" => vertical,
            _ => throw new ArgumentException("No axis " + axisName)
        };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
