// A stand-in for the Unity engine: its player loop. The host (example/) registers scenes and calls
// Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static int frame;

        // Replaces the scene's objects with the scene that LoadScene asked for, if any.
        public static void LoadPending()
        {
            if (SceneManager.pending == null)
                return;
            Action build = SceneManager.buildSettings[SceneManager.pending];
            SceneManager.pending = null;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            build();
        }

        public static void Frame()
        {
            LoadPending();
            // Time advances a fixed 1/60 s per frame (frame 120 gives 2 seconds), unlike Unity,
            // where Time.time follows real elapsed time.
            Time.time = ++frame / 60f;
            // A coroutine whose object is inactive is kept and resumes once the object is active
            // again, unlike Unity, which stops the coroutines of a deactivated GameObject.
            var resumed = coroutines.ToList();
            Triggers();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                Start(b);
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (IsLive(b))
                {
                    Start(b);
                    Send(b, "Update");
                }
            // As in Unity, disabling a behaviour leaves its coroutines running.
            foreach (var c in resumed)
                if (c.owner.gameObject.activeInHierarchy && !c.routine.MoveNext())
                    coroutines.Remove(c);
            Gizmos.drawn.Clear();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                Send(b, "OnDrawGizmos");
        }

        // The enabled behaviours of the active objects.
        internal static List<T> Live<T>() where T : Behaviour =>
            objects.SelectMany(o => o.components.OfType<T>()).Where(IsLive).ToList();

        static bool IsLive(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void Awake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy)
                    Awake(child.gameObject);
        }

        // The first step runs at once; each yield resumes on the next frame.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine));
        }

        static void Start(MonoBehaviour b)
        {
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        // Enter, Stay and Exit go to both objects whenever two collider bounds start to overlap,
        // keep overlapping or stop overlapping.
        static void Triggers()
        {
            // Any two live box colliders whose bounds overlap get trigger messages, unlike Unity,
            // which also needs one collider marked as a trigger and a Rigidbody2D involved.
            List<BoxCollider2D> colliders = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Bounds a = colliders[i].bounds, b = colliders[j].bounds;
                    if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                        now.Add((colliders[i], colliders[j]));
                }
            foreach (var pair in now)
                Trigger(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Trigger(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Trigger((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            Send(pair.a.gameObject, message, pair.b);
            Send(pair.b.gameObject, message, pair.a);
        }

        static void Send(GameObject go, string message, Collider2D other)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(IsLive).ToList())
                Send(b, message, other);
        }

        // Messages are found by name, private methods too.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
        }
    }
}
