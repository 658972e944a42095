// The player example: it does Unity's part for the game's scripts and no more. It makes the boot
// object `_AppObject` with SetupGame and GameRoot (and a main camera, which SetupGame keeps), then
// ticks frames at about 60 a second until stopped (Ctrl+C).
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Player
{
    const float FrameTime = 1f / 60f;

    public static void Main(string[] args)
    {
        bool running = true;
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            running = false;
        };

        Boot();

        Stopwatch clock = Stopwatch.StartNew();
        long frames = 0;
        while (running)
        {
            EngineLoop.Tick(FrameTime);
            frames++;
            int wait = (int)(frames * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
        Console.WriteLine("Stopped after " + frames + " frames.");
    }

    /// <summary>The main camera and the boot object with SetupGame and GameRoot.</summary>
    public static void Boot()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject app = new GameObject(SetupGame.m_gameObjName);
        app.AddComponent<SetupGame>();
        app.AddComponent<GameRoot>();
    }
}
