/*
 * Plays clickClip once on source; GameScene's Btn adds this to every button's click.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    public AudioSource source;
    public AudioClip clickClip;

    public void PlayButtonClick()
    {
        source.PlayOneShot(clickClip);
    }
}
