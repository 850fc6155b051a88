/*
 * A coroutine fades the AudioSource to silence, swaps in the clip for the requested state, then
 * fades back up to full volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicTransition : MonoBehaviour {

	public float fadeSpeed;

	public AudioSource source;

	public AudioClip defaultTrack;

	public AudioClip[] bonusClips;

	public AudioClip unlockClip;

	WaitForEndOfFrame wait = new WaitForEndOfFrame ();

	public IEnumerator FadeMusic ( MusicStates.States nextState )
	{
		while ( source.volume > 0.0f )
		{
			// Volume changes by fadeSpeed per second; for example, fadeSpeed 2 takes about half a
			// second to go from 1 to 0.
			source.volume = Mathf.MoveTowards ( source.volume , 0.0f , fadeSpeed * Time.deltaTime );

			yield return wait;
		}

		switch ( nextState )
		{
		case MusicStates.States.Default:
			source.clip = defaultTrack;
			break;

		case MusicStates.States.Bonus:
			// The int overload of Random.Range excludes the upper bound, so any index it returns
			// is valid for a non-empty array.
			source.clip = bonusClips [ Random.Range ( 0 , bonusClips.Length ) ];
			break;

		case MusicStates.States.UnlockSequence:
			source.clip = unlockClip;
			break;
		}

		source.Play ();

		while ( source.volume < 1.0f )
		{
			source.volume = Mathf.MoveTowards ( source.volume , 1.0f , fadeSpeed * Time.deltaTime );

			if ( source.volume > 1.0f )
				source.volume = 1.0f;

			yield return wait;
		}
	}
}
