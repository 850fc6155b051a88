using UnityEngine;

public class CoinGroupEnable : MonoBehaviour
{
    public GameObject[] coins;

    /// <summary>
    /// Child coins may have been switched off when collected; re-enabling the group shows them all
    /// again.
    /// </summary>
    private void OnEnable()//Used to make coins appear when gameobject is enabled without button visuals
    {
        for(int i = 0; i < coins.Length; i ++)
        {
            coins[i].SetActive(true);
        }
    }
}
