/*
 * Scenario tests that drive the built scene frame by frame through Host. Each test presses a UI
 * button or spawns pooled objects in the ball's lane, then advances simulated seconds with
 * Host.Run. It then checks the shared static state (GameStates, MusicStates, ObjectSpeed, Score,
 * RainbowMode) and counts active objects by tag. The SceneTest base rebuilds the scene on a fresh
 * PlayerPrefs file before each test, so these statics start from the values Load sets.
 */
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
    [Fact]
    public void RunBringsPinsAndObstaclesInPhasesFasterOverTime()
    {
        Host.Press("PlayButton");
        // Turning off the ball's box collider lets it pass through anything spawned, so the run
        // survives the full nine seconds.
        Ball.ballTransform.GetComponent<BoxCollider>().enabled = false;
        // The floor parent's z is taken now so the next checks can show that the floor has
        // scrolled.
        float floorZ = gm.floorManager.curParent.position.z;
        Host.Run(4f);
        Assert.True(Active("RegPin") > 0 && Active("Obstacle") > 0);
        Assert.NotEqual(floorZ, gm.floorManager.curParent.position.z);
        Assert.Equal(GameStates.States.ThreatLevel1, GameStates.curState);
        // After 4 seconds the speed is -18. After 9 seconds it is -18.5 and the state has moved
        // from ThreatLevel1 to Pins.
        Assert.Equal(-18f, ObjectSpeed.objSpeed);
        Host.Run(5f);
        Assert.Equal(-18.5f, ObjectSpeed.objSpeed);
        Assert.Equal(GameStates.States.Pins, GameStates.curState);
    }

    [Fact]
    public void StrikeStartsRainbowModeThatEndsByItself()
    {
        Host.Press("PlayButton");
        for (int i = 0; i < 10; i++)
            gm.pooler.SpawnRegularPin(Ahead(2 + 2 * i));
        Host.Run(1.2f);
        Assert.True(RainbowMode.rainbowActive);
        Assert.Equal(GameStates.States.Rainbow, GameStates.curState);
        Assert.Equal(MusicStates.States.Bonus, MusicStates.curState);
        Assert.Equal("RainbowFloor", gm.floorManager.floorRenderers[0].material.name);
        // The collider is disabled only after the strike has registered, because the strike needs
        // the pins to be hit.
        Ball.ballTransform.GetComponent<BoxCollider>().enabled = false;
        Host.Run(10f);
        Assert.True(Active("Coin") > 0);
        // While rainbow mode runs, coins appear and no obstacle is active.
        Assert.Equal(0, Active("Obstacle"));
        Host.Run(15f);
        // At 26.2 s (1.2 + 10 + 15) rainbow mode has ended by itself, and the music and floor
        // material are back to their defaults.
        Assert.False(RainbowMode.rainbowActive);
        Assert.NotEqual(GameStates.States.Rainbow, GameStates.curState);
        Assert.Equal(MusicStates.States.Default, MusicStates.curState);
        Assert.Equal("Floor", gm.floorManager.floorRenderers[0].material.name);
        Host.Run(3f);
        // Three more seconds prove that pins or obstacles spawn again after the rainbow.
        Assert.True(Active("RegPin") + Active("Obstacle") > 0);
    }

    [Fact]
    public void ShieldSavesOneHitAndLaunchPadJumpsAnObstacle()
    {
        Host.Press("PlayButton");
        Shield shield = Ball.shield;
        Assert.True(shield.isFirstShield);
        gm.pooler.shieldObj.transform.position = Ahead(2).position;
        gm.pooler.shieldObj.SetActive(true);
        Host.Run(0.3f);
        Assert.True(shield.isShieldActive && shield.shieldVisual.activeSelf);
        // GetInt defaults to 1 here, so reading 0 proves the pickup wrote the FirstShield key.
        Assert.Equal(0, PlayerPrefs.GetInt("FirstShield", 1));

        // The shoe at z 3 would end the run. After 0.8 s the ball can still move and the shield is
        // used up, so one hit was absorbed.
        gm.pooler.SpawnBowlingShoe(Ahead(3));
        gm.pooler.SpawnRegularPin(Ahead(10));
        Host.Run(0.8f);
        Assert.True(Ball.canMove);
        Assert.False(shield.isShieldActive || shield.shieldVisual.activeSelf);
        Assert.Equal(0, Score.score);

        // The launch pad at z 2 lifts the ball above y 2 so it clears the shoe at z 11. It lands
        // back at y 0 within the next 0.7 s and is still alive.
        gm.pooler.SpawnLaunchPad(Ahead(2));
        gm.pooler.SpawnBowlingShoe(Ahead(11));
        Host.Run(0.5f);
        Assert.True(Ball.transform.position.y > 2f);
        Host.Run(0.7f);
        Assert.Equal(0f, Ball.transform.position.y);
        Assert.True(Ball.canMove);
        // Instantiate names its copies with the "(Clone)" suffix, which is how the landing
        // particles are found.
        Assert.Contains(Host.Objects, o => o.activeInHierarchy && o.name == "HitGroundParticles(Clone)");
    }

    [Fact]
    public void SpawnerStateRules()
    {
        // This test calls the spawner directly, without pressing Play. On a fresh prefs file
        // ResetSpawner marks the first play and starts at ThreatLevel1.
        ObjectSpawner spawner = gm.spawner;
        PlayerStrike strike = Ball.GetComponent<PlayerStrike>();
        spawner.ResetSpawner();
        Assert.True(spawner.firstPlay);
        Assert.Equal(GameStates.States.ThreatLevel1, GameStates.curState);
        spawner.StateTransition();
        Assert.Equal(GameStates.States.Pins, GameStates.curState);
        Assert.Equal(3f, strike.maxComboTime);
        // Each rainbow transition clears firstPlay and shortens the combo window: 3 → 1.25 → 1.15.
        // The last value is compared to 3 decimals because of float rounding.
        spawner.TransitionToRainbowState();
        Assert.False(spawner.firstPlay);
        Assert.Equal(1.25f, strike.maxComboTime);
        spawner.TransitionToRainbowState();
        Assert.Equal(1.15f, strike.maxComboTime, 3);

        // With rainbow still flagged active, a transition from ThreatLevel3 falls back to
        // ThreatLevel1.
        RainbowMode.rainbowActive = true;
        GameStates.curState = GameStates.States.ThreatLevel3;
        spawner.StateTransition();
        Assert.Equal(GameStates.States.ThreatLevel1, GameStates.curState);
        RainbowMode.rainbowActive = false;
        // With score 20 and no rainbow, the transition leads to ThreatLevel2.
        Score.score = 20;
        spawner.StateTransition();
        Assert.Equal(GameStates.States.ThreatLevel2, GameStates.curState);
        // Twenty tries from Coins under the fixed seed. Each one must land at or below
        // ThreatLevel2 in enum order.
        for (int i = 0; i < 20; i++)
        {
            GameStates.curState = GameStates.States.Coins;
            spawner.StateTransition();
            Assert.True(GameStates.curState <= GameStates.States.ThreatLevel2);
        }

        // SaveAndLoad writes the keys and rebuilds the scene. A stored Highscore of 21 makes it no
        // longer a first play.
        SaveAndLoad(("Highscore", 21));
        gm.spawner.ResetSpawner();
        Assert.False(gm.spawner.firstPlay);
        Assert.True(GameStates.curState <= GameStates.States.ThreatLevel2);
        // DifficultySettings 1 is the value the kids mode toggle saves. It starts the spawner at
        // speed -12 with a spawn time of 1.4.
        SaveAndLoad(("DifficultySettings", 1));
        gm.spawner.ResetSpawner();
        Assert.False(gm.spawner.firstPlay);
        Assert.Equal(-12f, ObjectSpeed.objSpeed);
        Assert.Equal(1.4f, gm.spawner.spawnTime);
    }

    [Fact]
    public void StrikeRowNeedsHitsWithinComboTimeAndBreaksOnAMiss()
    {
        Host.Press("PlayButton");
        PlayerStrike strike = Ball.GetComponent<PlayerStrike>();
        // Hits 1.4 s apart extend the row to 2. A 1.6 s gap restarts it at 1.
        PlayerCollision.OnHitPin();
        Host.Run(1.4f);
        PlayerCollision.OnHitPin();
        Assert.Equal(2, strike.pinCount);
        Host.Run(1.6f);
        PlayerCollision.OnHitPin();
        Assert.Equal(1, strike.pinCount);
        // This pin sits at x 2.3 and z -24, where the ball does not hit it. Within 0.2 s the row
        // drops to 0, which is the miss in the test name.
        gm.pooler.SpawnRegularPin(At(2.3f, -24f));
        Host.Run(0.2f);
        Assert.Equal(0, strike.pinCount);

        // While rainbow mode is already active, ten hits still count up but do not enter the
        // Rainbow state again.
        RainbowMode.rainbowActive = true;
        for (int i = 0; i < 10; i++)
            PlayerCollision.OnHitPin();
        Assert.Equal(10, strike.pinCount);
        Assert.NotEqual(GameStates.States.Rainbow, GameStates.curState);
        RainbowMode.rainbowActive = false;

        // Starting from 0.65, one decrease gives exactly 0.6.
        strike.SetMaxComboTime(0.65f);
        strike.DecreaseMaxComboTime();
        Assert.Equal(0.6f, strike.maxComboTime);
    }
}
