/*
 * Base for the position-one states. Init finds the AS_PlayerControl global state once and caches
 * it. Every Enter clears its isMoveBack flag, so a backstep started in an earlier state stops
 * steering the character.
 */
using UnityEngine;

public class AS_MasterBase : AIState
{
    protected AS_PlayerControl playerControl;
    // 初始化
    public override void Init()
    {
        base.Init();
        if (playerControl == null)
        {
            foreach (AIStateBase stateBase in fsm.globalStates)
            {
                if (stateBase is AS_PlayerControl)
                {
                    playerControl = (AS_PlayerControl)stateBase;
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
