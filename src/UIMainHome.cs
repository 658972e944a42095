/*
 * Main home screen UI: MainHome_ShowMainHomeUI, raised by MainHomeSys after the scene loads, and
 * MainHome_HideMainHomeUI are mapped to Show and Hide. On start it binds its buttons and hides the
 * tip, and on each show it refreshes the handbook red dot and animation from the player's handbook
 * state. Each entry button asks GameRoot to switch to another game state, such as Level, Sign or
 * Shop, whose systems load their own scenes on entry.
 */
using UnityEngine;

/// <summary>
/// 主界面
/// </summary>
public class UIMainHome : UIBase
{
    public DaldanexTitleTips m_tips;
    public DaldanexButton m_enterLevelsBtn;
    public DaldanexButton m_enterSignBtn;
    public DaldanexButton m_enterBagBtn;
    public DaldanexButton m_enterShopBtn;
    public DaldanexButton m_enterAchievementBtn;
    public DaldanexImage m_handBookRedDot;
    public DaldanexAnimation m_handbookAnim;

    #region  UI MVC
    #region
    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[]
        {
            new SysEventData(EventIDSys.MainHome_ShowMainHomeUI,Show),
            new SysEventData(EventIDSys.MainHome_HideMainHomeUI,Hide),
        };
    }
    protected override void OnAwaked()
    {
        // The Advertising singleton is initialized when this screen awakes; MainHomeSys shows gift
        // ads through the same instance.
        UnitySingleton<Advertising>.Instance.Init();
    }
    protected override void OnStarted()
    {
        UIEvents();
        m_tips.Hide();
    }

    protected override void OnDestroyed()
    {
    }
    protected override void OnShowed(IEvent evt)
    {
        m_handBookRedDot.gameObject.SetActive(Singleton<GamePlayer>.Instance.Obj.HandBook.HasNew);
        if (m_handbookAnim != null)
        {
            // Loops the animation while the handbook has something new and plays it once
            // otherwise, matching the red dot set above.
            if (Singleton<GamePlayer>.Instance.Obj.HandBook.HasNew)
            {
                m_handbookAnim.Play(DaldanexAnimation.PlayMode.PlayLoop);
            }
            else
            {
                m_handbookAnim.Play(DaldanexAnimation.PlayMode.PlayOnce);
            }
        }
    }
    protected override void OnHided(IEvent evt)
    {
    }

    #endregion

    #region  UIEvent绑定
    private void UIEvents()
    {
        m_enterLevelsBtn.m_button.onClick.AddListener(OnClicked_EnterLevelSelect);
        m_enterSignBtn.m_button.onClick.AddListener(OnClicked_EnterSign);
        m_enterBagBtn.m_button.onClick.AddListener(OnClick_EnterBag);
        m_enterShopBtn.m_button.onClick.AddListener(OnClick_EnterShop);
        m_enterAchievementBtn.m_button.onClick.AddListener(OnClick_EnterAchievement);
    }
    #endregion

    #region  UIEvent回调
    void OnClick_ShowGiftAd()
    {
    }
    private void OnClick_EnterAchievement()
    {
        GameRoot.SwitchToState(EGameStateType.Achievement);
    }
    private void OnClicked_EnterLevelSelect()
    {
        // The Level state is run by LevelSys, which loads the Level scene on entry.
        GameRoot.SwitchToState(EGameStateType.Level);
    }
    private void OnClicked_EnterSign()
    {
        GameRoot.SwitchToState(EGameStateType.Sign);
    }
    private void OnClick_EnterBag()
    {
        GameRoot.SwitchToState(EGameStateType.Bag);
    }
    private void OnClick_EnterShop()
    {
        GameRoot.SwitchToState(EGameStateType.Shop);
    }
    #endregion
    #endregion
}
