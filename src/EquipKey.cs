/// <summary>
/// Field keys for an equipment record: identity and display fields 0 to 16, then twelve stats, each
/// as a base field followed by its rise field (hpBase 17, hpRise 18, through attSpe 39, attSpeRise
/// 40), then description, price and flags ending at visible 44.
/// </summary>
public enum EquipKey
{
    id,
    icon,
    name,
    showProperty,
    advance,
    color,
    component,

    profNeed,
    isSuit,
    dropguide,
    upAtt1,
    upAtt2,
    upAtt1Star,
    upAtt2Star,

    rareAtts1,
    rareAtts2,
    rareAtts3,

    hpBase,
    hpRise,
    attBase,
    attRise,
    defBase,
    defRise,
    wisBase,
    wisRise,
    hitBase,
    hitRise,
    evaBase,
    evaRise,
    cri,
    criRise,
    breakArm,
    breakArmRise,
    harmReduce,
    harmReduceRise,
    suckBlood,
    suckBloodRise,
    cureAdd,
    cureAddRise,
    attSpe,
    attSpeRise,

    descp,
    price,
    isRate,
    visible,
}
