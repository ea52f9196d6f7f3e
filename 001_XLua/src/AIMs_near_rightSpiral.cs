/// <summary>Near manoeuvre: climbs in a clockwise spiral around the target.</summary>
public class AIMs_near_rightSpiral : AIMs_near_leftSpiral
{
    protected override float Side
    {
        get { return 1; }
    }
}
