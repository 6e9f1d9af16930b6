using UnityEngine;
using System;

/// <summary>
/// What one hit carries from the attacker to the target: who hit, with which skill and clip, how
/// the damage is worked out (physical or magic, critical, dodged, split over hitNumber signal
/// frames), which targets it reaches, and the projectile, effect and sound that go with it. A
/// skill's hitData is set up in SkillManager before each hit; projectiles keep their own Clone.
/// </summary>
[Serializable]
public class HitData : ICloneable
{
	[NonSerialized]
	public AI HitAI;

	public int skillIndex;
	/// <summary>
	/// The skillIndex field of the skill's entry (its number in the skill table), not its slot.
	/// </summary>
	public int SkillIndexs;
	/// <summary>
	/// Position in the hero's normal attack combo.
	/// </summary>
	public int SerialIndex;
	public string aniName;
	public SkillTypes skillTypes;
	public BeHittedType hitType = BeHittedType.Normal;
	public SkillDamageTypes HitDamageType;

	public float magicDamage;
	public float magicWeight;
	/// <summary>
	/// Share of the target's HP the hit takes; 0 for none.
	/// </summary>
	public float PercentageDamage;

	public bool isCritical;
	public bool isPhysicalCritical;
	public bool isMagicCritical;
	public bool IsDodge;
	/// <summary>
	/// The clip has two or more skill signal frames.
	/// </summary>
	public bool IsMutiSegment;
	/// <summary>
	/// Number of signal frames the damage is split over.
	/// </summary>
	public int hitNumber = 1;
	/// <summary>
	/// How many times a projectile hits again (the skill's isHitMultiTime).
	/// </summary>
	public int hitInterval;

	public MultiTargetType multiTargetType;
	public float multiTargetRange;
	public float IncludedAngle;
	public float OffsetAngle;

	/// <summary>
	/// Signal parameter of the clip: the projectile to fire.
	/// </summary>
	public string projName;
	[NonSerialized]
	public ProjectileData projData;
	[NonSerialized]
	public IsExtraDamageData isExraDamageData;

	public GameObject HitEffect;
	public EffectBaseY HitEffectBaseY = EffectBaseY.Center;
	public string deadEffectName;
	public AudioClip hitSound;
	[NonSerialized]
	public AudioClip audioClip;

	public object Clone()
	{
		return MemberwiseClone();
	}
}
