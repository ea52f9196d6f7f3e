/// <summary>Near manoeuvre: breaks away from a close target to the right (the table's heading).</summary>
public class AIMs_near_rightFlee : AIMs_near_leftFlee
{
}
