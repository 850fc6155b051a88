using System.Collections;
using UnityEngine;

/// <summary>
/// Switches between the screens and sets each one going; during a run it moves the spawner on
/// from the threat levels every stateTransitionTime seconds.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Header("Panels")]
    public GameObject mainMenuPanel;
    public GameObject gamePanel;
    public GameObject restartPanel;
    public GameObject settingsPanel;
    public GameObject selectBallPanel;
    public GameObject unlockBallPanel;

    [Header("Objects")]
    public Score score;
    public ObjectSpawner spawner;
    public ObjectPooler pooler;
    public FloorManager floorManager;
    public DialogueManager dialogueManager;
    public PlayerController playerController;
    public ChallengesManager challengesManager;
    public MusicTransition musicTransition;
    public Restart restart;
    public RewardSystem rewardSystem;
    public UnlockBall unlockBall;
    public ContinueGame continueGame;

    [Header("Idle Pins")]
    public DelayIdleAnimations delayIdleAnimations;
    public Animation[] idleAnims;
    public GameObject idlePins;

    public float stateTransitionTime;
    float stateTimer;

    MenuStates.States stateUnderSettings;

    void Start()
    {
        StartCoroutine(GameTransition(MenuStates.States.MainMenu));
    }

    void Update()
    {
        // The threat-level rules in the spawner only move on when something calls
        // StateTransition; the bonus states move on by themselves.
        if (MenuStates.curState == MenuStates.States.Game && spawner.hasStarted && IsThreatLevel(GameStates.curState))
        {
            stateTimer += Time.deltaTime;

            if (stateTimer >= stateTransitionTime)
            {
                spawner.StateTransition();
                stateTimer = 0f;
            }
        }
        else
        {
            stateTimer = 0f;
        }
    }

    bool IsThreatLevel(GameStates.States state)
    {
        return state == GameStates.States.ThreatLevel1 || state == GameStates.States.ThreatLevel2 || state == GameStates.States.ThreatLevel3;
    }

    public IEnumerator GameTransition(MenuStates.States state)
    {
        // Settings open over the current screen, which stays as it is.
        if (state == MenuStates.States.SettingsMenu)
        {
            if (MenuStates.curState != MenuStates.States.SettingsMenu)
            {
                stateUnderSettings = MenuStates.curState;
            }

            MenuStates.curState = state;
            settingsPanel.SetActive(true);
            yield break;
        }

        MenuStates.curState = state;
        ShowPanel(state);

        switch (state)
        {
            case MenuStates.States.MainMenu:
            case MenuStates.States.SelectBall:
                unlockBall.InitialiseMenu();
                ShowIdlePins();
                break;

            case MenuStates.States.Game:
                score.ResetScore();
                Coins.LoadUnusedSessionCoins();
                spawner.ResetSpawner();
                pooler.DisableAllObjects();
                floorManager.EnableFloor();
                dialogueManager.ExitDialogue();
                continueGame.ResetContinue();
                playerController.EnablePlayer();
                HideIdlePins();
                StartCoroutine(challengesManager.EnableBanner());
                MusicStates.curState = MusicStates.States.Default;
                musicTransition.StartCoroutine(musicTransition.FadeMusic(MusicStates.States.Default));
                spawner.StartSpawning();
                break;

            case MenuStates.States.RestartMenu:
                restart.SetHighscoreText();
                GameCenter.ReportScore(Score.score, GameCenter.leaderboardScoresID);

                // A completed challenge pays out first; its sequence fills the reward bar after.
                if (challengesManager.ChallengeComplete())
                {
                    StartCoroutine(challengesManager.ChallengeRewardSequence());
                }
                else
                {
                    rewardSystem.gameObject.SetActive(true);
                    rewardSystem.StartCoroutine(rewardSystem.InitilaiseRewardSlider());
                }

                dialogueManager.ExitDialogue();
                dialogueManager.GetNearestPin();
                break;

            case MenuStates.States.UnlockBall:
                unlockBall.InitialiseUnlockScreen();
                break;
        }
    }

    /// <summary>
    /// The settings Back button: hides the panel and goes back to the screen under it.
    /// </summary>
    public void CloseSettings()
    {
        settingsPanel.SetActive(false);
        MenuStates.curState = stateUnderSettings;
    }

    void ShowPanel(MenuStates.States state)
    {
        mainMenuPanel.SetActive(state == MenuStates.States.MainMenu);
        gamePanel.SetActive(state == MenuStates.States.Game);
        restartPanel.SetActive(state == MenuStates.States.RestartMenu);
        selectBallPanel.SetActive(state == MenuStates.States.MainMenu || state == MenuStates.States.SelectBall);
        unlockBallPanel.SetActive(state == MenuStates.States.UnlockBall);
        settingsPanel.SetActive(false);
    }

    /// <summary>
    /// The idle loop never ends by itself, so the previous one is stopped before a new one starts.
    /// </summary>
    void ShowIdlePins()
    {
        idlePins.SetActive(true);
        delayIdleAnimations.StopAllCoroutines();
        delayIdleAnimations.StartCoroutine(delayIdleAnimations.EnableIdleAnims(idleAnims));
    }

    void HideIdlePins()
    {
        delayIdleAnimations.StopAllCoroutines();
        idlePins.SetActive(false);
    }
}
