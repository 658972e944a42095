// Stand-in for the Unity engine's player loop. Unity has no public frame entry: EngineLoop.Tick is
// the stand-in's own, called by the player example and the tests once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();

        /// <summary>
        /// One frame: advances Time, carries out pending scene loads, runs Start, Update and
        /// coroutines, then the destroys that are due.
        /// </summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            SceneManager.ProcessPendingLoads();
            RunStarts();
            RunUpdates();
            RunCoroutines();
            ProcessDestroys();
        }

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static GameObject[] LiveObjects()
        {
            return s_objects.ToArray();
        }

        internal static GameObject[] RootObjects()
        {
            return s_objects.FindAll(go => go.transform.m_parent == null).ToArray();
        }

        internal static void NeedStart(MonoBehaviour mb)
        {
            if (!mb.m_started && !s_pendingStart.Contains(mb))
                s_pendingStart.Add(mb);
        }

        internal static void AddCoroutine(Coroutine co)
        {
            s_coroutines.Add(co);
        }

        static void RunStarts()
        {
            MonoBehaviour[] pending = s_pendingStart.ToArray();
            s_pendingStart.Clear();
            foreach (MonoBehaviour mb in pending)
            {
                if (mb.m_destroyed || mb.m_started || !mb.isActiveAndEnabled)
                    continue;
                mb.m_started = true;
                Lifecycle.Send(mb, "Start");
            }
        }

        static void RunUpdates()
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled)
                        Lifecycle.Send(mb, "Update");
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (!co.m_done && !co.m_owner.m_destroyed && co.m_owner.m_gameObject.activeInHierarchy)
                    co.Step();
                if (co.m_done)
                {
                    s_coroutines.Remove(co);
                    co.m_owner.Coroutines.Remove(co);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in s_pendingDestroy.ToArray())
            {
                if (entry.Value > Time.time)
                    continue;
                s_pendingDestroy.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        /// <summary>Runs OnDisable and OnDestroy and marks the object (and its children) destroyed.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            // Destroying a Transform here destroys its whole GameObject. Unity does not allow a
            // Transform component to be destroyed and only logs an error.
            if (comp is Transform)
                go = comp.m_gameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                    Lifecycle.Propagate(go, false);
                if (go.transform.m_parent != null)
                    go.transform.m_parent.Children.Remove(go.transform);
                go.transform.m_parent = null;
                DestroyTree(go);
            }
            else if (comp != null)
            {
                Behaviour b = comp as Behaviour;
                if (b != null && b.m_awoken && b.enabled && comp.m_gameObject.activeInHierarchy)
                    Lifecycle.Send(b, "OnDisable");
                if (comp.m_awoken)
                    Lifecycle.Send(comp, "OnDestroy");
                comp.m_destroyed = true;
                comp.m_gameObject.m_components.Remove(comp);
                (comp as MonoBehaviour)?.StopAllCoroutines();
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_awoken)
                    Lifecycle.Send(c, "OnDestroy");
                (c as MonoBehaviour)?.StopAllCoroutines();
                c.m_destroyed = true;
            }
            foreach (Transform child in go.transform.Children.ToArray())
                DestroyTree(child.m_gameObject);
            go.m_destroyed = true;
            s_objects.Remove(go);
        }
    }

    /// <summary>Creation of components and delivery of their messages.</summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>Like Unity, a script is made without calling a constructor that takes arguments.</summary>
        internal static Component Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return (Component)Activator.CreateInstance(type, true);
            return (Component)RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>The most derived parameterless method of that name, public or not.</summary>
        static MethodInfo Find(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo found;
            lock (s_methods)
            {
                if (s_methods.TryGetValue(key, out found))
                    return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                    break;
            }
            lock (s_methods)
                s_methods[key] = found;
            return found;
        }

        /// <summary>Calls the message if the script has it; an exception is logged, as Unity does.</summary>
        internal static void Send(Component c, string message)
        {
            MethodInfo method = Find(c.GetType(), message);
            if (method == null)
                return;
            object result;
            try
            {
                result = method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && c is MonoBehaviour mb)
                mb.StartCoroutine(routine);
        }

        internal static void Awaken(Component c)
        {
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Send(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
                EnableChanged(b, true);
        }

        internal static void EnableChanged(Behaviour b, bool enabled)
        {
            if (enabled)
            {
                Send(b, "OnEnable");
                if (b is MonoBehaviour mb)
                    EngineLoop.NeedStart(mb);
            }
            else
            {
                Send(b, "OnDisable");
            }
        }

        /// <summary>Delivers activation or deactivation to the object and its active descendants.</summary>
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed)
                    continue;
                if (active)
                {
                    Awaken(c);
                }
                else if (c is Behaviour b && b.m_awoken)
                {
                    if (b.enabled)
                        Send(b, "OnDisable");
                    (b as MonoBehaviour)?.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.m_gameObject.m_activeSelf)
                    Propagate(child.m_gameObject, active);
            }
        }
    }

    /// <summary>
    /// Instantiate: a deep copy of a hierarchy. Serialized fields (public or [SerializeField]) are
    /// copied; references into the copied hierarchy point at the copy.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
            if (source == null)
                throw new ArgumentException("Instantiate takes a GameObject or a Component");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            if (parent != null)
            {
                copy.transform.m_parent = parent;
                parent.Children.Add(copy.transform);
            }
            if (copy.activeInHierarchy)
                Lifecycle.Propagate(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component cc = Lifecycle.Create(c.GetType());
                cc.m_gameObject = copy;
                if (c is Behaviour b)
                    ((Behaviour)cc).m_disabled = b.m_disabled;
                copy.m_components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.Children)
            {
                GameObject childCopy = CloneTree(child.m_gameObject, map);
                childCopy.transform.m_parent = copy.transform;
                copy.transform.Children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // UnityEvent fields are skipped, so the clone keeps whatever its creation left
                    // in them. Unity copies a serialized event together with its persistent
                    // listeners.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            // An array of primitives falls through to the final return, so the original and the
            // clone share one array. Unity gives the clone its own copy.
            if (value is Array array && !array.GetType().GetElementType().IsPrimitive)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a [Serializable] plain class, is shared
            // between the original and the clone. Unity serializes such objects by value, so the
            // clone gets its own.
            return value;
        }
    }
}
