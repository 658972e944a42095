using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 成就类型表，首次使用时从 Resources/Data/DICT_ACHIEVEMENT_TYPE 读入，按ID为键。
/// </summary>
public class DICT_ACHIEVEMENT_TYPE
{
    private static Dictionary<int, ACHIEVEMENT_TYPE_DATA> m_para;

    public static Dictionary<int, ACHIEVEMENT_TYPE_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<ACHIEVEMENT_TYPE_DATA>("DICT_ACHIEVEMENT_TYPE");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_ACHIEVEMENT_TYPE表的一行：成就类型。
/// </summary>
public class ACHIEVEMENT_TYPE_DATA
{
    /// <summary>
    /// 类型id
    /// </summary>
    public int ID;

    /// <summary>
    /// 名称，{0}为成就等级
    /// </summary>
    public string NAME;

    /// <summary>
    /// 说明，{0}为目标值
    /// </summary>
    public string DESCRIPTION;
}
