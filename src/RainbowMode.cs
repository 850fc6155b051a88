using UnityEngine;

/// <summary>
/// Bonus phase after a strike: rainbow floor, bonus music and the spawner's rainbow loop.
/// </summary>
public class RainbowMode : MonoBehaviour
{
    public static bool rainbowActive;

    public ObjectSpawner spawner;
    public FloorManager floorManager;
    public MusicTransition musicTransition;

    public void StartRainbowMode()
    {
        // Set first: SwapMaterials reads it to pick the rainbow material.
        rainbowActive = true;
        spawner.TransitionToRainbowState();
        floorManager.SwapMaterials();
        ChangeMusic(MusicStates.States.Bonus);
    }

    /// <summary>
    /// Called by the rainbow spawn loop when its count runs out. rainbowActive must be off before
    /// StateTransition, or the spawner always picks ThreatLevel1.
    /// </summary>
    public void StartTransition()
    {
        rainbowActive = false;
        floorManager.SwapMaterials();
        ChangeMusic(MusicStates.States.Default);
        spawner.StateTransition();
        spawner.StartSpawning();
    }

    /// <summary>
    /// Ends rainbow mode at once when the run stops (quit or death); the music goes back only if
    /// it was on.
    /// </summary>
    public void DeactivateRainbowMode()
    {
        if (rainbowActive)
        {
            ChangeMusic(MusicStates.States.Default);
        }

        rainbowActive = false;
        floorManager.ResetMaterials();
    }

    void ChangeMusic(MusicStates.States state)
    {
        MusicStates.curState = state;
        musicTransition.StartCoroutine(musicTransition.FadeMusic(state));
    }
}
