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
        Text text1 = GetComponent<Text>();
        if (text1 != null)
        {
            // Reads continueShowPercent once, in Start.
            text1.text = startText + "\n" + score.continueShowPercent + middleText + "\n" + endText;
        }
    }
	
}
