/*
 * Restarts every particle system under targetObject after delayTime. The systems are collected
 * once in Awake, so targetObject must be set by then, and each one is cleared before Play so it
 * starts empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleEvent : EventBase
{
    public float delayTime;
    public GameObject targetObject;
    ParticleSystem[] particles;

    void Awake()
    {
        particles = targetObject.GetComponentsInChildren<ParticleSystem>();
    }

    public override void BeginEvent()
    {
        base.BeginEvent();
        StartCoroutine("DelayBegin");
    }

    IEnumerator DelayBegin()
    {
        yield return new WaitForSeconds(delayTime);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Clear();
            particles[i].Play();
        }
    }
}
