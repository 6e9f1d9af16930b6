/*
 * After yieldTime seconds, fills the skill points of the AI named targetName to its maximum; a
 * missing or dead AI is left unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillPointFullEvent : EventBase
{
    public string targetName;
    public float yieldTime = 0;
    public override void BeginEvent()
    {
        base.BeginEvent();
        StartCoroutine("YieldStart");
    }
    IEnumerator YieldStart()
    {
        yield return new WaitForSeconds(yieldTime);
        AI ai = MonoSingleton<LevelManager>.instance.FindTargetAI(targetName);
        if (ai != null && !ai.IsDead())
        {
            ai.status.skillPoint = ai.MaxSkillPoint;
        }
    }
}
