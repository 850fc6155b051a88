/*
 * Fills this object's Text, if it has one, with a three-line note built from the score's
 * continueShowPercent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPercent : MonoBehaviour
{
    public Score score;

    public string startText = "You're less than";
    public string middleText = "% away from your";
    public string endText = "high score!";

    void Start()
    {
        Text text = GetComponent<Text>();
        if (text != null)
        {
            text.text = startText + "\n" + score.continueShowPercent + middleText + "\n" + endText;
        }
    }
	
}
