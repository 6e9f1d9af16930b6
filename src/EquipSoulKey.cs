/// <summary>
/// Field keys for an equipment soul record: hero, component, attribute bonus and linked skill
/// fields.
/// </summary>
public enum EquipSoulKey
{
    id,
    heroName,
    component,
    descript,
    addAttr,
    risetype,
    addVal,
    skillId,
    skillAttrs,
    skillVals,
}
