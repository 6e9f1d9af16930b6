/// <summary>
/// Field keys for a package record: name, description, icon and bags.
/// </summary>
public enum PackageKey
{
    id,
    name,
    describe,
    icon,
    bags,
}
