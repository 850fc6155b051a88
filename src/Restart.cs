/*
 * Drives the restart menu. OnEnable hides the buttons, and EnableButtons, started from
 * RewardSystem, then pops their animations in one by one with a rising pitch. SetHighscoreText
 * fills the score labels, and the click handlers start GameManager transitions.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Restart : MonoBehaviour
{
    public Image[] restartButtons;
    public Text highscoreText;
    public TMP_Text scoreText;

    public GameManager gameManager;
    public Score score;
    public Animation[] buttonAnims;
    public Animation bestTxtAnim;

    public AudioSource source;
    public AudioClip pop;

    WaitForSeconds buttonsWait = new WaitForSeconds(0.115f);

    string bestString = "best: ";
    string newBestString = "new best: ";
    string kidsBestString = "kids best: ";
    string newKidsBestString = "new best: ";

    private void OnEnable()
    {        
        bestTxtAnim.Play();
        ResetButtons();
    }

    void ResetButtons()
    {
        for(int i = 0; i < restartButtons.Length; i++)
        {
            // Puts every restart button back at the same local start position each time the menu
            // opens.
            restartButtons[i].rectTransform.localPosition = new Vector3(0, 13.5f, 0);
        }

        for(int i = 0; i < buttonAnims.Length; i++)
        {
            // A zero x and y scale hides each button until EnableButtons plays its animation.
            buttonAnims[i].gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
        }
    }

    public IEnumerator EnableButtons()
    {
        int counter = -1;
        source.pitch = 1f;
        while (true)
        {            
            counter++;
            // Because of the break, each pass plays at most one animation, the one at counter;
            // with 3 buttons the pitch goes 1.03, 1.06, 1.09 at 0.115 s intervals. The outer loop
            // has no exit, so after the last index it only keeps waiting until the coroutine is
            // stopped or its host is disabled.
            for (int i = counter; i < buttonAnims.Length; i++)
            {                
                source.pitch += 0.03f;
                source.PlayOneShot(pop);                              
                buttonAnims[i].Play();
                break;
            }            
            yield return buttonsWait;
        }
    }

    public void SetHighscoreText()
    {
        if(PlayerSettings.instance.KidsModeEnabled())
        {
            if(score.NewHighscore())
            {
                highscoreText.text = newKidsBestString + score.GetHighscore();
            }
            else
            {
                highscoreText.text = kidsBestString + score.GetHighscore();
            }
        }
        else
        {
            if (score.NewHighscore())
            {                
                highscoreText.text = newBestString + score.GetHighscore();
            }
            else
            {               
                highscoreText.text = bestString + score.GetHighscore();
            }
        }

        // D2 pads the score to two digits, so 7 shows as 07.
        scoreText.text = Score.score.ToString("D2");
    }

    public void OnRestartBtnClick()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("restartClick");

        // Running the coroutine on gameManager keeps it alive if this menu object is deactivated
        // during the transition.
        gameManager.StartCoroutine
                        (gameManager.GameTransition(MenuStates.States.Game));
    }

    public void OnSettingsBtnClick()
    {
        gameManager.StartCoroutine
                        (gameManager.GameTransition(MenuStates.States.SettingsMenu));
    }

    public void OnBallUnlockBtnClick()
    {
        gameManager.StartCoroutine
                        (gameManager.GameTransition(MenuStates.States.SelectBall));
    }
}
