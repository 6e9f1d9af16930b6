/*
 * Serializable record grouping an effect object, the AIs it hit and an integer Types value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FixedHitAI
{
    public GameObject EffectGO;
    public List<AI> HitAis;
    public int Types;
}
