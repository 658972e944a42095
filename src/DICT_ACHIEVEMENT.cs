using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 成就表，首次使用时从 Resources/Data/DICT_ACHIEVEMENT 读入，按ID为键。
/// </summary>
public class DICT_ACHIEVEMENT
{
    private static Dictionary<int, ACHIEVEMENT_DATA> m_para;

    public static Dictionary<int, ACHIEVEMENT_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<ACHIEVEMENT_DATA>("DICT_ACHIEVEMENT");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_ACHIEVEMENT表的一行：成就。
/// </summary>
public class ACHIEVEMENT_DATA
{
    /// <summary>
    /// 成就id
    /// </summary>
    public int ID;

    /// <summary>
    /// 成就类型，DICT_ACHIEVEMENT_TYPE的id
    /// </summary>
    public int TYPE;

    /// <summary>
    /// 成就等级，填入类型名称的{0}
    /// </summary>
    public int LEVEL;

    /// <summary>
    /// 目标值，填入类型说明的{0}
    /// </summary>
    public int TARGET;

    /// <summary>
    /// 奖励类型，1为道具
    /// </summary>
    public int REWARD_TYPE;

    /// <summary>
    /// 奖励道具id
    /// </summary>
    public int REWARD_ITEM;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int REWARD_COUNT;
}
