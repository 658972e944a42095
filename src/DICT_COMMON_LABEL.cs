using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 通用文字表，首次使用时从 Resources/Data/DICT_COMMON_LABEL 读入，按ID为键。
/// </summary>
public class DICT_COMMON_LABEL
{
    private static Dictionary<int, COMMON_LABEL_DATA> m_para;

    public static Dictionary<int, COMMON_LABEL_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<COMMON_LABEL_DATA>("DICT_COMMON_LABEL");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_COMMON_LABEL表的一行：文字。
/// </summary>
public class COMMON_LABEL_DATA
{
    /// <summary>
    /// 文字id
    /// </summary>
    public int ID;

    /// <summary>
    /// 文字，可含{0}等格式位
    /// </summary>
    public string DESCRIPTION;
}
