/*
 * Shows a pin's speech bubble and hands its Text to the DialogueManager to type into. Awake finds
 * the manager by object name, and OnEnable hides the bubble and blanks the text so a reused pin
 * starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueTrigger : MonoBehaviour
{
    public bool isTalking;
    public Animation speechBubble;
    DialogueManager dm;
    string speechBubbleIn = "SpeechBubbleIn";

    public Text dialogueText;

    void Awake()
    {
        dm = GameObject.Find("DialogueManager").GetComponent<DialogueManager>();
    }

    void OnEnable()
    {
        speechBubble.gameObject.SetActive(false);
        dialogueText.text = string.Empty;
    }

    public void TriggerDialogue()
    {
        speechBubble.gameObject.SetActive(true);
        speechBubble.Play(speechBubbleIn);
        dm.StartDialogue(dialogueText);
    }
}
