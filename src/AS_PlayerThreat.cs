/*
 * Keeps a threat table of damage per attacker and turns the AI toward the worst attacker. OnHit
 * adds each hit's damage under the attacker recorded in HitData. GlobalExecute runs at most once
 * every 2 seconds, and only while a target already exists. It then makes the living, active
 * attacker with the highest total the target. It always reports false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AS_PlayerThreat : AIStateBase
{
    private float lastEnterTime;
    private float interval = 2f;

    protected override void BaseAwake()
    {
        base.BaseAwake();
        Messenger<AI, int, HitData>.AddListener("OnHit", OnHit);
    }

    private void OnDestroy()
    {
        Messenger<AI, int, HitData>.RemoveListener("OnHit", this.OnHit);
    }

    public override bool GlobalExecute()
    {
        base.enabled = true;
        if (Time.time - this.lastEnterTime < this.interval || this._ai._targetObject == null)
        {
            return false;
        }
        this.lastEnterTime = Time.time;
        int hitValue = 0;
        AI targetAI = null;
        foreach (KeyValuePair<AI, int> threat in this._ai.threats)
        {
            if (!(threat.Key == null || threat.Key.IsDead() || !threat.Key.GetRootGameObject().activeInHierarchy))
            {
                // Because the test is >=, a tie goes to the entry enumerated later, and an
                // attacker with a total of 0 still replaces having none.
                if (threat.Value >= hitValue)
                {
                    targetAI = threat.Key;
                    hitValue = threat.Value;
                }
            }
        }
        if (targetAI != null)
        {
            _ai._targetObject = targetAI.GetRootGameObject();
        }
        return false;
    }

    private void OnHit(AI ai, int damage, HitData hitData)
    {
        if (ai == null)
        {
            return;
        }
        if (ai != this._ai || hitData == null)
        {
            return;
        }
        if (hitData.HitAI != null)
        {
            if (!this._ai.threats.ContainsKey(hitData.HitAI))
            {
                this._ai.threats.Add(hitData.HitAI, damage);
            }
            else
            {
                this._ai.threats[hitData.HitAI] += damage;
            }
        }
    }

}
