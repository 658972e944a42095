using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries every event by its int key to the handlers listening under it.
/// </summary>
public class EventManager : GameSystem
{
    private Dictionary<int, List<EventManagerData>> m_listeners = new Dictionary<int, List<EventManagerData>>();

    public void AddListener(int key, GameEventHandle handle)
    {
        Listeners(key).Add(new EventManagerData(handle));
    }

    /// <summary>
    /// The handler is dropped once gameObj is destroyed.
    /// </summary>
    public void AddListener(int key, GameEventHandle handle, GameObject gameObj)
    {
        Listeners(key).Add(new EventManagerData(handle, gameObj));
    }

    /// <summary>
    /// Removes the first listener of that key whose handler equals this one (same method and
    /// target).
    /// </summary>
    public void DetachListener(int key, GameEventHandle handle)
    {
        List<EventManagerData> list;
        if (!m_listeners.TryGetValue(key, out list))
        {
            return;
        }
        int index = list.FindIndex(x => x.m_handle == handle);
        if (index >= 0)
        {
            list.RemoveAt(index);
        }
    }

    /// <summary>
    /// Calls every handler of the key in the order they were added, on a copy of the list, so a
    /// handler may add or detach listeners.
    /// </summary>
    public void TriggerEvent(IEvent evt)
    {
        List<EventManagerData> list;
        if (!m_listeners.TryGetValue(evt.GetKey(), out list))
        {
            return;
        }
        foreach (EventManagerData data in list.ToArray())
        {
            if (data.m_objRelate && data.m_gameObj == null)
            {
                list.Remove(data);
                continue;
            }
            data.m_handle(evt);
        }
    }

    private List<EventManagerData> Listeners(int key)
    {
        List<EventManagerData> list;
        if (!m_listeners.TryGetValue(key, out list))
        {
            list = new List<EventManagerData>();
            m_listeners.Add(key, list);
        }
        return list;
    }
}
