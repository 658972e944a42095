// Stand-in for the Unity engine's coroutines and yield instructions. Unity is not on these machines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running routine. It waits on null (one frame), WaitForSeconds or another Coroutine, and
    /// runs a nested IEnumerator (a CustomYieldInstruction among them) to its end.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal bool m_done;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        int m_waitFrame;
        float m_resumeAt;
        bool m_waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        bool Ready()
        {
            if (!m_waiting)
                return true;
            if (m_wait is WaitForSeconds)
                return Time.time >= m_resumeAt;
            if (m_wait is Coroutine other)
                return other.m_done;
            return Time.frameCount > m_waitFrame;
        }

        internal void Step()
        {
            while (!m_done)
            {
                if (!Ready())
                    return;
                m_waiting = false;
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_done = true;
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                        m_done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_wait = yielded;
                m_waiting = true;
                m_waitFrame = Time.frameCount;
                if (yielded is WaitForSeconds seconds)
                    m_resumeAt = Time.time + seconds.m_seconds;
                if (yielded is Coroutine)
                    continue;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;

        public WaitWhile(Func<bool> predicate)
        {
            m_predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return m_predicate(); }
        }
    }
}
