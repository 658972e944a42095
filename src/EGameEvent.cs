/// <summary>
/// Event keys of the bag, achievement and battle screens, from 4000.
/// </summary>
public class EGameEvent
{
    public const int ShowBag = 4000;
    public const int HideBag = 4001;
    public const int AddBagItem = 4002;

    public const int ShowAchievement = 4010;
    public const int AchievementReceive = 4011;
    public const int AchievementUpdate = 4012;

    public const int BattlePrepareStart = 4020;
    public const int BossBattlePrepareStart = 4021;
}
