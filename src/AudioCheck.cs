/*
 * Mutes or unmutes this object's AudioSource from the PlayerSettings on the GameObject named
 * "Settings", once in Awake and again whenever InitialiseAudio is called.
 */
using UnityEngine;

public class AudioCheck : MonoBehaviour {

	AudioSource source;

	PlayerSettings settings;

	void Awake ()
	{
		source = GetComponent <AudioSource> ();

		settings = GameObject.Find ( "Settings" ).GetComponent <PlayerSettings> ();

        InitialiseAudio ();
    }

    public void InitialiseAudio ()
    {
		if ( settings.AudioMuted () )
		{
			source.mute = true;
		}
		else if ( !settings.AudioMuted () )
		{
			source.mute = false;
		}
	}
}
