/*
 * Keeps one active challenge, saves it in PlayerPrefs, and runs its banner and reward screens.
 * Awake rolls a random challenge when no goal is saved and loads the saved one otherwise. Other
 * scripts raise progress through AddProgress and check ChallengeComplete. ChallengeRewardSequence
 * then pays coins, plays the sound and flash, starts the reward slider and rolls the next
 * challenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengesManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so callers can reach it only after this object has woken; the last instance to
    /// wake is the one kept.
    /// </summary>
    public static ChallengesManager instance;

    public int challengeReward;
    public int challengeGoal;
    public int challengeProgress;
    public int curChallengeIndex;
    public ChallengeTypes curChallengeType;

    public Text challengeTxt;
    public Text progressTxt;

    public Text completeChallengeTxt;
    public Text completeProgressTxt;

    public Coins coins;
    public RewardSystem rewardSystem;

    public Animation bannerAnim;
    public Animation completeBannerAnim;

    public GameObject check;

    public AudioSource source;
    public AudioClip rewardClip;
    public CamShake camShake;

    public Challenge[] challenges;

    WaitForSeconds rewardWait = new WaitForSeconds(0.1f);

    void Awake()
    {
        instance = this;

        // A missing key reads as 0, so a saved goal of 0 means no challenge exists yet; a goal of
        // 0 in the data would also re-roll on every launch.
        if (PlayerPrefs.GetInt("ChallengeGoal") == 0)
        {
            GetNextChallenge();
        }
        else
        {
            LoadChallenge();
        }
    }

    public void GetNextChallenge()
    {
        // The integer Random.Range excludes its upper bound, so the index stays in range; both
        // challenges and its goals need at least one entry.
        curChallengeIndex = Random.Range(0, challenges.Length);
        curChallengeType = challenges[curChallengeIndex].challengeType;
        challengeGoal = challenges[curChallengeIndex].goals[Random.Range(0, challenges[curChallengeIndex].goals.Length)];
        challengeProgress = 0;

        UpdateChallengeText();
        SaveChallenge();
    }

    public void UpdateChallengeText()
    {
        // The goal is placed after a space but type is appended directly, so a type of " pins"
        // with goal 50 reads "... 50 pins".
        challengeTxt.text = challenges[curChallengeIndex].description + " " + challengeGoal.ToString() + challenges[curChallengeIndex].type;
        progressTxt.text = challengeProgress.ToString();
    }

    public void AddProgress()
    {
        challengeProgress++;

        // Clamps at the goal so the shown count never runs past it, e.g. goal 20 stays at 20 on
        // further hits.
        if(challengeProgress > challengeGoal)
        {
            challengeProgress = challengeGoal;
        }
    }

    public void SaveChallenge()
    {
        // Stores the array index, not the enum, so reordering challenges changes which challenge a
        // saved game loads.
        PlayerPrefs.SetInt("ChallengeType", curChallengeIndex);
        PlayerPrefs.SetInt("ChallengeProgress", challengeProgress);
        PlayerPrefs.SetInt("ChallengeGoal", challengeGoal);
    }

    void LoadChallenge()
    {
        curChallengeIndex = PlayerPrefs.GetInt("ChallengeType");
        curChallengeType = challenges[curChallengeIndex].challengeType;
        // The defaults are the current field values, used only when the keys are absent.
        challengeProgress = PlayerPrefs.GetInt("ChallengeProgress", challengeProgress);
        challengeGoal = PlayerPrefs.GetInt("ChallengeGoal", challengeGoal);

        UpdateChallengeText();
    }

    public bool ChallengeComplete()
    {
        bool complete = false;
        if(challengeProgress >= challengeGoal)
        {
            complete = true;
        }

        return complete;
    }

    public IEnumerator EnableBanner()
    {
        UpdateChallengeText();
        yield return new WaitForSeconds(0.35f);
        bannerAnim.Play("ChallengeIn");
        yield return new WaitForSeconds(2.75f);
        bannerAnim.Play("ChallengeOut");
    }

    public void PlayRewardClip()
    {
        source.pitch = 1;
        source.PlayOneShot(rewardClip);
        camShake.StartFlash(250);
    }

    public IEnumerator ChallengeRewardSequence()
    {
        check.SetActive(false);
        // Copies the text now, because GetNextChallenge at the end overwrites challengeTxt.
        completeChallengeTxt.text = challengeTxt.text;
        completeProgressTxt.text = challengeGoal.ToString();
        completeProgressTxt.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.55f);
        completeBannerAnim.Play("CompleteChallengeIn");
        yield return new WaitForSeconds(0.75f);
        completeProgressTxt.gameObject.SetActive(false);
        check.SetActive(true);
        coins.AddCoin(challengeReward);
        PlayRewardClip();
        yield return new WaitForSeconds(0.25f);
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // object; starting it on rewardSystem ties its lifetime to that object.
        rewardSystem.gameObject.SetActive(true);
        rewardSystem.StartCoroutine(rewardSystem.InitilaiseRewardSlider());
        yield return new WaitForSeconds(1f);
        completeBannerAnim.Play("CompleteChallengeOut");

        GetNextChallenge();
    }

    void OnApplicationQuit()
    {
        SaveChallenge();
    }

    void OnApplicationPause(bool pause)
    {
        // Runs on both pause and resume, since the flag is ignored.
        SaveChallenge();
    }
}
