using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 商店分类表，id 0 为“全部”页签，首次使用时从 Resources/Data/DICT_SHOP_TYPE 读入，按ID为键。
/// </summary>
public class DICT_SHOP_TYPE
{
    private static Dictionary<int, SHOP_TYPE_DATA> m_para;

    public static Dictionary<int, SHOP_TYPE_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<SHOP_TYPE_DATA>("DICT_SHOP_TYPE");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_SHOP_TYPE表的一行：商店分类。
/// </summary>
public class SHOP_TYPE_DATA
{
    /// <summary>
    /// 分类id，等于页签序号
    /// </summary>
    public int ID;

    /// <summary>
    /// 图集目录
    /// </summary>
    public string ATLAS;

    /// <summary>
    /// 页签图标名
    /// </summary>
    public string ICON;
}
