// Stand-in for the Unity engine (Component, Transform, Behaviour, MonoBehaviour). Unity is not on
// these machines. Fields here have no initialisers: a component may be made without a constructor.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject == null ? "" : m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

    }

    /// <summary>The hierarchy node of a GameObject; enumerating it gives its children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        List<Transform> m_children;

        internal List<Transform> Children
        {
            get { return m_children ?? (m_children = new List<Transform>()); }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                    t = t.m_parent;
                return t;
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        /// <summary>A direct child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.Children)
                {
                    if (child.m_gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>Reparents; behaviours that become active or inactive get their messages.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_parent)
                return;
            bool was = m_gameObject.activeInHierarchy;
            if (m_parent != null)
                m_parent.Children.Remove(this);
            m_parent = newParent;
            if (newParent != null)
                newParent.Children.Add(this);
            bool now = m_gameObject.activeInHierarchy;
            if (was != now)
                Lifecycle.Propagate(m_gameObject, now);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(Children).GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_disabled;

        public bool enabled
        {
            get { return !m_disabled; }
            set
            {
                if (m_disabled == !value)
                    return;
                m_disabled = !value;
                if (m_awoken && m_gameObject.activeInHierarchy)
                    Lifecycle.EnableChanged(this, value);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !m_disabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Script base. Awake, OnEnable, Start, Update, OnDisable and OnDestroy are found by name at any
    /// access level, in the class or its bases.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        List<Coroutine> m_coroutines;

        internal List<Coroutine> Coroutines
        {
            get { return m_coroutines ?? (m_coroutines = new List<Coroutine>()); }
        }

        /// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Coroutines.Add(co);
            co.Step();
            if (co.m_done)
                Coroutines.Remove(co);
            else
                EngineLoop.AddCoroutine(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Coroutines)
                co.m_done = true;
            Coroutines.Clear();
        }

        /// <summary>
        /// Cancels pending Invoke calls. The stand-in has no Invoke, which nothing calls, so there
        /// is never one pending.
        /// </summary>
        public void CancelInvoke()
        {
        }
    }
}
