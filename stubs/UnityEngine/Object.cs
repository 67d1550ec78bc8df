// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only what the game's scripts and the example use. It is not the engine; it lets
// the scripts run. Engine.cs drives the frames and sends the messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>Copies the whole hierarchy, then wakes it; the copy's root is active.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only the position reaches the copy; the rotation argument is dropped, whereas Unity
            // applies it. The cast also means only a GameObject can be copied here, while Unity's
            // Instantiate also accepts a component.
            GameObject copy = Engine.Copy((GameObject)original, position);
            Engine.Refresh(copy);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects can be queued; a component fails the cast here, whereas Unity's
            // Destroy removes just that component.
            Engine.destroyQueue.Add((GameObject)obj);
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Engine.roots.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() where T : class
        {
            return transform as T ?? components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                // Names are compared whole; a name containing '/' is not read as a path down the
                // hierarchy, as Unity's Find does.
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>Position only: no rotation or scale.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }

        public Vector3 localPosition { get; set; }

        internal Transform(GameObject owner)
        {
            gameObject = owner;
        }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent is null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent is null)
            {
                Engine.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Refresh(gameObject);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledSent;
        internal bool started;
        internal readonly List<Engine.Call> invokes = new List<Engine.Call>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Engine.Call(methodName, Engine.now + time, 0));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Engine.Call(methodName, Engine.now + time, repeatRate));
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }
    }
}
