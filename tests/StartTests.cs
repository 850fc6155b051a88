/*
 * Checks that a fresh scene opens on the main menu naming the current ball, and that Play switches
 * to the game state.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void MainMenuShowsTheCurrentBallAndPlay()
    {
        Assert.Equal(MenuStates.States.MainMenu, MenuStates.curState);
        Assert.Equal("el scorcho", Text("BallNameText"));
        Assert.True(Host.Press("PlayButton"));
        Assert.Equal(MenuStates.States.Game, MenuStates.curState);
    }
}
