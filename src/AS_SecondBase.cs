/*
 * Base for the secondary-character states. Init finds the AS_PlayerControl among the global states
 * once, and Enter clears its isMoveBack flag.
 */
using UnityEngine;

public class AS_SecondBase : AIState
{
	protected AS_PlayerControl playerControl;

	public override void Init()
	{
        base.Init();
		if (playerControl == null)
		{
			foreach (AIStateBase state in this.fsm.globalStates)
			{
                if (state is AS_PlayerControl)
				{
					playerControl = (AS_PlayerControl)state;
					break;
				}
			}
		}
	}

	protected override void Enter()
	{
        base.Enter();
		playerControl.isMoveBack = false;
	}

}
