/*
 * Holds saved progress for one achievement, which moves from NotFinish to Finished to Received.
 * UpdateAchievement promotes only from NotFinish, so a finished or received achievement keeps its
 * state while its value still changes.
 */
using UnityEngine;

[System.Serializable]
public class ObjAchievement : ObjBase {

    public int ID;
    public int CurValue;
    public AchievementState State;
    public AchievementType Type ;

    public ObjAchievement()
    {

    }

    public void UpdateAchievement(int value,int target)
    {
        CurValue = value;
        // Example: with target 10, a value of 12 while NotFinish gives Finished, but the same call
        // on a Received achievement only stores 12.
        if(State == AchievementState.NotFinish && CurValue >= target )
        {
            State = AchievementState.Finished;
        }
    }

    public void SetValue(int value)
    {
        CurValue = value;
    }

    public bool isReceived()
    {
        return State == AchievementState.Received;
    }

    public bool isFinished()
    {
        return State == AchievementState.Finished;
    }

    public void Recevied()
    {
        State = AchievementState.Received;
    }
    public void Finished()
    {
        State = AchievementState.Finished;
    }
}
[System.Serializable]
public enum AchievementState
{
    NotFinish,
    Finished,
    Received,
}
[System.Serializable]
public enum AchievementType
{
    None,
}
