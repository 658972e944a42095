using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 充值表，首次使用时从 Resources/Data/DICT_PAY 读入，按ID为键。
/// </summary>
public class DICT_PAY
{
    private static Dictionary<int, PAY_DATA> m_para;

    public static Dictionary<int, PAY_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<PAY_DATA>("DICT_PAY");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_PAY表的一行：充值档位。
/// </summary>
public class PAY_DATA
{
    /// <summary>
    /// 商品id
    /// </summary>
    public int ID;

    /// <summary>
    /// 价格（元）
    /// </summary>
    public int RMB;
}
