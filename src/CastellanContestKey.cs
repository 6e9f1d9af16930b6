/// <summary>
/// Field keys for a castellan contest record, numbered from 0 in declaration order, so inserting a
/// member shifts every later value.
/// </summary>
public enum CastellanContestKey
{
    id,
    name,
    location,
    type,
    crystalhealth,
    addcrystalinminute,
    addcostinminute,
    addintegralinminute,
    buff,
    icon,
    text,
    recoverycrystalcash,
}
