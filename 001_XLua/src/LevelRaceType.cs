/// <summary>
/// Race classes keying LevelRaceX2DataMgr's table. The type attribute is parsed into these names.
/// </summary>
public enum LevelRaceType
{
    A,
    B,
    S,
    X
}
