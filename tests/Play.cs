using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game as the host does: starts it with its own saved-data file, advances time, clicks
/// buttons and reads the screen; every step checks that no script threw.
/// </summary>
public static class Play
{
    /// <summary>Starts the game; by default waits until the entry loading panel has closed.</summary>
    public static GameSceneMachine Start(string prefsFile = null, float wait = 1.2f)
    {
        PlayerPrefs.path = prefsFile ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
        GameSceneMachine machine = Program.StartGame();
        Wait(wait);
        return machine;
    }

    public static void Wait(float seconds)
    {
        Program.Wait(seconds);
        Assert.Empty(EngineLoop.Errors);
    }

    public static void Click(string path)
    {
        Program.Click(path);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>What the host's show command prints.</summary>
    public static string Screen => Program.Screen();

    /// <summary>Starts a round from the main menu (no start ad is ready).</summary>
    public static void StartRound()
    {
        Click("MainPanel/btnPlayGame");
        Wait(0.1f);
    }

    public static RuntimeData Runtime => Singleton<RuntimeData>.Instance;
}
