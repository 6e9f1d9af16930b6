/*
 * Serializable settings for a fixed-point skill effect. It holds positions, effect count,
 * duration, hit rate, effect name, speed, the caster and target objects, and the projectile, hit
 * and angle data.
 */
using System;
using UnityEngine;

[Serializable]
public class FixedPointSkillEffect
{
    public Vector3 BasePoint;          //起始坐标
    public int EffectNumber;           //特效数量
    public float FixedPointTime;       //持续时间
    public float FixedPointRate;        //命中率
    public string EffectName;          //特效名称
    public float FiedPointSpeed;       //移动速度
    public Vector3 MyV3;               //起始坐标
    public Vector3 TargetV3;           //目标坐标
    public Vector3 Pos;                //随机坐标
    public bool targetPosition;
    public GameObject MyTr;            //角色自身Transform
    public GameObject TargetTr;        //目标Transform
    public ProjectileData projectileData;
    public HitData hitData;
    public ProjectileAngle[] projectileAngle;
}
