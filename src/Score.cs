using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's score and the saved best; kids mode keeps its own best.
/// </summary>
public class Score : MonoBehaviour
{
    public static int score;
    public Text scoreText;
    public float continueShowPercent;//The continue offer comes when the score is within this percent below the best

    int startHighscore;//The best when the run started

    string highscore = "Highscore";
    string kidsHighscore = "KidsHighscore";

    public void ResetScore()
    {
        score = 0;
        startHighscore = GetHighscore();
        scoreText.text = score.ToString();
    }

    public void AddScore(int amount)
    {
        score += amount;
        scoreText.text = score.ToString();

        if (score > GetHighscore())
        {
            PlayerPrefs.SetInt(HighscoreKey(), score);
        }
    }

    public int GetHighscore()
    {
        return PlayerPrefs.GetInt(HighscoreKey(), 0);
    }

    public bool NewHighscore()
    {
        return score > startHighscore;
    }

    /// <summary>
    /// Example: with a best of 50 and continueShowPercent 20, scores from 40 to 49 are near it.
    /// </summary>
    public bool NearHighscore()
    {
        return score < startHighscore && (startHighscore - score) * 100f <= continueShowPercent * startHighscore;
    }

    string HighscoreKey()
    {
        return PlayerSettings.instance.KidsModeEnabled() ? kidsHighscore : highscore;
    }
}
