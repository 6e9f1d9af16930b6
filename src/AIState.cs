/*
 * Base for states that switch through transitions. BaseEnter enables the component, stamps
 * BeginTime and clears isStateFinish before calling Enter. BaseExecute tries this state's own
 * nextStates first and runs Execute only if none of them fires.
 */
using UnityEngine;

public class AIState : AIStateBase
{
	public StateConditionPair[] nextStates;

	/// <summary>
	/// 用于区分哪些状态下是需要切换到patrol(为假时用于切回巡逻状态，为真时不用)
	/// </summary>
	public bool canNoTarget = false;
	
	public void BaseEnter()
	{
		this.enabled = true;
		beginTime = Time.time;
		isStateFinish = false;
		Enter();
	}
	
	public void BaseExecute()
	{
		if (IsGotoNextState())
		{
			// 切换状态
			return;
		}
		Execute();
	}

	public void BaseExit()
	{
		this.enabled = false;
		Exit();
	}
	protected virtual bool IsGotoNextState()
	{
		foreach (StateConditionPair pair in nextStates)
		{
			if (pair.IsReachCondition(fsm))
			{
				fsm.GotoState(pair.state);
				return true;
			}
		}
		return false;
	}
}
