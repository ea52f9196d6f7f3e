/*
 * Holds one AIEntity's current and previous State and drives them on every tick. ChangeState first
 * swaps the generic mid- and near-range escape states for their intelligence-specific variants,
 * then exits the old state and enters the new one. machineExcute gives the global states the first
 * turn, in list order. The first one whose AIExcute returns true ends the tick, and a
 * TargetNullState doing so also switches to SearchTargetState.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateMachine
{
    private State previousState;
    private State currentState;
    private List<State> globalStateList=new List<State>();
    private AIEntity ownerEntity;

    public StateMachine(AIEntity ownerEntity)
    {
        this.ownerEntity = ownerEntity;
    }
	
	public void ChangeState(State state)
	{
		updateState(ref state);
		
		if(currentState!=null)
		{
			// The previous state is recorded only when a state was current, so the first
			// ChangeState leaves it unset.
			previousState=currentState;
			currentState.AIExit(ownerEntity);
		}
		
		SetCurrentState(state);
		currentState.AIEnter(ownerEntity);
	}
	
	private void updateState(ref State state)
	{
		if(state is RunAwayPlayerFollowMidDisState)
		{
			// intelligent 1 gives the Low variant, 5 or more the High variant, and 2 to 4 keep the
			// generic mid state.
			if(ownerEntity.intelligent == 1)
			{
				state = RunAwayPlayerFollowMidDisLowState.Instance();
				return;
			}
			
			if(ownerEntity.intelligent >= 5)
			{
				state = RunAwayPlayerFollowMidDisHighState.Instance();
				return;
			}
		}
		
		// Near states have only a high variant; below 5 the generic near state runs.
		if(state is RunAwayPlayerFollowNearState && ownerEntity.intelligent >= 5)
		{
			state = RunAwayPlayerFollowNearHighState.Instance();
			return;
		}
		
	}
	
    public void machineExcute()
    {
		// update global state
		if(globalStateList.Count!=0)
		{
			foreach(State state in globalStateList)
			{
				if(state == null)
				{
					continue;
				}
				if(state.AIExcute(ref ownerEntity))
				{
					if(state is TargetNullState)
					{
						ChangeState(SearchTargetState.Instance());
					}
					
					return;
				}
			}
		}
		
		// update state
		if (currentState != null)
        {
        	// Reached only when no global state returned true on this tick.
        	currentState.AIExcute(ref ownerEntity);
        }
		
    }

    public void RevertToPreviousState()
    {
        ChangeState(previousState);
    }

    // Setter/Getter
    public void SetGlobalState(List<State> globalStateList)
    {
        // The caller's list is kept by reference, so AddGlobalState later appends to that same
        // list.
        this.globalStateList = globalStateList;
    }
	
    public void AddGlobalState(State globalState)
    {
		globalStateList.Add(globalState);
    }
	
	public void SetCurrentState(State state)
	{
		currentState=state;
	}

    public void SetPreviousState(State state)
    {
        previousState = state;
    }

    public State getCurrentState()
    {
        return currentState;
    }

	
} // end class
