/*
 * Stand-alone payment screen that fills its scroll grid with one UIPayStandAloneItem per
 * DICT_PAY_STANDALONE entry when it starts. It registers no events, and its awake, hide and
 * destroy hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIPayStandAlone : UIBase
{
    public UISystemTitlebar m_titlebar;
    public DaldanexScrollGrid m_payItemSg;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[0];
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        
        UIEvents();

        // OnShowed is called directly with a null event, so the list is built at start without
        // going through Show.
        OnShowed(null);
    }

    protected override void OnDestroyed()
    {
    }
    protected override void OnShowed(IEvent evt)
    {   
        var datas = DICT_PAY_STANDALONE.Para;        
        List<PAY_STANDALONE_DATA> dataList = new List<PAY_STANDALONE_DATA>();
        foreach(var data in datas.Values)
        {
            dataList.Add(data);
        }
        m_payItemSg.CreateChildren<UIPayStandAloneItem>(dataList);
    }

    protected override void OnHided(IEvent evt)
    {
    }

    private void UIEvents()
    {

    }
}
