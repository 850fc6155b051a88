/*
 * Shared record of the current music state, plus the enum that MusicTransition switches tracks by.
 */
using UnityEngine;

public class MusicStates {

    public static States curState;

    public enum States
    {
		Default ,
		Bonus ,
		UnlockSequence
    }
}
