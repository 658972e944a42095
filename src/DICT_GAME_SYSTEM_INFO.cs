/*
 * Holds the system-info table: the first read of Para loads it through DataLoader into a static
 * field, and later reads return that stored dictionary, keyed by row ID.
 */
using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 系统信息表，按界面的EGameStateType取值，首次使用时从 Resources/Data/DICT_GAME_SYSTEM_INFO 读入，按ID为键。
/// </summary>
public class DICT_GAME_SYSTEM_INFO
{
    private static Dictionary<int, GAME_SYSTEM_INFO_DATA> m_para;

    public static Dictionary<int, GAME_SYSTEM_INFO_DATA> Para
    {
        get
        {
            // Null means no load has stored a table yet.
            if (m_para == null)
            {
                m_para = DataLoader.Load<GAME_SYSTEM_INFO_DATA>("DICT_GAME_SYSTEM_INFO");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_GAME_SYSTEM_INFO表的一行：系统。
/// </summary>
public class GAME_SYSTEM_INFO_DATA
{
    /// <summary>
    /// (int)EGameStateType
    /// </summary>
    public int ID;

    /// <summary>
    /// 标题栏显示的系统名
    /// </summary>
    public string NAME;
}
