/*
 * Each frame copies the target's x and z onto this object while keeping the height it had at
 * Start.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    Transform thisTransform;
    public Transform targetTransform;
    float yPos;

    private void Start()
    {
        thisTransform = transform;
        yPos = thisTransform.position.y;
    }

    void Update()
    {
        thisTransform.position = new Vector3(targetTransform.position.x, yPos, targetTransform.position.z);
    }
}
