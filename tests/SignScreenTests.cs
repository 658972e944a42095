/*
 * Builds the Sign screen when its scene loads and checks the claim of today's sign-in reward,
 * either by the plain button or by a rewarded ad. EnterSignUnsigned empties the player's sign
 * records and then opens Sign from MainHome, so the screen shows an unclaimed day whatever earlier
 * tests did. GoldCount reads item 1 from a player object. The first test also loads the player
 * back from disk with the XML serializer, to prove the claim was saved and not only kept in
 * memory.
 */
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The Sign scene: UISign with one UISignItem cell per DICT_SIGN_ACTIVITY row.
/// </summary>
[Collection("Game")]
public class SignScreenTests
{
    readonly GameFixture m_fixture;
    UISign m_sign;
    UISystemTitlebar m_titlebar;

    public SignScreenTests(GameFixture fixture)
    {
        m_fixture = fixture;
        fixture.OnScene("Sign", BuildSign);
    }

    void BuildSign()
    {
        m_sign = Ui.Screen<UISign>("UISign");
        Transform panel = Ui.Panel(m_sign);
        m_titlebar = Ui.Titlebar(panel, EGameStateType.Sign);
        UISignItem cell = Ui.Template<UISignItem>(panel);
        cell.m_day = Ui.Text(cell.transform, "Day");
        cell.m_icon = Ui.Icon(cell.transform);
        cell.m_recived = Ui.Image(cell.transform, "Received");
        m_sign.m_signItemGrid = Ui.ScrollGrid(panel, cell);
        m_sign.m_btnGrid = Ui.Grid(panel, "Buttons");
        m_sign.m_receiveBtn = Ui.Button(m_sign.m_btnGrid.transform, "Receive");
        m_sign.m_AdBtn = Ui.Button(m_sign.m_btnGrid.transform, "Ad");
        m_sign.m_doubleTips = Ui.Text(panel, "DoubleTips");
        m_sign.m_receivedTips = Ui.Text(panel, "ReceivedTips");
        Ui.Activate(m_sign);
    }

    /// <summary>Nothing signed yet, so today's sign-in is allowed whatever ran before.</summary>
    void EnterSignUnsigned()
    {
        // With no records, today counts as unsigned.
        Singleton<GamePlayer>.Instance.Obj.Sign.SignRecords = new List<ObjSignRecord>();
        // Going through MainHome makes Sign a fresh switch after the records were cleared.
        m_fixture.SwitchTo(EGameStateType.MainHome);
        m_fixture.SwitchTo(EGameStateType.Sign);
    }

    static int GoldCount(ObjPlayer player)
    {
        // FindItem returns null when the player holds none, which counts as 0.
        ObjItem gold = player.FindItem(1);
        return gold == null ? 0 : gold.Count;
    }

    [Fact]
    public void ReceiveAddsTheDaysRewardSavesHidesTheButtonAndMarksTheCell()
    {
        EnterSignUnsigned();
        UISignItem[] cells = Ui.Items<UISignItem>(m_sign.m_signItemGrid.m_grid);
        Assert.Equal("签到", m_titlebar.m_titleLabel.Text);
        // One cell per sign-in row: 7 days.
        Assert.Equal(7, cells.Length);
        Assert.Equal("第1天", cells[0].m_day.Text);
        Assert.Equal("icon_gold", cells[0].m_icon.m_icon.m_image.sprite.name);
        // Day 1 gives 100 gold.
        Assert.Equal("x100", cells[0].m_icon.m_countLabel.Text);
        Assert.True(m_sign.m_btnGrid.gameObject.activeSelf);
        Assert.True(m_sign.m_doubleTips.gameObject.activeSelf);
        Assert.False(cells[0].m_recived.gameObject.activeSelf);
        int before = GoldCount(Singleton<GamePlayer>.Instance.Obj);

        // One frame so Start has run before the click.
        m_fixture.Frames(1);
        m_sign.m_receiveBtn.m_button.onClick.Invoke();

        Assert.Equal(before + 100, GoldCount(Singleton<GamePlayer>.Instance.Obj));
        // The save is read back with the same identifier and serializer, to prove the claim
        // reached disk.
        ObjPlayer saved = SaveGame.Load<ObjPlayer>(ObjBase.g_identifier, null, new SaveGameXmlSerializer());
        Assert.Equal(before + 100, GoldCount(saved));
        Assert.Single(saved.Sign.SignRecords);
        Assert.False(m_sign.m_btnGrid.gameObject.activeSelf);
        Assert.True(m_sign.m_receivedTips.gameObject.activeSelf);
        Assert.True(cells[0].m_recived.gameObject.activeSelf);
        Assert.False(cells[1].m_recived.gameObject.activeSelf);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void AdButtonGivesTwiceTheCountOnlyForAWatchedAdAndBackEventReturnsHome()
    {
        EnterSignUnsigned();
        int before = GoldCount(Singleton<GamePlayer>.Instance.Obj);
        // The ad is skipped this time, and finally restores the static flag for later tests.
        Together.TGSDK.ViewerWatchesToEnd = false;
        try
        {
            m_sign.m_AdBtn.m_button.onClick.Invoke();
        }
        finally
        {
            Together.TGSDK.ViewerWatchesToEnd = true;
        }
        // A skipped ad gives nothing, and the buttons stay so the day can still be claimed.
        Assert.Equal(before, GoldCount(Singleton<GamePlayer>.Instance.Obj));
        Assert.True(m_sign.m_btnGrid.gameObject.activeSelf);

        m_sign.m_AdBtn.m_button.onClick.Invoke();
        // A watched ad doubles the reward: 2 × 100 = 200.
        Assert.Equal(before + 200, GoldCount(Singleton<GamePlayer>.Instance.Obj));
        Assert.False(m_sign.m_btnGrid.gameObject.activeSelf);

        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventIDSys.SignClick_SignBackClick));
        // Four frames for the scene change before the active scene is checked.
        m_fixture.Frames(4);
        Assert.Equal("MainHome", SceneManager.GetActiveScene().name);
        m_fixture.AssertNoExceptions();
    }
}
