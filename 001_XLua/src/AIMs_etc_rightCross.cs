/// <summary>Crossing run toward the target's right side.</summary>
public class AIMs_etc_rightCross : AIMs_etc_leftCross
{
    protected override float Side
    {
        get { return 1; }
    }
}
