/*
 * Pairs an event handler with an optional GameObject. The one-argument constructor leaves
 * m_objRelate false, and the two-argument one sets it and stores the object.
 */
using UnityEngine;

class EventManagerData
{
    public bool m_objRelate; //是否是对象相关
    public GameEventHandle m_handle;
    public GameObject m_gameObj;//关联的物体

    public EventManagerData(GameEventHandle handle)
    {
        m_objRelate = false;
        m_handle = handle;
        m_gameObj = null;
    }

    public EventManagerData(GameEventHandle handle, GameObject gameObj)
    {
        m_objRelate = true;
        m_handle = handle;
        m_gameObj = gameObj;
    }
}
