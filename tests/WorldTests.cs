/*
 * Tests of world objects and the event bus. They cover talking pins after a run ends, music tracks
 * across rainbow mode and unlock, popcorn and sauce obstacles, and lane placement of obstacles.
 * They also check that clicks reach EventManager listeners. Objects are spawned from the pooler at
 * fixed positions, and RunUntil waits a bounded time for each expected state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class WorldTests : SceneTest
{
    // Pins put in the lanes (they stop where the ball dies), then a run that ends on the restart screen.
    DialogueTrigger[] PinsAfterARun(params float[] zs)
    {
        Host.Press("PlayButton");
        foreach (float z in zs)
            gm.pooler.SpawnRegularPin(At(2.3f, z));
        // The shoe in lane x 0 ends the run. The pins in lane x 2.3 are left in place.
        gm.pooler.SpawnBowlingShoe(At(0, 2));
        Assert.True(RunUntil(() => MenuStates.curState == MenuStates.States.RestartMenu, 3f));
        // Sorting by z puts the pin nearest the start at index 0.
        return Object.FindObjectsOfType<DialogueTrigger>().OrderBy(p => p.transform.position.z).ToArray();
    }

    [Fact]
    public void NearestGroundedPinTalksAfterARun()
    {
        DialogueTrigger[] pins = PinsAfterARun(60, 40);
        // With pins at 40 and 60, the nearer one starts typing a line within 10 s. Its text is a
        // prefix of one of the dialogue sentences.
        Assert.True(RunUntil(() => pins[0].dialogueText.text.Length > 3, 10f));
        Assert.True(pins[0].speechBubble.gameObject.activeSelf);
        Assert.Contains(gm.dialogueManager.sentences, s => s.StartsWith(pins[0].dialogueText.text));
        // The farther pin stays silent.
        Assert.Equal("", pins[1].dialogueText.text);
    }

    [Fact]
    public void NoPinTalksWhenTheNearestIsOutOfRange()
    {
        // With pins at 20 and 50, neither pin talks, and the camera stays still.
        DialogueTrigger[] pins = PinsAfterARun(50, 20);
        Host.Run(3f);
        Assert.All(pins, p => Assert.Equal("", p.dialogueText.text));
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
    }

    [Fact]
    public void MusicFollowsTheRunRainbowAndUnlock()
    {
        AudioSource music = gm.musicTransition.source;
        Assert.True(music.isPlaying && music.clip.name == "DefaultTrack");
        // This key is preset so that ending this run leads to the UnlockBall menu, which is
        // checked below.
        PlayerPrefs.SetInt("SeccionCoins", 100);
        Host.Press("PlayButton");
        Host.Run(1f);
        Assert.Equal("DefaultTrack", music.clip.name);
        Assert.Equal(1f, music.volume);

        for (int i = 0; i < 10; i++)
            gm.pooler.SpawnRegularPin(At(0, 3 + i * 0.6f));
        Assert.True(RunUntil(() => RainbowMode.rainbowActive, 2f));
        Assert.Equal(MusicStates.States.Bonus, MusicStates.curState);
        Host.Run(1f);
        // StartsWith is used because the bonus clip name is only fixed in its prefix.
        Assert.StartsWith("BonusTrack", music.clip.name);

        gm.pooler.SpawnBowlingShoe(At(0, 3));
        Assert.True(RunUntil(() => MenuStates.curState == MenuStates.States.UnlockBall, 12f));
        Host.Run(1f);
        Assert.Equal("UnlockTrack", music.clip.name);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void PopcornBoxSpillsAndSauceKills()
    {
        Host.Press("PlayButton");
        gm.pooler.SpawnPopcornBox(At(0, 30));
        PopcornBox box = Object.FindObjectOfType<PopcornBox>();
        // The first piece's local position is taken so that the spill can be shown by its move.
        Vector3 piece = box.popcornPieces[0].localPosition;
        Assert.True(RunUntil(() => box.hasFallen, 2f));
        Assert.True(box.shadows[1].activeSelf && !box.shadows[0].activeSelf);
        Host.Run(0.2f);
        Assert.NotEqual(piece, box.popcornPieces[0].localPosition);
        Rigidbody popcorn = box.physicsPopcorn[0].GetComponent<Rigidbody>();
        Assert.False(popcorn.isKinematic);
        Assert.Single(popcorn.forces);
        // Deactivating the parent and spawning again reuses the same box, and its shadows are
        // reset to the upright state.
        box.transform.parent.gameObject.SetActive(false);
        gm.pooler.SpawnPopcornBox(At(0, 30));
        Assert.True(box.shadows[0].activeSelf && !box.shadows[1].activeSelf);

        gm.pooler.SpawnSauceBottle(At(0, 40));
        SauceBottle bottle = Object.FindObjectOfType<SauceBottle>();
        // The sauce collider stays off until the bottle is triggered. Then the ball stops, the
        // sauce shows, and the bottle is still ahead of z 3.
        Assert.False(bottle.sauceCollider.activeSelf);
        Assert.True(RunUntil(() => !gm.playerController.canMove, 3f));
        Assert.True(bottle.sauceCollider.activeSelf);
        Assert.True(bottle.sauceParticles.isPlaying);
        Assert.True(bottle.bottleAnim.isPlaying);
        Assert.True(bottle.transform.position.z > 3f);
    }

    [Fact]
    public void MovingAndPlacedObstaclesKeepTheirLanes()
    {
        Host.Press("PlayButton");
        gm.pooler.SpawnDonut(At(0, 70));
        Transform donut = Object.FindObjectOfType<SideToSide>().transform;
        // The donut starts in the left lane, reaches exactly 2.3, and then heads back.
        Assert.Equal(-2.3f, donut.localPosition.x);
        Assert.True(RunUntil(() => donut.localPosition.x == 2.3f, 2f));
        Assert.True(RunUntil(() => donut.localPosition.x < 2f, 1f));

        gm.pooler.SpawnObstaclePair(At(0, 70));
        gm.pooler.SpawnDoubleObstacles(At(0, 70));
        gm.pooler.SpawnHopBox(At(0, 70));
        // Each OppositePosition object takes the lane opposite its partner. The partner sits on
        // one of its RandomPosition spots.
        foreach (OppositePosition other in Object.FindObjectsOfType<OppositePosition>())
        {
            Assert.Contains(other.otherObj.localPosition.x, other.otherObj.GetComponent<RandomPosition>().positions.Select(p => p.localPosition.x));
            Assert.Equal(other.otherObj.localPosition.x > 0 ? -2.3f : 2.3f, other.transform.localPosition.x);
        }
        // Exactly one row of the RandomGameObject is shown, and the extra object stays hidden.
        Assert.Single(Object.FindObjectOfType<RandomGameObject>().objs, row => row.activeSelf);
        Assert.False(Object.FindObjectOfType<ExtraObject>().extraObj.activeSelf);
    }

    [Fact]
    public void EventBusAndClickToEvent()
    {
        int calls = 0;
        object sender = null;
        UnityAction<object> listener = o => { calls++; sender = o; };
        EventManager.StartListening("show_leaderboard", listener);
        // Tapping (110, 1800) on the menu raises show_leaderboard with the TriggerEventOnClick as
        // the sender.
        Tap(110, 1800);
        Assert.Equal(1, calls);
        Assert.IsType<TriggerEventOnClick>(sender);
        EventManager.StopListening("show_leaderboard", listener);
        Tap(110, 1800);
        Assert.Equal(1, calls);
        // Raising an event with no listeners must not log an error, because Dispose asserts that
        // the error list is empty.
        EventManager.TriggerEvent("no_such_event", null);

        int shown = Social.leaderboardShown;
        Host.Press("PlayButton");
        // The same tap during a run does not show the leaderboard.
        Tap(110, 1800);
        Assert.Equal(shown, Social.leaderboardShown);
    }
}
