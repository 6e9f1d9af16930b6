/// <summary>
/// Field keys for a hero star record: five groups of hp, att, def, magicStr and wis rise fields,
/// each group five apart (hpRise1 is 2, hpRise2 is 7, hpRise5 is 22), then PlayerMaxMagicPower and
/// CommonAttackGetPower.
/// </summary>
public enum HeroStarKey
{
    id,
    name,
    hpRise1, attRise1, defRise1, magicStrRise1, wisRise1,
    hpRise2, attRise2, defRise2, magicStrRise2, wisRise2,
    hpRise3, attRise3, defRise3, magicStrRise3, wisRise3,
    hpRise4, attRise4, defRise4, magicStrRise4, wisRise4,
    hpRise5, attRise5, defRise5, magicStrRise5, wisRise5,
    PlayerMaxMagicPower,
    CommonAttackGetPower,
}
