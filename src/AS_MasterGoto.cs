/*
 * Walk state for the position-one character: it heads for AS_PlayerControl.targetPosition, which
 * is re-read every tick so new clicks or the transport door can redirect it. After arriving it
 * stands for standTime and then switches to AS_MasterAttack. Arrival clears the move marker and,
 * in gather mode, broadcasts ChangeRing once per entry.
 */
using UnityEngine;

public class AS_MasterGoto : AS_MasterBase
{
    Vector3 targetPosition;
    private float enterTime;
    private float lastTime;
    /// <summary>
    /// Seconds of scaled time, counted from Enter, that must pass before attacking: entering at
    /// 10.0 and arriving at 10.4 idles until 11.0, while arriving at 12.0 attacks at once.
    /// </summary>
    private float standTime = 1f;
    private bool OneIsReach = true;

    protected override void BaseAwake()
    {
        base.BaseAwake();
    }

    protected override void Enter()
    {
        base.Enter();
        lastTime = Time.realtimeSinceStartup;
        OneIsReach = true;
        _ai._targetObject = null;
        targetPosition = this.playerControl.targetPosition;
        LevelManager.instance.SetMoveTarget(targetPosition, false);
        enterTime = Time.time;
        _ai._skillManager.CancelSkill(true);
    }

    protected override void Execute()
    {
        base.Execute();
        targetPosition = this.playerControl.targetPosition;
        playerControl.ExtensionUpdate();
        // While a special skill plays, IsReachTarget is held false and the walk is paused.
        if (_ai._skillManager.IsUsingSpecialSkill())
        {
            _ai.IsReachTarget = false;
            return;
        }
        // IsReachTarget is set true on each tick the character is still running, and false once
        // CheckTargetDistance passes for 0.5.
        if (!fsm.CheckTargetDistance(targetPosition, 0.5f))
        {
            _ai.IsReachTarget = true;
            fsm.RunToPosition(targetPosition);
            AxisControl.instance.SetSide();
        }
        else
        {
            _ai.IsReachTarget = false;
            if (LevelManager.instance.IsGather)
            {
                if (OneIsReach)
                {
                    Messenger<bool>.Broadcast("ChangeRing", true);
                    OneIsReach = false;
                }
            }

            if (Time.time - enterTime < standTime)
            {
                fsm.Idle();
            }
            else
            {
                fsm.GotoState(typeof(AS_MasterAttack));
            }

            LevelManager.instance.SetMoveTarget(null, false);
        }
    }
}
