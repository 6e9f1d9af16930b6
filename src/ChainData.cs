/*
 * Settings and progress for a chain-lightning jump. Clone is shallow, so copies share the same
 * hitData and the same hitTargets list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 闪电链数据
/// </summary>
[Serializable]
public class ChainData : ICloneable
{
    public HitData hitData;
    public GameObject hitterObject;
    public int leftCount;
    public List<GameObject> hitTargets;
    public float range;
    public float remainTime = 0.8f;
    public float nextHitInterval = 0.1f;

    public object Clone()
    {
        return base.MemberwiseClone();
    }
}
