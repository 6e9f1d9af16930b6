/// <summary>
/// Field keys for a hero wash record: wash type, cost, materials, and up and down rates and ranges.
/// </summary>
public enum HeroWashKey
{
    washType,
    cost,
    matirals,
    upRate,
    downRate,
    upRange,
    downRange,
}
