using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 道具表，首次使用时从 Resources/Data/DICT_ITEMS 读入，按ID为键。
/// </summary>
public class DICT_ITEMS
{
    private static Dictionary<int, ITEMS_DATA> m_para;

    public static Dictionary<int, ITEMS_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<ITEMS_DATA>("DICT_ITEMS");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_ITEMS表的一行：道具。
/// </summary>
public class ITEMS_DATA
{
    /// <summary>
    /// 道具id
    /// </summary>
    public int ID;

    /// <summary>
    /// 道具类型，9为标题栏显示的资源
    /// </summary>
    public int TYPE;

    /// <summary>
    /// 名称
    /// </summary>
    public string NAME;

    /// <summary>
    /// 图集目录，道具为空
    /// </summary>
    public string ATLAS;

    /// <summary>
    /// Resources下的图标路径
    /// </summary>
    public string ICON;
}
