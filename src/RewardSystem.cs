/*
 * Fills the reward progress bar with the coins collected in a run. InitilaiseRewardSlider works
 * out the target and the progress to keep, waits half a second and sets sliderActive. Update then
 * moves the slider toward the target with rising speed and pitch. Reaching the maximum triggers a
 * flash, the move to the ball-unlock screen and CheckOvershoot; otherwise, reaching the target
 * shows the restart buttons. Progress is kept in PlayerPrefs between sessions.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A static copy of the inspector maxValue, set in Start, so the static SaveCurProgress can read
/// it.
/// </summary>
public class RewardMaxValue
{
    public static int maxValue;//The max value for the reward slider
}

public class RewardSystem : MonoBehaviour
{
    static string currentProgress = "CurrentProgress";

    public float startSliderSpeed;
    public Slider rewardSlider;
    public Text progressText;//Shows progres of slider
    public int maxValue;
    int targetValue;//Keeps track of the slider target value
    static int curProgress;//The player's current value of the slider
    int previousAmount;//The player's slider value before getting new coins
    bool sliderActive;
    

    public ObjectPooler pooler;

    public CamShake camShake;
    public UnlockBall unlockBall;
    public Restart restart;

    public AudioSource source;
    public AudioClip progressBarClip;
    public AudioClip rewardClip;
    float audioTimer;
    
    public GameManager gameManager;
    public MusicTransition musicTransition;

    float sliderSpeed;
    WaitForSeconds shortWait = new WaitForSeconds(0.5f);

    void Start()
    {
        RewardMaxValue.maxValue = maxValue;
        rewardSlider.maxValue = RewardMaxValue.maxValue;

        // The fallback is the static curProgress, which is 0 on first load, so a missing key keeps
        // the value already held.
        curProgress = PlayerPrefs.GetInt(currentProgress, curProgress);//Gets the player's slider value from previous sessions
        rewardSlider.value = curProgress;
        progressText.text = curProgress.ToString() + "/" + RewardMaxValue.maxValue.ToString();
    }

    public IEnumerator InitilaiseRewardSlider()
    {
        // With no locked skins left, the bar is simply shown full and the buttons appear without
        // the fill animation.
        if (unlockBall.CanUnlockSkin())
        {
            previousAmount = curProgress;
            // With maxValue 100, a slider at 80 plus 35 session coins gives 115, so curProgress
            // becomes 15; with 10 coins it would be 90.
            targetValue = (int)rewardSlider.value + Coins.sessionsCoins;
            if (targetValue >= RewardMaxValue.maxValue)
            {
                // Nothing is saved here in the overflow case; CheckOvershoot later subtracts the
                // spent coins from Coins.sessionsCoins.
                curProgress = targetValue - RewardMaxValue.maxValue;
            }
            else
            {
                curProgress = targetValue;
                Coins.SetToZeroUnusedSessionCoins();//Sets coins that are not needed to be 0 so that they are not added when game restarts            
                SaveCurProgress();
            }

            yield return shortWait;
            source.pitch = 1f;
            audioTimer = 0;
            sliderSpeed = startSliderSpeed;
            sliderActive = true;
        }
        else
        {
            curProgress = RewardMaxValue.maxValue;
            SaveCurProgress();
            rewardSlider.value = curProgress;
            progressText.text = curProgress.ToString() + "/" + RewardMaxValue.maxValue.ToString();
            restart.StartCoroutine(restart.EnableButtons());
        }        
    }

    public static void SaveCurProgress()
    {
        // When curProgress exceeds the maximum, the session coins are stored instead, but only if
        // they are below it; otherwise nothing is written.
        if (curProgress > RewardMaxValue.maxValue)
        {
            if(Coins.sessionsCoins < RewardMaxValue.maxValue)
            {
                PlayerPrefs.SetInt(currentProgress, Coins.sessionsCoins);
            }         
        }
        else
        {
            PlayerPrefs.SetInt(currentProgress, curProgress);
        }
    }

    //Sets slider immediately to max and resets for next round
    void CheckOvershoot()
    {
        if(targetValue >= RewardMaxValue.maxValue)
        {
            if(previousAmount >= RewardMaxValue.maxValue)
            {
                previousAmount = 0;
            }
            // Removes the coins used to fill the bar: from 80 with 35 coins, 20 are spent and 15
            // remain. A previousAmount at or above the maximum is treated as 0.
            Coins.sessionsCoins -= RewardMaxValue.maxValue - previousAmount;
            rewardSlider.value = 0;
            progressText.text = rewardSlider.value.ToString() + "/" + RewardMaxValue.maxValue.ToString();
        }
    }

    private void Update()
    {
        if(sliderActive)
        {
            // MoveTowards never passes targetValue, and the speed grows by 10 units per second
            // every second, so the fill accelerates.
            rewardSlider.value = Mathf.MoveTowards(rewardSlider.value, targetValue, sliderSpeed * Time.deltaTime);
            sliderSpeed += 10f * Time.deltaTime;
            progressText.text = rewardSlider.value.ToString() + "/" + RewardMaxValue.maxValue.ToString();

            audioTimer += Time.deltaTime;
            if (audioTimer >= 0.08f)
            {
                source.pitch += 0.05f;
                source.PlayOneShot(progressBarClip, 2f);
                audioTimer = 0;
            }            

            if (rewardSlider.value >= RewardMaxValue.maxValue)
            {
                source.pitch = 1f;
                sliderActive = false;
                camShake.StartFlash(250f);//Flash effect when reward is filled                
                StartCoroutine(RewardWait());                
                source.PlayOneShot(rewardClip);
                CheckOvershoot();                
            }

            // The sliderActive check keeps this from also running in the frame where the bar has
            // just filled.
            if(rewardSlider.value >= targetValue && sliderActive)
            {
                restart.StartCoroutine(restart.EnableButtons());
                sliderActive = false;
            }
        }
    }

    IEnumerator RewardWait()
    {
        yield return shortWait;        
        gameManager.StartCoroutine
                    (gameManager.GameTransition(MenuStates.States.UnlockBall));                
        musicTransition.StartCoroutine
                    (musicTransition.FadeMusic(MusicStates.States.UnlockSequence));
    }
}
