/*
 * Checks GamePlayer's progress rules against the loaded data tables, with levels chained through
 * REQUIRE, the predecessor's ID (0 for the first). Boss levels open on total green energy from
 * level stars, and also on a pass of the boss named in their own REQUIRE. The level and battle
 * states are checked through the events they raise, whose LinkGameLevelData must mirror the chosen
 * table row. Hearts and lucky draws are timed by shifting their stored timestamps back in seconds
 * rather than waiting. The last test checks the tables' cross-references and sprite paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Player progress through GamePlayer on the shipped tables, and the level and battle states.
/// Each test starts from a fresh ObjPlayer.
/// </summary>
[Collection("Game")]
public class ProgressTests
{
    readonly GameFixture m_game;

    public ProgressTests(GameFixture game)
    {
        m_game = game;
    }

    /// <summary>
    /// Tests assign Player.Obj, so every GamePlayer call below acts on that new record.
    /// </summary>
    static GamePlayer Player
    {
        get { return Singleton<GamePlayer>.Instance; }
    }

    [Fact]
    public void PassingLevelsUnlocksTheNextLevelAndABossLevelAndIsSaved()
    {
        Player.Obj = new ObjPlayer();
        // Among boss levels needing no other boss, the one needing the least energy; the loop
        // stops as soon as that amount is reached.
        BOSS_LEVEL_DATA firstBoss = DICT_BOSS_LEVEL.Para.Values.Where(b => b.REQUIRE == 0).OrderBy(b => b.REQUIRE_ENERGY).First();
        // The chain's head, the row with REQUIRE 0, is unlocked by hand before the loop starts.
        int level = DICT_LEVELS.Para.Values.First(l => l.REQUIRE == 0).ID;
        Player.Obj.Levels.LevelUnlock(level);

        // Three stars a level until the green energy reaches the first boss level's need.
        while (Player.Obj.Levels.GetAllGreenEnergy() < firstBoss.REQUIRE_ENERGY)
        {
            // Until the energy is enough, the boss level has no record at all.
            Assert.Null(Player.Obj.BossLevels.FindBossLevelRecord(firstBoss.ID));
            Player.EnterLevel(level);
            Assert.Equal(level, Player.Obj.Levels.SelectLevel);
            // Entering a level clears its new flag.
            Assert.False(Player.Obj.Levels.FindLevelRecord(level).IsNewLevel);
            Player.LevelPassed(level, 1200, 3);

            // The following level is the row whose REQUIRE is the current ID; First throws if the
            // chain ends before the energy goal is met.
            int next = DICT_LEVELS.Para.Values.First(l => l.REQUIRE == level).ID;
            ObjLevelRecord nextRecord = Player.Obj.Levels.FindLevelRecord(next);
            Assert.Equal(LevelState.Unlock, nextRecord.LevelState);
            Assert.True(nextRecord.IsNewLevel);
            // Only the one next level is open; the rest of the chain stays locked.
            Assert.Equal(1, Player.Obj.Levels.Levels.Count(l => l.LevelState == LevelState.Unlock));
            level = next;
        }
        ObjBossLevelRecord boss = Player.Obj.BossLevels.FindBossLevelRecord(firstBoss.ID);
        Assert.Equal(LevelState.Unlock, boss.LevelState);
        Assert.True(boss.IsNewLevel);

        // A fresh load from the save gives the same progress back.
        int passed = Player.Obj.Levels.Levels.Count(l => l.LevelState == LevelState.Paseed);
        Player.Obj = new ObjPlayer();
        // Works only if LevelPassed has already written the progress to the save.
        Singleton<GameSaver>.Instance.Load();
        Assert.Equal(passed, Player.Obj.Levels.Levels.Count(l => l.LevelState == LevelState.Paseed));
        ObjLevelRecord first = Player.Obj.Levels.FindLevelRecord(DICT_LEVELS.Para.Values.First(l => l.REQUIRE == 0).ID);
        // Best values from the first pass: 3 stars and a score of 1200.
        Assert.Equal(3, first.BestStars);
        Assert.Equal(1200, first.BestScore);
        // After the loop, level is the one past the last pass: unlocked, not passed.
        Assert.Equal(LevelState.Unlock, Player.Obj.Levels.FindLevelRecord(level).LevelState);
        Assert.Equal(LevelState.Unlock, Player.Obj.BossLevels.FindBossLevelRecord(firstBoss.ID).LevelState);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void ABossLevelWithARequiredBossWaitsForThatPassAsWellAsTheEnergy()
    {
        Player.Obj = new ObjPlayer();
        // REQUIRE here is a key into DICT_BOSS_LEVEL; the indexer below throws if it is missing.
        BOSS_LEVEL_DATA chained = DICT_BOSS_LEVEL.Para.Values.First(b => b.REQUIRE != 0);
        BOSS_LEVEL_DATA required = DICT_BOSS_LEVEL.Para[chained.REQUIRE];

        // Every level at three stars: enough energy for the chained boss level.
        foreach (LEVELS_DATA ld in DICT_LEVELS.Para.Values)
        {
            // Passes every row without entering or unlocking it first.
            Player.LevelPassed(ld.ID, 1000, 3);
        }
        Assert.True(Player.Obj.Levels.GetAllGreenEnergy() >= chained.REQUIRE_ENERGY);
        // Energy alone opens the required boss level, while the chained one still has no record.
        Assert.Equal(LevelState.Unlock, Player.Obj.BossLevels.FindBossLevelRecord(required.ID).LevelState);
        Assert.Null(Player.Obj.BossLevels.FindBossLevelRecord(chained.ID));

        Player.EnterBossLevel(required.ID);
        Assert.False(Player.Obj.BossLevels.FindBossLevelRecord(required.ID).IsNewLevel);
        // Passing the required boss level is the second condition, so the chained one opens now.
        Player.BossLevelPassed(required.ID, 800);
        Assert.Equal(LevelState.Paseed, Player.Obj.BossLevels.FindBossLevelRecord(required.ID).LevelState);
        Assert.Equal(LevelState.Unlock, Player.Obj.BossLevels.FindBossLevelRecord(chained.ID).LevelState);

        // Passing again with a lower score keeps the best one, and the pass stays recorded.
        Player.BossLevelPassed(required.ID, 500);
        ObjBossLevelRecord record = Player.Obj.BossLevels.FindBossLevelRecord(required.ID);
        // Score keeps the latest result, 500, and BestScore keeps the higher one, 800.
        Assert.Equal(500, record.Score);
        Assert.Equal(800, record.BestScore);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void LevelAndBattleStatesRaiseTheirEventsWithTheSelectedLevelsData()
    {
        Player.Obj = new ObjPlayer();
        // raised collects the keys of the show events, and data maps each prepare-event key to its
        // payload.
        var raised = new List<int>();
        var data = new Dictionary<int, LinkGameLevelData>();
        GameEventHandle onShow = evt => { raised.Add(evt.GetKey()); return false; };
        GameEventHandle onPrepare = evt => { data[evt.GetKey()] = (LinkGameLevelData)evt.GetParam1(); return false; };
        GameSystem.EventMgr.AddListener(EventIDSys.Level_Show, onShow);
        GameSystem.EventMgr.AddListener(EventIDSys.BossLevel_BossLevelLoaded, onShow);
        GameSystem.EventMgr.AddListener(EGameEvent.BattlePrepareStart, onPrepare);
        GameSystem.EventMgr.AddListener(EGameEvent.BossBattlePrepareStart, onPrepare);
        // The listeners are detached in finally so they cannot outlive this test on the shared
        // EventMgr.
        try
        {
            m_game.SwitchTo(EGameStateType.Level);
            m_game.FramesUntil(() => raised.Contains(EventIDSys.Level_Show));

            // The last row, so a match cannot come from a default first row.
            LEVELS_DATA level = DICT_LEVELS.Para.Values.Last();
            Player.EnterLevel(level.ID);
            m_game.SwitchTo(EGameStateType.Battle);
            m_game.FramesUntil(() => data.ContainsKey(EGameEvent.BattlePrepareStart));
            LinkGameLevelData battle = data[EGameEvent.BattlePrepareStart];
            Assert.Equal(level.ID, battle.LevelID);
            Assert.Equal(level.TIME, battle.Time);
            Assert.Equal((LinkGameType)level.GAME_TYPE, battle.GameType);
            Assert.Equal(level.RUBBISH_COUNT, battle.GarbageCount);
            Assert.Equal(level.STARS, battle.Stars);
            Assert.Equal(level.TRASH_TYPE, battle.GarbageTypes.Select(t => (int)t).ToArray());
            // A CELL_BACKGROUND of 1 means the background is shown.
            Assert.Equal(level.CELL_BACKGROUND == 1, battle.IsShowCellBackground);

            m_game.SwitchTo(EGameStateType.BossLevel);
            m_game.FramesUntil(() => raised.Contains(EventIDSys.BossLevel_BossLevelLoaded));

            BOSS_LEVEL_DATA boss = DICT_BOSS_LEVEL.Para.Values.Last();
            Player.EnterBossLevel(boss.ID);
            m_game.SwitchTo(EGameStateType.BossBattle);
            m_game.FramesUntil(() => data.ContainsKey(EGameEvent.BossBattlePrepareStart));
            LinkGameLevelData bossBattle = data[EGameEvent.BossBattlePrepareStart];
            Assert.Equal(boss.ID, bossBattle.LevelID);
            Assert.Equal(LinkGameType.Boss, bossBattle.GameType);
            Assert.Equal(boss.GARBAGE_COUNT, bossBattle.GarbageCount);
            Assert.Equal(boss.TARGET_SCORE, bossBattle.TargetScore);
            // A boss battle has no star thresholds.
            Assert.Empty(bossBattle.Stars);
            Assert.Equal(boss.TRASH_TYPE, bossBattle.GarbageTypes.Select(t => (int)t).ToArray());
        }
        finally
        {
            GameSystem.EventMgr.DetachListener(EventIDSys.Level_Show, onShow);
            GameSystem.EventMgr.DetachListener(EventIDSys.BossLevel_BossLevelLoaded, onShow);
            GameSystem.EventMgr.DetachListener(EGameEvent.BattlePrepareStart, onPrepare);
            GameSystem.EventMgr.DetachListener(EGameEvent.BossBattlePrepareStart, onPrepare);
        }
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void HeartsRefillOneEachFiveMinutesUpToTen()
    {
        Player.Obj = new ObjPlayer();
        ObjHeart heart = Player.Obj.Heart;
        Player.SpendHeart(3);
        // A fresh player has 10 hearts; 10 - 3 = 7.
        Assert.Equal(7, heart.GetHearts());
        int tickStart = heart.FirstSpendTime;
        // A nonzero FirstSpendTime marks a running refill tick, and 0 means it is stopped.
        Assert.True(tickStart > 0);

        // Spending again below full keeps the running tick.
        Player.SpendHeart(1);
        Assert.Equal(tickStart, heart.FirstSpendTime);

        // 610 s on: two hearts back, and the 10 s already gone count toward the next one.
        heart.FirstSpendTime = tickStart - 610;
        Assert.Equal(8, heart.GetHearts());
        Assert.Equal(tickStart - 10, heart.FirstSpendTime);
        // 8 hearts fall short of 9.
        Assert.False(heart.CheckHeartEnough(9));

        // Long enough for more than the missing hearts: full, never above ten, tick stopped.
        heart.FirstSpendTime -= 10 * 300;
        Assert.Equal(10, heart.GetHearts());
        Assert.Equal(0, heart.FirstSpendTime);
        Assert.True(heart.CheckHeartEnough(10));

        // Hearts given as a gift below full leave the running tick as it is.
        Player.SpendHeart(3);
        tickStart = heart.FirstSpendTime;
        heart.AddHeart(2, true);
        Assert.Equal(9, heart.GetHearts());
        Assert.Equal(tickStart, heart.FirstSpendTime);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void LuckyDrawsAreRefusedOnceUsedUpTheSameDayAndRefillOnALaterDay()
    {
        Player.Obj = new ObjPlayer();
        ObjLuckyDraw draw = Player.Obj.LuckyDraw;
        // The daily allowance of a fresh player.
        int daily = draw.LuckyDrawCount;
        Assert.True(daily > 0);
        for (int i = 0; i < daily; i++)
        {
            Assert.True(draw.CheckCanDraw());
            draw.UpdateLuckyDraw();
        }
        // Each UpdateLuckyDraw takes one draw, so the count ends at 0.
        Assert.False(draw.CheckCanDraw());
        Assert.Equal(0, draw.LuckyDrawCount);

        // The last draw a day back: the count is refilled.
        draw.LastLuckyDrawTime -= 24 * 60 * 60;
        Assert.True(draw.CheckCanDraw());
        Assert.Equal(daily, draw.LuckyDrawCount);

        // Some draws used on a day before: the count is refilled as well.
        draw.UpdateLuckyDraw();
        draw.LastLuckyDrawTime -= 24 * 60 * 60;
        Assert.True(draw.CheckCanDraw());
        Assert.Equal(daily, draw.LuckyDrawCount);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void ShippedTablesReferToRowsAndArtThatExist()
    {
        foreach (ITEMS_DATA item in DICT_ITEMS.Para.Values)
        {
            Assert.NotNull(Resources.Load<Sprite>(item.ICON));
        }
        Assert.True(DICT_ITEMS.Para.Values.Count(i => i.TYPE == 9) > 1);
        foreach (GARBAGE_DATA garbage in DICT_GARBAGE.Para.Values)
        {
            // A garbage row's TYPE must be a key of the type table; the indexer throws otherwise.
            GARBAGE_TYPE_DATA type = DICT_GARBAGE_TYPE.Para[garbage.TYPE];
            // Sprites load from "atlas/icon" resource paths.
            Assert.NotNull(Resources.Load<Sprite>(garbage.ATLAS + "/" + garbage.ICON));
            Assert.NotNull(Resources.Load<Sprite>(type.TRASH_ATLAS + "/" + type.TRASH_LIGHT));
        }
        // Exactly the keys 1 to 4, once sorted.
        Assert.Equal(Enumerable.Range(1, 4), DICT_GARBAGE_TYPE.Para.Keys.OrderBy(k => k));
        // Shop tab index i shows type key i, and tab 0 holds every type.
        Assert.Equal(Enumerable.Range(0, DICT_SHOP_TYPE.Para.Count), DICT_SHOP_TYPE.Para.Keys);
        foreach (SHOP_DATA shop in DICT_SHOP.Para.Values)
        {
            // No shop row uses type 0, the tab that shows every type.
            Assert.True(shop.TYPE > 0 && DICT_SHOP_TYPE.Para.ContainsKey(shop.TYPE));
            Assert.True(DICT_ITEMS.Para.ContainsKey(shop.REWARD) && DICT_ITEMS.Para.ContainsKey(shop.SPEND_ITEM));
        }
        // Sign-in days are 1..N in table order, each with an item reward.
        Assert.Equal(Enumerable.Range(1, DICT_SIGN_ACTIVITY.Para.Count), DICT_SIGN_ACTIVITY.Para.Values.Select(s => s.DAY));
        Assert.All(DICT_SIGN_ACTIVITY.Para.Values, s => Assert.True(s.REWARD_TYPE == 1 && DICT_ITEMS.Para.ContainsKey(s.REWARD)));
        // Label 54 is a format string that takes the day number.
        Assert.Equal("第3天", string.Format(DICT_COMMON_LABEL.Para[54].DESCRIPTION, 3));
        foreach (ACHIEVEMENT_DATA achievement in DICT_ACHIEVEMENT.Para.Values)
        {
            ACHIEVEMENT_TYPE_DATA type = DICT_ACHIEVEMENT_TYPE.Para[achievement.TYPE];
            // Formatting a type's description with the target must show the target.
            Assert.Contains(achievement.TARGET.ToString(), string.Format(type.DESCRIPTION, achievement.TARGET));
            Assert.True(DICT_ITEMS.Para.ContainsKey(achievement.REWARD_ITEM));
        }
        foreach (EGameStateType state in new[] { EGameStateType.Bag, EGameStateType.Shop, EGameStateType.Pay, EGameStateType.PayStandAlone, EGameStateType.Setting })
        {
            // Each screen these tests build needs a name row for its titlebar.
            Assert.False(string.IsNullOrEmpty(DICT_GAME_SYSTEM_INFO.Para[(int)state].NAME));
        }
        m_game.AssertNoExceptions();
    }
}
