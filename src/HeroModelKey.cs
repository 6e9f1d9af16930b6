/// <summary>
/// Field keys for a hero model record: model at 0, name at 1.
/// </summary>
public enum HeroModelKey
{
    model,
    name,
}
