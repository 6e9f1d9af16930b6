/*
 * Keeps the AI supplied with a target and handles having none. With no target it searches within
 * searchRadius. With a target, every 2 seconds it searches with radius 0 and switches only if that
 * finds something. If it is still without a target, it moves the machine to the first next state
 * whose conditions all hold and include IsNoTarget. Otherwise it halts navigation, idles and
 * reports true.
 */
using UnityEngine;

public class AS_SearchTarget : AIStateBase
{
    public float searchRadius = 100f;
    private float lastSearchTime;
    private float searchInterval = 2f;

    public override bool GlobalExecute()
    {
        bool result = false;
        if (this.fsm._ai != null && this.fsm._ai._targetObject == null)
        {
            GameObject target = this._ai.FindClosestTarget(searchRadius, string.Empty);
            this.fsm._ai._targetObject = target;
            result = false;
            this.lastSearchTime = Time.time;//寻找到目标也赋值
        }
        else if (this.fsm._ai != null && this.fsm._ai._targetObject != null && Time.time - this.lastSearchTime > this.searchInterval)
        {
            GameObject target = this._ai.FindClosestTarget(0f, string.Empty);//攻击范围内找攻击对象
            this.lastSearchTime = Time.time;
            if (target)
            {
                this.fsm._ai._targetObject = target;
                return false;
            }
        }

        if (this.fsm._ai._targetObject == null)
        {
            if (this.fsm.currentState != null && this.fsm.currentState.canNoTarget)//在无对象状态下不要去无对象状态，避免来回切换
            {
                return false;
            }
            foreach (StateConditionPair statePair in this.fsm.nextStates)
            {
                bool hasNoTargetCondition = false;
                bool conditionResult = true;
                StateCondition[] stateConditions = statePair.conditions;
                for (int j = 0; j < stateConditions.Length; j++)
                {
                    StateCondition condition = stateConditions[j];
                    if (condition.type == AIConditionType.IsNoTarget)
                    {
                        hasNoTargetCondition = true;
                    }
                    // A failing condition breaks out before later conditions are checked, so an
                    // IsNoTarget condition listed after it is never seen and that pair is skipped.
                    if (!condition.IsReachCondition(this.fsm))
                    {
                        conditionResult = false;
                        break;
                    }
                }
                if (hasNoTargetCondition && conditionResult)
                {
                    if (this.fsm.currentState != statePair.state)
                    {
                        this.fsm.GotoState(statePair.state);
                    }
                    return false;
                }
            }
            if (this.fsm._navAgent.enabled)
            {
                // Setting the destination to the AI's own position stops movement while keeping
                // the agent enabled.
                this.fsm._navAgent.SetDestination(this.fsm._ai.GetPosition());
            }
            if (!this._ai._skillManager.IsUsingSkill())
            {
                this.fsm._aniCtrl.PlayIdle();
            }
            result = true;
        }
        return result;
    }

}
