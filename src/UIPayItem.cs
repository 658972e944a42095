/*
 * Displays one pay entry in the scroll grid. FillData casts the entry at index to PAY_DATA and
 * shows its RMB amount after a yuan sign on the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIPayItem : DaldanexScrollGridItem
{
    public DaldanexButton m_payItemBtn;
    PAY_DATA m_Payitem;

    public override void FillData(IList datas, int index)
    {
        m_Payitem = (PAY_DATA) datas[index];
        m_payItemBtn.m_buttonText.Text = string.Format("￥ {0}", m_Payitem.RMB);
    }
}
