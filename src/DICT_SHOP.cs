using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 商店表，首次使用时从 Resources/Data/DICT_SHOP 读入，按ID为键。
/// </summary>
public class DICT_SHOP
{
    private static Dictionary<int, SHOP_DATA> m_para;

    public static Dictionary<int, SHOP_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<SHOP_DATA>("DICT_SHOP");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_SHOP表的一行：商品。
/// </summary>
public class SHOP_DATA
{
    /// <summary>
    /// 商品id
    /// </summary>
    public int ID;

    /// <summary>
    /// 商店分类，DICT_SHOP_TYPE的id
    /// </summary>
    public int TYPE;

    /// <summary>
    /// 购得的道具id
    /// </summary>
    public int REWARD;

    /// <summary>
    /// 购得数量
    /// </summary>
    public int REWARD_COUNT;

    /// <summary>
    /// 花费的道具id
    /// </summary>
    public int SPEND_ITEM;

    /// <summary>
    /// 花费数量
    /// </summary>
    public int PRICE;
}
