/*
 * Attack state for the position-one character. On entry it clears the move marker and cancels any
 * running skill. Each tick it syncs the axis object, waits out a running skill and prefers the
 * level's global target, then either calls AS_PlayerControl.Attack or idles when no target
 * remains.
 */
using UnityEngine;

public class AS_MasterAttack : AS_MasterBase
{
    protected override void BaseAwake()
    {
        base.BaseAwake();
    }

    protected override void Enter()
    {
        base.Enter();
        LevelManager.instance.SetMoveTarget(null, false);
        _ai._skillManager.CancelSkill(true);
    }

    protected override void Execute()
    {
        base.Execute();
        playerControl.ExtensionUpdate();


        if (_ai._skillManager.IsUsingSkill())
        {
            return;
        }
        if (LevelManager.instance.globalTargetObject != null)
        {
            _ai._targetObject = LevelManager.instance.globalTargetObject;
        }

        // AS_PlayerControl.Attack reads _targetObject's transform, so this null check guards it.
        if (_ai._targetObject != null)
        {
            playerControl.Attack();
        }
        else
        {
            fsm.Idle();
        }
    }
}
