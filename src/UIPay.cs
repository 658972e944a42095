/*
 * Payment screen that shows itself on awake and builds one UIPayItem per entry of the DICT_PAY
 * table in its scroll grid. On start it wires two buttons: one sends a pay request over NetSys,
 * and the other submits fixed role data through GameLogin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using csproto;

public class UIPay : UIBase
{
    public UISystemTitlebar m_titlebar;
    public DaldanexButton m_payBtn;
    public DaldanexButton m_submitRoleDataBtn;
    public DaldanexScrollGrid m_payItemSg;

    protected override SysEventData[] GetUIEventMap()
    {
        return new SysEventData[0];
    }
    protected override void OnAwaked()
    {
        Show(null);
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

        // Values are copied into a list because the grid items index into an IList; order follows
        // the dictionary's enumeration.
        var datas = DICT_PAY.Para;        
        List<PAY_DATA> dataList = new List<PAY_DATA>();
        foreach(var data in datas.Values)
        {
            dataList.Add(data);
        }
        m_payItemSg.CreateChildren<UIPayItem>(dataList);

    }

    protected override void OnHided(IEvent evt)
    {
    }

    private void UIEvents()
    {
        m_payBtn.m_button.onClick.AddListener(OnClicked_Pay);
        m_submitRoleDataBtn.m_button.onClick.AddListener(OnClicked_SubmitRoleData);
    }

    void OnClicked_Pay()
    {
        CSMsgReqBody msgReq = new CSMsgReqBody();
        // Construct runs first and returns the message id; the Pay body is filled only after it,
        // then sent with that id.
        int msgId = CSProtoExtension.Construct(msgReq, typeof(CSReqPay));
        msgReq.Pay.ProductID = "30000002";
        msgReq.Pay.ProductPrice = 6;
        GameSystem.NetSys.SendMsg(msgReq, msgId, 0);
    }

    
    void OnClicked_SubmitRoleData()
    {
        // Every field is a fixed literal, so each click submits the same role record.
        GameParams data = new GameParams
        {
            DataType = 0,
            RoleID = "aaa",
            RoleName = "bbb",
            RoleLevel = "100",
            ServerID = 0,
            ServerName = "",
            MoneyNum = 1000,
            RoleCreateTime = "",
            RoleLevelUpTime = "",
        };
        Singleton<GameLogin>.Instance.SubmitGameData(data);
    }
}
