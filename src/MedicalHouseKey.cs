/// <summary>
/// Field keys for a medical house record: condition, recovery time, and crystal and diamond clean
/// times.
/// </summary>
public enum MedicalHouseKey
{
    id,
    condition,
    recoverytime,
    usecrystalcleantime,
    usediamondcleantime,
}
