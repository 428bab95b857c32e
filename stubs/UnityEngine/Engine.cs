// Stand-in of the Unity engine: the host's loop. It loads scenes that the start builds in code, runs
// frames of 1/60 simulated second with Awake, Start, Update, coroutines and triggers, and takes clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        internal static string pending;
        static int frameCount;
        static List<(IEnumerator routine, int due)> coroutines = new List<(IEnumerator, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Builds the scene anew; the old scene's objects and coroutines stop.
        public static void load(string name)
        {
            objects = new List<GameObject>();
            coroutines.Clear();
            touching.Clear();
            pending = null;
            sceneName = name;
            scenes[name]();
            foreach (GameObject o in objects.ToArray()) send(o, "Awake");
        }

        public static void frame()
        {
            frameCount++;
            foreach (MonoBehaviour b in behaviours())
            {
                if (b.started && b.gameObject.activeSelf) call(b, "Update");
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.due <= frameCount && coroutines.Remove(coroutine)) step(coroutine.routine);
            }
            triggers();
            if (pending != null) load(pending);
            // Start for the new components, so that the frame shows them started; their first Update is next frame.
            List<MonoBehaviour> fresh;
            while ((fresh = behaviours().Where(b => !b.started && b.gameObject.activeSelf).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    call(b, "Start");
                }
            }
        }

        public static void wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) frame();
        }

        // Clicks an active object of the scene: a button's handler, else OnMouseDown. Then plays a frame.
        public static bool click(string name)
        {
            GameObject o = GameObject.Find(name);
            if (o == null) return false;
            Button button = o.GetComponent<Button>();
            if (button != null) button.onClick();
            else send(o, "OnMouseDown");
            frame();
            return true;
        }

        static List<MonoBehaviour> behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        internal static object call(Component c, string method, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void send(GameObject o, string method, params object[] args)
        {
            foreach (Component c in o.components.ToArray()) call(c, method, args);
        }

        // Runs a coroutine up to its next yield and books when it goes on.
        internal static void step(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // A wait is rounded up to whole frames of 1/60 second, with a small tolerance so that
            // 1 second stays 60 frames. Unity's WaitForSeconds measures scaled game time instead.
            int frames = routine.Current is WaitForSeconds w ? (int)Math.Ceiling(w.seconds * 60 - 0.001) : 1;
            coroutines.Add((routine, frameCount + frames));
        }

        static void triggers()
        {
            List<Collider2D> colliders = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Enter messages go here to any overlapping pair of colliders; Unity sends
                    // them only for trigger colliders where at least one of the two objects has a
                    // Rigidbody2D.
                    send(a.gameObject, "OnTriggerEnter2D", b);
                    send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        static bool overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position + a.offset, q = b.transform.position + b.offset;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
        }

        // A clone with its own copies of the components, their references pointing at the clone's own.
        internal static GameObject instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.position = original.transform.position;
            clone.transform.localScale = original.transform.localScale;
            var own = new Dictionary<object, object> { [original] = clone };
            foreach (Component c in original.components)
            {
                Component copy = c.copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                own[c] = copy;
            }
            foreach (Component c in clone.components)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is object value && own.TryGetValue(value, out object mine)) f.SetValue(c, mine);
                    }
                }
            }
            send(clone, "Awake");
            return clone;
        }
    }
}
