/*
 * Base class for UI panels. It registers the event handlers from GetUIEventMap in Awake and
 * detaches them in OnDestroy, so a panel reacts to events for its whole life, including while it
 * is hidden. Showing and hiding change only m_uiObj's active state and then call the OnShowed and
 * OnHided hooks. Subclasses override the map and the OnAwaked, OnStarted and OnDestroyed hooks.
 * Release unloads the listed textures and marks the panel destroyed.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class UIBase : MonoBehaviour, IDisposable
{
	public bool m_hasRleaseTexture = true;
	/// <summary>
	/// Textures given back to Resources by ReleaseTexture; null entries are skipped.
	/// </summary>
	public Texture2D[] m_managedTextures;
	
	private bool m_destroyed = false;
	/// <summary>
	/// The object that Show and Hide switch on and off; it must be assigned for them to work.
	/// </summary>
	public GameObject m_uiObj = null;
    
	public virtual void ReleaseTexture()
	{
		if (m_managedTextures == null)
			return;

		foreach (Texture2D tex in m_managedTextures)
		{
			if (tex != null)
			{
				Resources.UnloadAsset(tex);
			}
		}
	}

	/// <summary>
	/// Hides MonoBehaviour.gameObject so that it returns null once Release has run.
	/// </summary>
	public new GameObject gameObject
	{
		get
		{
			if (m_destroyed)
				return null;
			return base.gameObject;
		}
	}

	public bool Destroyed
	{
		get
		{
			return m_destroyed;
		}
	}

	protected virtual void Release()
	{
		ReleaseTexture();

		// Set after the textures are unloaded; from here on, gameObject returns null.
		m_destroyed = true;
	}

	public virtual void Dispose()
	{
	}

    #region Unity

	void Awake()
	{
        // The gameObject passed below is the overriding property above.
        SysEventData[] evtData = GetUIEventMap();
        for (int i = 0; i < evtData.Length; ++i)
        {
            GameSystem.EventMgr.AddListener(evtData[i].m_key, evtData[i].m_handle, gameObject);
        }
        OnAwaked();
	}

    void Start()
    {
        OnStarted();
    }

	void OnDestroy()
	{
        // GetUIEventMap is called a second time here, so it must return the same keys and handler
        // methods as in Awake for the detach to match.
        SysEventData[] evtData = GetUIEventMap();
        for (int i = 0; i < evtData.Length; ++i)
        {
            GameSystem.EventMgr.DetachListener(evtData[i].m_key, evtData[i].m_handle);
        }

        OnDestroyed();
	}
    #endregion

    #region UIEventHandler

    protected virtual SysEventData[] GetUIEventMap()
    {
        return new SysEventData[0];
    }

    protected virtual void OnAwaked() { }
    protected virtual void OnStarted() { }
    protected virtual void OnDestroyed() { }

    /// <summary>
    /// The parameter defaults to null so that subclasses can call Show() and Hide() directly, not
    /// only as event handlers.
    /// </summary>
    protected bool Show(IEvent evt = null)
    {
        if (m_uiObj == null)
        {
            Debugger.LogError("[UIBase] ui obj is null!");
        }
        m_uiObj.SetActive(true);
        // Hooks run after activation, so an override can hide m_uiObj again, as some login panels
        // do.
        OnShowed(evt);
        return true;
    }

    protected bool Hide(IEvent evt = null)
    {
        if (m_uiObj == null)
        {
            Debugger.LogError("[UIBase] ui obj is null!");
        }
        m_uiObj.SetActive(false);
        OnHided(evt);
        return true;
    }

    protected bool IsShow
    {
        get 
        {
            if (m_uiObj == null)
            {
                Debugger.LogError("[UIBase] ui obj is null!");
            }
            return m_uiObj.activeSelf; 
        }
    }

    /// <summary>
    /// Chooses by m_uiObj.activeSelf: an active panel is hidden and an inactive one is shown, and
    /// the event is passed on either way.
    /// </summary>
    protected bool Toggle(IEvent evt)
    {
        if (IsShow)
        {
            Hide(evt);
        }
        else
        {
            Show(evt);
        }
        return true;
    }

    protected virtual void OnShowed(IEvent evt)
    {
    }

    protected virtual void OnHided(IEvent evt)
    {
    }

    #endregion
}
