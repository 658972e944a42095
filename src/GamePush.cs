/*
 * Connects the game to the JPush push-notification service and receives its callbacks. Start
 * renames the hosting object to "GamePush" and passes that name to the binding's Init, then turns
 * debug output off. The alias and tag methods forward one value at a time and give each request a
 * new callback id from a shared counter. Each binding exception is caught and logged, so callers
 * never see a failure. The On… handlers take one string each and only log what arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GamePush : UnitySingleton<GamePush>
{
    /// <summary>
    /// Request counter shared by every alias and tag call; the first request gets 0, the next 1,
    /// and so on.
    /// </summary>
    int callbackId;

    // Use this for initialization
    void Start()
    {
        // The name is set before Init so that the binding is given the new name, not the scene's
        // original one.
        gameObject.name = "GamePush";

        JPush.JPushBinding.Init(gameObject.name);

        JPush.JPushBinding.SetDebug(false);
    }

    public void SetAlias(string aliasName)
    {
        try
        {
            // The post-increment runs when the argument is evaluated, before the call, so the id
            // is used up even if SetAlias throws.
            JPush.JPushBinding.SetAlias(callbackId++, aliasName);
        }
        catch (Exception e)
        {
            Debugger.LogError("[GamePush] SetAlias errorMsg:{0}", e.Message);
        }
    }

    public void SetTag(string tag)
    {
        try
        {
            // The single tag is wrapped in a one-element list because the binding takes a list of
            // tags.
            JPush.JPushBinding.SetTags(callbackId++, new List<string>() { tag });
        }
        catch (Exception e)
        {
            Debugger.LogError("[GamePush] SetTag errorMsg:{0}", e.Message);
        }
    }

    public void AddTag(string tag)
    {
        try
        {
            // Same as SetTag, except that it calls AddTags instead of SetTags.
            JPush.JPushBinding.AddTags(callbackId++, new List<string>() { tag });
        }
        catch (Exception e)
        {
            Debugger.LogError("[GamePush] AddTag errorMsg:{0}", e.Message);
        }
    }

    public void DeleteTag(string tag)
    {
        try
        {
            JPush.JPushBinding.DeleteTags(callbackId++, new List<string>() { tag });
        }
        catch (Exception e)
        {
            Debugger.LogError("[GamePush] DeleteTag errorMsg:{0}", e.Message);
        }
    }

    public void CleanTags()
    {
        try
        {
            // Needs no tag argument; only a fresh callback id.
            JPush.JPushBinding.CleanTags(callbackId++);
        }
        catch (Exception e)
        {
            Debugger.LogError("[GamePush] CleanTags errorMsg:{0}", e.Message);
        }
    }

    void OnReceiveMessage(string jsonStr)
    {
        Debugger.Log("[GamePush] recv----message-----" + jsonStr);
    }

    void OnReceiveNotification(string jsonStr)
    {
        Debugger.Log("[GamePush] recv---notification---" + jsonStr);
    }

    void OnOpenNotification(string jsonStr)
    {
        Debugger.Log("[GamePush] recv---openNotification---" + jsonStr);
    }

    /// <summary>
    /// Logs the raw result string as it arrives, without parsing it.
    /// </summary>
    void OnJPushTagOperateResult(string result)
    {
        Debugger.Log("[GamePush] JPush tag operate result: " + result);
    }

    void OnJPushAliasOperateResult(string result)
    {
        Debugger.Log("[GamePush] JPush alias operate result: " + result);
    }

    void OnGetRegistrationId(string result)
    {
        Debugger.Log("[GamePush] JPush on get registration Id: " + result);
    }
}
