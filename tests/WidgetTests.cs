/*
 * Exercises a set of UI widgets end to end: a scroll grid, a tab strip, an on/off switch, a sprite
 * animation and the static text translation lookup. Most tests build a throwaway hierarchy under a
 * fresh root, act on it, assert on the resulting children and flags, then destroy the root. Each
 * test ends by checking the shared fixture for exceptions logged while it ran.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit does not run tests in one collection in parallel, which matters here because they share
/// the fixture and the static LANGUAGE setting.
/// </summary>
[Collection("Game")]
public class WidgetTests
{
    readonly GameFixture m_fixture;

    public WidgetTests(GameFixture fixture)
    {
        m_fixture = fixture;
    }

    [Fact]
    public void ScrollGridReplacesItsItemsWithOnePerDatumFilledInOrder()
    {
        GameObject root = Ui.Node("Root", null);
        UIPayItem template = Ui.Template<UIPayItem>(root.transform);
        template.m_payItemBtn = Ui.Button(template.transform);
        DaldanexScrollGrid grid = Ui.ScrollGrid(root.transform, template);

        // The first fill is discarded on purpose; a child count of two afterwards shows the second
        // call replaced the earlier items instead of appending to them.
        grid.CreateChildren<UIPayItem>(new List<PAY_DATA>(DICT_PAY.Para.Values));
        grid.CreateChildren<UIPayItem>(new List<PAY_DATA> { new PAY_DATA { ID = 7, RMB = 12 }, new PAY_DATA { ID = 8, RMB = 30 } });

        Assert.Equal(2, grid.m_grid.transform.childCount);
        UIPayItem[] items = Ui.Items<UIPayItem>(grid.m_grid);
        // Each item's button text is built from its RMB value, so 12 becomes "￥ 12", and order
        // follows the input list.
        Assert.Equal(new[] { "￥ 12", "￥ 30" }, new[] { items[0].m_payItemBtn.m_buttonText.Text, items[1].m_payItemBtn.m_buttonText.Text });
        Assert.All(items, item => Assert.True(item.gameObject.activeInHierarchy));
        // The template must stay inactive and under root rather than being moved into the grid or
        // shown as a clone.
        Assert.False(template.gameObject.activeSelf);
        Assert.Equal(root.transform, template.transform.parent);
        Object.Destroy(root);
        m_fixture.Frames(1);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void TabSelectsByIndexOrClickHighlightsOnlyThatTabAndCallsOnSwitch()
    {
        GameObject root = Ui.Node("Root", null);
        UIServerListTab template = Ui.TabItem<UIServerListTab>(root.transform);
        template.m_zoneName = Ui.Text(template.transform);
        DaldanexTab tab = Ui.Tab(root.transform, template);
        List<int> switched = new List<int>();

        // As with the grid, the two-tab call is overwritten by the three-tab call, whose second
        // argument is null.
        tab.SetTabs<UIServerListTab>(new List<string> { "x", "y" });
        tab.SetTabs<UIServerListTab>(new List<string> { "A", "B", "C" }, null);
        // The handler is attached only after building, so just the three selections below are
        // recorded.
        tab.onSwitch = switched.Add;
        UIServerListTab[] tabs = Ui.Items<UIServerListTab>(tab.m_grid);
        Assert.Equal(new[] { "A", "B", "C" }, System.Array.ConvertAll(tabs, t => t.m_zoneName.Text));
        Assert.All(tabs, t => Assert.False(t.m_selectHighLight.gameObject.activeSelf));

        // Trace: Index = 1 reports 1, clicking tab 2 reports 2, then Index = 2 on the already
        // selected tab reports 2 again.
        tab.Index = 1;
        tabs[2].m_button.onClick.Invoke();
        tab.Index = 2;

        Assert.Equal(new[] { 1, 2, 2 }, switched);
        Assert.Equal(2, tab.Index);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(tabs, t => t.m_selectHighLight.gameObject.activeSelf));
        Object.Destroy(root);
        m_fixture.Frames(1);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void SwitchFlipsAndReportsOnClickOnlyAndAnimationLoopsOrStops()
    {
        GameObject root = Ui.Node("Root", null);
        DaldanexSwitch sw = Ui.Switch(root.transform);
        List<bool> reported = new List<bool>();
        // Set before the handler is attached, so it is not recorded.
        sw.Value = true;
        sw.onValueChange = reported.Add;
        sw.m_button.onClick.Invoke();
        sw.m_button.onClick.Invoke();
        // Setting Value in code after the two clicks adds nothing to the list, which stays false
        // then true.
        sw.Value = false;
        Assert.Equal(new[] { false, true }, reported);
        Assert.False(sw.m_onImage.gameObject.activeSelf);

        // Backslash and forward slash paths are both used for the resource lookup.
        Sprite first = ResLoader.Load<Sprite>("Icons\\icon_gold");
        Sprite last = ResLoader.Load<Sprite>("Icons/icon_diamond");
        DaldanexAnimation once = Ui.Animation(root.transform, first, last);
        DaldanexAnimation loop = Ui.Animation(root.transform, first, last);
        once.Play(DaldanexAnimation.PlayMode.PlayOnce);
        loop.Play(DaldanexAnimation.PlayMode.PlayLoop);
        // A loop starts on its first sprite as soon as it is played.
        Assert.Same(first, loop.m_image.m_image.sprite);
        // After this wait, the play-once animation is expected to sit on its last sprite, while
        // the loop keeps cycling through two sprites.
        m_fixture.Frames(30);
        HashSet<Sprite> onceSeen = new HashSet<Sprite>();
        HashSet<Sprite> loopSeen = new HashSet<Sprite>();
        for (int i = 0; i < 20; i++)
        {
            m_fixture.Frames(1);
            onceSeen.Add(once.m_image.m_image.sprite);
            loopSeen.Add(loop.m_image.m_image.sprite);
        }
        Assert.Equal(new[] { last }, onceSeen);
        Assert.Equal(2, loopSeen.Count);
        Object.Destroy(root);
        m_fixture.Frames(1);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void TranslationFollowsLanguageAndFallsBackToTheSource()
    {
        try
        {
            Assert.Equal("第{0}天", DaldanexTextLocalization.GetTranslageText("第{0}天"));
            DaldanexTextLocalization.LANGUAGE = LANGUAGE.ENGLISN;
            Assert.Equal("Day {0}", DaldanexTextLocalization.GetTranslageText("第{0}天"));
            // Text with no entry comes back unchanged.
            Assert.Equal("没有的文字", DaldanexTextLocalization.GetTranslageText("没有的文字"));
            DaldanexTextLocalization.LANGUAGE = LANGUAGE.TRADITIONAL_CHINESE;
            Assert.Equal("累計簽到{0}天", DaldanexTextLocalization.GetTranslageText("累计签到{0}天"));
        }
        finally
        {
            // LANGUAGE is static, so it is restored even when an assertion fails, keeping later
            // tests on the default.
            DaldanexTextLocalization.LANGUAGE = LANGUAGE.SIMPLIED_CHINESE;
        }
        m_fixture.AssertNoExceptions();
    }
}
