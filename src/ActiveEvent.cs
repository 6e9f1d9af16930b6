/*
 * When the event begins, a coroutine waits delayTime seconds of scaled game time, then activates
 * each listed object in array order after that entry's own delay, so the delays add up: delayTime
 * 1 with entry delays 0.5 and 2 turns the objects on near 1.5 s and 3.5 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ActiveObjectData
{
    public GameObject go;
    public float delayTime;
}

public class ActiveEvent : EventBase
{
    public ActiveObjectData[] gameObject;
    public float delayTime;


    public override void BeginEvent()
    {
        base.BeginEvent();
        StartCoroutine("YieldBegin");
    }
    IEnumerator YieldBegin()
    {
        float beginTime = Time.time;
        while (Time.time - beginTime < delayTime)
        {
            yield return null;
        }
        Debuger.Log("start Active");
        for (int i = 0; i < gameObject.Length; i++)
        {
            float beginGoTime = Time.time;
            while (Time.time - beginGoTime < gameObject[i].delayTime)
            {
                yield return null;
            }
            gameObject[i].go.SetActive(true);
        }
        Debuger.Log("end Active");
    }
}
