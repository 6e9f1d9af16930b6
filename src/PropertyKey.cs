/// <summary>
/// Field keys for a property record: description and buff type.
/// </summary>
public enum PropertyKey
{
	id,
	descrip,
    buffType,
}
