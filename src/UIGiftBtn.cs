/*
 * Shows a countdown on the gift ad button and gates the ad behind a 30 minute cooldown counted
 * from the player's last gift ad time. SetNextAdTime computes the remaining seconds and clears the
 * ready flag, then Update counts them down each frame and, at zero, switches the button to its
 * ready look. A click while ready raises GiftAD_ShowGift, otherwise a toast; when MainHomeSys
 * raises GiftAD_GiftHide after a finished ad, the countdown is computed again from the new time.
 */
using UnityEngine;

/// <summary>
/// 礼包广告按钮控制器
/// </summary>
public class UIGiftBtn : MonoBehaviour
{
    const int GIFT_AD_CD_TIME = 30 * 60;
    public DaldanexButton m_button;
    public DaldanexText m_leftTimeText;
    public DaldanexImage m_hasNew;
    public DaldanexAnimation m_giftBtnAnim;

    float m_remainTime;
    int m_nextAdTime;
    bool m_canShowGiftAD;

    #region Unity
    private void Awake()
    {
        GameSystem.EventMgr.AddListener(EventIDSys.GiftAD_GiftHide, OnGiftHide);
    }

    private void OnDestroy()
    {
        GameSystem.EventMgr.DetachListener(EventIDSys.GiftAD_GiftHide, OnGiftHide);
    }

    private void Start()
    {
        UIEvents();
        SetNextAdTime();
    }

    private void Update()
    {
        if (!m_canShowGiftAD)
        {
            m_remainTime -= Time.deltaTime;
            if (m_remainTime > 0)
            {
                SetTimeText((int)m_remainTime);
                m_hasNew.gameObject.SetActive(false);
            }
            else
            {
                // Clamped to zero so the ready state carries no negative remainder.
                m_remainTime = 0;
                SetCanShowGiftAD();
            }
        }
    }

    private void SetCanShowGiftAD()
    {
        m_canShowGiftAD = true;
        m_leftTimeText.Text = "礼包";
        m_hasNew.gameObject.SetActive(true);
        if (m_giftBtnAnim != null)
        {
            m_giftBtnAnim.Show();
            m_giftBtnAnim.Play(DaldanexAnimation.PlayMode.PlayLoop);
        }
    }

    #endregion
    

    #region UIEvent绑定
    private void UIEvents()
    {
        m_button.m_button.onClick.AddListener(OnClick_ShowGiftAD);
    }
    #endregion
    #region UIEvent回调
    /// <summary>
    /// 点击广告礼包按钮
    /// </summary>
    private void OnClick_ShowGiftAD()
    {
        if (m_canShowGiftAD)
        {
            GameSystem.EventMgr.TriggerEvent(new GameEvent(EventIDSys.GiftAD_ShowGift));//显示广告
        }
        else
        {
            GameSystem.EventMgr.TriggerEvent(new GameEvent(EventIDSys.Idel_ToastTips, "礼包马上就来！"));
        }
    }



    private void OnGiftAdFinished(bool adFinished)
    {//完成广告
        if (adFinished)
        {
            SetNextAdTime();//设置新的观看广告时间
        }
    }
    #endregion
    #region 方法
    private void SetTimeText(int leftTime)
    {
        // Minutes are not capped at 59 and each part is padded to two digits: 125 shows 02:05,
        // 3599 shows 59:59.
        var minutes = leftTime / 60;
        var seconds = leftTime % 60;
        string minutesStr = minutes.ToString();
        string secondsStr = seconds.ToString();
        if (minutesStr.Length < 2)
        {
            minutesStr = minutesStr.Insert(0, "0");
        }
        if (secondsStr.Length < 2)
        {
            secondsStr = secondsStr.Insert(0, "0");
        }
        m_leftTimeText.Text = string.Format("{0}:{1}", minutesStr, secondsStr);
    }
    private void SetNextAdTime()
    {
        int lastGiftAdTime = Singleton<GamePlayer>.Instance.Obj.LastGiftAdTime;

        m_nextAdTime = lastGiftAdTime + GIFT_AD_CD_TIME;
        // Example: a last ad at 1000 gives a next time of 2800; at timestamp 2000 the remainder is
        // 800, and at 3000 it would be -200, clamped to 0 so the next Update turns the button
        // ready.
        m_remainTime = m_nextAdTime - Singleton<Formula>.Instance.CurrentTimeStamp();
        m_remainTime = Mathf.Max(0, m_remainTime);
        m_canShowGiftAD = false;
        if (m_giftBtnAnim != null)
        {
            m_giftBtnAnim.Play(DaldanexAnimation.PlayMode.PlayOnce);
        }

    }
    #endregion
    #region 事件返回
    bool OnGiftHide(IEvent evt)
    {
        SetNextAdTime();
        return false;
    }
    #endregion
}
