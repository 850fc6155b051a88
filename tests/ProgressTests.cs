/*
 * Checks challenge progress and the reward bar across play, death and reload, presetting saved
 * values with SaveAndLoad and reading the bar's text through Bar. Challenge counts must survive
 * quitting and reloading. Completing a challenge awards 25 coins, which also fill the bar. A full
 * bar opens the unlock screen, and the unlocked skin must then be the one in use.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : SceneTest
{
    string Bar => gm.rewardSystem.progressText.text;

    [Fact]
    public void ChallengeProgressIsSavedAndRewarded()
    {
        // Type 0 with goal 2 shows "Hit 2 pins"; one hit pin is counted, and after ApplicationQuit
        // and Load the count is still 1.
        SaveAndLoad(("ChallengeType", 0), ("ChallengeGoal", 2), ("CurrentProgress", 0));
        Host.Press("PlayButton");
        Host.Run(0.5f);
        Assert.Equal("Hit 2 pins", Text("ChallengeText"));
        gm.pooler.SpawnRegularPin(Ahead(2));
        Host.Run(0.5f);
        Assert.Equal(1, gm.challengesManager.challengeProgress);
        Host.ApplicationQuit();
        Load();
        ChallengesManager challenges = gm.challengesManager;
        Assert.Equal(1, challenges.challengeProgress);

        Host.Press("PlayButton");
        gm.pooler.SpawnRegularPin(Ahead(2));
        gm.pooler.SpawnRegularPin(Ahead(4));
        Host.Run(0.5f);
        Assert.Equal(2, challenges.challengeProgress);
        // Completing the challenge pays 25 coins at death and fills the bar to 25/100. Progress
        // then resets to 0, and the next challenge's goal and type are saved.
        Die();
        Host.Run(3f);
        Assert.Equal(25, GameObject.Find("Coins").GetComponent<Coins>().coinAmount);
        Assert.Single(challenges.GetComponent<AudioSource>().oneShots);
        Assert.True(challenges.check.activeSelf);
        Assert.Equal("25/100", Bar);
        Assert.Equal(0, challenges.challengeProgress);
        Assert.Equal(challenges.challengeGoal, PlayerPrefs.GetInt("ChallengeGoal"));
        Assert.Equal(challenges.curChallengeIndex, PlayerPrefs.GetInt("ChallengeType"));
    }

    [Fact]
    public void ChallengeCountsOnlyItsOwnKindOfPin()
    {
        SaveAndLoad(("ChallengeType", 1), ("ChallengeGoal", 3));
        Host.Press("PlayButton");
        // The three pins score 1 + 2 + 4 = 7, but challenge type 1 counts just one of them.
        gm.pooler.SpawnRegularPin(Ahead(2));
        gm.pooler.SpawnDoublePointsPin(Ahead(4));
        gm.pooler.SpawnCoinBoostPin(Ahead(6));
        Host.Run(0.6f);
        Assert.Equal(7, Score.score);
        Assert.Equal(1, gm.challengesManager.challengeProgress);
    }

    [Fact]
    public void FullRewardBarUnlocksASkinThatBecomesTheBall()
    {
        // Starting at 95, the 5 coins from the coin row fill the bar to 100, so the death leads to
        // the unlock screen with the bar shown as 0/100.
        SaveAndLoad(("CurrentProgress", 95));
        Host.Press("PlayButton");
        gm.pooler.SpawnCoins(Ahead(2));
        Host.Run(1.5f);
        Die();
        Host.Run(2.5f);
        Assert.Equal(MenuStates.States.UnlockBall, MenuStates.curState);
        Assert.Equal("0/100", Bar);
        Assert.True(Host.Press("UnlockButton"));
        Host.Run(3.5f);
        UnlockBall unlock = gm.unlockBall;
        // The new skin must be other than 0, saved as unlocked and shown on the sequence ball;
        // later it is picked in the balls menu and put on the ball at play.
        int skin = unlock.GetCurrentSkinIndex();
        Assert.NotEqual(0, skin);
        Assert.Equal(1, PlayerPrefs.GetInt("SkinUnlocked" + skin));
        Assert.Equal(unlock.skins[skin], unlock.sequenceBall.material);
        Host.Run(4f);
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);
        Assert.True(Host.Press("BallsButton"));
        Assert.Equal(unlock.names[skin], Text("BallNameText"));
        Assert.True(Host.Press("PlayButton"));
        Assert.Equal(unlock.skins[skin], Ball.ballRenderer.material);
    }

    [Fact]
    public void RewardBarOvershootCarriesOverAndFullBarWhenAllUnlocked()
    {
        // 80 progress plus 30 session coins overshoot 100 by 10. The session count is expected at
        // 10 on the unlock screen, and after unlocking both the bar and CurrentProgress hold 10.
        SaveAndLoad(("CurrentProgress", 80), ("SeccionCoins", 30));
        Host.Press("PlayButton");
        Die();
        Host.Run(3f);
        Assert.Equal(MenuStates.States.UnlockBall, MenuStates.curState);
        Assert.Equal(10, Coins.sessionsCoins);
        Host.Press("UnlockButton");
        Host.Run(10f);
        Assert.Equal("10/100", Bar);
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentProgress"));

        // Skins 1 to 23 are marked unlocked; with none left to win, the bar stays at 100/100 and
        // the death goes to the restart menu instead of the unlock screen.
        for (int i = 1; i < 24; i++)
            PlayerPrefs.SetInt("SkinUnlocked" + i, 1);
        SaveAndLoad();
        Host.Press("PlayButton");
        Die();
        Host.Run(1f);
        Assert.Equal("100/100", Bar);
        Assert.Equal(MenuStates.States.RestartMenu, MenuStates.curState);
    }

    [Fact]
    public void LockedBallCannotBeChosenAndAnUnlockedOneIs()
    {
        // Only skin 2 is unlocked. One step right previews el guapo with the lock material, and
        // play is refused with the index still 0; a second step reaches skin 2, which can be
        // played.
        SaveAndLoad(("SkinUnlocked2", 1));
        UnlockBall unlock = gm.unlockBall;
        Host.Press("RightButton");
        Host.Run(0.5f);
        Assert.Equal("el guapo", Text("BallNameText"));
        Assert.Equal(unlock.lockMat, unlock.previewBall.material);
        Assert.False(Host.Press("PlayButton"));
        Assert.Equal(0, unlock.GetCurrentSkinIndex());
        Host.Press("RightButton");
        Host.Run(0.5f);
        Assert.Equal(2, unlock.GetCurrentSkinIndex());
        Assert.True(Host.Press("PlayButton"));
        Assert.Equal(unlock.skins[2], Ball.ballRenderer.material);
    }
}
