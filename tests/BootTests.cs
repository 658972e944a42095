/*
 * Drives the game's state machine through the shared fixture. Booting through PreInitial restores
 * a saved player and ends in MainHome. A switch turns off the old state's systems while Root
 * systems stay on, and two switches queued in one frame run one per frame. Listeners tied to a
 * destroyed object, or detached, stop being called. A fully populated player gives the same XML
 * after a save and load round trip.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BootTests
{
    readonly GameFixture m_game;

    public BootTests(GameFixture game)
    {
        m_game = game;
    }

    [Fact]
    public void BootLoadsTheSaveAndReachesMainHome()
    {
        m_game.SwitchTo(EGameStateType.MainHome);
        Assert.True(GameSystem.MainHomeSys.SysEnabled);

        // Progress saved in one boot...
        Singleton<GamePlayer>.Instance.Obj.UpdateItem(9001, 7);
        Singleton<GameSaver>.Instance.Save();
        // ...is there in the next one, which starts from a fresh player and goes through PreInitial.
        Singleton<GamePlayer>.Instance.Obj = new ObjPlayer();
        m_game.SwitchTo(EGameStateType.PreInitial);
        // Four more frames let the boot go from PreInitial to MainHome, where InitSys is off
        // again.
        m_game.Frames(4);

        Assert.Equal(7, Singleton<GamePlayer>.Instance.Obj.FindItem(9001).Count);
        Assert.True(GameSystem.MainHomeSys.SysEnabled);
        Assert.False(GameSystem.InitSys.SysEnabled);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void SwitchLeavesTheOldStateAndKeepsRoot()
    {
        m_game.SwitchTo(EGameStateType.MainHome);
        m_game.SwitchTo(EGameStateType.Bag);

        Assert.True(GameSystem.BagSys.SysEnabled);
        Assert.Equal(EGameStateType.Bag, GameSystem.BagSys.EnableInState);
        Assert.False(GameSystem.MainHomeSys.SysEnabled);
        // A system that was left reports EGameStateType.None, while NetSys stays enabled in Root.
        Assert.Equal(EGameStateType.None, GameSystem.MainHomeSys.EnableInState);
        Assert.True(GameSystem.EventMgr.SysEnabled);
        Assert.Equal(EGameStateType.Root, GameSystem.NetSys.EnableInState);

        // Two switches asked for in one frame are carried out one after the other.
        GameRoot.SwitchToState(EGameStateType.Shop);
        GameRoot.SwitchToState(EGameStateType.MainHome);
        // After one frame only the first request, Shop, has taken effect; the second frame applies
        // MainHome.
        m_game.Frames(1);
        Assert.True(GameSystem.ShopSys.SysEnabled);
        m_game.Frames(1);
        Assert.False(GameSystem.ShopSys.SysEnabled);
        Assert.True(GameSystem.MainHomeSys.SysEnabled);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void ListenersOfDestroyedObjectsAndDetachedOnesAreNotCalled()
    {
        const int key = 9999;
        int tied = 0, detached = 0, kept = 0;
        GameObject owner = new GameObject("listener owner");
        // The first listener is tied to owner, the second is kept as a delegate for detaching, and
        // the third has no owner.
        GameSystem.EventMgr.AddListener(key, evt => { tied++; return false; }, owner);
        GameEventHandle handle = evt => { detached++; return false; };
        GameSystem.EventMgr.AddListener(key, handle);
        GameSystem.EventMgr.AddListener(key, evt => { kept++; return false; });

        GameSystem.EventMgr.TriggerEvent(new GameEvent(key));
        Object.Destroy(owner);
        // One frame lets the destroy take effect before the second trigger.
        m_game.Frames(1);
        // Detaching passes a new delegate built from the same target and method, so removal has to
        // match by delegate equality, not by reference.
        GameSystem.EventMgr.DetachListener(key, (GameEventHandle)System.Delegate.CreateDelegate(typeof(GameEventHandle), handle.Target, handle.Method));
        GameSystem.EventMgr.TriggerEvent(new GameEvent(key));

        // Tied and detached fire only on the first trigger and kept fires on both, giving 1, 1 and
        // 2.
        Assert.Equal(1, tied);
        Assert.Equal(1, detached);
        Assert.Equal(2, kept);
    }

    [Fact]
    public void TheWholePlayerSurvivesSaveAndLoad()
    {
        ObjPlayer player = Singleton<GamePlayer>.Instance.Obj;
        player.UpdateItem(9002, 3, 1);
        player.Levels.LevelPassed(1, 120, 2);
        player.BossLevels.BossLevelPassed(1, 300);
        player.Heart.SpendHeart(2);
        player.HandBook.AddNewGarbageTypes.Add(3);
        player.LuckyDraw.LuckyDrawCount = 2;
        player.UpdateNewbieGuide(4);
        player.Achievements.Add(new ObjAchievement() { ID = 1, CurValue = 5, State = AchievementState.Finished });
        player.LastGiftAdTime = 12345;
        // The state is captured as XML before saving, so the reloaded player can be compared field
        // by field through the same serializer.
        string before = Xml(player);

        Singleton<GameSaver>.Instance.Save();
        Singleton<GamePlayer>.Instance.Obj = new ObjPlayer();
        Singleton<GameSaver>.Instance.Load();

        // NotSame shows that Load built a new object rather than keeping the old reference.
        Assert.NotSame(player, Singleton<GamePlayer>.Instance.Obj);
        Assert.Equal(before, Xml(Singleton<GamePlayer>.Instance.Obj));
    }

    static string Xml(ObjPlayer player)
    {
        StringWriter writer = new StringWriter();
        new XmlSerializer(typeof(ObjPlayer)).Serialize(writer, player);
        return writer.ToString();
    }
}
