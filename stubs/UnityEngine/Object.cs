// Stand-in for the Unity engine (not Unity's code): the object model that the game's scripts and host/ use,
// GameObject tree, components and their lifecycle, as Unity behaves where the scripts rely on it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Each object keeps its own name, and nothing sets one for a component, so a component's
        /// name stays null. In Unity, a component's name is its GameObject's name.
        /// </summary>
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // Copies the whole GameObject tree; references inside the copy point at the copies.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj) Engine.destroyQueue.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (inScene) Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : inScene); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        // Without includeInactive, only the components of objects active in the hierarchy.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Tree(this))
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentT; }
            // The local position, rotation and scale are kept as they were, so the world pose can
            // change. Unity's parent setter keeps the world pose and adjusts the local values
            // instead.
            set
            {
                GameObject go = gameObject;
                if (parentT != null) parentT.children.Remove(this);
                else Engine.roots.Remove(go);
                parentT = value;
                if (value != null) value.children.Add(this);
                else
                {
                    go.inScene = true;
                    Engine.roots.Add(go);
                }
                Engine.Refresh(go);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null), methodName);
        }

        // Stops the coroutine running this very enumerator; a new enumerator stops nothing.
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(r => r.routine == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(r => r.owner == this && r.method == methodName);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
