using UnityEngine;

/// <summary>
/// Android's twin of GameCenter: hands scores and achievements on to its reporting methods.
/// </summary>
public class GooglePlayServices : MonoBehaviour
{
    public static GooglePlayServices instance;

    public string[] achievementIDs;//One per unlockable skin, skin 1 first

    void Awake()
    {
        instance = this;
    }

    public void UpdateTotalCoinsLeaderboard(int total)
    {
        GameCenter.ReportScore(total, GameCenter.leaderboardCoinsID);
    }

    public void UnlockAchievement(int index)
    {
        GameCenter.ReportAchievement(100, achievementIDs[index]);
    }
}
