/// <summary>
/// Adds specialProp and startSpecialMoveTime, which defaults to 2, to AIIntelligentProperty.
/// </summary>
public class RobotIntelligentProperty : AIIntelligentProperty {

    public float specialProp;

    public float startSpecialMoveTime = 2f;

}
