using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 单机充值表，首次使用时从 Resources/Data/DICT_PAY_STANDALONE 读入，按ID为键。
/// </summary>
public class DICT_PAY_STANDALONE
{
    private static Dictionary<int, PAY_STANDALONE_DATA> m_para;

    public static Dictionary<int, PAY_STANDALONE_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<PAY_STANDALONE_DATA>("DICT_PAY_STANDALONE");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_PAY_STANDALONE表的一行：单机充值档位。
/// </summary>
public class PAY_STANDALONE_DATA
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
