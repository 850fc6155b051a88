/*
 * Drives the scene through ad, purchase and social flows. Switches on the ad, store and social
 * classes pick each outcome: readiness, next result, availability and whether the next purchase is
 * paid. Each test then checks game state, time scale, recorded analytics design events and log
 * lines. Coin rewards are measured through CoinAnimCredit, where 2 means the doubling reward is on
 * and 1 means it is off. Ads are made ready just around the call that should show them and made
 * unready again at once, so later steps in the same test find them missing.
 */
using GameAnalyticsSDK;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class AdsTests : SceneTest
{
    AdManager ads => AdManager.instance;

    /// <summary>
    /// Spawns one coin animation and runs a simulated second for it to land, then returns how many
    /// coins it added; the tests read 1 as a plain credit and 2 as a doubled one.
    /// </summary>
    int CoinAnimCredit()
    {
        Coins coins = Find<Coins>("Coins");
        int before = coins.coinAmount;
        gm.pooler.SpawnCoinAnim(At(0, 0), false);
        Host.Run(1f);
        return coins.coinAmount - before;
    }

    [Fact]
    public void RewardedAdsReviveAndDoubleCoins()
    {
        // The result is set before the press so the continue ad plays as finished; the 2-second
        // run afterwards is expected to end with normal time, movement, spawning and the starting
        // object speed.
        Advertisement.nextResult = ShowResult.Finished;
        Advertisement.SetReady(ads.continueAd, true);
        DieNearBest();
        Assert.True(Host.Press("ContinueButton"));
        Advertisement.SetReady(ads.continueAd, false);
        Assert.False(ContinueGame.instance.continuePanel.activeSelf);
        Host.Run(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gm.playerController.canMove);
        Assert.True(gm.spawner.hasStarted);
        Assert.Equal(gm.spawner.startSpeed, ObjectSpeed.objSpeed);

        Advertisement.SetReady(ads.doubleCoinsAd, true);
        ads.ShowAd(ads.rewardZone, "DoubleCoins");
        Advertisement.SetReady(ads.doubleCoinsAd, false);
        Assert.Equal(2, CoinAnimCredit());
    }

    [Fact]
    public void UnityAdsSkippedOrMissing()
    {
        // The first show finds the ad unready and the second is skipped. Together they must log
        // doubleAdNotFound then cancelCoinsReward, raise double_coins_error once and leave the
        // coin credit undoubled.
        int errors = 0;
        EventManager.StartListening("double_coins_error", o => errors++);
        GameAnalytics.designEvents.Clear();
        ads.ShowAd(ads.rewardZone, ads.doubleCoinsAd);
        Advertisement.SetReady(ads.doubleCoinsAd, true);
        Advertisement.nextResult = ShowResult.Skipped;
        ads.ShowAd(ads.rewardZone, ads.doubleCoinsAd);
        Advertisement.SetReady(ads.doubleCoinsAd, false);
        Assert.Equal(1, errors);
        Assert.Equal(new[] { "doubleAdNotFound", "cancelCoinsReward" }, GameAnalytics.designEvents);
        Assert.Equal(1, CoinAnimCredit());

        DieNearBest();
        // This continue ad is shown before nextResult is set to Finished, and the assertion
        // expects the restart menu rather than a resumed game.
        Advertisement.SetReady(ads.continueAd, true);
        Host.Press("ContinueButton");
        Advertisement.SetReady(ads.continueAd, false);
        Advertisement.nextResult = ShowResult.Finished;
        Host.Frame();
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);

        // With no continue ad ready, pressing continue logs adContinueNotFound yet still resumes
        // play within the 2-second run.
        DieNearBest("RestartButton");
        Host.Press("ContinueButton");
        Assert.Contains("adContinueNotFound", GameAnalytics.designEvents);
        Host.Run(2f);
        Assert.Equal(MenuStates.States.Game, MenuStates.curState);
        Assert.True(gm.playerController.canMove);
    }

    [Fact]
    public void HeyzapRewardsAndDeathAdsByLevel()
    {
        HeyZapManager heyzap = HeyZapManager.instance;
        AudioSource music = gm.musicTransition.source;
        // completeNext makes the next incentivized ad finish, so the coin video should double the
        // credit and hand back time scale, music and the showing flag.
        HZIncentivizedAd.completeNext = true;
        HZIncentivizedAd.SetAvailable(HeyZapManager.RewardedVideoCoins, true);
        heyzap.ShowRewardedVideo(HeyZapManager.RewardedVideoCoins);
        Assert.Equal(2, CoinAnimCredit());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(music.mute);
        Assert.False(heyzap.isShowing);

        // The four-death interstitial stays available after ShowSomeAd(6) but is used up by
        // ShowSomeAd(12); its availability turning false is how the test sees that an ad was
        // shown.
        HZInterstitialAd.SetAvailable(HeyZapManager.FourDeathTag, true);
        heyzap.ShowSomeAd(6);
        Assert.True(HZInterstitialAd.IsAvailable(HeyZapManager.FourDeathTag));
        heyzap.ShowSomeAd(12);
        Assert.False(HZInterstitialAd.IsAvailable(HeyZapManager.FourDeathTag));
        HZInterstitialAd.SetAvailable(HeyZapManager.OneDeathTag, true);
        // With ads turned off, ShowSomeAd(1) must leave the one-death ad unused; it is then made
        // unavailable so it plays no part in the continue steps.
        PlayerSettings.OffAds();
        heyzap.ShowSomeAd(1);
        Assert.True(HZInterstitialAd.IsAvailable(HeyZapManager.OneDeathTag));
        HZInterstitialAd.SetAvailable(HeyZapManager.OneDeathTag, false);

        DieNearBest();
        HZIncentivizedAd.SetAvailable(HeyZapManager.RewardedVideoContinue, true);
        heyzap.ShowRewardedVideo(HeyZapManager.RewardedVideoContinue);
        Assert.False(ContinueGame.instance.continuePanel.activeSelf);
        // Right after the continue video, time is still frozen at 0; it returns to 1 and spawning
        // restarts within the next two seconds.
        Assert.Equal(0f, Time.timeScale);
        Host.Run(2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gm.spawner.hasStarted);
    }

    [Fact]
    public void RemoveAdsPurchaseAndRestore()
    {
        // Expects Host.Press to report false for the remove-ads button, so the purchase is made
        // through Purchaser directly.
        Assert.False(Host.Press("RemoveAdsButton"));
        Purchaser purchaser = Object.FindObjectOfType<Purchaser>();
        // An unpaid purchase leaves noAds false; after PayNextPurchase the second buy sets it, and
        // Load shows the flag survives a reload.
        purchaser.BuyProduct();
        Assert.False(PlayerSettings.noAds);
        UnityPurchasing.PayNextPurchase();
        purchaser.BuyProduct();
        Assert.True(PlayerSettings.noAds);
        Load();
        Assert.True(PlayerSettings.noAds);
        PlayerSettings.instance.RestoreIAP();
        // Restore is expected to fail with the platform message, which reports Android.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log);
    }

    [Fact]
    public void LeaderboardsAndAchievements()
    {
        // Sign-in happens while the scene loads, so its log line is already present.
        Assert.Contains("Authentication in Game Center successful", log);
        int shown = Social.leaderboardShown;
        // A tap near the bottom-left corner, at 110 and 1800 on the 1080 by 1920 Screen, is
        // expected to open the leaderboard.
        Tap(110, 1800);
        Assert.Equal(shown + 1, Social.leaderboardShown);

        // With SeccionCoins preset, the expected reports are 5 to coinsCollected after the yellow
        // pin and 4 to highScore after the shoe, followed by the unlock screen.
        PlayerPrefs.SetInt("SeccionCoins", 100);
        Host.Press("PlayButton");
        gm.pooler.SpawnCoinBoostPin(At(0, 3));
        Host.Run(1.5f);
        Assert.Contains("try report 5 to coinsCollected", log);
        gm.pooler.SpawnBowlingShoe(At(0, 3));
        Assert.True(RunUntil(() => MenuStates.curState == MenuStates.States.RestartMenu, 3f));
        Assert.Contains("try report 4 to highScore", log);
        Assert.True(RunUntil(() => MenuStates.curState == MenuStates.States.UnlockBall, 8f));
        Assert.True(Host.Press("UnlockButton"));
        Host.Run(4f);
        string skin = gm.unlockBall.names[PlayerPrefs.GetInt("CurrentSkin")];
        // The achievement name is "el" plus the skin name from its fourth character on, with that
        // letter capitalised, so a name such as "el guapo" gives "elGuapo".
        Assert.Contains("try report 100 to el" + char.ToUpper(skin[3]) + skin.Substring(4), log);
    }
}
