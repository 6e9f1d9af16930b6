/// <summary>
/// Field keys for a constants record, where values at 1 follows the id at 0.
/// </summary>
public enum ConstantKey
{
    id,
    values,
}
