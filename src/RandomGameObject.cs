/*
 * On each enable, turns on one random entry of objs and turns off all the others; with an empty
 * array nothing happens.
 */
using UnityEngine;

public class RandomGameObject : MonoBehaviour
{
    public GameObject[] objs;

    private void OnEnable()
    {
        int randomObj = Random.Range(0, objs.Length);

        for(int i = 0; i < objs.Length; i++)
        {
            if(i == randomObj)
            {
                objs[i].SetActive(true);
            }
            else
            {
                objs[i].SetActive(false);
            }
        }
    }
}
