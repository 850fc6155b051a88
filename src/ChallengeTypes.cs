/// <summary>
/// What a challenge counts: YellowPins are the coin-boost pins, BluePins the double-point pins and
/// Ramps the launch pads.
/// </summary>
public enum ChallengeTypes
{
    RegPins,
    YellowPins,
    BluePins,
    Ramps,
    Shields
}
