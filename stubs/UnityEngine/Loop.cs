// Stand-in for the Unity engine (not Unity's code): the player loop, which exists only in this stand-in.
// Each frame of a fixed Step: Start once, FixedUpdate, trigger messages, Update, coroutine steps, due Invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Loop
    {
        public const float Step = 0.02f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time, float repeatRate)> Calls = new();
        internal static readonly List<IEnumerator> Routines = new List<IEnumerator>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frames;

        // Empties the scene and starts time again.
        public static void Clear()
        {
            Objects.Clear();
            Calls.Clear();
            Routines.Clear();
            touching.Clear();
            frames = 0;
            Time.time = 0;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)MathF.Round(seconds / Step); i > 0; i--) Frame();
        }

        /// <summary>
        /// Every frame here runs exactly one FixedUpdate pass over one Step of time, while Unity
        /// runs as many fixed steps as the elapsed frame time calls for, zero or several.
        /// </summary>
        public static void Frame()
        {
            Time.time = ++frames * Step;
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "FixedUpdate");
            Triggers();
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "Update");
            foreach (var routine in Routines.ToList())
            {
                if (!routine.MoveNext()) Routines.Remove(routine);
            }
            foreach (var call in Calls.Where(c => c.time <= Time.time + 1e-4f).ToList())
            {
                Calls.Remove(call);
                if (call.repeatRate > 0) Calls.Add((call.behaviour, call.method, call.time + call.repeatRate, call.repeatRate));
                Send(call.behaviour, call.method);
            }
        }

        // Two colliders touch while their spheres overlap; both objects get OnTriggerEnter, OnTriggerStay, OnTriggerExit.
        static void Triggers()
        {
            // Any two active colliders that overlap get trigger messages here, while Unity also
            // needs one of them to be a trigger and a Rigidbody in the pair.
            var colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p))) Touch(pair, "OnTriggerExit");
            foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            foreach (var behaviour in pair.a.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, message, pair.b);
            foreach (var behaviour in pair.b.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, message, pair.a);
        }

        static List<T> Active<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // Message methods are found by name, private ones too, as Unity finds them.
        internal static void Send(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
