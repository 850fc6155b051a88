/*
 * Pauses and resumes the run. A raycast click on a collider tagged Pause, or the app going to the
 * background, calls Pause, which sets Time.timeScale to 0 and shows the pause UI. Calling Pause
 * again hides that UI and starts a 3-2-1 countdown that Update advances on real time, since scaled
 * time is frozen; timeScale returns to 1 only when the countdown ends. Quit restores time, turns
 * off rainbow mode and starts the transition to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseGame : MonoBehaviour
{
    public GameObject pauseBtn;//Trigger Pause
    public GameObject pauseBtnCollider;
    public bool isPaused;
    public GameObject pauseUI;
    public GameManager gameManager;
    public PlayerController playerController;
    public RainbowMode rainbowMode;
    public Text countdownText;
    public Camera cam;
    RaycastHit hit;
    public GameObject eventSystem;
    public GraphicRaycaster pauseRaycaster;
    public ButtonClick btnClick;

    /// <summary>
    /// isCounting, countDownTime and count together drive the resume countdown in Update;
    /// countDownTime is the real-time moment of the next step.
    /// </summary>
    bool isCounting;
    float countDownTime;
    int length = 20;
    const string pause = "Pause";
    int count = 4;

    private void Awake()
    {
        isPaused = false;
    }

    public void Pause()
    {
        if(isPaused)//Continue game
        {
            eventSystem.SetActive(false);
            pauseRaycaster.enabled = false;
            pauseUI.SetActive(false);
            isPaused = false;

            StartCountDown();
        }
        else//Pause game
        {
            eventSystem.SetActive(true);
            pauseRaycaster.enabled = true;
            pauseUI.SetActive(true);
            // Scaled time stops here, so anything moved by Time.deltaTime halts, while Update
            // still runs and reads real time.
            Time.timeScale = 0f;
            isPaused = true;
            pauseBtn.SetActive(false);
            pauseBtnCollider.SetActive(false);
        }
    }

    public void Quit()
    {
        rainbowMode.DeactivateRainbowMode();

        gameManager.StartCoroutine
                        (gameManager.GameTransition(MenuStates.States.MainMenu));        
        playerController.DisablePlayer();
        // Pause left timeScale at 0, so it is restored here, and the UI flags are reset so the
        // next run starts unpaused with the pause button shown.
        Time.timeScale = 1f;
        isPaused = false;
        pauseRaycaster.enabled = false;
        pauseUI.SetActive(false);
        pauseBtn.SetActive(true);
        pauseBtnCollider.SetActive(true);
    }

    IEnumerator Countdown()
    {
        isCounting = true;
        countdownText.gameObject.SetActive(true);
        int count = 4;
        while (count >= 1)
        {            
            count--;
            countdownText.text = count.ToString();
            yield return WaitForRealTime(0.6f);
            if(count == 1)
            {
                Time.timeScale = 1f;
                countdownText.gameObject.SetActive(false);
                pauseBtn.SetActive(true);
                pauseBtnCollider.SetActive(true);
            }            
        }
        isCounting = false;
    }

    //Need to wait in realtime because game is paused (app pause)
    IEnumerator WaitForRealTime(float waitTime)
    {
        float endTime = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return null; 
        }
    }

    void StartCountDown()
    {
        countdownText.gameObject.SetActive(true);
        // The first step shows 3 now; Update then shows 2 at +0.6 s, shows 1 at +1.2 s and resumes
        // at +1.8 s of real time.
        countDownTime = Time.realtimeSinceStartup + 0.6f;
        count = 3;
        countdownText.text = count.ToString();
        isCounting = true;        
    }

    void BreakCountDown()//Checks if player pressed button during countdown
    {
        isCounting = false;
        countdownText.gameObject.SetActive(false);
    }

    private void Update()
    {
        // While paused, neither the click check nor the countdown advances.
        if(!isPaused)
        {
            if(Input.GetMouseButtonDown(0))
            {
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                // Clicks are ray-cast up to 20 units from the camera, and only a collider tagged
                // Pause toggles the pause state.
                if (Physics.Raycast(ray, out hit, length))
                {
                    if (hit.collider.tag == pause)
                    {                        
                        Pause();
                        btnClick.PlayButtonClick();//Plays sound effect for button click                        
                    }
                }
            }

            if(isCounting)
            {
                if (Time.realtimeSinceStartup > countDownTime)
                {
                    if (count > 1)
                    {                        
                        count--;
                        countdownText.text = count.ToString();
                        // Adding to the previous deadline, rather than to the current time, keeps
                        // the steps 0.6 s apart even when a frame runs late.
                        countDownTime += 0.6f;
                    }
                    else
                    {
                        Time.timeScale = 1f;
                        countdownText.gameObject.SetActive(false);
                        pauseBtn.SetActive(true);
                        pauseBtnCollider.SetActive(true);
                        isCounting = false;
                    }                    
                }
            }            
        }
    }

    /// <summary>
    /// Going to the background mid-run opens the pause menu, after cancelling a running resume
    /// countdown.
    /// </summary>
    void OnApplicationPause(bool goToBackground)//Disable pause menu when user alt tabs
    {
        if (goToBackground)
        {
            // Nothing happens when already paused, when HeyZapManager reports it is showing, or
            // when either ContinueGame countdown flag is set.
            if (!isPaused && !HeyZapManager.instance.isShowing && !ContinueGame.instance.isCounting && !ContinueGame.instance.isCounting2)
            {
                // A running resume countdown is cancelled first, so its text is hidden and its
                // state cleared before pausing again.
                if (isCounting)
                    BreakCountDown();
                Pause();
            }
        }
        else
        {

        }                      
    }
}
