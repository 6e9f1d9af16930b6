/// <summary>
/// Field keys for a halo record: level limits, gold cost rule and display fields, then skill index,
/// id, four attributes and skill type, then type and IsSelfPerperty.
/// </summary>
public enum HaloKey
{
    id,
    name,
    limitLv,
    heroPerLv, 
    costGoldRule,
    descript, 
    icon, 
    isChangeModel,
  
    skillIndex,
    sId,
    attr1,
    attr2,
    attr3,
    attr4,
    skillType,

    type,
    IsSelfPerperty,
}
