using System.Collections.Generic;

/// <summary>
/// How much stronger the AI planes of a level race are, from a race level on (Config/levelRaceDiff): fractions
/// added to their agility, armour and speed, a share of their weapons' damage added to it, and a fraction added
/// to their missiles' trace angle.
/// </summary>
public class LevelRaceDiff
{
    public GameModes Mode;
    public LevelRaceType RaceType;
    public int Level;
    public Dictionary<ParameterType, float> Attr = new Dictionary<ParameterType, float>();

    public float GetAttrValueOrDefault(ParameterType type)
    {
        float value;
        return Attr.TryGetValue(type, out value) ? value : 0;
    }
}
