/*
 * Opens a door by playing its legacy Animation after delayOpenTime; Awake stops autoplay and
 * enables the blocking collider, which is disabled once the animation starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorEvent : EventBase
{
    public float delayOpenTime;
    public BoxCollider collider;

    void Awake()
    {
        animation.playAutomatically = false;
        if (collider)
        {
            collider.enabled = true;
        }
    }

    public override void BeginEvent()
    {
        base.BeginEvent();
        StartCoroutine(DelayOpen());
    }

    IEnumerator DelayOpen()
    {
        yield return new WaitForSeconds(delayOpenTime);
        animation.Play();
        if (collider)
        {
            collider.enabled = false;
        }

    }
}
