using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as the host does, from nothing, on a fresh PlayerPrefs file and a fixed
/// seed, and ends by checking that no error was logged.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected GameManager gm;

    protected SceneTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Load();
    }

    /// <summary>
    /// A new start of the app: the scene is built again and reads the same PlayerPrefs file.
    /// </summary>
    protected void Load()
    {
        Host.Reset();
        PlayerPrefs.path = PlayerPrefs.path;
        UnityEngine.Random.InitState(3);
        Host.Log = log.Add;
        // Statics that a new process would start with.
        Coins.sessionsCoins = 0;
        RainbowMode.rainbowActive = false;
        ObjectSpeed.objSpeed = 0;
        typeof(RewardSystem).GetField("curProgress", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Host.LoadScene(GameScene.Build);
        Host.Frame();
        gm = UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
        Assert.Empty(Host.Errors);
    }
}
