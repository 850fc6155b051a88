using UnityEngine;

public class ExtraObject : MonoBehaviour
{
    public int milestoneScore;    
    public GameObject extraObj;//Extra object that is turned on/off based on a probability
    public int probability;//Number between 0 and 100

    private void OnEnable()
    {
        // Extra objects appear only in Normal difficulty once the score reaches the milestone.
        if(Score.score >= milestoneScore && DifficultyLevel.curLevel == DifficultyLevel.Levels.Standard)//Continues as long as current score is higher than milestone score
        {
            // Range gives 0 to 99, so a probability of 30 means a 30 percent chance, 0 never and
            // 100 always.
            int ranNum = Random.Range(0, 100);
            if(ranNum >= 0 && ranNum < probability)
            {
                extraObj.SetActive(true);
            }
            else
            {
                extraObj.SetActive(false);
            }
        } 
        else
        {
            extraObj.SetActive(false);
        }       
    }
}
