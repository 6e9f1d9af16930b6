/*
 * After delayTime it only writes a log line; no skill is played here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RolePlaySkillEvent : EventBase
{
    public float delayTime;

    public override void BeginEvent()
    {
        base.BeginEvent();
        StartCoroutine(YieldBegin());
    }

    IEnumerator YieldBegin()
    {
        yield return new WaitForSeconds(delayTime);
        UnityEngine.Debug.Log("RolePlaySkill Trigger");
    }
}
