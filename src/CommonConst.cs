public class CommonConst
{
    /// <summary>
    /// 初始生命值
    /// </summary>
    public const int INIT_HEART_COUNT = 10;
    /// <summary>
    /// 最大生命值
    /// </summary>
    public const int HEART_MAX_COUNT = 10;
    /// <summary>
    /// 生成一个生命值需要多少时间,单位:秒
    /// </summary>
    public const int GENERATE_HEART_TIME = 5 * 60;
}
