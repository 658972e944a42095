/// <summary>
/// Event keys of the ad network's answers, from 5000.
/// </summary>
public class EVENT
{
    public const int EVENT_AD_REWARD = 5000;
    public const int EVENT_AD_FAILED = 5001;
    public const int EVENT_AD_SKIPPED = 5002;
}
