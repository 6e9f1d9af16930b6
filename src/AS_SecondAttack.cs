/*
 * Attack state for characters not in position one. It leaves for AS_SecondFollow when outside the
 * player circle and waits while a skill plays. When there is no target it searches for one and
 * falls back to AS_SecondPlayerIdle if none is found; otherwise the shared AS_PlayerControl.Attack
 * does the work.
 */
using UnityEngine;

public class AS_SecondAttack : AS_SecondBase
{
    AI posOneAI;
    protected override void BaseAwake()
    {
        base.BaseAwake();
    }

    protected override void Enter()
    {
        base.Enter();
    }

    protected override void Execute()
    {
        if (!_ai.IsInPlayerCircle())
        {
            fsm.GotoState(typeof(AS_SecondFollow));
            return;
        }

       
        if (_ai._skillManager.IsUsingSkill())
        {
            return;
        }

        posOneAI = LevelManager.instance.PosOnePlayerAI;
        //没有攻击目标 就回第二位
        if (_ai._targetObject == null)
        {
            _ai._targetObject = _ai.FindClosestTarget(12, string.Empty);
        }

        if(_ai._targetObject == null)
        {
            fsm.GotoState(typeof(AS_SecondPlayerIdle));
            return;
        }

        playerControl.Attack();
    }

    protected override void Exit()
    {

    }
}
