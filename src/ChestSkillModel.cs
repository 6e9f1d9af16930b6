/*
 * Serializable settings for a chest skill's walk speed boost: duration, speed multiplier, range, a
 * visual effect and its height, the skill's AI and a type flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ChestSkillModel
{
    public float WalkSpeedTime;           //加速效果持续时间

    public float WalkSpeedMutiple;        //加速倍数

    public float WalkSpeedRange;          //影响范围

    public GameObject WalkEffect;         //特效

    public EffectBaseY WalkEffectBaseY;   //特效高度

    public AI SkillAI;

    public bool WalkSpeedType;
}
