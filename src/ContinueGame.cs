using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The continue offer after a death near the best: a rewarded ad revives the ball once a run.
/// Both countdowns run in real time, since the death freeze or an ad may leave timeScale low or 0.
/// </summary>
public class ContinueGame : MonoBehaviour
{
    public static ContinueGame instance;

    public GameObject continuePanel;
    public Text countdownText;
    public Text resumeText;
    public float continueTime;//Seconds the offer stays open
    public float clearDistance;//Obstacles this near the ball are cleared on revive

    public PlayerController playerController;
    public ObjectSpawner spawner;
    public ObjectPooler pooler;
    public GameManager gameManager;
    public Score score;

    public bool isCounting;//Continue offer counting down
    public bool isCounting2;//Resume countdown after the revive

    bool hasContinued;
    float runSpeed;
    float resumeStepTime = 0.6f;//Same steps as the pause menu's resume countdown

    string continueCountdown = "ContinueCountdown";
    string resumeCountdown = "ResumeCountdown";

    void Awake()
    {
        instance = this;
        EventManager.StartListening("continue_done", Revive);
    }

    public bool CanContinue()
    {
        return !hasContinued && score.NearHighscore();
    }

    public void ResetContinue()
    {
        hasContinued = false;
    }

    public void ShowContinue(float speed)
    {
        hasContinued = true;
        runSpeed = speed;
        continuePanel.SetActive(true);
        StartCoroutine(continueCountdown);
    }

    IEnumerator ContinueCountdown()
    {
        isCounting = true;
        float endTime = Time.realtimeSinceStartup + continueTime;

        while (Time.realtimeSinceStartup < endTime)
        {
            countdownText.text = Mathf.CeilToInt(endTime - Time.realtimeSinceStartup).ToString();
            yield return null;
        }

        isCounting = false;
        NoButton();
    }

    public void ContinueButton()
    {
        StopCoroutine(continueCountdown);
        isCounting = false;
        AdManager.instance.ShowAd(AdManager.instance.rewardZone, AdManager.instance.continueAd);
    }

    /// <summary>
    /// "continue_done" comes from a finished continue ad, or when no ad was ready.
    /// </summary>
    void Revive(object o)
    {
        if (!continuePanel.activeSelf)
        {
            return;
        }

        StopCoroutine(continueCountdown);
        isCounting = false;
        continuePanel.SetActive(false);

        pooler.DisableNearObjects(playerController.transform.position.z, clearDistance);
        playerController.EnablePlayer();
        StartCoroutine(resumeCountdown);
    }

    IEnumerator ResumeCountdown()
    {
        isCounting2 = true;
        resumeText.gameObject.SetActive(true);

        for (int count = 3; count >= 1; count--)
        {
            resumeText.text = count.ToString();
            float endTime = Time.realtimeSinceStartup + resumeStepTime;

            while (Time.realtimeSinceStartup < endTime)
            {
                yield return null;
            }
        }

        resumeText.gameObject.SetActive(false);
        isCounting2 = false;

        Time.timeScale = 1f;
        spawner.StartSpawning();
        ObjectSpeed.objSpeed = runSpeed;
    }

    /// <summary>
    /// Declined, timed out, or the ad was skipped or failed. Only acts while the offer is open.
    /// </summary>
    public void NoButton()
    {
        if (!continuePanel.activeSelf)
        {
            return;
        }

        StopCoroutine(continueCountdown);
        isCounting = false;
        continuePanel.SetActive(false);

        // A continue ad hidden by Heyzap leaves timeScale at 0 for this flow to restore.
        Time.timeScale = 1f;
        gameManager.StartCoroutine(gameManager.GameTransition(MenuStates.States.RestartMenu));
    }
}
