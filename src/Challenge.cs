/*
 * Inspector-edited challenge definition: its type, possible goals, and text around the goal.
 */
using UnityEngine;

[System.Serializable]
public class Challenge
{
    public ChallengeTypes challengeType;
    public int[] goals;
    public string description;
    public string type;
}
