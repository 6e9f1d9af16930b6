/// <summary>
/// Field keys for a color record: the color field at 1, after the id at 0.
/// </summary>
public enum ColorKey
{
    id,
    color,
}
