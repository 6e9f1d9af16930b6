/// <summary>
/// Field keys for a fetter record: four roleId, propertyType and propertyValue triples, where
/// roleIdN is 3n-2 (roleId3 is 7).
/// </summary>
public enum FettersKey
{
    id,
    roleId1,
    propertyType1,
    propertyValue1,
    roleId2,
    propertyType2,
    propertyValue2,
    roleId3,
    propertyType3,
    propertyValue3,
    roleId4,
    propertyType4,
    propertyValue4,
}
