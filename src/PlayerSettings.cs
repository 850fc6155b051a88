/*
 * Keeps the player's options in PlayerPrefs and mirrors them on the settings buttons.
 * InitialiseSettings reads every stored value, sets each button's on/off sprite and fills the
 * cached fields and static flags that other code reads. The toggle methods flip a value, update
 * its sprite and write it back. Because PlayerPrefs.GetInt returns 0 for a missing key, a fresh
 * install has audio, music and haptics on, kids mode off, screen shake on and ads not removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSettings : MonoBehaviour
{
    /// <summary>
    /// Static so that the static OffAds can write it.
    /// </summary>
    static string adsSettings = "AdsOff";

    public Sprite offBtn;
    public Sprite onBtn;

    public Image audioBtn;
    public Image musicBtn;
    public Image hapticBtn;
    public Image kidsModeBtn;
    public Image restoreBtn;
    public Image screenShakeBtn;

    bool musicMuted;
    bool audioMuted;
    public static bool hapticOff;
    public static bool noAds;
    public static bool screenShakeEnabled;

    public AudioCheck[] audioSources;
    public AudioSource musicSource;

    public static PlayerSettings instance;

    string audioSettings = "AudioSettings";
    string musicSettings = "MusicSettings";
    string hapticSettings = "HapticSettings";
    string difficultySettings = "DifficultySettings";
    string screenShakeSettings = "ScreenShakeSettings";

    /// <summary>
    /// Only the first PlayerSettings to wake becomes instance; later ones leave it unchanged.
    /// </summary>
    private void Awake()
    {
        if(instance != null)
        {
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Must run before the toggle methods, because MuteAudio, MuteMusic, OffHaptic and
    /// ScreenShakeBtnClick flip the cached fields rather than re-reading PlayerPrefs.
    /// </summary>
    public void InitialiseSettings()
    {
        if(AudioMuted())
        {
            audioBtn.sprite = offBtn;
            audioMuted = true;
        }
        else
        {
            audioBtn.sprite = onBtn;
            audioMuted = false;
        }

        if(MusicMuted())
        {
            musicBtn.sprite = offBtn;
            musicMuted = true;
            musicSource.mute = true;
        }
        else
        {
            musicBtn.sprite = onBtn;
            musicMuted = false;
            musicSource.mute = false;
            // Music starts playing here only when unmuted; when muted, the source is only muted
            // and Stop is not called.
            musicSource.Play();            
        }

        if(HapticOff())
        {
            hapticBtn.sprite = offBtn;
            hapticOff = true;
        }
        else
        {
            hapticBtn.sprite = onBtn;
            hapticOff = false;
        }       

        if(KidsModeEnabled())
        {
            kidsModeBtn.sprite = onBtn;
        }
        else
        {
            kidsModeBtn.sprite = offBtn;
        }

        screenShakeBtn.sprite = ScreenShakeEnabled() ? onBtn : offBtn;
        screenShakeEnabled = ScreenShakeEnabled();

        noAds = IsAdsOff();
    }

    public bool ScreenShakeEnabled()
    {
        // Stored inverted: 0 or a missing key means enabled, and 1 means disabled, matching what
        // ScreenShakeBtnClick writes.
        bool screenShakeEnabled = PlayerPrefs.GetInt(screenShakeSettings) == 0 ? true : false;
        return screenShakeEnabled;
    }

    public bool KidsModeEnabled()
    {
        bool kidsModeActive = false;        
        // Only a stored 1 means kids mode; 0, a missing key or any other value returns false.
        if(PlayerPrefs.GetInt(difficultySettings) == 1)
        {
            kidsModeActive = true;
        }
        else if (PlayerPrefs.GetInt(difficultySettings) == 0)
        {
            kidsModeActive = false;
        }        
        return kidsModeActive;
    }

    public bool AudioMuted()
    {
        bool audioMuted = false;
        // As with KidsModeEnabled, only a stored 1 counts as muted.
        if(PlayerPrefs.GetInt(audioSettings) == 1)
        {
            audioMuted = true;            
        }
        else if (PlayerPrefs.GetInt(audioSettings) == 0)
        {
            audioMuted = false;
        }        
        return audioMuted;
    }

    public bool MusicMuted()
    {
        bool musicMuted = false;        
        if (PlayerPrefs.GetInt(musicSettings) == 1)
        {
            musicMuted = true;
        }
        else if(PlayerPrefs.GetInt(musicSettings) == 0)
        {
            musicMuted = false;
        }        
        return musicMuted;
    }

    public bool HapticOff()
    {
        bool hapticOff = PlayerPrefs.GetInt(hapticSettings) == 1 ? true : false;        
        return hapticOff;
    }

    public bool IsAdsOff()
    {
        bool adsOff = PlayerPrefs.GetInt(adsSettings) == 1? true : false;
        return adsOff;
    }

    public void MuteAudio()
    {
        if (audioMuted)
        {
            audioMuted = false;
            audioBtn.sprite = onBtn;
            PlayerPrefs.SetInt(audioSettings, 0);            
        }
        else
        {
            audioMuted = true;
            audioBtn.sprite = offBtn;
            PlayerPrefs.SetInt(audioSettings, 1);            
        }

        // Each AudioCheck is re-initialised only after the new value has been saved.
        for(int i = 0; i < audioSources.Length; i ++)
        {
            audioSources[i].InitialiseAudio();
        }
    }

    public void MuteMusic()//Background music
    {
        if (musicMuted)
        {            
            musicMuted = false;
            musicBtn.sprite = onBtn;
            musicSource.mute = false;
            musicSource.Play();
            PlayerPrefs.SetInt(musicSettings, 0);            
        }
        else
        {            
            musicMuted = true;
            musicBtn.sprite = offBtn;
            musicSource.mute = true;
            // Unlike InitialiseSettings, muting here also stops playback, and unmuting restarts
            // the track with Play.
            musicSource.Stop();            
            PlayerPrefs.SetInt(musicSettings, 1);
        }
    }

    public void OffHaptic()
    {
        if(hapticOff)
        {
            hapticOff = false;
            hapticBtn.sprite = onBtn;
            PlayerPrefs.SetInt(hapticSettings, 0);
        }
        else
        {
            hapticOff = true;
            hapticBtn.sprite = offBtn;
            PlayerPrefs.SetInt(hapticSettings, 1);
        }              
    }

    public void RestoreIAP()
    {
        // Only the sprite changes here; the restore is handled by listeners of the restore_iap
        // event.
        restoreBtn.sprite = onBtn;
        EventManager.TriggerEvent("restore_iap", null);
    }

    /// <summary>
    /// Static, so it can be called without an instance; it sets the flag, persists it under the
    /// adsSettings key and raises off_ads.
    /// </summary>
    public static void OffAds()
    {
        noAds = true;
        PlayerPrefs.SetInt(adsSettings, 1);
        EventManager.TriggerEvent("off_ads", null);        
    }

    /// <summary>
    /// Toggles on the stored value rather than on a cached field, and logs a GameAnalytics design
    /// event naming the new mode.
    /// </summary>
    public void EnableKidsMode()
    {
        if(KidsModeEnabled())
        {
            kidsModeBtn.sprite = offBtn;
            PlayerPrefs.SetInt(difficultySettings, 0);

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("onNormalMode");
        }
        else
        {
            kidsModeBtn.sprite = onBtn;
            PlayerPrefs.SetInt(difficultySettings, 1);

            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("onKidsMode");
        }
    }

    public void ScreenShakeBtnClick()
    {
        // screenShakeEnabled is filled by InitialiseSettings, and the value written is inverted: 1
        // for off and 0 for on.
        if(screenShakeEnabled)
        {
            screenShakeBtn.sprite = offBtn;
            PlayerPrefs.SetInt(screenShakeSettings, 1);
            screenShakeEnabled = false;
        }
        else
        {
            screenShakeBtn.sprite = onBtn;
            PlayerPrefs.SetInt(screenShakeSettings, 0);
            screenShakeEnabled = true;
        }
    }
}
