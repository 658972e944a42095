using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 垃圾表，首次使用时从 Resources/Data/DICT_GARBAGE 读入，按ID为键。
/// </summary>
public class DICT_GARBAGE
{
    private static Dictionary<int, GARBAGE_DATA> m_para;

    public static Dictionary<int, GARBAGE_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<GARBAGE_DATA>("DICT_GARBAGE");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_GARBAGE表的一行：垃圾。
/// </summary>
public class GARBAGE_DATA
{
    /// <summary>
    /// 垃圾id
    /// </summary>
    public int ID;

    /// <summary>
    /// 垃圾分类，GarbageType的值
    /// </summary>
    public int TYPE;

    /// <summary>
    /// 名称
    /// </summary>
    public string NAME;

    /// <summary>
    /// 图集目录
    /// </summary>
    public string ATLAS;

    /// <summary>
    /// 图标名
    /// </summary>
    public string ICON;
}
