/// <summary>
/// The full hero stat list, thirty members from hpBase 0 to spe 29, in exactly the order
/// NGainBuffType uses, so casting an int value from one enum to the other lands on the same-named
/// member; reordering either one breaks that match.
/// </summary>
public enum HeroAllAttrs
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
