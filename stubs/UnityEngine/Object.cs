// Stand-in for the Unity engine (UnityEngine.Object): Unity is not on these machines. Only the
// members the game's scripts call, with Unity's semantics where the scripts rely on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null and converts to
    /// false, as in Unity.
    /// </summary>
    public class Object
    {
        static int s_nextID;

        internal bool m_destroyed;
        int m_instanceID;
        string m_name;

        public virtual string name
        {
            get { return m_name ?? ""; }
            set { m_name = value; }
        }

        public int GetInstanceID()
        {
            if (m_instanceID == 0)
                m_instanceID = System.Threading.Interlocked.Increment(ref s_nextID);
            return m_instanceID;
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            Object obj = other as Object;
            if (obj == null && other != null)
                return false;
            return this == obj;
        }

        public override int GetHashCode()
        {
            return GetInstanceID();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys the object at the end of the current frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        /// <summary>Keeps the object's root across Single scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target))
                return;
            GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
            if (go != null)
                go.transform.root.m_gameObject.m_keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    return go;
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                        return c;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

    }
}
