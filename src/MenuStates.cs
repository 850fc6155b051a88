using UnityEngine;

public class MenuStates {

    public static States curState;

    /// <summary>
    /// Each state is one screen; GameManager.GameTransition switches between them.
    /// </summary>
    public enum States
    {
        MainMenu,
        Game,
        RestartMenu,
        SettingsMenu,
        SelectBall,
        UnlockBall
    }
}
