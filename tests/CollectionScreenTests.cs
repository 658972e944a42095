/*
 * Builds the Bag, Shop and Achievement screens by hand whenever the fixture loads those scenes,
 * because a loaded scene has no objects of its own. Each screen's fields are wired to nodes made
 * by the Ui helper. The constructor registers one builder per scene name with OnScene, and Enter
 * always passes through MainHome first. Tests set up the player's handbook, bag or achievements,
 * enter a state and read the items the grids produced. They press buttons by invoking onClick and
 * compare labels and sprite names with the game's tables.
 */
using System.Collections.Generic;
using System.Reflection;
using BayatGames.SaveGameFree;
using BayatGames.SaveGameFree.Serializers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The Bag, Shop and Achievement scenes: UIBag (handbook tabs), UIShop with its title bar, and
/// UIAchievement.
/// </summary>
[Collection("Game")]
public class CollectionScreenTests
{
    readonly GameFixture m_fixture;
    /// <summary>
    /// These are set by the builders when their scene loads and point at the newest screen of each
    /// kind.
    /// </summary>
    UIBag m_bag;
    UIShop m_shop;
    UIAchievement m_achievement;
    UISystemTitlebar m_achievementTitlebar;

    public CollectionScreenTests(GameFixture fixture)
    {
        m_fixture = fixture;
        fixture.OnScene("Bag", BuildBag);
        fixture.OnScene("Shop", BuildShop);
        fixture.OnScene("Achievement", BuildAchievement);
    }

    void BuildBag()
    {
        m_bag = Ui.Screen<UIBag>("UIBag");
        Transform panel = Ui.Panel(m_bag);
        m_bag.m_titlebar = Ui.Titlebar(panel, EGameStateType.Bag);
        UIBagTab tab = Ui.TabItem<UIBagTab>(panel);
        tab.m_tabIcon = Ui.Image(tab.transform, "TabIcon");
        tab.m_hasNew = Ui.Image(tab.transform, "HasNew");
        m_bag.m_bagTab = Ui.Tab(panel, tab);
        UIBagItem item = Ui.Template<UIBagItem>(panel);
        item.m_itemIcon = Ui.Icon(item.transform);
        item.m_button = Ui.Button(item.transform);
        // The four border sprites are private fields of UIBagItem, set by reflection in order:
        // green, blue, red and yellow get the recyclable, wet, harmful and dry light sprites.
        string[] borders = { "m_greenSprite", "m_blueSprite", "m_redSprite", "m_yellowSprite" };
        string[] lights = { "trash_recyclable_light", "trash_wet_light", "trash_harmful_light", "trash_dry_light" };
        for (int i = 0; i < borders.Length; i++)
        {
            typeof(UIBagItem).GetField(borders[i], BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(item, ResLoader.Load<Sprite>("Atlas/Garbage/" + lights[i]));
        }
        // The content node holds the type name and description texts and the scroll grid made from
        // the item template.
        UIBagContent content = Ui.Node("Content", panel).AddComponent<UIBagContent>();
        content.m_typeName = Ui.Text(content.transform, "TypeName");
        content.m_typeDescription = Ui.Text(content.transform, "TypeDescription");
        content.m_bagScrollGrid = Ui.ScrollGrid(content.transform, item);
        m_bag.m_bagContent = content;
        Ui.Activate(m_bag);
    }

    void BuildShop()
    {
        m_shop = Ui.Screen<UIShop>("UIShop");
        Transform panel = Ui.Panel(m_shop);
        m_shop.m_titlebar = Ui.Titlebar(panel, EGameStateType.Shop);
        UIShopTab tab = Ui.TabItem<UIShopTab>(panel);
        tab.m_tabIcon = Ui.Image(tab.transform, "TabIcon");
        m_shop.m_shopTab = Ui.Tab(panel, tab);
        UIShopItem item = Ui.Template<UIShopItem>(panel);
        item.m_shopItemIcon = Ui.Icon(item.transform);
        item.m_buyBtn = Ui.Button(item.transform, "Buy");
        m_shop.m_content = Ui.Node("Content", panel).AddComponent<UIShopContent>();
        m_shop.m_content.m_shopScrollGrid = Ui.ScrollGrid(m_shop.m_content.transform, item);
        Ui.Activate(m_shop);
    }

    void BuildAchievement()
    {
        m_achievement = Ui.Screen<UIAchievement>("UIAchievement");
        Transform panel = Ui.Panel(m_achievement);
        m_achievementTitlebar = Ui.Titlebar(panel, EGameStateType.Achievement);
        UIAchievementItem item = Ui.Template<UIAchievementItem>(panel);
        item.m_rewardIcon = Ui.Icon(item.transform);
        // The achievement template also gets a claim button, a finished mark, three texts and a
        // progress slider, which the tests read per row.
        item.m_adBtn = Ui.Button(item.transform, "Claim");
        item.m_finished = Ui.Image(item.transform, "Finished");
        item.m_title = Ui.Text(item.transform, "Title");
        item.m_description = Ui.Text(item.transform, "Description");
        item.m_processLabel = Ui.Text(item.transform, "Process");
        item.m_processSlider = Ui.Slider(item.transform);
        m_achievement.m_scrollGrid = Ui.ScrollGrid(panel, item);
        Ui.Activate(m_achievement);
    }

    void Enter(EGameStateType state)
    {
        m_fixture.SwitchTo(EGameStateType.MainHome);
        m_fixture.SwitchTo(state);
    }

    /// <summary>
    /// Gives null for an image with no sprite, so the assertions can compare sprite names directly.
    /// </summary>
    static string SpriteName(DaldanexImage image)
    {
        return image.m_image.sprite == null ? null : image.m_image.sprite.name;
    }

    [Fact]
    public void BagTabsListCollectedGarbageOfTheirTypeAndSelectingClearsTheNewFlag()
    {
        ObjHandBook handBook = Singleton<GamePlayer>.Instance.Obj.HandBook;
        handBook.Garbages.Clear();
        handBook.AddNewGarbageTypes.Clear();
        // Garbage 1002 shows under the first tab and 2001 and 2003 under the second; after entry
        // the new-type list holds only 2, so showing the first tab cleared type 1.
        handBook.AddGarbage(1002);
        handBook.AddGarbage(2001);
        handBook.AddGarbage(2003);
        Enter(EGameStateType.Bag);

        UIBagTab[] tabs = Ui.Items<UIBagTab>(m_bag.m_bagTab.m_grid);
        // Tabs come as recyclable, wet, harmful and dry, and only the first is highlighted, with
        // its light sprite.
        Assert.Equal(new[] { "trash_recyclable", "trash_wet", "trash_harmful", "trash_dry" }, System.Array.ConvertAll(tabs, t => SpriteName(t.m_tabIcon)));
        Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(tabs, t => t.m_selectHighLight.gameObject.activeSelf));
        Assert.Equal("trash_recyclable_light", SpriteName(tabs[0].m_selectHighLight));
        Assert.Equal("可回收物", m_bag.m_bagContent.m_typeName.Text);
        UIBagItem[] items = Ui.Items<UIBagItem>(m_bag.m_bagContent.m_bagScrollGrid.m_grid);
        Assert.Single(items);
        Assert.Equal("塑料瓶", items[0].m_itemIcon.Name);
        Assert.Equal("trash_recyclable", SpriteName(items[0].m_itemIcon.m_icon));
        Assert.Equal("trash_recyclable_light", SpriteName(items[0].m_itemIcon.m_border));
        Assert.Equal(new[] { 2 }, handBook.AddNewGarbageTypes);
        Assert.False(tabs[0].m_hasNew.gameObject.activeSelf);
        Assert.True(tabs[1].m_hasNew.gameObject.activeSelf);

        // Clicking the second tab refills the grid with the wet garbage, clears that tab's new
        // flag and writes the save, as the load below shows.
        tabs[1].m_button.onClick.Invoke();
        items = Ui.Items<UIBagItem>(m_bag.m_bagContent.m_bagScrollGrid.m_grid);
        Assert.Equal(new[] { "果皮", "菜叶" }, System.Array.ConvertAll(items, i => i.m_itemIcon.Name));
        Assert.Equal("trash_wet_light", SpriteName(items[1].m_itemIcon.m_border));
        Assert.Equal("湿垃圾", m_bag.m_bagContent.m_typeName.Text);
        Assert.False(tabs[1].m_hasNew.gameObject.activeSelf);
        Assert.Empty(handBook.AddNewGarbageTypes);
        // Reads the save straight through SaveGameFree with the XML serializer and the player's
        // identifier, so the check covers what was written and not only what is in memory.
        ObjPlayer saved = SaveGame.Load<ObjPlayer>(ObjBase.g_identifier, null, new SaveGameXmlSerializer());
        Assert.Empty(saved.HandBook.AddNewGarbageTypes);
        Assert.Equal(3, saved.HandBook.Garbages.Count);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void ShopFirstTabHoldsEveryItemAndAnotherTabOnlyItsType()
    {
        Enter(EGameStateType.Shop);
        UIShopTab[] tabs = Ui.Items<UIShopTab>(m_shop.m_shopTab.m_grid);
        Assert.Equal(new[] { "tab_all", "tab_prop", "tab_resource" }, System.Array.ConvertAll(tabs, t => SpriteName(t.m_tabIcon)));
        UIShopItem[] items = Ui.Items<UIShopItem>(m_shop.m_content.m_shopScrollGrid.m_grid);
        // The first tab lists every shop entry, so the count equals the size of DICT_SHOP.Para.
        Assert.Equal(DICT_SHOP.Para.Count, items.Length);
        Assert.Equal("提示", items[0].m_shopItemIcon.Name);

        // The third tab shows two entries; the second reads x1000 with the gold icon, and its buy
        // button reads 20 with the diamond icon.
        tabs[2].m_button.onClick.Invoke();
        items = Ui.Items<UIShopItem>(m_shop.m_content.m_shopScrollGrid.m_grid);
        Assert.Equal(new[] { "体力", "金币" }, System.Array.ConvertAll(items, i => i.m_shopItemIcon.Name));
        Assert.Equal("x1000", items[1].m_shopItemIcon.m_countLabel.Text);
        Assert.Equal("icon_gold", SpriteName(items[1].m_shopItemIcon.m_icon));
        Assert.Equal("20", items[1].m_buyBtn.m_buttonText.Text);
        Assert.Equal("icon_diamond", SpriteName(items[1].m_buyBtn.m_buttonIcon));
        tabs[1].m_button.onClick.Invoke();
        // The second tab holds four entries.
        Assert.Equal(4, Ui.Items<UIShopItem>(m_shop.m_content.m_shopScrollGrid.m_grid).Length);
        m_fixture.AssertNoExceptions();
    }

    static string[] Counts(UISystemTitlebar bar)
    {
        // Reads the count text of each resource item under the title bar.
        return System.Array.ConvertAll(Ui.Items<UIResourceItem>(bar.m_resourceParent), r => r.m_count.Text);
    }

    [Fact]
    public void TitlebarShowsSystemTitleAndThePlayersType9ResourcesAndReturnsHome()
    {
        ObjPlayer player = Singleton<GamePlayer>.Instance.Obj;
        List<ObjItem> items = player.Bag.Items;
        // The bag is replaced by a single ObjItem(1, 1234, 9), so gold shows 1234 and diamonds 0;
        // the old list is kept to restore later.
        player.Bag.Items = new List<ObjItem> { new ObjItem(1, 1234, 9) };
        Enter(EGameStateType.Shop);
        UISystemTitlebar bar = m_shop.m_titlebar;
        Assert.Equal("商店", bar.m_titleLabel.Text);
        UIResourceItem[] resources = Ui.Items<UIResourceItem>(bar.m_resourceParent);
        Assert.Equal(new[] { "icon_gold", "icon_diamond" }, System.Array.ConvertAll(resources, r => SpriteName(r.m_icon)));
        Assert.Equal(new[] { "1234", "0" }, Counts(bar));

        // UpdateItem(2, 56) adds the second resource, so the Bag title bar then shows 1234 and 56.
        player.UpdateItem(2, 56);
        Enter(EGameStateType.Bag);
        Assert.Equal("图鉴", m_bag.m_titlebar.m_titleLabel.Text);
        Assert.Equal(new[] { "1234", "56" }, Counts(m_bag.m_titlebar));
        Enter(EGameStateType.Achievement);
        Assert.Equal("成就", m_achievementTitlebar.m_titleLabel.Text);
        // The bag is restored before leaving, so later tests see the original items.
        player.Bag.Items = items;
        // The return button leads back to MainHome; four frames let the load happen, since the
        // stub's SceneManager applies loads on a later frame.
        m_achievementTitlebar.m_returnBtn.m_button.onClick.Invoke();
        m_fixture.Frames(4);
        Assert.Equal("MainHome", SceneManager.GetActiveScene().name);
        m_fixture.AssertNoExceptions();
    }

    [Fact]
    public void AchievementsShowEachRowsProgressAndClaimRefreshes()
    {
        ObjPlayer player = Singleton<GamePlayer>.Instance.Obj;
        // Three saved achievements with ids 1, 3 and 5 produce five rows, and rows without a saved
        // entry show 0 progress: 2/3, 0/6, 4/4, 0/12, 7/7.
        player.Achievements = new List<ObjAchievement>
        {
            new ObjAchievement { ID = 1, CurValue = 2, State = AchievementState.NotFinish },
            new ObjAchievement { ID = 3, CurValue = 4, State = AchievementState.Finished },
            new ObjAchievement { ID = 5, CurValue = 7, State = AchievementState.Received },
        };
        Enter(EGameStateType.Achievement);
        UIAchievementItem[] rows = Ui.Items<UIAchievementItem>(m_achievement.m_scrollGrid.m_grid);
        Assert.Equal(new[] { "2/3", "0/6", "4/4", "0/12", "7/7" }, System.Array.ConvertAll(rows, r => r.m_processLabel.Text));
        Assert.Equal(2f / 3f, rows[0].m_processSlider.m_slider.value, 3);
        Assert.Equal("闯关达人Lv1", rows[0].m_title.Text);
        Assert.Equal("图鉴收集4种垃圾", rows[2].m_description.Text);
        Assert.Equal("x2", rows[2].m_rewardIcon.m_countLabel.Text);
        Assert.Equal("icon_hint", SpriteName(rows[2].m_rewardIcon.m_icon));
        // Every row but the received one shows a claim button; the received row shows the finished
        // mark instead.
        Assert.Equal(new[] { true, true, true, true, false }, System.Array.ConvertAll(rows, r => r.m_adBtn.gameObject.activeSelf));
        Assert.True(rows[4].m_finished.gameObject.activeSelf);
        // A finished row can be claimed; an unfinished one cannot.
        Assert.True(rows[2].m_adBtn.m_button.interactable);
        Assert.False(rows[0].m_adBtn.m_button.interactable);

        // The first achievement is raised to 3 before row 2 is claimed; row 0 then reads 3/3,
        // which shows the claim rebuilt every row.
        player.Achievements[0].CurValue = 3;
        rows[2].m_adBtn.m_button.onClick.Invoke();
        rows = Ui.Items<UIAchievementItem>(m_achievement.m_scrollGrid.m_grid);
        Assert.Equal("3/3", rows[0].m_processLabel.Text);
        // Clearing the achievements leaves later tests starting with none.
        player.Achievements = new List<ObjAchievement>();
        m_fixture.AssertNoExceptions();
    }
}
