using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test class joins this collection: GameSystem caches its systems in static fields, so one
/// GameRoot is booted for the whole run, the way the player example boots it.
/// </summary>
[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

public class GameFixture : IDisposable
{
    public const float FrameTime = 1f / 60f;

    /// <summary>Scene name to the test's builder of that screen (scenes are not written).</summary>
    static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();

    /// <summary>Exceptions the engine logged from scripts (Unity logs and goes on).</summary>
    public readonly List<string> Exceptions = new List<string>();

    public string DataPath { get; }

    public GameFixture()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Application.persistentDataPath = DataPath;
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (type == LogType.Exception)
            {
                lock (Exceptions)
                    Exceptions.Add(condition + "\n" + stackTrace);
            }
        };
        // Added before the game's own handlers, so a screen exists when its system looks for it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Action build;
            if (s_builders.TryGetValue(scene.name, out build))
                build();
        };
        Boot();
    }

    /// <summary>The player example's boot, then the frames that take the game to MainHome.</summary>
    void Boot()
    {
        Player.Boot();
        Frames(4);
    }

    /// <summary>Builds the screen each time the scene loads, replacing an earlier builder.</summary>
    public void OnScene(string sceneName, Action build)
    {
        s_builders[sceneName] = build;
    }

    public void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Tick(FrameTime);
    }

    /// <summary>
    /// Ticks frames until the condition holds, failing after maxFrames. Between frames it waits a
    /// little real time, for the network threads (600 frames wait at least 3 s).
    /// </summary>
    public void FramesUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            EngineLoop.Tick(FrameTime);
            if (!condition())
                System.Threading.Thread.Sleep(5);
        }
        Assert.True(condition(), "condition not met within " + maxFrames + " frames");
    }

    /// <summary>Switches state the game's way and ticks until the state's scene has loaded.</summary>
    public void SwitchTo(EGameStateType state)
    {
        GameRoot.SwitchToState(state);
        Frames(4);
    }

    public void AssertNoExceptions()
    {
        lock (Exceptions)
        {
            string all = string.Join("\n", Exceptions);
            Exceptions.Clear();
            Assert.True(all.Length == 0, all);
        }
    }

    public void Dispose()
    {
        try
        {
            Directory.Delete(DataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
