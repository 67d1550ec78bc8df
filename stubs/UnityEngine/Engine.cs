// Stand-in for the Unity engine's player loop: it keeps the scene, runs one frame at a time and
// sends the script messages (Awake, OnEnable, Start, Update, Invoke, LateUpdate, OnTriggerEnter2D,
// OnBecameInvisible, OnGUI, OnDestroy) by name, as the engine does. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static double now;

        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Call
        {
            public readonly string method;
            public double due;
            public readonly float rate;

            public Call(string method, double due, float rate)
            {
                this.method = method;
                this.due = due;
                this.rate = rate;
            }
        }

        /// <summary>The scene's root objects, prefabs (kept inactive) included.</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots; }
        }

        /// <summary>A touch that begins on the next frame and is gone after it.</summary>
        public static void QueueTouch()
        {
            Input.queued++;
        }

        /// <summary>Advances time by 1/Application.targetFrameRate and sends one frame's messages.</summary>
        public static void Frame()
        {
            // Each frame lasts exactly 1/targetFrameRate seconds, or 1/60 when that is not
            // positive. In Unity, deltaTime is the measured time of the last frame.
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            now += dt;
            Time.time = (float)now;
            Time.deltaTime = dt;
            Input.touching = Input.queued > 0;
            if (Input.touching)
            {
                Input.queued--;
            }

            foreach (AudioSource source in Active<AudioSource>())
            {
                source.Advance(dt);
            }
            foreach (MonoBehaviour mb in Active<MonoBehaviour>().Where(mb => !mb.started))
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            ForStarted(mb => Send(mb, "Update"));
            ForStarted(RunInvokes);
            ForStarted(mb => Send(mb, "LateUpdate"));
            CheckTriggers();
            CheckVisibility();
            // OnGUI runs once per frame here, after the labels are cleared. Unity calls it at
            // least twice a frame, for layout and repaint, and again for input events.
            GUI.labels.Clear();
            ForStarted(mb => Send(mb, "OnGUI"));

            while (destroyQueue.Count > 0)
            {
                GameObject[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (GameObject go in queue)
                {
                    DestroyNow(go);
                }
            }
            Input.touching = false;
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, list);
            }
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf || go.destroyed)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list);
            }
        }

        private static List<T> Active<T>() where T : Component
        {
            return ActiveObjects().SelectMany(go => go.components.OfType<T>()).ToList();
        }

        private static void ForStarted(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour mb in Active<MonoBehaviour>())
            {
                if (mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    action(mb);
                }
            }
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Call call in mb.invokes.ToArray())
            {
                if (mb.invokes.Contains(call) && call.due <= now + 1e-6)
                {
                    if (call.rate > 0)
                    {
                        call.due += call.rate;
                    }
                    else
                    {
                        mb.invokes.Remove(call);
                    }
                    Send(mb, call.method);
                }
            }
        }

        /// <summary>Wakes what has become active under go: Awake once, OnEnable on each activation.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    // Deactivation only clears the flag. Unity would send OnDisable here and
                    // before OnDestroy, but this stub never sends OnDisable.
                    mb.enabledSent = false;
                    continue;
                }
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (!mb.enabledSent && go.activeInHierarchy)
                {
                    mb.enabledSent = true;
                    Send(mb, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.awoken))
            {
                Send(mb, "OnDestroy");
            }
            go.destroyed = true;
            go.transform.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            if (go.transform.parent is null)
            {
                roots.Remove(go);
            }
            else
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        private static void CheckTriggers()
        {
            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (!a.Overlaps(b))
                    {
                        continue;
                    }
                    overlapping.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                    {
                        // Any two overlapping boxes trigger here, and only on entry. Unity also
                        // needs a Rigidbody2D on one of them and sends OnTriggerStay2D and
                        // OnTriggerExit2D, which are never sent here.
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching = overlapping;
        }

        private static void CheckVisibility()
        {
            Camera camera = Camera.main;
            if (camera is null)
            {
                return;
            }
            foreach (SpriteRenderer renderer in Active<SpriteRenderer>())
            {
                // Only the object's position is tested against Camera.main's rectangle. Unity
                // tests the renderer's bounds against every camera, so a wide sprite stays visible
                // there longer than here.
                bool inView = camera.Sees(renderer.transform.position);
                if (renderer.visible && !inView)
                {
                    SendAll(renderer.gameObject, "OnBecameInvisible");
                }
                renderer.visible = inView;
            }
        }

        private static void SendAll(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(mb, message, args);
            }
        }

        /// <summary>Calls the named method, private or inherited, as the engine does; an exception is logged.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            (Type, string, int) key = (mb.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            try
            {
                method?.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(mb.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static GameObject Copy(GameObject source, Vector3 position)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CopyTree(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            root.activeSelf = true;
            root.transform.localPosition = position;
            foreach ((Component from, Component to) in pairs)
            {
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Unity's Instantiate also copies fields of user [Serializable] classes
                        // and structs. Those fail this test, so a clone keeps whatever its
                        // constructor set for them.
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))
                        {
                            f.SetValue(to, Remap(f.GetValue(from), map));
                        }
                    }
                }
            }
            return root;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            if (parent != null)
            {
                roots.Remove(go);
                go.transform.parent = parent;
                parent.children.Add(go.transform);
            }
            go.transform.localPosition = source.transform.localPosition;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components)
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }

        /// <summary>The field types the engine serializes, and so copies.</summary>
        private static bool Serialized(Type t)
        {
            if (t.IsArray)
            {
                return Serialized(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serialized(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        /// <summary>References into the copied hierarchy point at the copies.</summary>
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is System.Collections.IList list)
            {
                System.Collections.IList result = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    result.Add(Remap(item, map));
                }
                return result;
            }
            return value;
        }
    }
}
