/*
 * Tracks the coin balance and a session coin count, both saved in PlayerPrefs, and applies a timed
 * double-coin bonus. AddCoin credits coins, doubling them while stopDoubleTime is in the future.
 * Outside kids mode it also adds the undoubled amount to a lifetime total sent to a leaderboard.
 * The bonus end time is restored in Start from a saved string and extended by the
 * double_coins_done event.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
    public Text coinText;
    public int coinAmount;
    int collectedCoinAmount;

    /// <summary>
    /// Static so it is shared by all instances and readable without a reference; it is saved under
    /// the key string below as written.
    /// </summary>
    public static int sessionsCoins = 0;

    public AudioClip coinCollectClip;
    public AudioSource source;

    System.DateTime stopDoubleTime;

    string coin = "Coins";
    static string unusedSessionCoinString = "SeccionCoins";
    string collectedCoins = "CollectedCoins";

    void Awake()
    {
        coinAmount = PlayerPrefs.GetInt(coin, coinAmount);
        LoadUnusedSessionCoins();
        coinText.text = coinAmount.ToString();
        collectedCoinAmount = PlayerPrefs.GetInt(collectedCoins, collectedCoinAmount);
    }

    void Start()
    {
        // With no saved value the end time defaults to an hour ago, so the bonus starts inactive;
        // Parse reads the same ToString format that DoubleCoins writes.
        stopDoubleTime = System.DateTime.Parse(PlayerPrefs.GetString("stopDoubleTime", System.DateTime.Now.AddHours(-1).ToString()));
        print("stopDoubleTime" + stopDoubleTime.ToString());

        EventManager.StartListening("double_coins_done", DoubleCoins);
        EventManager.StartListening("off_ads", PlayCoinCollect);
    }

    public static void LoadUnusedSessionCoins()
    {
        sessionsCoins = PlayerPrefs.GetInt(unusedSessionCoinString, sessionsCoins);
    }

    public static void SetToZeroUnusedSessionCoins()
    {
        PlayerPrefs.SetInt(unusedSessionCoinString, 0);
        sessionsCoins = 0;
    }

    public void DecreaseCoins()
    {
        // Subtracts RewardMaxValue.maxValue from the balance and from the saved session coins,
        // clamped at zero; the static sessionsCoins field is changed only by a later
        // LoadUnusedSessionCoins.
        coinAmount -= RewardMaxValue.maxValue;
        PlayerPrefs.SetInt(coin, coinAmount);
        RewardSystem.SaveCurProgress();

        int unusedCoins = PlayerPrefs.GetInt(unusedSessionCoinString, 0) - RewardMaxValue.maxValue;

        if(unusedCoins < 0)
        {
            unusedCoins = 0;
        }

        PlayerPrefs.SetInt(unusedSessionCoinString, unusedCoins);

        coinText.text = coinAmount.ToString();
    }

    public void AddCoin(int amount)
    {
        int multiplyAmount = 1;
        if (stopDoubleTime > System.DateTime.Now)
        {
            multiplyAmount = 2;
        }

        coinAmount += amount * multiplyAmount;
        sessionsCoins += amount * multiplyAmount;
        PlayerPrefs.SetInt(coin, coinAmount);
        PlayerPrefs.SetInt(unusedSessionCoinString, sessionsCoins);
        coinText.text = coinAmount.ToString();

        if (!PlayerSettings.instance.KidsModeEnabled())
        {
            // The lifetime total uses the undoubled amount, so a bonus never inflates the
            // leaderboard.
            collectedCoinAmount += amount;
            PlayerPrefs.SetInt(collectedCoins, collectedCoinAmount);
            GooglePlayServices.instance.UpdateTotalCoinsLeaderboard(collectedCoinAmount);
        }
    }

    void DoubleCoins(object o)
    {
        if(stopDoubleTime > System.DateTime.Now)
        {
            // Time left on the bonus is added to three new hours: with 1 h left the bonus ends 4 h
            // from now.
            stopDoubleTime = System.DateTime.Now.Add(new System.TimeSpan(3,0,0) + (stopDoubleTime - System.DateTime.Now));
        }
        else
        {
            stopDoubleTime = System.DateTime.Now.AddHours(3);
        }

        print("stopDoubleTime" + stopDoubleTime.ToString());

        PlayerPrefs.SetString("stopDoubleTime", stopDoubleTime.ToString());
        // Save writes to disk now, so the bonus survives a crash before quit.
        PlayerPrefs.Save();
        PlayCoinCollect();
    }

    public void PlayCoinCollect()
    {
        source.PlayOneShot(coinCollectClip);
    }

    /// <summary>
    /// Overload with the object parameter that EventManager listeners take.
    /// </summary>
    public void PlayCoinCollect(object o)
    {
        PlayCoinCollect();
    }

}
