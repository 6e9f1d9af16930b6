/*
 * Declares the enums used across the game: sets of key names, combat kinds such as buffs, hit
 * types and attack groups, and asset loading and path options. Most members have no written value,
 * so C# numbers them from zero, or from the first explicit value, in declaration order. Adding,
 * removing or reordering a member therefore shifts the number of every later member, which matters
 * wherever these values are stored or cast to int.
 */
using UnityEngine;

public enum AIConditionType
{
	/// <summary>
	/// The explicit zero fixes the start, so the later members count up from it and IsNoTarget is
	/// 9.
	/// </summary>
	IsDistanceGreaterThan = 0,
	IsDistanceLessThan,
	IsHpGreaterThan,
	IsHpLessThan,
	IsTimeGreaterThan,
	IsReachDestination,
	IsStateFinish,
	IsEnemy,
	IsFriend,
	IsNoTarget
}

public enum AchieveKey
{
	id,
	image,
	name,
	descript,
	sort,
	preId,
	lvreq,
	functionId,
	requirement,
	amount,
	guide,
	rewards
}

public enum ActionBuffType
{
	/// <summary>
	/// Counting from this zero, skillLock ends at 40. The trailing comma after it is legal C#.
	/// </summary>
	Silence = 0,
	Paralysis,
	Fear,
	Ridicule,
	GatherMonser,
	Landification,
	LiftOff,
	/// <summary>
	/// hpBase is 7 here but 0 in BasePropKey, so casting between the two enums by integer does not
	/// match equal names.
	/// </summary>
	hpBase,
	attBase,
	magicStr,
	defBase,
	wisBase,
	cri,
	defCri,
	criProp,
	defcriProp,
	criHurtAdd,
	breakArm,
	penetrate,
	breakArmProp,
	penetrateProp,
	hit,
	evaBase,
	hitProp,
	evaBaseProp,
	harmReduce,
	harmReduceProp,
	cureAdd,
	cureAddtion,
	attSpe,
	attSpeProp,
	suckBlood,
	suckBloodProp,
	redControllTime,
	redControllProp,
	cureEffectAdd,
	spe,
	InjuryDatas,
	PercentageDamage,
	disarm,
	skillLock,
}

public enum ActivityConditionType
{
	IsDamageStatistic = 0,
	IsKillStatistic,
	IsSurvival,
	IsPoints
}

public enum ActivityFbKey
{
	id,
	name,
	module,
	opendate,
	rewarddesc,
	pictureid,
	times,
	advice,
	rewardtype,
	scene1,
	scene2,
	scene3,
	scene4,
	scene5,
	tabIcon,
	rewards,
	rewards1
}

public enum ActivityKey
{
	id,
	activityreq,
	reward,
	bountyRewards,
	rechargeRewards
}

public enum ActivityLJDLRewardKey
{
	id,
	day,
	state
}

public enum ActivityRewardKey
{
	id,
	reward_type,
	number,
	rewards,
	rewards1,
	rewards2,
	activityId
}

public enum AirShipKey
{
	id,
	type,
	scale,
	rate,
	reward,
	hour,
	icon
}

public enum AnimationHitType
{
	firstHit,
	otherHit,
	lastHit
}

public enum AppInfoKey
{
	id,
	name,
	appIcon,
	logoIcon,
	ChannelId,
	Psite,
	Pkey,
	Paid,
	PproduceName,
	PbundleId,
	BagName,
	VersionCode,
	Operator,
	logoBg,
}

public enum AssetBundleDownLoadType
	{
		PC,
		Device,
		/// <summary>
		/// Http is 2 here but 4 in AssetPathType, so the two enums cannot be converted into each
		/// other by casting.
		/// </summary>
		Http
	}

public enum AssetPathType
{
	StreamingAssetsPath,
	PersistentDataPath,
	DataPath,
	TemporaryCachePath,
	Http
}

/// <summary>
/// 对于操作类型改变，二改组
/// 防御组、攻击组、复合组、辅助组
/// </summary>
public enum AttackType
{
	/// <summary>
	/// None comes last with value 4, so default(AttackType) is Defense, not None.
	/// </summary>
	Defense,
	Attack,
	Complex,
	Support,
	None
}

public enum AuctionItemKey
{
	id,
	gid,
	fixedPrice,
	item,
	callUid,
	endtime,
	salePrice,
	status
}

public enum AuctionRecordKey
{
	time,
	cost,
	type,
	nickname,
	itemname
}

public enum AutoFightState
{
	/// <summary>
	/// Because manual is 0, an unset AutoFightState field reads as manual.
	/// </summary>
	manual = 0,
	halfAuto,
	auto
}

public enum BasePropKey
{
	hpBase,
	attBase,
	defBase,
	wisBase,
	evaBase,
	cri,
	breakArm,
	harmReduce,
	suckBlood,
	cureAdd,
	attSpe,
	magicStr
}

public enum BattleObtainKey
{
	id,
	type,
	param1,
	param2,
	param3
}

public enum  BeHittedType
	{
		None ,
		Normal,
		KnockBack,
		/// <summary>
		/// Value 3 equals Normal | KnockBack (1 | 2), although the enum carries no Flags attribute.
		/// </summary>
		NormalAndKnockBack
	}

public enum BlacksmithTabState
	{
		None,
		Strength,
		Advance,
		Soul,
		Suit,
		UpStar,
	}

public enum BountyTaskKey
{
	id,
	name,
	discription,
	level,
	hours,
	heroNum,
	starLimit,
	rewards,
	conditions,
	rewards1,
	condition2,
	rewards2,
	condition3,
	rewards3,
	condition4,
	rewards4,
	condition5,
	rewards5
}


public enum BroadCastKey
{
	id,
	content,
	repeat,
	level
}

public enum BuffType
{
	/// <summary>
	/// None is 0 and so is the default. Counting on from it, Vampire ends at 30.
	/// </summary>
	None = 0,
	Stun,
	Fright,
	Debuff_All,
	Debuff_AtkSpeed,
	Debuff_Atk,
	Debuff_Def,
	Buff_AtkSpeed,
	Buff_Atk,
	Buff_Def,
	Bleed,
	Heal,
	Damage_Refelect,
	Invincible,
	KnockUp,
	DoubleScore,
	BloodLust,
	Freeze,
	Snare,
	Web,
	Debuff_MoveSpeed,
	Buff_MoveSpeed,
	Burn,
	Poison,
	Holic,
	Dodge,
	Blind,
	Cleanse,
	Cancel,
	SuperArmor,
	Vampire
}

public enum BuyGrowupFundKey
{
	viplv,
	price,
	rebate
}

public enum BuyPowerKey
{
	id,
	powerCost,
	goldHandCost,
	gold,
	huntStoreCost,
	pvpStoreCost,
	guildStoreCost,
	storeCost,
	relicResetCost,
	eliteResetCost,
	pvpTimeCost,
	thirtyDayResetCost,
	skillPointCost,
	protossLootCount,
	lootRevengeCount,
	buyBattleCount
}
