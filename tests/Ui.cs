using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test-side builders of the widgets, standing in for the scenes' saved objects. A screen is built
/// inactive (Screen), its widgets are added under its m_uiObj and wired, item templates are made
/// with Template, then Activate wakes it, as a loaded scene would.
/// </summary>
public static class Ui
{
    /// <summary>A new GameObject under parent (null: a root), active in itself.</summary>
    public static GameObject Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// An inactive root with screen T and its m_uiObj child "Panel" (hidden unless visible), under
    /// which the screen's widgets go. Call Activate once its fields are wired.
    /// </summary>
    public static T Screen<T>(string name, bool visible = false) where T : UIBase
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        T screen = root.AddComponent<T>();
        screen.m_uiObj = Node("Panel", root.transform);
        screen.m_uiObj.SetActive(visible);
        return screen;
    }

    /// <summary>The m_uiObj transform of a screen, the parent of its widgets.</summary>
    public static Transform Panel(UIBase screen)
    {
        return screen.m_uiObj.transform;
    }

    /// <summary>Activates a screen's root: Awake runs now, Start on the next frame.</summary>
    public static void Activate(Component screen)
    {
        screen.transform.root.gameObject.SetActive(true);
    }

    /// <summary>
    /// An inactive item template with component T (a prefab for a grid, tab or title bar). Keep it
    /// out of the grid it feeds: the grid's copies are activated, the template stays inactive.
    /// </summary>
    public static T Template<T>(Transform parent, string name = null) where T : Component
    {
        GameObject go = Node(name ?? typeof(T).Name, parent);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>A DaldanexText on its own Text.</summary>
    public static DaldanexText Text(Transform parent, string name = "Text")
    {
        GameObject go = Node(name, parent);
        DaldanexText text = go.AddComponent<DaldanexText>();
        text.m_text = go.AddComponent<Text>();
        return text;
    }

    /// <summary>A DaldanexImage on its own Image.</summary>
    public static DaldanexImage Image(Transform parent, string name = "Image")
    {
        GameObject go = Node(name, parent);
        DaldanexImage image = go.AddComponent<DaldanexImage>();
        image.m_image = go.AddComponent<Image>();
        return image;
    }

    /// <summary>A DaldanexButton: Image + Button on one object, child label "Text" and child "Icon".</summary>
    public static DaldanexButton Button(Transform parent, string name = "Button")
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        DaldanexButton button = go.AddComponent<DaldanexButton>();
        button.m_button = go.AddComponent<Button>();
        button.m_buttonText = Text(go.transform);
        button.m_buttonIcon = Image(go.transform, "Icon");
        return button;
    }

    /// <summary>A DaldanexIcon with child images "Icon" and "Border" and labels "Name" and "Count".</summary>
    public static DaldanexIcon Icon(Transform parent, string name = "Icon")
    {
        GameObject go = Node(name, parent);
        DaldanexIcon icon = go.AddComponent<DaldanexIcon>();
        icon.m_border = Image(go.transform, "Border");
        icon.m_icon = Image(go.transform, "Icon");
        icon.m_nameLabel = Text(go.transform, "Name");
        icon.m_countLabel = Text(go.transform, "Count");
        return icon;
    }

    /// <summary>A frame animation on its own image, showing the given frames.</summary>
    public static DaldanexAnimation Animation(Transform parent, params Sprite[] frames)
    {
        DaldanexImage image = Image(parent, "Animation");
        DaldanexAnimation anim = image.gameObject.AddComponent<DaldanexAnimation>();
        anim.m_image = image;
        anim.m_frames = frames;
        return anim;
    }

    /// <summary>A DaldanexTitleTips with its label "Text".</summary>
    public static DaldanexTitleTips TitleTips(Transform parent, string name = "Tips")
    {
        GameObject go = Node(name, parent);
        DaldanexTitleTips tips = go.AddComponent<DaldanexTitleTips>();
        tips.m_tipsLabel = Text(go.transform);
        return tips;
    }

    /// <summary>A DaldanexPopupFrame, inactive until its Show.</summary>
    public static DaldanexPopupFrame PopupFrame(Transform parent, string name = "PopupFrame")
    {
        GameObject go = Node(name, parent);
        go.SetActive(false);
        return go.AddComponent<DaldanexPopupFrame>();
    }

    /// <summary>A DaldanexInput on its own InputField.</summary>
    public static DaldanexInput Input(Transform parent, string name = "Input")
    {
        GameObject go = Node(name, parent);
        DaldanexInput input = go.AddComponent<DaldanexInput>();
        input.m_input = go.AddComponent<InputField>();
        return input;
    }

    /// <summary>A DaldanexMask on its own Image.</summary>
    public static DaldanexMask Mask(Transform parent, string name = "Mask")
    {
        GameObject go = Node(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<DaldanexMask>();
    }

    /// <summary>A DaldanexToggle on its own Toggle (off).</summary>
    public static DaldanexToggle Toggle(Transform parent, string name = "Toggle")
    {
        GameObject go = Node(name, parent);
        DaldanexToggle toggle = go.AddComponent<DaldanexToggle>();
        toggle.m_toggle = go.AddComponent<Toggle>();
        return toggle;
    }

    /// <summary>A DaldanexSlider on its own Slider (0..1).</summary>
    public static DaldanexSlider Slider(Transform parent, string name = "Slider")
    {
        GameObject go = Node(name, parent);
        DaldanexSlider slider = go.AddComponent<DaldanexSlider>();
        slider.m_slider = go.AddComponent<Slider>();
        return slider;
    }

    /// <summary>A DaldanexSwitch: Button on its object, child image "On"; click with m_button.onClick.Invoke().</summary>
    public static DaldanexSwitch Switch(Transform parent, string name = "Switch")
    {
        GameObject go = Node(name, parent);
        // Inactive while wiring: the switch hooks its button in Awake.
        go.SetActive(false);
        go.AddComponent<Image>();
        DaldanexSwitch sw = go.AddComponent<DaldanexSwitch>();
        sw.m_button = go.AddComponent<Button>();
        sw.m_onImage = Image(go.transform, "On");
        go.SetActive(true);
        return sw;
    }

    /// <summary>An empty DaldanexGrid.</summary>
    public static DaldanexGrid Grid(Transform parent, string name = "Grid")
    {
        return Node(name, parent).AddComponent<DaldanexGrid>();
    }

    /// <summary>A DaldanexScrollGrid with child grid "Grid", making its items from itemPrefab (a Template).</summary>
    public static DaldanexScrollGrid ScrollGrid(Transform parent, DaldanexScrollGridItem itemPrefab, string name = "ScrollGrid")
    {
        GameObject go = Node(name, parent);
        DaldanexScrollGrid grid = go.AddComponent<DaldanexScrollGrid>();
        grid.m_grid = Grid(go.transform);
        grid.m_itemPrefab = itemPrefab;
        return grid;
    }

    /// <summary>
    /// An inactive tab item template T with its Button and highlight image "HighLight"; add and wire
    /// its own fields, then pass it to Tab.
    /// </summary>
    public static T TabItem<T>(Transform parent) where T : DaldanexTabItem
    {
        T item = Template<T>(parent);
        item.gameObject.AddComponent<Image>();
        item.m_button = item.gameObject.AddComponent<Button>();
        item.m_selectHighLight = Image(item.transform, "HighLight");
        return item;
    }

    /// <summary>A DaldanexTab with child grid "Grid", making its tabs from tabPrefab (see TabItem).</summary>
    public static DaldanexTab Tab(Transform parent, DaldanexTabItem tabPrefab, string name = "Tab")
    {
        GameObject go = Node(name, parent);
        DaldanexTab tab = go.AddComponent<DaldanexTab>();
        tab.m_grid = Grid(go.transform);
        tab.m_tabPrefab = tabPrefab;
        return tab;
    }

    /// <summary>
    /// A UISystemTitlebar for the screen of that state (its DICT_GAME_SYSTEM_INFO id): title,
    /// return button, resource grid and a resource item template with icon, count and buy button.
    /// </summary>
    public static UISystemTitlebar Titlebar(Transform parent, EGameStateType type)
    {
        GameObject go = Node("Titlebar", parent);
        UISystemTitlebar bar = go.AddComponent<UISystemTitlebar>();
        bar.m_uiObj = go;
        bar.m_type = type;
        bar.m_titleLabel = Text(go.transform, "Title");
        bar.m_returnBtn = Button(go.transform, "Return");
        bar.m_resourceParent = Grid(go.transform, "Resources");
        UIResourceItem item = Template<UIResourceItem>(go.transform);
        item.m_uiObj = item.gameObject;
        item.m_icon = Image(item.transform, "Icon");
        item.m_count = Text(item.transform, "Count");
        item.m_buyBtn = Button(item.transform, "Buy");
        bar.m_resourcePrefab = item;
        return bar;
    }

    /// <summary>The components T of a grid's items, in order.</summary>
    public static T[] Items<T>(DaldanexGrid grid)
    {
        return grid.GetComponentsInChildren<T>();
    }
}
