/// <summary>
/// Field keys for an integral draw record: number and drop guide.
/// </summary>
public enum IntegralDrawKey
{
    id,
    number,
    dropguide,
}
