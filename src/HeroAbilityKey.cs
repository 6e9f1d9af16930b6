/// <summary>
/// Field keys for a hero ability record: six valName fields 3 to 8, each paired with the val field
/// six later (valName2 is 4, val2 is 10), then description, recommendation and Product1 to Product4
/// at 17 to 20.
/// </summary>
public enum HeroAbilityKey {
    heroId,
    hitDamageType, feature,
    valName1, valName2, valName3, valName4, valName5, valName6,
    val1, val2, val3, val4, val5, val6,
    herodesc, recommend,
    Product1, Product2, Product3, Product4
}
