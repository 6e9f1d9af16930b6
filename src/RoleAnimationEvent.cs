/*
 * After delayTime, finds the AI named roleName through LevelManager and plays animName on its
 * animation controller; a missing or dead role is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoleAnimationEvent : EventBase
{
    public float delayTime;
    public string roleName;
    public string animName;

    public override void BeginEvent()
    {
        base.BeginEvent();
        StartCoroutine("YieldBegin");
    }

    IEnumerator YieldBegin()
    {
        yield return new WaitForSeconds(delayTime);
        AI ai = MonoSingleton<LevelManager>.instance.FindTargetAI(roleName);
        if (ai != null && !ai.IsDead())
        {
            ai._aniCtrl.Play(animName,false,true);
        }
    }
}
