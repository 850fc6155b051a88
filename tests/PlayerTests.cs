/*
 * Plays the scene through simulated mouse input, pins, coins and deaths, and checks score, coin
 * counts, effects, the continue offer and the restart screen. Effects are read from the audio
 * one-shot list, the camera's local position and the haptic record. Settings are switched through
 * PlayerSettings between spawns, so each assertion checks one setting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Reads the restart screen's score from its TMP_Text component.
    /// </summary>
    string RestartScore => GameObject.Find("RestartScoreText").GetComponent<TMPro.TMP_Text>().text;

    [Fact]
    public void SteeringAndHittingPinsScoresWithEffects()
    {
        // The haptic record is a static list, so it is cleared before counting.
        HapticPlugin.played.Clear();
        Host.Press("PlayButton");
        // Pressing at the screen centre (540 of 1080) and dragging 160 pixels right moves the ball
        // to x 1.6; dragging on to the right edge gives only 2.3.
        Host.MouseDown(540, 900);
        Host.Frame();
        Host.MouseMove(700, 900);
        Host.Frame();
        Assert.Equal(1.6f, Ball.transform.position.x, 3);
        Host.MouseMove(1080, 900);
        Host.Frame();
        Host.MouseUp();
        Assert.Equal(2.3f, Ball.transform.position.x, 3);

        Transform cam = Camera.main.transform;
        AudioSource source = Ball.GetComponent<AudioSource>();
        gm.pooler.SpawnRegularPin(Ahead(3));
        Host.Run(0.25f);
        Assert.Equal("1", Text("ScoreText"));
        // Finds the one rigidbody that has received a force, the struck pin; its first push must
        // point right and forward.
        Rigidbody pin = Host.Objects.Select(o => o.GetComponent<Rigidbody>()).Single(r => r != null && r.forces.Count > 0);
        Assert.True(pin.forces[0].x > 0 && pin.forces[0].z > 0);
        Assert.Single(source.oneShots);
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        Assert.Equal(new[] { HapticPlugin.Type.impact_light }, HapticPlugin.played);

        // Screen shake and haptics are switched off before the next hit. The double-points pin
        // still scores 2 (1 + 2 = 3) and plays a sound, but the camera stays at zero and no new
        // haptic is recorded.
        Host.Run(1f);
        PlayerSettings.instance.ScreenShakeBtnClick();
        PlayerSettings.instance.OffHaptic();
        gm.pooler.SpawnDoublePointsPin(Ahead(3));
        Host.Run(0.25f);
        Assert.Equal(3, Score.score);
        Assert.Equal(2, source.oneShots.Count);
        Assert.Equal(Vector3.zero, cam.localPosition);
        Assert.Single(HapticPlugin.played);
        // The coin-boost pin is worth 4, so 3 + 4 gives 7.
        gm.pooler.SpawnCoinBoostPin(Ahead(3));
        Host.Run(0.25f);
        Assert.Equal("7", Text("ScoreText"));
    }

    [Fact]
    public void CoinsAndYellowPinsCreditCoinsDoubledInTheWindow()
    {
        Host.Press("PlayButton");
        Coins coins = GameObject.Find("Coins").GetComponent<Coins>();
        // The coins give 5. After double_coins_done the yellow pin adds 10 more, for 15 in both
        // totals, while the CollectedCoins preference is expected to hold 10.
        gm.pooler.SpawnCoins(Ahead(2));
        Host.Run(1.5f);
        Assert.Equal("5", Text("CoinText"));
        EventManager.TriggerEvent("double_coins_done", null);
        gm.pooler.SpawnCoinBoostPin(Ahead(2));
        Host.Run(1.5f);
        Assert.Equal(15, coins.coinAmount);
        Assert.Equal(15, Coins.sessionsCoins);
        Assert.Equal(10, PlayerPrefs.GetInt("CollectedCoins"));
    }

    [Fact]
    public void DeathNearTheBestOffersOneContinueThenRestartScreen()
    {
        // A best of 10 and a score of 9 put this death inside the near-best window (see
        // ScoreRules), which opens the continue offer.
        SaveAndLoad(("Highscore", 10));
        Host.Press("PlayButton");
        gm.score.AddScore(9);
        gm.pooler.SpawnBowlingShoe(Ahead(2));
        // At death, movement and spawning stop, object speed drops to 0 and time is slowed below
        // 1.
        Host.Run(0.2f);
        Assert.False(Ball.canMove);
        Assert.False(gm.spawner.hasStarted);
        Assert.Equal(0f, ObjectSpeed.objSpeed);
        Assert.True(Time.timeScale < 1f);
        Host.Run(1.5f);
        Assert.StartsWith("You're less than\n20%", Text("PercentText"));
        Assert.Equal("5", Text("ContinueCountdownText"));

        // After continuing, a countdown from 3 shows and spawning stays off for about two seconds,
        // then restarts at speed -18.
        Assert.True(Host.Press("ContinueButton"));
        Assert.False(gm.continueGame.continuePanel.activeSelf);
        Assert.True(Ball.canMove);
        Assert.Equal("3", Text("ResumeText"));
        Host.Run(1f);
        Assert.False(gm.spawner.hasStarted);
        Host.Run(1f);
        Assert.True(gm.spawner.hasStarted);
        Assert.Equal(-18f, ObjectSpeed.objSpeed);

        // A second death in the same run gets no continue offer and goes straight to the restart
        // menu, with the score shown as two digits.
        Die();
        Assert.False(gm.continueGame.continuePanel.activeSelf);
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);
        Assert.Equal("09", RestartScore);
        Assert.Equal("best: 10", Text("HighscoreText"));

        // A roller passing the dead ball's place sets nothing off.
        int haptics = HapticPlugin.played.Count;
        gm.pooler.SpawnDonut(Ahead(0));
        Host.Run(30f);
        Assert.Equal(haptics, HapticPlugin.played.Count);
        Assert.False(GameObject.Find("DeathParticles"));
    }

    [Fact]
    public void ScoreRules()
    {
        // With a best of 50 the near window is 40 to 49: 39 is not near, while 40 and 49 are. 50
        // ties the best and is neither near nor new, and 51 is new and becomes the best.
        SaveAndLoad(("Highscore", 50));
        Score score = gm.score;
        score.ResetScore();
        score.AddScore(39);
        Assert.False(score.NearHighscore());
        score.AddScore(1);
        Assert.True(score.NearHighscore());
        score.AddScore(9);
        Assert.True(score.NearHighscore());
        score.AddScore(1);
        Assert.False(score.NearHighscore() || score.NewHighscore());
        score.AddScore(1);
        Assert.True(score.NewHighscore());
        Assert.Equal(51, score.GetHighscore());
    }

    [Fact]
    public void ContinueRules()
    {
        SaveAndLoad(("Highscore", 10));
        Host.Press("PlayButton");
        // A death at score 0 against a best of 10 is not near, so there is no offer; a stray
        // continue_done event afterwards must not free the ball.
        Die();
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);
        EventManager.TriggerEvent("continue_done", null);
        Assert.False(Ball.canMove);

        Host.Press("RestartButton");
        // A score of 8 out of 10 is near; left alone, the offer times out after 5 seconds into the
        // restart menu.
        gm.score.AddScore(8);
        Die();
        Assert.True(gm.continueGame.continuePanel.activeSelf);
        Host.Run(5f);
        Assert.False(gm.continueGame.continuePanel.activeSelf);
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);
        Assert.False(Ball.canMove);

        Host.Press("RestartButton");
        gm.score.AddScore(8);
        Die();
        // Declining with NoButton also goes to the restart menu and puts time scale back to 1.
        Assert.True(Host.Press("NoButton"));
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);
        Assert.Equal(1f, Time.timeScale);
    }
}
