/// <summary>
/// Buff stats, thirty members from hpBase 0 to spe 29, in exactly the order HeroAllAttrs uses, so
/// an int value means the same-named stat in both; plain stats and their Prop variants are not
/// always adjacent (breakArm 10, breakArmProp 12).
/// </summary>
public enum NGainBuffType
{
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
    penetrate,        //穿透
    breakArmProp,
    penetrateProp,
    hit,             //魔法命中
    evaBase,          //躲避
    hitProp,
    evaBaseProp,
    harmReduce,      //减伤
    harmReduceProp,
    cureAdd,          //治疗
	cureAddtion,
    attSpe,
    attSpeProp,
    suckBlood,      //吸血
    suckBloodProp,
    redControllTime,
    redControllProp,
    cureEffectAdd,
    spe,
}
