/*
 * Moves this shadow to one of two preset local poses, depending on which side of zero the parent's
 * local x lies.
 */
using UnityEngine;

public class ShadowPosition : MonoBehaviour {

    public Transform[] shadowPositions;

    public Transform parentTransform;

    public void CheckPosition ()
    {
        // An x of 0 or less uses the second pose.
        if ( parentTransform.localPosition.x > 0 )
        {
            transform.localPosition = shadowPositions[0].localPosition;

            transform.localRotation = shadowPositions[0].localRotation;
        } 

        else
        {
            transform.localPosition = shadowPositions[1].localPosition;

            transform.localRotation = shadowPositions[1].localRotation;
        }
    }
}
