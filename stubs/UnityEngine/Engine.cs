// Stand-in for Unity's player loop, which can't run here: Awake and OnEnable on activation, Start,
// triggers, Update, coroutines and destroys, one frame at a time as the start or a test asks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
            public int frame;
        }

        class Pending
        {
            public Object target;
            public float seconds;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Pending> destroys = new List<Pending>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static int frame;

        /// <summary>
        /// Deactivates and forgets every object, so that a scene can be built anew.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
            {
                if (o.transform.parent == null)
                    o.SetActive(false);
            }
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            Time.timeScale = 1;
        }

        public static void Run(float seconds, float step = 0.05f)
        {
            for (float t = 0; t < seconds - step / 2; t += step)
                Frame(step);
        }

        public static void Frame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            Triggers();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b && b.isActiveAndEnabled)
                    b.Call("Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 0)
                {
                    routines.Remove(r);
                    Advance(r);
                }
            }
            foreach (Pending p in destroys.ToArray())
            {
                if ((p.seconds -= Time.deltaTime) <= 0)
                {
                    destroys.Remove(p);
                    Kill(p.target);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        // Each pair of active colliders whose boxes overlap hears of the other.
        static void Triggers()
        {
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add(Tuple.Create(colliders[i], colliders[j]));
                }
            }
            foreach (Tuple<Collider, Collider> pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (Tuple<Collider, Collider> pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    Send(pair, "OnTriggerExit");
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 reach = (a.size + b.size) / 2;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        static void Send(Tuple<Collider, Collider> pair, string message)
        {
            pair.Item1.gameObject.SendMessage(message, pair.Item2);
            pair.Item2.gameObject.SendMessage(message, pair.Item1);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Advance(new Routine { owner = owner, steps = steps });
        }

        static void Advance(Routine r)
        {
            if (!r.steps.MoveNext())
                return;
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.wait = wait != null ? wait.seconds : 0;
            r.frame = frame;
            routines.Add(r);
        }

        internal static void Destroy(Object target, float seconds)
        {
            destroys.Add(new Pending { target = target, seconds = seconds });
        }

        static void Kill(Object target)
        {
            if (!target)
                return;
            GameObject g = target as GameObject;
            if (g == null)
            {
                Component c = (Component)target;
                c.destroyed = true;
                if (c is MonoBehaviour)
                    Sync((MonoBehaviour)c);
                c.gameObject.components.Remove(c);
                return;
            }
            g.SetActive(false);
            g.transform.SetParent(null);
            foreach (GameObject o in Tree(g))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject> { root };
            foreach (Transform child in root.transform.children)
                tree.AddRange(Tree(child.gameObject));
            return tree;
        }

        /// <summary>
        /// Brings the behaviours under an object whose activity changed up to date.
        /// </summary>
        internal static void Refresh(GameObject root, bool wasActive)
        {
            if (root.activeInHierarchy == wasActive)
                return;
            foreach (GameObject o in Tree(root))
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                    Sync(b);
            }
        }

        /// <summary>
        /// Awake once the object is first active in the hierarchy, then OnEnable or OnDisable as the
        /// behaviour turns on or off.
        /// </summary>
        internal static void Sync(MonoBehaviour b)
        {
            bool active = b.gameObject.activeInHierarchy && !b.destroyed;
            if (active && !b.awoken)
            {
                b.awoken = true;
                b.Call("Awake");
            }
            bool on = b.gameObject.activeInHierarchy && !b.destroyed && b.enabled;
            if (on != b.onEnabled)
            {
                b.onEnabled = on;
                b.Call(on ? "OnEnable" : "OnDisable");
            }
        }
    }
}
