/*
 * Returns an AI to the spot it held at Init once an "AIBackToBornPosition" message names that AI.
 * The handler only raises a flag, and later GlobalExecute calls run the AI back until it is within
 * 1 unit, then restore full HP and idle.
 */
using UnityEngine;

public class AS_BackToBornPlace : AIStateBase
{
    private Vector3 bornPosition;
    private bool needBack;

    public override void Init()
    {
        base.Init();
        this.bornPosition = _ai.GetPosition();
    }

    protected override void BaseAwake()
    {
        Messenger<AI>.AddListener("AIBackToBornPosition", AIBackToBornPosition);
    }

    private void OnDestroy()
    {
        Messenger<AI>.RemoveListener("AIBackToBornPosition", this.AIBackToBornPosition);
    }

    public override bool GlobalExecute()
    {
        if (this.needBack)
        {
            this.fsm.RunToPosition(this.bornPosition);
            // The squared distance must be below 1, so an offset of (0.6,0,0.6) gives 0.72 and
            // ends the return.
            if (Vector3.SqrMagnitude(_ai.GetPosition() - this.bornPosition) < 1f)
            {
                this.needBack = false;
                this._ai.status.hp = this._ai.MaxHp;
                this.fsm.Idle();
            }
            return true;
        }
        return false;
    }

    private void AIBackToBornPosition(AI ai)
    {
        if (this._ai == ai)
        {
            this.needBack = true;
        }
    }

}
