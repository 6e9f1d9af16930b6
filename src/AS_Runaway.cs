/*
 * Running-away state; Enter, Execute and Exit take no action.
 */
using UnityEngine;

/// <summary>
/// 逃跑
/// </summary>
public class AS_Runaway : AIState
{
	protected override void Enter()
	{
	}

    protected override void Execute()
	{
	}

    protected override void Exit()
    {
    }
}
