// Stand-in for the Unity engine (UnityEngine.GameObject): the object hierarchy, activation and
// component lookup. Unity is not on these machines.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        /// <summary>An asset (a loaded prefab): not in the scene, never awoken.</summary>
        internal bool m_isAsset;
        Transform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_isAsset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!isAsset)
                EngineLoop.Register(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        /// <summary>
        /// Any string is accepted here. Unity throws when a tag that is not defined in the project
        /// is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Scene scene
        {
            // This is always the active scene here. Unity returns the scene the object belongs to,
            // which can be another loaded scene or the DontDestroyOnLoad scene.
            get { return SceneManager.GetActiveScene(); }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_isAsset || m_destroyed)
                    return false;
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Activating runs Awake and OnEnable on every behaviour that becomes active; deactivating
        /// runs OnDisable and stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
                Lifecycle.Propagate(this, now);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = Lifecycle.Create(componentType);
            c.m_gameObject = this;
            m_components.Add(c);
            if (activeInHierarchy)
                Lifecycle.Awaken(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T t)
                    return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && c is T t)
                    result.Add(t);
            }
            foreach (Transform child in go.m_transform.Children)
                Collect(child.m_gameObject, includeInactive, result);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }
}
