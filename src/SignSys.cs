/*
 * Runs the sign-in state. Entering loads the Sign scene and raises Sign_SignShow once it loads;
 * leaving drops the sceneLoaded subscription. It maps three UI events: the back click returns to
 * MainHome, and the receive and double clicks both go through Sign, which updates the player's
 * sign record, grants the returned reward times a multiplier, saves, and raises
 * Sign_UpdateSignInfo so the sign UI refreshes.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DaldanexDataLoader;

public class SignSys : GameSystem
{
    private const string m_uiSignPath = "Sign";
    /// <summary>
    /// 测试使用
    /// </summary>
    public UISign m_uiSign;
    protected override SysEventData[] GetEventMap()
    {
        return new SysEventData[]{
            new SysEventData(EventIDSys.SignClick_SignBackClick, OnEventSignHide),
            new SysEventData(EventIDSys.SignClick_SignDouble, OnEventSignDouble),
            new SysEventData(EventIDSys.SignClick_SignReceive, OnEventSignReceive)
        };
    }

    private bool OnEventSignHide(IEvent evt)
    {
        GameRoot.SwitchToState(EGameStateType.MainHome);
        return false;
    }

    private bool OnEventSignDouble(IEvent evt)
    {
        // The double path differs from receive only in the multiplier of 2; both update the same
        // sign record.
        Sign(2);
        return false;
    }

    private bool OnEventSignReceive(IEvent evt)
    {
        Sign();
        return false;
    }

    private void Sign(int multiple = 1)
    {
        // UpdateSignRecord returns the reward row to grant, or null; with null no item is given,
        // yet the save and refresh below still run.
        var sign = Singleton<GamePlayer>.Instance.Obj.Sign.UpdateSignRecord();
        if (sign != null)
        {
            Debugger.Log("[Sign] 签到奖励 {0}，数量：{1}", sign.REWARD, sign.REWARD_COUNT * multiple);
            // The count is scaled by multiple: a row with REWARD_COUNT 50 grants 50 on receive and
            // 100 on double.
            Singleton<GamePlayer>.Instance.Obj.UpdateItem(sign.REWARD, sign.REWARD_COUNT * multiple);
        }
        //保存并更新签到界面
        Singleton<GameSaver>.Instance.Save();
        EventMgr.TriggerEvent(new GameEvent(EventIDSys.Sign_UpdateSignInfo));
    }
    #region 加载与卸载场景
    private void LoadScene()
    {
        Singleton<SceneController>.Instance.LoadLevel(m_uiSignPath, LoadSceneMode.Single, new List<string>());
        SceneManager.sceneLoaded += OnUILoaded;
    }
    private void UnLoadScene()
    {
        SceneManager.sceneLoaded -= OnUILoaded;
    }
    private void OnUILoaded(Scene scene, LoadSceneMode sceneMode)
    {
        if (scene.name == m_uiSignPath)
        {
            EventMgr.TriggerEvent(new GameEvent(EventIDSys.Sign_SignShow));
        }
    }
    #endregion
    public override void SysInitial()
    {
        base.SysInitial();
        SysNeedReady = false;
    }

    public override void SysFinalize()
    {
        base.SysFinalize();
    }

    // override if need pre-load something
    public override IEnumerator SysReadyCo()
    {
        yield return null;
    }

    public override bool SysEnter()
    {
        LoadScene();
        return base.SysEnter();
    }

    public override IEnumerator SysEnterCo()
    {
        yield break;
    }

    public override void SysLeave()
    {
        base.SysLeave();
        UnLoadScene();
    }

    public override void SysLastLeave()
    {
        base.SysLastLeave();
    }

    public override void SysUpdate()
    {
        base.SysUpdate();
    }

    public override void OnStateChangeFinish()
    {
        base.OnStateChangeFinish();
    }
}
