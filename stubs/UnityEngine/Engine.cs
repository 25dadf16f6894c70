// Stand-in for the Unity engine, not Unity: the frame loop that calls the scripts' messages, and the
// host's calls to say what touches, which key is down, and to run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Every scene object made, destroyed ones too.
        public static readonly List<GameObject> Objects = new();
        internal static readonly List<GameObject> doomed = new();
        internal static readonly List<(MonoBehaviour behaviour, string method, double at)> invokes = new();
        static readonly List<(MonoBehaviour behaviour, IEnumerator routine, double at)> routines = new();
        static readonly List<(string message, GameObject a, GameObject b)> touches = new();
        static readonly List<KeyCode> pressed = new();
        internal static readonly HashSet<KeyCode> down = new();
        static int frames;
        public static double time => frames / 60.0;

        public static void Reset()
        {
            foreach (var list in new IList[] { Objects, doomed, invokes, routines, touches, pressed }) list.Clear();
            down.Clear();
            frames = 0;
        }

        // Delivered in the next frame, to the scripts of both objects.
        public static void Touch(GameObject a, GameObject b, bool enter) => touches.Add((enter ? "OnTriggerEnter" : "OnTriggerExit", a, b));
        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Frame()
        {
            frames++;
            down.UnionWith(pressed);
            pressed.Clear();
            foreach (var (message, a, b) in touches)
            {
                Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
                // Only live objects with enabled colliders are checked here; Unity also needs a
                // Rigidbody on one of the two and a collider marked as trigger.
                if (!a.Live || !b.Live || !ca || !cb || !ca.enabled || !cb.enabled) continue;
                Send(a, message, cb);
                Send(b, message, ca);
            }
            touches.Clear();
            var live = Objects.Where(o => o.Live).ToList();
            // Awake waits for the next Frame here, unlike Unity, which calls it as soon as an
            // active object or component is created.
            foreach (var m in live.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            foreach (var m in live.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => !m.started).ToList())
            {
                m.started = true;
                Call(m, "Start");
            }
            // Update goes to every script of a live object here, even one whose enabled is false,
            // unlike Unity, which skips disabled scripts.
            foreach (var o in live) Send(o, "Update");
            foreach (var s in Objects.Where(o => !o.destroyed).SelectMany(o => o.GetComponents<AudioSource>())) s.Advance();
            foreach (var i in invokes.Where(i => i.at <= time + 1e-9).ToList())
            {
                invokes.Remove(i);
                if (i.behaviour) Call(i.behaviour, i.method);
            }
            foreach (var r in routines.Where(r => r.at <= time + 1e-9).ToList())
            {
                routines.Remove(r);
                Step(r.behaviour, r.routine);
            }
            foreach (var g in doomed)
            {
                g.transform.parent = null;
                g.destroyed = true;
            }
            doomed.Clear();
            down.Clear();
        }

        static void Send(GameObject o, string message, params object[] args)
        {
            if (o.Live) foreach (var m in o.GetComponents<MonoBehaviour>()) Call(m, message, args);
        }

        // An exception in a script's message is printed and the frame goes on.
        internal static object Call(MonoBehaviour m, string method, params object[] args)
        {
            try
            {
                return m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, $"{m.GetType().Name}.{method}");
                return null;
            }
        }

        // A coroutine stops when its object is no longer active.
        internal static void Step(MonoBehaviour m, IEnumerator routine)
        {
            if (!m.gameObject.Live) return;
            try
            {
                if (routine.MoveNext()) routines.Add((m, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Report(e, m.GetType().Name);
            }
        }

        static void Report(Exception e, string where) => Console.WriteLine($"{e.GetType().Name} in {where}: {e.Message}");
    }
}
