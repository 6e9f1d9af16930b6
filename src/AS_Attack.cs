/*
 * Attack state whose Init switches the AI on and whose Execute calls fsm.AIAttack every frame.
 */
using UnityEngine;

public class AS_Attack : AIState
{
	public override void Init()
	{
		_ai.IsON = true;
	}

	protected override void Enter()
	{
	}
	
	protected override void Execute()
	{
		base.Execute();
		fsm.AIAttack();
	}

	protected override void Exit()
	{

	}
}
