/*
 * Keeps the agent idle on every update while this state runs.
 */
using UnityEngine;

public class AS_Idle : AIState
{
	protected override void Enter()
	{
	}

    protected override void Execute()
	{
		fsm.Idle();
	}

    protected override void Exit()
    {
    }
}
