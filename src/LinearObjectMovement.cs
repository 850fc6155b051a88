/*
 * Moves a pooled object forward at the shared ObjectSpeed while the static canMove flag allows it.
 * That flag is shared by every instance, and each instance's Awake sets it to true.
 */
using UnityEngine;

public class LinearObjectMovement : MonoBehaviour
{
    Transform thisTransform;
    PlayerStrike playerStrike;
    RandomTalking randomTalking;
    public static bool canMove;

    string coinGroup = "CoinGroup";

    void Awake()
    {
        if (gameObject.layer == 8)
            playerStrike = GameObject.Find("PlayerController").GetComponent<PlayerStrike>();

        randomTalking = GameObject.Find("RandomTalking").GetComponent<RandomTalking>();
        canMove = true;
        thisTransform = transform;
    }

    void Update()
    {
        if(canMove)
        {
            thisTransform.Translate(Vector3.forward * ObjectSpeed.objSpeed * Time.deltaTime);
        }        
    }

    private void LateUpdate()
    {
        // Past z -25.5 the object is deactivated. Before that, layer 8 objects count a miss unless
        // the game is in the Rainbow state, and anything not tagged CoinGroup plays a talking
        // sound.
        if (thisTransform.position.z <= -25.5f)
        {
            if (gameObject.layer == 8 && GameStates.curState != GameStates.States.Rainbow)//Not obstacle
            {
                playerStrike.IncreaseMissCount();
            }
            if (gameObject.tag != coinGroup)
            {
                randomTalking.PlayRandomTalkingSFX();
            }
            gameObject.SetActive(false);            
        }
    }
}
