/// <summary>
/// Field keys for a castellan prize record: prize is 1, after the id field at 0.
/// </summary>
public enum CastellanprizeKey
{
    id,
    prize,
}
