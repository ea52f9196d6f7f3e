/// <summary>
/// AI state hooks; AIExcute takes the entity by ref, so implementations can reassign the caller's
/// variable.
/// </summary>
public interface State
{
	void AIEnter(AIEntity aiObj);

	bool AIExcute(ref AIEntity aiObj);

	void AIExit(AIEntity aiObj);
}
