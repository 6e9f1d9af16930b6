/*
 * Idle state for a secondary character. It goes back to following once outside the player circle.
 * Otherwise, when no skill is running, it attacks the closest enemy within 12 units or stays idle.
 */
using UnityEngine;

public class AS_SecondPlayerIdle : AS_SecondBase
{

	protected override void Enter()
	{
		this.fsm.Idle();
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
        this._ai._targetObject = this._ai.FindClosestTarget(12f, string.Empty);
        if (this._ai._targetObject != null)
        {
            this.fsm.GotoState(typeof(AS_SecondAttack));
            return;
        }
        fsm.Idle();
    }
}
