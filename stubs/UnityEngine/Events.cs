// Stand-in for the Unity engine's events (UnityEngine.Events, UnityEngine.EventSystems).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }

    /// <summary>Listeners run in the order they were added, on a copy of the list.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in m_listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This is an empty class here. Unlike Unity's EventSystem, it processes no input and sends no
    /// pointer events.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored here. Unity's BaseEventData stores it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
    }
}
