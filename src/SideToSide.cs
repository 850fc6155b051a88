/*
 * Moves this object back and forth between two local positions at a speed chosen on each enable.
 * It spins about Z and reverses the spin direction at each end.
 */
using UnityEngine;

public class SideToSide : MonoBehaviour {

    Transform thisTransform;

    float speed;

    public float rotSpeed;
    float curRotSpeed;

    public Transform[] targetPositions;

    Vector3 curTarget;

    void Awake ()
    {
        thisTransform = transform;
    }

    void OnEnable ()
    {
        curTarget = targetPositions[0].localPosition;
        thisTransform.localPosition = curTarget;

        // Speed is 3 to 5 units per second, redrawn each time the object is enabled.
        speed = Random.Range(3f, 5f);

        curRotSpeed = rotSpeed;
    }

    void Update ()
    {
        thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, curTarget, speed * Time.deltaTime);

        thisTransform.Rotate( 0 , 0 , curRotSpeed * Time.deltaTime );

        // Only x is compared. MoveTowards lands exactly on the target once it is within one step,
        // which makes this equality true on arrival.
        if ( thisTransform.localPosition.x == curTarget.x )
        {
            curTarget = GetNextTarget();
        }
    }

    Vector3 GetNextTarget ()
    {
        Vector3 curTargetTemp;

        if ( curTarget == targetPositions[0].localPosition )
        {
            curRotSpeed = -rotSpeed;

            curTargetTemp = targetPositions[1].localPosition;
        }
        else
        {
            curRotSpeed = rotSpeed;

            curTargetTemp = targetPositions[0].localPosition;
        }

        return curTargetTemp;
    }
}
