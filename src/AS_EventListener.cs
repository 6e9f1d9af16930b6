/*
 * Switches the AI state machine when an "EventTriggerMsg" message carries a name listed in
 * nextStates. The handler records the target state, and GlobalExecute makes the switch on its next
 * call and clears the flag; it always reports false.
 */
using System;
using UnityEngine;

[Serializable]
public class MsgStatePair
{
    public string msgName;
    public AIState nextState;
}

/// <summary>
/// 通过消息来驱动AI状态机切换的
/// </summary>
public class AS_EventListener : AIStateBase
{
    private bool isGetMsg;
    private AIState nextState;

    public MsgStatePair[] nextStates;

    protected override void BaseAwake()
    {
        Messenger<string>.AddListener("EventTriggerMsg", this.EventTriggerMsg);
    }

    private void OnDestroy()
    {
        Messenger<string>.RemoveListener("EventTriggerMsg", this.EventTriggerMsg);
    }

    public override bool GlobalExecute()
    {
        if (this.isGetMsg)
        {
            this.fsm.GotoState(this.nextState);
            this.isGetMsg = false;
        }
        return false;
    }

    private void EventTriggerMsg(string msg)
    {
        MsgStatePair[] msgStatePairs = this.nextStates;
        for (int i = 0; i < msgStatePairs.Length; i++)
        {
            MsgStatePair statePair = msgStatePairs[i];
            // There is no break, so if several pairs share a name the last one in the array wins.
            if (statePair.msgName == msg)
            {
                this.isGetMsg = true;
                this.nextState = statePair.nextState;
            }
        }
    }

}
