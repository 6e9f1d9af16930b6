/*
 * Removes its game object a set number of seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestory : MonoBehaviour
{
    public float yieldTime;
    float beginTime = 0;
    float passTime = 0;
    private IEnumerator Start()
    {
        beginTime = Time.time;
        yield return new WaitForSeconds(yieldTime);
        // Destroying gameObject also removes this component.
        Destroy(gameObject);
    }
}
