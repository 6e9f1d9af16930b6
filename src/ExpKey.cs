/// <summary>
/// Field keys for an experience table: level, user and hero exp, caps, then white-to-orange tiers,
/// five each for exp, weapon exp and skill gold, ending with talentPoint.
/// </summary>
public enum ExpKey
{
	level,
	userExp,
    heroExp,
    heroMaxLevel,
    manual,
    bagMax,
    lvmanual,
    whiteExp,
    greenExp,
    blueExp,
    purpleExp,
    orangeExp,
    weaponWhiteExp,
    weaponGreenExp,
    weaponBlueExp,
    weaponPurpleExp,
    weaponOrangeExp,
    skillwhitegold,
    skillgreengold,
    skillbluegold,
    skillpurplegold,
    skillorangegold,
    talentPoint,
}
