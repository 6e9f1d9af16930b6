/// <summary>
/// The blank lines do not break the numbering, so hpBase is 9.
/// </summary>
public enum MonsterKey
{
    id,
    monsterId,   //怪物ID
    name,
    icon,
    model,
    immueType,
    protectHp,
    protectHpRecover,
    immunityBuffType,

    hpBase,     //生命
    attBase,    //物攻
    defBase,    //物防
    wisBase,    //智慧
    evaBase,    //物理躲闪
    cri,        //物理暴击
    magicStr,    //魔攻
    breakArm,   //破甲

    /// <summary>
    /// harmReduce continues at 17, after breakArm at 16.
    /// </summary>
    harmReduce, //减伤
    suckBlood, //吸血
    cureAdd, //治疗
    attSpe,     //攻速

    spe,        //移速
    height,     //高度
    isHit,      //命中率
    mass,       //重量
    scale,      //缩放

    atkDelay,   //攻击延迟时间
    atkBack,    //攻击击退

    huntTxt1,   //狩猎描述1
    huntTxt2,   //狩猎描述2
    descript,
    summonerid, //召唤则怪物id

    /// <summary>
    /// MonsterMaxMagicPower is last, at 33.
    /// </summary>
    MonsterMaxMagicPower,
}
