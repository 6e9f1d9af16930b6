/*
 * Base for the call states: Init finds the AS_CallControl among the FSM's global states and keeps
 * it in callControl; if there are several, the last one wins.
 */
using UnityEngine;

public class AS_CallBase : AIState
{
    protected AS_CallControl callControl = null;
    
    public override void Init()
    {
        base.Init();
        foreach (AIStateBase stateBase in fsm.globalStates)
        {
            if (stateBase is AS_CallControl)
            {
                callControl = (AS_CallControl)stateBase;
            }
        }
    }
}
