using UnityEngine;

public class Shield : MonoBehaviour
{
    public GameObject shieldVisual;
    public bool isShieldActive;
    public bool isFirstShield;//The spawner shows an arrow at the shield until the first one is taken

    string firstShield = "FirstShield";

    void Awake()
    {
        // A missing key reads as 1, so a new player counts as never having taken a shield.
        isFirstShield = PlayerPrefs.GetInt(firstShield, 1) == 1;
    }

    public void ActivateShield()
    {
        isShieldActive = true;
        shieldVisual.SetActive(true);

        if (isFirstShield)
        {
            isFirstShield = false;
            PlayerPrefs.SetInt(firstShield, 0);
        }
    }

    public void BreakShield()
    {
        isShieldActive = false;
        shieldVisual.SetActive(false);
    }
}
