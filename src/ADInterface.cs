/// <summary>
/// Names ad placements and defines an ad provider that shows one per placement.
/// </summary>
public enum AdScene
{
    None,
    Gifts, //礼包
    Revive, //复活
    Restart,
    NextLevel,
    ExitBattle,
    FillHearts, //增加体力
    LuckyDraw, //抽奖
}

public interface ADInterface
{

    void Init();
    void ShowAD(AdScene adScene);
}
