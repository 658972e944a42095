/*
 * One stand-alone pay entry. FillData shows the entry's RMB amount and hooks the button; a click
 * logs the entry ID and at once reports a successful purchase, tinting the button with
 * m_boughtColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using csproto;

public class UIPayStandAloneItem : DaldanexScrollGridItem
{
    public DaldanexButton m_payItemBtn;
    public Color m_boughtColor;
    PAY_STANDALONE_DATA m_Payitem;

    string m_orderID;
    public override void FillData(IList datas, int index)
    {
        m_Payitem = (PAY_STANDALONE_DATA) datas[index];
        m_payItemBtn.m_buttonText.Text = string.Format("￥ {0}", m_Payitem.RMB);
        // A listener is added on every FillData call.
        m_payItemBtn.m_button.onClick.AddListener(OnClick_Item);

    }

    private void OnClick_Item()
    {
        var orderID1 = m_Payitem.ID;
        Debug.LogError(orderID1.ToString());

        Debugger.LogWarning("单机支付逻辑");
        // No purchase flow runs here; the callback always receives true.
        BuyCallback(true, m_Payitem.ID.ToString());

    }

    private void BuyCallback(bool result, string id)
    {
        Debugger.Log("[dev]buy res{0}", result);
        if (result)
        {
            m_payItemBtn.SetDefaultColor(m_boughtColor);
        }
    }
}
