/*
 * Flattens one level row, either a normal LEVELS_DATA or a BOSS_LEVEL_DATA, into one read-only
 * shape that BattleSys and BossBattleSys hand to the game scene. Both constructors copy the ID,
 * time, garbage count, ink, target score, teacher and map name, and convert the garbage type array
 * through SetGarbageTypes.
 */
using UnityEngine;

/// <summary>
/// 关数据.
/// </summary>
public class LinkGameLevelData
{
    public LinkGameType GameType;

    public int LevelID { get; private set; }

    public int Time { get; private set; }

    public GarbageType[] GarbageTypes { get; private set; }

    public int GarbageCount { get; private set; }

    public int GarbageLevel { get; private set; }

    public bool IsShowCellBackground { get; private set; }

    public InkType InkType { get; private set; }

    public int TargetScore { get; private set; }

    public float[] Stars { get; private set; }

    public int TeacherID { get; private set; }

    public string MapName { get; private set; }

    public LinkGameLevelData(LEVELS_DATA levelData)
    {
        this.LevelID = levelData.ID;
        this.Time = levelData.TIME;
        // The raw GAME_TYPE integer is cast directly, and C# enum casts do not fail for values
        // outside LinkGameType.
        this.GameType = (LinkGameType) levelData.GAME_TYPE;

        this.GarbageCount = levelData.RUBBISH_COUNT;
        this.InkType = (InkType) levelData.INK;
        this.TargetScore = levelData.TARGET_SCORE;
        this.Stars = levelData.STARS;
        this.TeacherID = levelData.TEACHER;
        this.MapName = levelData.MAP_NAME;

        // Only a CELL_BACKGROUND of exactly 1 turns the background on; 0, 2 or any other value
        // leaves it off.
        this.IsShowCellBackground = levelData.CELL_BACKGROUND == 1;
        this.SetGarbageTypes(levelData.TRASH_TYPE);
        this.GarbageLevel = levelData.GARBAGE_LEVEL;
    }

    public LinkGameLevelData(BOSS_LEVEL_DATA bossLevelData)
    {
        this.LevelID = bossLevelData.ID;
        Time = bossLevelData.TIME;
        this.GameType = LinkGameType.Boss;

        this.GarbageCount = bossLevelData.GARBAGE_COUNT;
        this.InkType = (InkType) bossLevelData.INK;
        this.TargetScore = bossLevelData.TARGET_SCORE;
        // Boss rows carry no star thresholds, so Stars is an empty array rather than null, and
        // readers of its Length see 0.
        this.Stars = new float[]{};
        this.TeacherID = bossLevelData.TEACHER;
        this.MapName = bossLevelData.MAP_NAME;
        
        this.IsShowCellBackground = false;
        this.SetGarbageTypes(bossLevelData.TRASH_TYPE);
        GarbageLevel = bossLevelData.GARBAGE_LEVEL;
    }

    private void SetGarbageTypes(int[] garbageTypes)
    {
        // Each int is cast one to one. For example, a TRASH_TYPE of {1, 3} yields {(GarbageType)1,
        // (GarbageType)3}, and an empty array gives an empty GarbageTypes.
        this.GarbageTypes = new GarbageType[garbageTypes.Length];
        for (int i = 0; i < garbageTypes.Length; i++)
        {
            this.GarbageTypes[i] = (GarbageType)garbageTypes[i];
        }
    }
}
