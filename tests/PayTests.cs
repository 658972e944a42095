/*
 * Drives the Pay and PayStandAlone screens through the shared game fixture and checks what reaches
 * the SDKInterface singleton. The constructor registers one builder per scene with the fixture.
 * Each builder makes its screen inactive, wires the buttons and a scroll grid fed by an item
 * template, then activates it so Awake sees wired fields. The Pay tests log in through
 * LoginScreens first, and xUnit disposes that helper after each test. PayOnce notes the order
 * count before clicking and ticks frames until the list grows, so it returns exactly the order
 * that click produced.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PayTests : IDisposable
{
    /// <summary>
    /// Collection fixture shared by every class in the "Game" collection, so the scene, singletons
    /// and logs carry over from earlier tests.
    /// </summary>
    readonly GameFixture m_game;
    readonly LoginScreens m_login;
    /// <summary>
    /// Set by the Pay scene builder; it stays null until the fixture has loaded that scene.
    /// </summary>
    UIPay m_pay;
    UIPayStandAlone m_standAlone;

    public PayTests(GameFixture game)
    {
        m_game = game;
        m_login = new LoginScreens(game);
        game.OnScene("Pay", () =>
        {
            // Passing true makes m_uiObj active from the start, unlike the Setting and Sign
            // screens, which begin hidden.
            m_pay = Ui.Screen<UIPay>("UIPay", true);
            Transform p = Ui.Panel(m_pay);
            m_pay.m_titlebar = Ui.Titlebar(p, EGameStateType.Pay);
            m_pay.m_payBtn = Ui.Button(p, "Pay");
            m_pay.m_submitRoleDataBtn = Ui.Button(p, "Submit");
            // The template sits under the screen root, not under the grid, so Ui.Items on the grid
            // returns only the copies made from it.
            UIPayItem item = Ui.Template<UIPayItem>(m_pay.transform);
            item.m_payItemBtn = Ui.Button(item.transform);
            m_pay.m_payItemSg = Ui.ScrollGrid(p, item);
            Ui.Activate(m_pay);
        });
        game.OnScene("PayStandAlone", () =>
        {
            m_standAlone = Ui.Screen<UIPayStandAlone>("UIPayStandAlone", true);
            Transform p = Ui.Panel(m_standAlone);
            m_standAlone.m_titlebar = Ui.Titlebar(p, EGameStateType.PayStandAlone);
            UIPayStandAloneItem item = Ui.Template<UIPayStandAloneItem>(m_standAlone.transform);
            item.m_payItemBtn = Ui.Button(item.transform);
            // The same grey that the stand-alone test expects on a clicked item.
            item.m_boughtColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            m_standAlone.m_payItemSg = Ui.ScrollGrid(p, item);
            Ui.Activate(m_standAlone);
        });
    }

    public void Dispose()
    {
        m_login.Dispose();
    }

    /// <summary>Clicks pay and ticks until the billing stand-in has one more order.</summary>
    SDKOrder PayOnce()
    {
        // The count is also the index of the next order: with 3 orders before the click, the new
        // one is Orders[3].
        int orders = SDKInterface.Instance.Orders.Count;
        LoginScreens.Click(m_pay.m_payBtn);
        // The order arrives some frames after the click, not during it, so the method waits rather
        // than reading the list at once.
        m_game.FramesUntil(() => SDKInterface.Instance.Orders.Count > orders);
        return SDKInterface.Instance.Orders[orders];
    }

    [Fact]
    public void PayGoesThroughTheServerToBillingWhichAnswersUnpaidUnlessThePlayerPays()
    {
        m_login.EnterGame();
        // Captured before switching screens so the order's UserId can be compared with this
        // login's U8ID.
        LoginParams login = Singleton<PayBase>.Instance.Param;
        m_game.SwitchTo(EGameStateType.Pay);

        UIPayItem[] items = Ui.Items<UIPayItem>(m_pay.m_payItemSg.m_grid);
        // Four price labels, in grid order.
        Assert.Equal(new[] { "￥ 1", "￥ 6", "￥ 30", "￥ 68" }, Array.ConvertAll(items, i => i.m_payItemBtn.m_buttonText.Text));

        SDKOrder order = PayOnce();
        Assert.Equal("30000002", order.ProductId);
        Assert.Equal(login.U8ID, order.UserId);
        // No payment was confirmed, so the order comes back unpaid and only the failure line is
        // logged.
        Assert.False(order.Paid);
        Assert.True(m_login.Logged("PayFailed msg = 未支付"));
        Assert.False(m_login.Logged("PaySuccess!"));

        // Arms a single paid answer for the next order.
        SDKInterface.Instance.ConfirmNextPayment();
        Assert.True(PayOnce().Paid);
        Assert.True(m_login.Logged("PaySuccess!"));
        // Only that one: the next order is unpaid again.
        Assert.False(PayOnce().Paid);

        LoginScreens.Click(m_pay.m_submitRoleDataBtn);
        // The newest entry is the one this click submitted.
        SDKRoleData role = SDKInterface.Instance.RoleData[SDKInterface.Instance.RoleData.Count - 1];
        Assert.Equal("bbb", role.RoleName);
        Assert.Equal(1000, role.MoneyNum);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void PayBaseWithoutLoginParamsRefusesTheServersOrder()
    {
        m_login.EnterGame();
        // With Param null, PayBase has to stop before any order reaches the SDK.
        Singleton<PayBase>.Instance.Param = null;
        m_game.SwitchTo(EGameStateType.Pay);
        int orders = SDKInterface.Instance.Orders.Count;

        LoginScreens.Click(m_pay.m_payBtn);
        m_game.FramesUntil(() => m_login.Logged("登陆数据为空，无法支付！"));
        // Two more frames, so a late order would have landed before the count is compared.
        m_game.Frames(2);

        Assert.Equal(orders, SDKInterface.Instance.Orders.Count);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void StandAloneListsItsPricesAndTintsTheClickedItem()
    {
        m_game.SwitchTo(EGameStateType.PayStandAlone);
        // Start runs on the frame after activation, so one frame passes before the grid is read.
        m_game.Frames(1);
        UIPayStandAloneItem[] items = Ui.Items<UIPayStandAloneItem>(m_standAlone.m_payItemSg.m_grid);
        Assert.Equal(new[] { "￥ 6", "￥ 12", "￥ 30" }, Array.ConvertAll(items, i => i.m_payItemBtn.m_buttonText.Text));
        // Item 0's colour is kept to prove that only the clicked item changes.
        Color before = items[0].m_payItemBtn.m_button.image.color;

        // Invokes onClick directly, without going through an event system.
        items[1].m_payItemBtn.m_button.onClick.Invoke();

        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), items[1].m_payItemBtn.m_button.image.color);
        Assert.Equal(before, items[0].m_payItemBtn.m_button.image.color);
        Assert.NotEqual(before, items[1].m_payItemBtn.m_button.image.color);
        m_game.AssertNoExceptions();
    }
}
