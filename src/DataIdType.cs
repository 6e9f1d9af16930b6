/// <summary>
/// Kinds of item an id can refer to; None is first, so a default DataIdType is None.
/// </summary>
public enum DataIdType
{
	None,
	Money,
	Hero,
	Equip,
	Prop,
	Stone,
	Package,
    HeroSkin,
    HeroSpecify,
}
