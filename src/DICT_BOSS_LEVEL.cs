using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// BOSS关卡表，首次使用时从 Resources/Data/DICT_BOSS_LEVEL 读入，按ID为键。
/// </summary>
public class DICT_BOSS_LEVEL
{
    private static Dictionary<int, BOSS_LEVEL_DATA> m_para;

    public static Dictionary<int, BOSS_LEVEL_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<BOSS_LEVEL_DATA>("DICT_BOSS_LEVEL");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_BOSS_LEVEL表的一行：BOSS关卡。
/// </summary>
public class BOSS_LEVEL_DATA
{
    /// <summary>
    /// BOSS关卡id
    /// </summary>
    public int ID;

    /// <summary>
    /// 需先通过的BOSS关卡id，0为无前置
    /// </summary>
    public int REQUIRE;

    /// <summary>
    /// 解锁所需的绿色能量（各关星数之和）
    /// </summary>
    public int REQUIRE_ENERGY;

    /// <summary>
    /// 限时（秒）
    /// </summary>
    public int TIME;

    /// <summary>
    /// 垃圾数量
    /// </summary>
    public int GARBAGE_COUNT;

    /// <summary>
    /// 垃圾表现，InkType的值
    /// </summary>
    public int INK;

    /// <summary>
    /// 目标分数
    /// </summary>
    public int TARGET_SCORE;

    /// <summary>
    /// 引导id，0为无引导
    /// </summary>
    public int TEACHER;

    /// <summary>
    /// 地图名
    /// </summary>
    public string MAP_NAME;

    /// <summary>
    /// 出现的垃圾分类，GarbageType的值
    /// </summary>
    public int[] TRASH_TYPE;

    /// <summary>
    /// 垃圾难度等级
    /// </summary>
    public int GARBAGE_LEVEL;
}
