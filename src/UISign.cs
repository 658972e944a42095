/*
 * Sign-in panel that lists every sign activity reward, marks the days already signed, and offers a
 * normal or ad-doubled claim. The Sign_Show, Sign_Hide and Sign_Update events drive it through the
 * event map. Showing the panel rebuilds the grid and caches its item components before
 * UpdateSignState runs. The buttons only raise Sign_Receive or Sign_Double events and leave the
 * reward itself to the handlers of those events.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISign : UIBase
{
    public DaldanexScrollGrid m_signItemGrid;
    public DaldanexGrid m_btnGrid;
    public DaldanexButton  m_receiveBtn;
    public DaldanexButton m_AdBtn;
    public DaldanexText m_doubleTips;
    public DaldanexText m_receivedTips;
    private UISignItem[] m_signItems;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
             new SysEventData((int)EEventType.Sign_Show, Show),
             new SysEventData((int)EEventType.Sign_Hide, Hide),
             new SysEventData((int)EEventType.Sign_Update, OnEventSignUpdate),
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        UIEvents();
    }


    protected override void OnDestroyed()
    {

    }

    protected override void OnShowed(IEvent evt)
    {
        List<SIGN_ACTIVITY_DATA> items = new List<SIGN_ACTIVITY_DATA>();
        items.AddRange(DICT_SIGN_ACTIVITY.Para.Values);
        m_signItemGrid.CreateChildren<UISignItem>(items);
        // m_signItems is set only here, so UpdateSignState, which Sign_Update also reaches,
        // depends on the panel having been shown.
        m_signItems = m_signItemGrid.m_grid.GetComponentsInChildren<UISignItem>();
        UpdateSignState();
    }

    protected override void OnHided(IEvent evt)
    {

    }
    void UIEvents()
    {
        m_receiveBtn.m_button.onClick.AddListener(() =>
        {
            // The button only raises Sign_Receive, and the panel redraws when a Sign_Update event
            // arrives.
            GameSystem.EventMgr.TriggerEvent(new GameEvent((int)EEventType.Sign_Receive));
        });
        // The double reward is given only for a rewarded ad watched to its end.
        m_AdBtn.m_button.onClick.AddListener(() =>
        {
            UnitySingleton<Advertising>.Instance.ShowAD(AdScene.Gifts, adFinished =>
            {
                if (adFinished)
                {
                    GameSystem.EventMgr.TriggerEvent(new GameEvent((int)EEventType.Sign_Double));
                }
            }, "签到双倍");
        });
    }

    void UpdateSignState()
    {
        int signedDay = Singleton<GamePlayer>.Instance.Obj.Sign.SignedDay;
        bool canSign = Singleton<GamePlayer>.Instance.Obj.Sign.CanSignToday;
        m_btnGrid.gameObject.SetActive(canSign);
        m_receivedTips.gameObject.SetActive(!canSign);
        m_doubleTips.gameObject.SetActive(canSign);
        if( canSign )
        {
            bool doubleShow = false;
            foreach (var item in m_signItems)
            {
                // The next day to sign is signedDay+1. The double tips appear only when that day's
                // reward type is 1, the item reward type in UISignItem.
                if(item.Day == signedDay+1 )
                {
                    if(item.RewardType != 1)
                    {
                        break;
                    }
                    doubleShow = true;
                    break;
                }
            }
            m_doubleTips.gameObject.SetActive(doubleShow);
        }
        foreach (var item in m_signItems)
        {
            // Example: with 2 days signed, items for days 1 and 2 show the received mark and items
            // from day 3 on do not.
            item.UpdateSignState(signedDay>= item.Day);
        }
    }

    bool OnEventSignUpdate(IEvent evt)
    {
        UpdateSignState();
        return false;

    }
}
