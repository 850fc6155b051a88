/*
 * Hands out clips from a pool copied from clips in Awake. Each call removes the entry at the
 * previously chosen index before picking a new random one, and appends a fresh copy of clips when
 * only one entry remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomAudioClip : MonoBehaviour {

    public List <AudioClip> randomClips = new List <AudioClip> ();

    public AudioClip [] clips;

    int randomSelection;

    void Awake ()
    {
        InitialiseList ();
    }

    public AudioClip GetRandomAudioClip ()
    {
        if ( randomClips.Count > 0 )
        {
            if ( randomClips.Count == 1 )
            {
                InitialiseList ();
            }

            randomClips.Remove ( randomClips[randomSelection] );
        }

        randomSelection = Random.Range ( 0 , randomClips.Count );

        return randomClips[randomSelection];
    }

    void InitialiseList ()
    {
        for ( int i = 0 ; i < clips.Length ; i++ )
        {
            randomClips.Add ( clips[i] );
        }
    }
}
