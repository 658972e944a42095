using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 签到表，首次使用时从 Resources/Data/DICT_SIGN_ACTIVITY 读入，按ID为键。
/// </summary>
public class DICT_SIGN_ACTIVITY
{
    private static Dictionary<int, SIGN_ACTIVITY_DATA> m_para;

    public static Dictionary<int, SIGN_ACTIVITY_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<SIGN_ACTIVITY_DATA>("DICT_SIGN_ACTIVITY");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_SIGN_ACTIVITY表的一行：签到日。
/// </summary>
public class SIGN_ACTIVITY_DATA
{
    /// <summary>
    /// 签到id
    /// </summary>
    public int ID;

    /// <summary>
    /// 第几天
    /// </summary>
    public int DAY;

    /// <summary>
    /// 奖励类型，1为道具
    /// </summary>
    public int REWARD_TYPE;

    /// <summary>
    /// 奖励道具id
    /// </summary>
    public int REWARD;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int REWARD_COUNT;
}
