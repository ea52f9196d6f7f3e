/// <summary>Near manoeuvre: circles the target clockwise.</summary>
public class AIMs_near_rightCircle : AIMs_near_leftCircle
{
    protected override float Side
    {
        get { return 1; }
    }
}
