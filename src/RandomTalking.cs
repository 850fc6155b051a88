/*
 * Plays a random talking clip with a 15 percent chance per call: decider runs from 0 to 99, and
 * only 0 to 14 play.
 */
using UnityEngine;

public class RandomTalking : MonoBehaviour {

	public AudioSource source;

    int decider;

    int probability = 15;

    public RandomAudioClip randomAudioClip;

    public void PlayRandomTalkingSFX ()
    {
        decider = Random.Range ( 0 , 100 );

        if ( decider >= 0 && decider < probability )
        {
            source.PlayOneShot ( randomAudioClip.GetRandomAudioClip () );
        }
    }	
}
