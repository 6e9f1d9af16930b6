/*
 * Queues stat-change entries and shows them one at a time as popup effects. Both AddFightVal
 * overloads push a formatted value, a name and a sign into three parallel queues. A coroutine
 * started in OnEnable checks every 0.2 seconds and, after one waiting tick, dequeues one entry per
 * tick and spawns the up or down prefab under this object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FightValEffectControl : MonoBehaviour
{
    public GameObject effectPrefab;
    public GameObject effectPrefabDown;
    
    bool turnFirst = false;
    /// <summary>
    /// The three queues are always enqueued and dequeued together, so their entries stay matched by
    /// position, and Clear empties all of them.
    /// </summary>
    Queue<string> fightValQueue = new Queue<string>();
    Queue<string> nameQueue = new Queue<string>();
    Queue<bool> plusOrMinusQueue = new Queue<bool>();

    void Start()
    {
    }

    void OnEnable()
    {
        // Stopping by name before starting keeps a single polling loop when the object is enabled
        // again.
        StopCoroutine("PlayEffect");
        StartCoroutine("PlayEffect");
    }

    public void AddFightVal(string propName, string name, float fightVal)
    {        
        // A zero change is dropped, so it never produces a popup.
        if (fightVal == 0)
        {
            return;
        }

        fightVal = (float)Math.Round(fightVal, 3);

        string buffType = DataSingleton<PropertyMgr>.instance._GetValueByPropertyName(propName, PropertyKey.buffType);
        string fightValStr = string.Empty;
        // A buffType of "0" shows a percentage, so 0.12349 rounds to 0.123 and shows 12.3%; other
        // types truncate toward zero, so -2.7 shows -2.
        if (buffType == "0")
        {
            fightValStr = (fightVal * 100).ToString() + "%";
        }
        else
        {
            fightValStr = ((int)fightVal).ToString();
        }
        plusOrMinusQueue.Enqueue(fightVal > 0 ? true : false);
        fightValQueue.Enqueue(fightValStr);
        nameQueue.Enqueue(name);
    }

    public void AddFightVal(string name, float fightVal)
    {
        if (fightVal == 0)
        {
            return;
        }

        fightValQueue.Enqueue(((int)fightVal).ToString());
        nameQueue.Enqueue(name);
        plusOrMinusQueue.Enqueue(fightVal > 0 ? true : false);        
    }

    public void Clear()
    {
        fightValQueue.Clear();
        nameQueue.Clear();
        plusOrMinusQueue.Clear();
    }


    IEnumerator PlayEffect()
    {
        float lastPlayTime = Time.time;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if (fightValQueue.Count > 0)
            {
                // The first tick that finds entries only sets the flag, which delays the first
                // popup by one 0.2 second interval; an empty queue resets it.
                if (this.turnFirst)
                {
                    string value = fightValQueue.Dequeue();
                    string name = nameQueue.Dequeue();
                    bool plusOrMinus = plusOrMinusQueue.Dequeue();
                    
                    GameObject effect = null;
                    if (plusOrMinus)
                    {
                        effect = Instantiate(this.effectPrefab) as GameObject;
                    }
                    else
                    {
                        effect = Instantiate(this.effectPrefabDown) as GameObject;
                    }

                    FightValEffect fightValEffect = effect.GetComponent<FightValEffect>();
                    // Parenting the popup and then resetting its scale and position places it at
                    // this object's origin.
                    effect.transform.parent = this.transform;
                    effect.transform.localScale = Vector3.one;
                    effect.transform.localPosition = Vector3.zero;
                    fightValEffect.Play(name, plusOrMinus, value);

                    lastPlayTime = Time.time;
                }
                else
                {
                    this.turnFirst = true;
                }                
            }
            else
            {
                this.turnFirst = false;
            }
        }
    }
}
