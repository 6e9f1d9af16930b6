/// <summary>
/// Field keys for an equipment consumption record: strengthen and advance costs, soul and star
/// needs, and rate.
/// </summary>
public enum EquipConsumeKey
{
    id,
    strengthen,
    advance,
    strengthenExp,
    soulNeed,
    keepSoulPrice,
    wearNeedStar,
    rate,
}
