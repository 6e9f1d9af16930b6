/*
 * Each update sends the agent running toward the destination object's current position.
 */
using UnityEngine;

public class AS_GotoDestination : AIState
{
	public GameObject destination;

	protected override void Enter()
	{
	}

    protected override void Execute()
	{
		fsm.RunToPosition(destination.transform.position);
	}

    protected override void Exit()
    {
    }
}
