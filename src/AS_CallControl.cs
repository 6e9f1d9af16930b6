/*
 * Global state whose only effect is to put an FSM with no current state into AS_CallFollow; it
 * returns false every tick.
 */
using UnityEngine;

public class AS_CallControl : AIStateBase
{
    public override bool GlobalExecute()
    {
        if(fsm.currentState == null)
        {
            fsm.GotoState(typeof(AS_CallFollow));
        }
        return false;
    }

    public void Attack()
    {

    }
}
