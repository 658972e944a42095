/*
 * Shows toast text: while alive it listens for Idel_ToastTips, and each event's first parameter,
 * which must be non-null since ToString is called on it, becomes the shown tip.
 */
using UnityEngine;

public class UITips : MonoBehaviour
{
    [SerializeField]
    DaldanexTitleTips m_titleTips;


    private void Awake()
    {
        GameSystem.EventMgr.AddListener(EventIDSys.Idel_ToastTips, ShowTips);
    }

    private void OnDestroy()
    {
        GameSystem.EventMgr.DetachListener(EventIDSys.Idel_ToastTips, ShowTips);
    }

    bool ShowTips(IEvent evt)
    {
        var tip = evt.GetParam1().ToString();
        m_titleTips.Tips = tip;
        m_titleTips.Show();
        return false;
    }
}
