/*
 * Tests for the settings panel, kids mode and the pause flow. Toggles are pressed through Host and
 * saved to PlayerPrefs. A simulated quit and Load then check that the saved values take effect in
 * a rebuilt scene. Pause is opened by tapping screen point (970, 1800). Time.timeScale shows
 * whether the game is frozen (0) or running (1).
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    [Fact]
    public void SettingsPersistAndTakeEffect()
    {
        Host.Press("SettingsButton");
        foreach (string button in new[] { "AudioButton", "MusicButton", "KidsModeButton", "ScreenShakeButton" })
            Assert.True(Host.Press(button));
        // Haptics are turned off through OffHaptic directly; no button is pressed for them.
        PlayerSettings.instance.OffHaptic();
        Assert.True(Host.Press("BackButton"));
        Host.ApplicationQuit();
        Load();

        Assert.Equal("Off", PlayerSettings.instance.audioBtn.sprite.name);
        Assert.True(Find<AudioSource>("ButtonClick").mute);
        Assert.True(gm.musicTransition.source.mute);
        Assert.True(Host.Press("PlayButton"));
        // Kids mode is saved, so the run starts at the spawner's kids start speed.
        Assert.Equal(gm.spawner.kidsStartSpeed, ObjectSpeed.objSpeed);
        // The recorded haptic plays are cleared so that only those from this run's pin hit are
        // counted.
        HapticPlugin.played.Clear();
        gm.pooler.SpawnRegularPin(At(0, 3));
        Assert.True(RunUntil(() => Score.score == 1, 1f));
        Host.Frame();
        Assert.True(Object.FindObjectOfType<Pin>().GetComponent<AudioSource>().mute);
        Assert.True(gm.playerController.GetComponent<AudioSource>().mute);
        Assert.Empty(HapticPlugin.played);
        // With screen shake off, the camera's local position stays at zero after the hit.
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
        // In kids mode the score goes to KidsHighscore, and the normal Highscore key is never
        // created.
        Assert.Equal(1, PlayerPrefs.GetInt("KidsHighscore"));
        Assert.False(PlayerPrefs.HasKey("Highscore"));
    }

    [Fact]
    public void KidsModeKeepsItsOwnBestAndReportsNothing()
    {
        // The normal best of 50 must survive two kids runs unchanged.
        PlayerPrefs.SetInt("Highscore", 50);
        Host.Press("SettingsButton");
        Host.Press("KidsModeButton");
        Host.Press("BackButton");
        Text best = gm.restart.highscoreText;
        for (int run = 0; run < 2; run++)
        {
            // Only the first run gets the coin boost pin, worth 4 points. The second run's restart
            // text shows the kept kids best of 4.
            Assert.True(Host.Press(run == 0 ? "PlayButton" : "RestartButton"));
            if (run == 0)
                gm.pooler.SpawnCoinBoostPin(At(0, 3));
            Host.Run(1f);
            gm.pooler.SpawnBowlingShoe(At(0, 3));
            Assert.True(RunUntil(() => MenuStates.curState == MenuStates.States.RestartMenu, 3f));
            Assert.Equal(run == 0 ? "new best: 4" : "kids best: 4", best.text);
        }
        Assert.Equal(5, Find<Coins>("Coins").coinAmount);
        Assert.Equal(50, PlayerPrefs.GetInt("Highscore"));
        // A log line starting with "try report" would mean a score report was attempted.
        Assert.DoesNotContain(log, line => line.StartsWith("try report"));
    }

    [Fact]
    public void SettingsTogglesFlipBackAndSave()
    {
        PlayerSettings settings = PlayerSettings.instance;
        AudioSource click = Find<AudioSource>("ButtonClick");
        AudioSource music = gm.musicTransition.source;
        // Check(1) expects every option off and Check(0) every option on. The kids mode sprite is
        // inverted because DifficultySettings 1 means kids mode is on.
        void Check(int off)
        {
            Assert.Equal(off == 1, click.mute);
            Assert.Equal(off == 1, music.mute);
            Assert.Equal(off == 0, music.isPlaying);
            Assert.Equal(off == 0, PlayerSettings.screenShakeEnabled);
            Assert.Equal(off == 1, PlayerSettings.hapticOff);
            Assert.Equal(off == 1 ? "Off" : "On", settings.audioBtn.sprite.name);
            Assert.Equal(off == 1 ? "On" : "Off", settings.kidsModeBtn.sprite.name);
            foreach (string key in new[] { "AudioSettings", "MusicSettings", "DifficultySettings", "ScreenShakeSettings", "HapticSettings" })
                Assert.Equal(off, PlayerPrefs.GetInt(key));
        }

        Check(0);
        GameAnalytics.designEvents.Clear();
        Host.Press("SettingsButton");
        // Each pass presses every toggle once. The first pass switches all of them off and the
        // second switches them back on.
        for (int off = 1; off >= 0; off--)
        {
            foreach (string button in new[] { "AudioButton", "MusicButton", "KidsModeButton", "ScreenShakeButton" })
                Host.Press(button);
            settings.OffHaptic();
            Check(off);
        }
        // Only the kids mode toggle logs design events, one for each direction.
        Assert.Equal(new[] { "onKidsMode", "onNormalMode" }, GameAnalytics.designEvents);
    }

    [Fact]
    public void PauseResumesAfterCountdownAndQuitsToMenu()
    {
        Host.Press("PlayButton");
        Host.Run(0.5f);
        // Tapping (970, 1800) during a run opens pause and freezes time.
        Tap(970, 1800);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Host.Press("ResumeButton"));
        Host.Run(2f);
        Assert.Equal(1f, Time.timeScale);

        Tap(970, 1800);
        // Quitting from pause returns to the menu, unfreezes time and stops the spawner and the
        // ball. A new run can still be paused.
        Assert.True(Host.Press("QuitButton"));
        Host.Frame();
        Assert.Equal(MenuStates.States.MainMenu, MenuStates.curState);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(gm.spawner.hasStarted);
        Assert.False(gm.playerController.canMove);
        Assert.True(Host.Press("PlayButton"));
        Tap(970, 1800);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ResumeCountdownStepsInRealTimeAndStopsInTheBackground()
    {
        PauseGame pause = gm.gamePanel.GetComponent<PauseGame>();
        // Sending the app to the background and back before any run does not pause the game.
        Host.ApplicationPause(true);
        Host.ApplicationPause(false);
        Assert.False(pause.isPaused);
        Host.Press("PlayButton");
        Host.Run(0.5f);
        Tap(970, 1800);
        Host.Press("ResumeButton");
        Text countdown = Find<Text>("CountdownText");
        Assert.Equal("3", countdown.text);
        // A tap during the countdown does not stop it. Host.Run keeps stepping the countdown
        // although timeScale is 0.
        Tap(970, 1800);
        Host.Run(0.6f);
        Assert.Equal("2", countdown.text);
        Host.Run(0.6f);
        Assert.Equal("1", countdown.text);
        Assert.Equal(0f, Time.timeScale);

        // Backgrounding during the countdown cancels it, keeps the pause UI up and leaves time
        // frozen.
        Host.ApplicationPause(true);
        Host.ApplicationPause(false);
        Assert.False(countdown.gameObject.activeSelf);
        Host.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.pauseUI.activeSelf);

        Host.Press("ResumeButton");
        Host.Run(1.9f);
        Assert.Equal(1f, Time.timeScale);
        // The floor's z is taken after the resume, to show that the world moves again.
        float floorZ = gm.floorManager.curParent.position.z;
        Host.Run(1f);
        Assert.NotEqual(floorZ, gm.floorManager.curParent.position.z);
        // Backgrounding in the middle of a run pauses the game.
        Host.ApplicationPause(true);
        Host.ApplicationPause(false);
        Assert.True(pause.pauseUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Host.Press("ResumeButton");
        Host.Run(1.9f);
        Tap(970, 1800);
        Assert.True(pause.isPaused);
    }
}
