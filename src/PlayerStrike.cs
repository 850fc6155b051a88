using UnityEngine;

/// <summary>
/// Counts pins hit in a row; a strike starts rainbow mode.
/// </summary>
public class PlayerStrike : MonoBehaviour
{
    public int strikeCount;
    public float maxComboTime;//Longest gap between two hits of the same row
    public float minComboTime;
    public float comboTimeDecrease;
    public RainbowMode rainbowMode;
    public int pinCount;

    float lastHitTime;

    void OnEnable()
    {
        PlayerCollision.OnHitPin += HitPin;
    }

    void OnDisable()
    {
        PlayerCollision.OnHitPin -= HitPin;
    }

    void HitPin()
    {
        // A hit extends the row only while one runs and lands within maxComboTime of the last.
        // With 0.5, hits at 1.0 and 1.4 make 2, and one at 2.0 restarts at 1.
        if (pinCount > 0 && Time.time - lastHitTime <= maxComboTime)
        {
            pinCount++;
        }
        else
        {
            pinCount = 1;
        }

        lastHitTime = Time.time;

        // During rainbow mode the count keeps rising and is not reset.
        if (pinCount >= strikeCount && !RainbowMode.rainbowActive)
        {
            rainbowMode.StartRainbowMode();
            pinCount = 0;
        }
    }

    public void IncreaseMissCount()//A pin went by, so the row is broken
    {
        pinCount = 0;
    }

    public void SetMaxComboTime(float t)
    {
        maxComboTime = t;
    }

    public void DecreaseMaxComboTime()
    {
        maxComboTime -= comboTimeDecrease;

        if (maxComboTime < minComboTime)
        {
            maxComboTime = minComboTime;
        }
    }
}
