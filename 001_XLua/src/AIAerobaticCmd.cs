/// <summary>
/// The aerobatic an AI plane is flying (AIEntity.currentSpecialBehaviour): its command and the chance weight it
/// was picked with.
/// </summary>
public class AIAerobaticCmd
{
    public AIBehaviourType command;
    public float prop;

    public AIAerobaticCmd(AIBehaviourType command)
    {
        this.command = command;
    }

    public AIAerobaticCmd(AIBehaviourType command, float prop)
    {
        this.command = command;
        this.prop = prop;
    }
}
