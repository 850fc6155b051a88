/*
 * Sets up the UI in Awake. It hides the haptics, restore-purchase, remove-ads and iOS kids-mode
 * buttons and shows the Android kids-mode button. It then enables the Unity Ads object instead of
 * Heyzap and initialises the player settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Platform : MonoBehaviour {

    [Header ("Settings")]
    public GameObject haptic_btn; 
    public GameObject restoteIAP_btn;

    public Image kidsMode_android_image;
    public Image kidsMode_ios_image;
    public GameObject kidsMode_android_btn;
    public GameObject kidsMode_ios_btn;

    public PlayerSettings settings;

    [Header ("Restart")]
    public GameObject removeAds_restart_btn;

    [Header ("MainMenu")]
    public GameObject removeAds_main_btn;

    [Header ("Ads")]
    public GameObject unityAds;

    [Header ("Ads")]
    public GameObject heyzapAds;

    void Awake ()
    {
        haptic_btn.SetActive ( false );
        restoteIAP_btn.SetActive ( false );

        kidsMode_ios_btn.SetActive ( false );
        kidsMode_android_btn.SetActive ( true );

        // Assigned before InitialiseSettings so the settings use the Android kids-mode image.
        settings.kidsModeBtn = kidsMode_android_image; 

        removeAds_main_btn.SetActive(false);
        removeAds_restart_btn.SetActive(false);

        heyzapAds.SetActive(false);
        unityAds.SetActive(true);

        settings.InitialiseSettings();
    }
}
