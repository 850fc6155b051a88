/*
 * On each enable, puts this object on the side opposite otherObj: otherObj right of centre sends
 * it to leftPos, and centre or left sends it to rightPos, so otherObj must be placed first.
 */
using UnityEngine;

public class OppositePosition : MonoBehaviour
{
    public Transform otherObj;
    public Transform rightPos;
    public Transform leftPos;
    private Transform thisTransform;

    private void Awake()
    {
        thisTransform = transform;
    }

    private void OnEnable()
    {
        if(otherObj.localPosition.x > 0)
        {
            thisTransform.localPosition = leftPos.localPosition;
        }
        else
        {
            thisTransform.localPosition = rightPos.localPosition;
        }
    }
}
