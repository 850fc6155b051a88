/*
 * Moves the camera rig sideways between three positions that follow the player's x, and plays a
 * short vertical dip and recovery on request. Update picks a target every 0.2 s from camPositions:
 * index 1 for x of 1.15 or more, index 2 for x of -1.15 or less, index 0 otherwise. It then eases
 * toward that target each frame. JumpImpact, run as a coroutine by a caller, changes only y, so
 * both can run together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform[] camPositions;
    Transform thisTransform;
    Vector3 targetPos;
    public float camLerpSpeed;
    public Transform playerTransform;

    float timer;
    float interval = 0.2f;

    WaitForEndOfFrame wait = new WaitForEndOfFrame();

    public Transform camChildTransform;
    public float targetYpos;
    float lerpTime;

    void Start()
    {
        thisTransform = transform;
        targetPos = camPositions[0].position;
        timer = 0f;
    }

    void Update()
    {
        timer += Time.deltaTime;

        // The target keeps the rig's current y, so the sideways easing never pulls against
        // JumpImpact's height changes.
        if (timer >= interval)
        {
            if (playerTransform.position.x >= 1.15f)
            {
                targetPos = new Vector3(camPositions[1].position.x, thisTransform.position.y, camPositions[1].position.z);
            }

            else if (playerTransform.position.x <= -1.15f)
            {
                targetPos = new Vector3(camPositions[2].position.x, thisTransform.position.y, camPositions[2].position.z);
            }
            else
            {
                targetPos = new Vector3(camPositions[0].position.x, thisTransform.position.y, camPositions[0].position.z);
            }

            timer = 0f;
        }

        // The factor is a share of the remaining gap per frame: with camLerpSpeed 5 at 60 fps,
        // about 0.08 of the distance is covered each frame.
        thisTransform.position = Vector3.Lerp(thisTransform.position, targetPos, camLerpSpeed * Time.deltaTime);
    }

    public IEnumerator JumpImpact()
    {
        lerpTime = 0f;
        targetYpos = 7.3f;
        while (thisTransform.position.y != 7.3f)
        {
            // lerpTime reaches 1 after 0.05 s, at which point Lerp returns 7.3 exactly and the
            // loop ends; the rise back to 7.75 takes 0.5 s.
            lerpTime += Time.deltaTime / (0.05f);

            float yPos = Mathf.Lerp(thisTransform.position.y, targetYpos, lerpTime);

            Vector3 lowPos = new Vector3(thisTransform.position.x, yPos, thisTransform.position.z);
            thisTransform.position = lowPos;

            yield return wait;
        }
        targetYpos = 7.75f;
        lerpTime = 0f;
        while (thisTransform.position.y != 7.75f)
        {
            lerpTime += Time.deltaTime / (0.5f);

            float yPos = Mathf.Lerp(thisTransform.position.y, targetYpos, lerpTime);

            Vector3 regPos = new Vector3(thisTransform.position.x, yPos, thisTransform.position.z);
            thisTransform.position = regPos;

            yield return wait;
        }
    }
}
