/*
 * Each enable snaps the object to startRot with rotation halted. After StartRotation, Update turns
 * it toward targetRot at rotSpeed degrees per second, and because RotateTowards stops exactly at
 * the target, it then holds still until the next enable.
 */
using UnityEngine;

public class RotateToTarget : MonoBehaviour
{
    private Transform thisTransform;
    private bool canRotate;
    public Vector3 targetRot;
    public Vector3 startRot;
    public float rotSpeed;

    private void Awake()
    {
        thisTransform = transform;
    }

    private void OnEnable()
    {
        thisTransform.localRotation = Quaternion.Euler(startRot);
        canRotate = false;
    }

    private void Update()
    {
        if(canRotate == true)
        {
            Quaternion target = Quaternion.Euler(targetRot);
            thisTransform.localRotation = Quaternion.RotateTowards(thisTransform.localRotation, target, rotSpeed * Time.deltaTime);
        }
    }

    public void StartRotation()
    {
        canRotate = true;
    }
}
