/// <summary>Near manoeuvre: circles the target counter-clockwise while climbing, a spiral.</summary>
public class AIMs_near_leftSpiral : AIMs_near_leftCircle
{
    protected override float Climb
    {
        get { return 120; }
    }
}
