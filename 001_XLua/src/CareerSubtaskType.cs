/// <summary>
/// What a career subtask asks of a match; the names are the ones the career table uses.
/// </summary>
public enum CareerSubtaskType
{
    Victory,
    HpLimit,
    KillNum,
    TimeLimit,
    HitRate,
    Rank
}
