/// <summary>
/// The aerobatic moves a "StartAerobatic" request can ask for.
/// </summary>
public enum AerobaticType
{
    RollLeft,
    RollRight,
    FlipFlop,
    Climbout
}
