using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 关卡表，首次使用时从 Resources/Data/DICT_LEVELS 读入，按ID为键。
/// </summary>
public class DICT_LEVELS
{
    private static Dictionary<int, LEVELS_DATA> m_para;

    public static Dictionary<int, LEVELS_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<LEVELS_DATA>("DICT_LEVELS");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_LEVELS表的一行：关卡。
/// </summary>
public class LEVELS_DATA
{
    /// <summary>
    /// 关卡id
    /// </summary>
    public int ID;

    /// <summary>
    /// 通过后解锁本关的关卡id，0为无前置
    /// </summary>
    public int REQUIRE;

    /// <summary>
    /// 限时（秒）
    /// </summary>
    public int TIME;

    /// <summary>
    /// 玩法，LinkGameType的值
    /// </summary>
    public int GAME_TYPE;

    /// <summary>
    /// 垃圾数量
    /// </summary>
    public int RUBBISH_COUNT;

    /// <summary>
    /// 垃圾表现，InkType的值
    /// </summary>
    public int INK;

    /// <summary>
    /// 目标分数
    /// </summary>
    public int TARGET_SCORE;

    /// <summary>
    /// 一、二、三星所需的目标分数比例
    /// </summary>
    public float[] STARS;

    /// <summary>
    /// 引导id，0为无引导
    /// </summary>
    public int TEACHER;

    /// <summary>
    /// 地图名
    /// </summary>
    public string MAP_NAME;

    /// <summary>
    /// 1为显示格子背景
    /// </summary>
    public int CELL_BACKGROUND;

    /// <summary>
    /// 出现的垃圾分类，GarbageType的值
    /// </summary>
    public int[] TRASH_TYPE;

    /// <summary>
    /// 垃圾难度等级
    /// </summary>
    public int GARBAGE_LEVEL;
}
