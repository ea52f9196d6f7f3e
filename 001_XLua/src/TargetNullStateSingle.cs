/// <summary>One-on-one: the plane keeps the opponent it picked until that one is gone.</summary>
public class TargetNullStateSingle : TargetNullState
{
}
