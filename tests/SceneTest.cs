using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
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

    protected PlayerController Ball => gm.playerController;

    protected static Transform At(float x, float z)
    {
        Transform t = new GameObject("Spot").transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    protected Transform Ahead(float z) => At(Ball.transform.position.x, z);

    protected static int Active(string tag) => Host.Objects.Count(o => o.activeInHierarchy && o.tag == tag);

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Find<Text>(name).text;

    protected static void Tap(float x, float y)
    {
        Host.MouseDown(x, y);
        Host.Frame();
        Host.MouseUp();
        Host.Frame();
    }

    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * Host.FramesPerSecond && !done(); i++)
            Host.Frame();
        return done();
    }

    protected void SaveAndLoad(params (string key, int value)[] prefs)
    {
        foreach (var p in prefs)
            PlayerPrefs.SetInt(p.key, p.value);
        PlayerPrefs.Save();
        Load();
    }

    protected void Die()
    {
        gm.pooler.SpawnBowlingShoe(Ahead(2));
        Host.Run(2f);
    }

    // A run that ends near the best (5): a yellow pin (+4), then an obstacle, and the continue offer opens.
    protected void DieNearBest(string startButton = "PlayButton")
    {
        PlayerPrefs.SetInt("Highscore", 5);
        Assert.True(Host.Press(startButton));
        gm.pooler.SpawnCoinBoostPin(At(0, 3));
        Assert.True(RunUntil(() => Score.score == 4, 1f));
        gm.pooler.SpawnBowlingShoe(At(0, 3));
        Assert.True(RunUntil(() => ContinueGame.instance.continuePanel.activeSelf, 3f));
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.path);
        Assert.Empty(Host.Errors);
    }
}
