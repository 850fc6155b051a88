/*
 * Fires thisEvent, plus extraEvent when callExtraEvent is set, once per enable, as soon as the
 * object named PlayerController is at least minDist further along z than this object. The distance
 * is checked only every interval seconds, and OnEnable re-arms the check so a reused object can
 * fire again.
 */
using UnityEngine;

public class DistanceToPlayer : MonoBehaviour
{
    Transform playerTransform;
    Transform thisTransform;

    public float minDist;
    public bool minDistReached;//Stops further calls to call events

    public UnityEngine.Events.UnityEvent thisEvent;
    public bool callExtraEvent;
    public UnityEngine.Events.UnityEvent extraEvent;

    float timer;
    public float interval = 0.1f;//Intervals at which the code will run
    float distToPlayer;

    private void Awake()
    {
        thisTransform = transform;
        playerTransform = GameObject.Find("PlayerController").transform;
    }

    private void OnEnable()
    {
        minDistReached = false;
        timer = 0f;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= interval)
        {
            // The value is positive when the player's z is greater. For example, a player at 0 and
            // this object at -5 give 5, which fires with minDist 3.
            distToPlayer = playerTransform.position.z - thisTransform.position.z;            
            if (distToPlayer >= minDist && !minDistReached)
            {                
                thisEvent.Invoke();
                if(callExtraEvent)
                {
                    extraEvent.Invoke();
                }                                    
                minDistReached = true;                
            }
            timer = 0f;
        }        
    }
}
