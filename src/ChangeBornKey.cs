/// <summary>
/// Field keys for a rebirth record: five att Type and limit pairs, where attNType is 2n-1 (att3Type
/// is 5), then two cost fields.
/// </summary>
public enum ChangeBornKey
{
    career,
    att1Type,
    att1limit,
    att2Type,
    att2limit,
    att3Type,
    att3limit,
    att4Type,
    att4limit,
    att5Type,
    att5limit,
    costBoneNum,
    costDiamRate,
}
