/// <summary>
/// What a role grant yields: a Hero (0) or a Skin (1).
/// </summary>
public enum GetRoleType
{
    Hero,
    Skin,
}
