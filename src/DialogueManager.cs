/*
 * Turns the camera toward a pin and has it speak a random line typed letter by letter.
 * GetNearestPin records the z of every Pin and picks the one with the lowest z. If that pin is
 * active, at y 0 and between z 25 and 75, MoveCamToPin eases the camera to it and calls its
 * DialogueTrigger once close; the trigger then calls StartDialogue back with its own Text.
 * ExitDialogue restores the camera and clears the recorded positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    Text dialogueText;
    int voiceCount;
    public string[] sentences;

    public Transform playerStartPoint;

    public Transform camTransform;
    public Quaternion camStartRot;

    public GameManager gm;

    /// <summary>
    /// Indexes here line up with the pins array in GetNearestPin only when the list starts empty;
    /// ExitDialogue clears it.
    /// </summary>
    public List<float> zPositions = new List<float>();

    WaitForSeconds letterWait = new WaitForSeconds(0.035f);
    WaitForEndOfFrame wait = new WaitForEndOfFrame();
    WaitForSeconds dialogueWait = new WaitForSeconds(0.45f);

    float decreaseTime;
    bool hasReached;

    GameObject curPin;

    WaitForSeconds rewardBarWait = new WaitForSeconds(1.5f);

    WaitForSeconds waitForAnim = new WaitForSeconds(0.325f);

    /// <summary>
    /// Started and stopped by this name, which lets ExitDialogue's StopCoroutine reach it.
    /// </summary>
    string moveCamToPin = "MoveCamToPin";

    void Start()
    {
        camStartRot = camTransform.localRotation;
    }

    public void GetNearestPin()
    {
        Pin[] pins = FindObjectsOfType<Pin>();
        if (pins.Length > 0)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                zPositions.Add(pins[i].transform.position.z);
            }

            // The lowest z wins, not the nearest by distance: for pins at z 40, 30 and 60 the
            // index is 1.
            curPin = pins[GetLowestDistanceIndex()].gameObject;
            Vector3 curPos = curPin.transform.position;

            if(curPos.y == 0 && curPos.z <= 75f && curPos.z >= 25f && curPin.activeInHierarchy)
            {
                // The reward wait is 1.5 s when the camera travels to a pin and 0.75 s otherwise.
                rewardBarWait = new WaitForSeconds(1.5f);
                StartCoroutine(moveCamToPin);
            }
            else
            {
                rewardBarWait = new WaitForSeconds(0.75f);
                StartCoroutine(ActivateRewardBar());
            }
        }
        else
        {
            rewardBarWait = new WaitForSeconds(0.75f);
            StartCoroutine(ActivateRewardBar());
        }

    }

    int GetLowestDistanceIndex()
    {
        // Reads entry 0 without a check, so it needs a non-empty list; the pins.Length test in
        // GetNearestPin ensures that.
        float lowestDist = zPositions[0];
        int lowestDistIndex = 0;

        if (zPositions.Count > 1)
        {
            for (int i = 1; i < zPositions.Count; i++)
            {
                if (zPositions[i] < lowestDist)
                {
                    lowestDist = zPositions[i];
                    lowestDistIndex = i;
                }
            }
        }

        return lowestDistIndex;
    }

    IEnumerator MoveCamToPin()
    {
        yield return dialogueWait;
        //Move camera to pin
        float zPos = curPin.transform.position.z - 7.5f;
        // The target is 7.5 units in front of the pin on z, at half the pin's x and a fixed height
        // of -1.75, with the rotation brought back to level.
        float xPos = curPin.transform.position.x / 2f;
        Vector3 targetPoint = new Vector3(xPos ,-1.75f, zPos);

        Quaternion newRot = Quaternion.Euler(Vector3.zero);

        decreaseTime = 0;

        float posReachDist = 0.5f;
        float rotReachDist = 0.5f;

        hasReached = false;
        while(camTransform.localPosition.z != targetPoint.z || camTransform.localRotation.x != newRot.x)
        {
            // The fraction grows by 1/8 per second and is applied to the remaining gap, so motion
            // speeds up and lands exactly on the target once the fraction reaches 1, after 8 s.
            decreaseTime += Time.deltaTime / 8f;
            camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, targetPoint, decreaseTime);
            camTransform.localRotation = Quaternion.Slerp(camTransform.localRotation, newRot, decreaseTime);

            float posDist = targetPoint.z - camTransform.localPosition.z;
            float rotDist = newRot.x - camTransform.localRotation.x;

            // hasReached makes the dialogue fire once; closeness compares only the z gap and the
            // quaternion's x part, each against 0.5.
            if(!hasReached && posDist <= posReachDist && rotDist <= rotReachDist)
            {
                //Trigger Dialogue
                
                curPin.GetComponent<DialogueTrigger>().TriggerDialogue();
                StartCoroutine(ActivateRewardBar());
                hasReached = true;
            }

            yield return wait;
        }


        
    }

    public void ExitDialogue()
    {
        camTransform.localPosition = Vector3.zero;
        camTransform.localRotation = camStartRot;
        zPositions.Clear();
        StopCoroutine(moveCamToPin);
        curPin = null;
    }

    IEnumerator ActivateRewardBar()
    {
        yield return rewardBarWait;
    }

    public void StartDialogue(Text newText)
    {
        dialogueText = newText;
        string sentence = sentences[Random.Range(0, sentences.Length)];
        StartCoroutine(TypeSentence(sentence));
    }

    IEnumerator TypeSentence(string sentence)
    {
        yield return waitForAnim;

        dialogueText.text = string.Empty;

        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;

            voiceCount++;

            // voiceCount counts letters in a 0–3 cycle; nothing in this file reads it.
            if (voiceCount == 4)
            {
                voiceCount = 0;
            }

            // After the 0.325 s wait, letters appear 0.035 s apart, so a 20-letter line takes
            // about 0.7 s.
            yield return letterWait;
        }
    }
}
