/// <summary>
/// Field keys for an in-app purchase record: type, price, text, days, diamonds, first and daily
/// rewards, VIP exp and icon fields, then a set of iosId fields with varied suffixes, iosProductId
/// and jyMission.
/// </summary>
public enum IAPKey
{
    id,
    type,
    price,
    name,
    descript,
    days,
	diamond,
    firstGet,
    dailyReward,
    vipExp,
    icon,
    tagType,
    iosId,
    iosId_badHero,
    iosId_badSchool,
    iosId_fpdlm,
    iosId_mxyxw,
    iodId_zsxy,
    iosId_nmxyxw,
    iosId_bzyxt,
    iosId_superHero,
    iosId_nbadSchool,
    iosProductId,
    jyMission,//极夜建筑代码
}
