/// <summary>
/// 幸运抽奖的一个奖项，由Formula.GetLuckyDrawReward从奖项列表中随机抽取。
/// </summary>
public class LUCKY_DRAW_DATA
{
    /// <summary>
    /// 奖项id
    /// </summary>
    public int ID;
}
