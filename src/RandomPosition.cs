/*
 * On each enable, moves and rotates this object to match a random entry of positions, then, if
 * hasShadow is set, has the shadow recheck its position after the move.
 */
using UnityEngine;

public class RandomPosition : MonoBehaviour
{
    public Transform[] positions;
    private Transform thisTransform;
    public bool hasShadow;
    public ShadowPosition shadow;

    private void Awake()
    {
        thisTransform = transform;
    }

    private void OnEnable()
    {
        Transform chosenPos = positions[Random.Range(0, positions.Length)];
        thisTransform.localPosition = chosenPos.localPosition;
        thisTransform.localRotation = chosenPos.localRotation;

        if (hasShadow == true)
        {
            shadow.CheckPosition();
        }
    }
}
