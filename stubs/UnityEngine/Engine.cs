// Stand-in for the Unity engine (not Unity's code): the player loop. Lifecycle messages found by reflection
// (Awake, OnEnable, OnDisable, Start, Update), coroutines, Destroy at the end of the frame, Instantiate and
// scene loading. host/ runs one Frame() at a time on the frames' own clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame moves the clock by this fixed thirtieth of a second, however much time really
        /// passed. In Unity, deltaTime measures the real frame.
        /// </summary>
        public const float frameTime = 1f / 30;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static bool loading;
        internal static int sceneToLoad = -1;
        static int frameCount;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public int frame;
            public double until;
        }

        // Every object of the scene, parents before children.
        public static IEnumerable<GameObject> All()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Tree(root))
                    yield return go;
        }

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
        }

        public static void Frame()
        {
            frameCount++;
            Time.Advance(frameTime);
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            // Only Start and Update are sent each frame. LateUpdate and FixedUpdate, which Unity
            // also calls, are never sent.
            foreach (MonoBehaviour mb in Live())
                if (mb.live && mb.started) Send(mb, "Update");
            foreach (Routine r in coroutines.ToArray())
                if (coroutines.Contains(r) && r.frame < frameCount && Ready(r)) Step(r);

            foreach (Object o in destroyQueue.ToArray()) Kill(o);
            destroyQueue.Clear();
            WWW.Deliver(frameTime);
            if (sceneToLoad >= 0) LoadScene();
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in All())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && ((MonoBehaviour)c).live) list.Add((MonoBehaviour)c);
            return list;
        }

        // Brings each script of the tree in line with its object's state: Awake on first activation,
        // OnEnable and OnDisable as it becomes live or not; deactivation stops its coroutines.
        internal static void Refresh(GameObject go)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (go.activeInHierarchy && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                bool live = go.activeInHierarchy && mb.enabled && !mb.destroyed;
                if (live && !mb.live)
                {
                    mb.live = true;
                    Send(mb, "OnEnable");
                }
                else if (!live && mb.live)
                {
                    mb.live = false;
                    if (!go.activeInHierarchy || mb.destroyed) coroutines.RemoveAll(r => r.owner == mb);
                    Send(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (messages.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            messages[key] = m;
            return m;
        }

        static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m != null) Guard(() => m.Invoke(mb, null));
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Routine r = new Routine { owner = owner, routine = routine, method = method };
            coroutines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(r);
                return;
            }
            r.frame = frameCount;
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            if (wait != null) r.until = Time.now + wait.seconds - 1e-4;
        }

        /// <summary>
        /// A yielded Coroutine, or any value other than WaitForSeconds or WWW, resumes on the next
        /// frame. Yielding a nested coroutine therefore does not wait for it to end, as it would in
        /// Unity.
        /// </summary>
        static bool Ready(Routine r)
        {
            if (r.routine.Current is WaitForSeconds) return Time.now >= r.until;
            if (r.routine.Current is WWW) return ((WWW)r.routine.Current).isDone;
            return true;
        }

        /// <summary>
        /// Destruction sends only OnDisable. OnDestroy, which Unity sends to each destroyed script,
        /// is never called here.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                c.destroyed = true;
                Refresh(c.gameObject);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (GameObject g in Tree(go))
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Refresh(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
        }

        // The old scene's objects go; the new one is built with no messages, then activated.
        static void LoadScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (GameObject root in roots.ToArray()) Kill(root);
            loading = true;
            Guard(SceneManager.scenes[index].Value);
            loading = false;
            foreach (GameObject root in roots.ToArray()) Refresh(root);
        }

        internal static Object Clone(Object original)
        {
            Component component = original as Component;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(component != null ? component.gameObject : (GameObject)original, null, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
            Refresh(copy);
            return component != null ? (Object)map[component] : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name, parent == null);
            go.active = source.active;
            Transform from = source.transform, to = go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            if (parent != null)
            {
                to.parentT = parent;
                parent.children.Add(to);
            }
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                if (c is Behaviour) ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.children) CopyTree(child.gameObject, to, map);
            return go;
        }

        // Serialized fields only, as Unity copies them: public or [SerializeField].
        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(target, Copy(f.GetValue(source), map));
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Copy(item, map));
                return copy;
            }
            // An instance of a class without [Serializable] is shared by reference between the
            // original and the clone. Unity does not copy such a field, so there the clone keeps
            // the value its own initializer gave.
            if ((value.GetType().Attributes & TypeAttributes.Serializable) == 0) return value;
            object instance = Activator.CreateInstance(value.GetType());
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
