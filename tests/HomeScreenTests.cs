/*
 * Drives the MainHome screen through the game's own state switches and checks what it shows. The
 * constructor registers BuildHome for the MainHome scene. Each load of that scene rebuilds the
 * screen and replaces m_home, m_gift and m_toast, so tests read them only after EnterHome.
 * SpritesSeen samples an animation's image to tell a cycling animation, which gives two sprites,
 * from a still one, which gives one. Each test ends by asserting that no script exception was
 * logged.
 */
using System.Collections.Generic;
using System.Reflection;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The MainHome scene: UIMainHome with its buttons, red dot and animation, the gift button, and the
/// toast tips (UITips) on the screen's root.
/// </summary>
[Collection("Game")]
public class HomeScreenTests
{
    readonly GameFixture m_fixture;
    UIMainHome m_home;
    UIGiftBtn m_gift;
    DaldanexTitleTips m_toast;

    public HomeScreenTests(GameFixture fixture)
    {
        m_fixture = fixture;
        fixture.OnScene("MainHome", BuildHome);
    }

    void BuildHome()
    {
        Sprite first = ResLoader.Load<Sprite>("Icons/icon_gold");
        Sprite last = ResLoader.Load<Sprite>("Icons/icon_diamond");
        m_home = Ui.Screen<UIMainHome>("UIMainHome");
        Transform panel = Ui.Panel(m_home);
        m_home.m_tips = Ui.TitleTips(panel);
        m_home.m_enterLevelsBtn = Ui.Button(panel, "Levels");
        m_home.m_enterSignBtn = Ui.Button(panel, "Sign");
        m_home.m_enterBagBtn = Ui.Button(panel, "Bag");
        m_home.m_enterShopBtn = Ui.Button(panel, "Shop");
        m_home.m_enterAchievementBtn = Ui.Button(panel, "Achievement");
        m_home.m_handBookRedDot = Ui.Image(panel, "RedDot");
        m_home.m_handbookAnim = Ui.Animation(panel, first, last);

        m_gift = Ui.Node("GiftBtn", panel).AddComponent<UIGiftBtn>();
        m_gift.m_button = Ui.Button(m_gift.transform);
        m_gift.m_leftTimeText = Ui.Text(m_gift.transform, "LeftTime");
        m_gift.m_hasNew = Ui.Image(m_gift.transform, "HasNew");
        m_gift.m_giftBtnAnim = Ui.Animation(m_gift.transform, first, last);

        UITips tips = Ui.Node("UITips", m_home.transform).AddComponent<UITips>();
        m_toast = Ui.TitleTips(tips.transform);
        // The toast starts hidden, and the toast test asserts this before its first event.
        m_toast.gameObject.SetActive(false);
        // UITips keeps m_titleTips non-public, so it is set by reflection. If the field were
        // renamed, GetField would return null and SetValue would throw here.
        typeof(UITips).GetField("m_titleTips", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tips, m_toast);
        Ui.Activate(m_home);
    }

    void EnterHome()
    {
        // Passing through Achievement means MainHome is always entered from another state. Its
        // scene then loads again and BuildHome reruns with the current player data.
        m_fixture.SwitchTo(EGameStateType.Achievement);
        m_fixture.SwitchTo(EGameStateType.MainHome);
    }

    HashSet<Sprite> SpritesSeen(DaldanexAnimation anim)
    {
        // Thirty frames go by first, then twenty single frames are sampled. A still image gives a
        // set of one sprite and a cycling one gives two.
        m_fixture.Frames(30);
        HashSet<Sprite> seen = new HashSet<Sprite>();
        for (int i = 0; i < 20; i++)
        {
            m_fixture.Frames(1);
            seen.Add(anim.m_image.m_image.sprite);
        }
        return seen;
    }

    [Fact]
    public void HomeShowsRedDotByHandBookAndItsFiveButtonsSwitchState()
    {
        // The shared player's list decides the red dot when the screen is entered. Empty hides the
        // dot and leaves the handbook animation still; one entry shows the dot and makes the
        // animation cycle.
        List<int> newTypes = Singleton<GamePlayer>.Instance.Obj.HandBook.AddNewGarbageTypes;
        newTypes.Clear();
        EnterHome();
        Assert.True(m_home.m_uiObj.activeSelf);
        Assert.False(m_home.m_handBookRedDot.gameObject.activeSelf);
        Assert.Single(SpritesSeen(m_home.m_handbookAnim));

        newTypes.Add(2);
        EnterHome();
        // The list is cleared right after entering, since the red dot was already decided on entry
        // and the player outlives this test.
        newTypes.Clear();
        Assert.True(m_home.m_handBookRedDot.gameObject.activeSelf);
        Assert.Equal(2, SpritesSeen(m_home.m_handbookAnim).Count);

        string[] scenes = { "Level", "Sign", "Bag", "Shop", "Achievement" };
        for (int i = 0; i < scenes.Length; i++)
        {
            // The array is rebuilt inside the loop because each return to MainHome reloads the
            // scene and BuildHome gives m_home new buttons. The old buttons belong to the unloaded
            // screen.
            DaldanexButton[] buttons = { m_home.m_enterLevelsBtn, m_home.m_enterSignBtn, m_home.m_enterBagBtn, m_home.m_enterShopBtn, m_home.m_enterAchievementBtn };
            buttons[i].m_button.onClick.Invoke();
            // Button i must make the scene at the same index active within 30 frames. For example,
            // the Bag button at i = 2 must make Bag the active scene.
            m_fixture.FramesUntil(() => SceneManager.GetActiveScene().name == scenes[i], 30);
            m_fixture.SwitchTo(EGameStateType.MainHome);
        }
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void ToastEventShowsItsTextAndHidesAfterTwoSecondsFromTheLastShow()
    {
        EnterHome();
        Assert.False(m_toast.gameObject.activeSelf);
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventIDSys.Idel_ToastTips, "背包已满"));
        Assert.True(m_toast.gameObject.activeSelf);
        Assert.Equal("背包已满", m_toast.Tips);
        // At a FrameTime of 1/60 s, 90 frames are 1.5 s. The toast is still shown, and the second
        // event restarts its timer.
        m_fixture.Frames(90);
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventIDSys.Idel_ToastTips, "背包已满"));
        m_fixture.Frames(90);
        // This is 3 s after the first show but only 1.5 s after the second, so the timer runs from
        // the last show. Sixty more frames make 2.5 s and hide the toast.
        Assert.True(m_toast.gameObject.activeSelf);
        m_fixture.Frames(60);
        Assert.False(m_toast.gameObject.activeSelf);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void GiftButtonCountsDownFromLastAdTimeAndTheReadyButtonPlaysTheAdAndRestarts()
    {
        ObjPlayer player = Singleton<GamePlayer>.Instance.Obj;
        // Stamping the last ad at now starts a 30-minute wait. The pattern allows up to ten
        // seconds to pass before the text is read.
        player.LastGiftAdTime = Singleton<Formula>.Instance.CurrentTimeStamp();
        EnterHome();
        Assert.Matches("^29:5[0-9]$", m_gift.m_leftTimeText.Text);
        Assert.False(m_gift.m_hasNew.gameObject.activeSelf);
        // Clicking while the countdown runs shows a toast instead of an ad.
        m_gift.m_button.m_button.onClick.Invoke();
        Assert.True(m_toast.gameObject.activeSelf);
        Assert.Equal("礼包马上就来！", m_toast.Tips);

        // One second left of the 30 minutes: the countdown restarts from the saved time.
        player.LastGiftAdTime = Singleton<Formula>.Instance.CurrentTimeStamp() - 30 * 60 + 1;
        GameSystem.EventMgr.TriggerEvent(new GameEvent(EventIDSys.GiftAD_GiftHide));
        m_fixture.Frames(1);
        // With one second left the label reads 00:00. Within 120 frames it must switch to the
        // ready label, with the new-gift mark shown and the animation cycling.
        Assert.Equal("00:00", m_gift.m_leftTimeText.Text);
        m_fixture.FramesUntil(() => m_gift.m_leftTimeText.Text == "礼包", 120);
        Assert.True(m_gift.m_hasNew.gameObject.activeSelf);
        Assert.Equal(2, SpritesSeen(m_gift.m_giftBtnAnim).Count);

        m_gift.m_button.m_button.onClick.Invoke();
        int now = Singleton<Formula>.Instance.CurrentTimeStamp();
        // The click saved the player. Loading it back from the XML save under ObjBase.g_identifier
        // must show the ad time set to the click's second, or the second before if the clock
        // ticked between the click and now.
        ObjPlayer saved = SaveGame.Load<ObjPlayer>(ObjBase.g_identifier, null, new SaveGameXmlSerializer());
        Assert.InRange(saved.LastGiftAdTime, now - 1, now);
        m_fixture.Frames(1);
        // One frame later the countdown restarts near the full 30 minutes, allowing up to two
        // seconds to have passed.
        Assert.Matches("^(30:00|29:5[89])$", m_gift.m_leftTimeText.Text);
        Assert.False(m_gift.m_hasNew.gameObject.activeSelf);
        // The time is zeroed because the GamePlayer singleton is shared with the tests that run
        // after this one.
        player.LastGiftAdTime = 0;
        m_fixture.AssertNoExceptions();
    }
}
