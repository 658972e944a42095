using System.Collections.Generic;
using DaldanexDataLoader;

/// <summary>
/// 垃圾分类表，首次使用时从 Resources/Data/DICT_GARBAGE_TYPE 读入，按ID为键。
/// </summary>
public class DICT_GARBAGE_TYPE
{
    private static Dictionary<int, GARBAGE_TYPE_DATA> m_para;

    public static Dictionary<int, GARBAGE_TYPE_DATA> Para
    {
        get
        {
            if (m_para == null)
            {
                m_para = DataLoader.Load<GARBAGE_TYPE_DATA>("DICT_GARBAGE_TYPE");
            }
            return m_para;
        }
    }
}

/// <summary>
/// DICT_GARBAGE_TYPE表的一行：垃圾分类。
/// </summary>
public class GARBAGE_TYPE_DATA
{
    /// <summary>
    /// 分类id，GarbageType的值
    /// </summary>
    public int ID;

    /// <summary>
    /// 名称
    /// </summary>
    public string NAME;

    /// <summary>
    /// 说明
    /// </summary>
    public string DESCRIPTION;

    /// <summary>
    /// 图集目录
    /// </summary>
    public string TRASH_ATLAS;

    /// <summary>
    /// 分类页签图标名
    /// </summary>
    public string TRASH_ICON;

    /// <summary>
    /// 分类页签选中图标名
    /// </summary>
    public string TRASH_LIGHT;
}
