/*
 * Chooses a PvP target: an opponent from the opposite side's LevelManager list whose root name
 * ends in the same character as this AI's, or the closest target when that opponent is missing or
 * dead. A search runs whenever there is no target and otherwise every 2 seconds, and GlobalExecute
 * always reports false.
 */
using UnityEngine;

public class AS_PvpSearchTarget : AIStateBase
{
    private float lastSearchTime;
    private float searchInterval = 2f;
    private AI oppAI;

    public override bool GlobalExecute()
    {
        bool result = false;
        if (this.fsm._ai != null && this.fsm._ai._targetObject == null)
        {
            this.FindTarget();
            this.lastSearchTime = Time.time;
        }
        else if (Time.time - this.lastSearchTime > this.searchInterval)
        {
            this.FindTarget();
            this.lastSearchTime = Time.time;
        }
        return result;
    }

    private void FindTarget()
    {
        // The name pairing repeats only until an opponent is found. For example "Hero3" pairs with
        // "Boss3", and if several names match, the last one in the array is kept.
        if (this.oppAI == null)
        {
            string name = this._ai.GetRootGameObject().name;
            string rightString = name.Substring(name.Length - 1);
            AI[] aiGroup;
            if (this._ai.IsPlayer())
            {
                aiGroup = MonoSingleton<LevelManager>.instance.MonsterAIs;
            }
            else
            {
                aiGroup = MonoSingleton<LevelManager>.instance.PlayerAIs;
            }
            foreach (AI ai in aiGroup)
            {
                string oppName = ai.GetRootGameObject().name;
                string oppRightString = oppName.Substring(oppName.Length - 1);
                if (oppRightString == rightString)
                {
                    this.oppAI = ai;
                }
            }
        }
        if (this.oppAI == null || this.oppAI.IsDead())
        {
            GameObject target = this._ai.FindClosestTarget(0f, string.Empty);
            this.fsm._ai._targetObject = target;
        }
        else
        {
            this.fsm._ai._targetObject = this.oppAI.GetRootGameObject();
        }
    }

}
