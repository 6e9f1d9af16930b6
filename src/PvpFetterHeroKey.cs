/// <summary>
/// Field keys for a PVP fetter hero record: fetter star infos, star, sword, level and skin id.
/// </summary>
public enum PvpFetterHeroKey
{
    id,
    cid,
    fetterStarInfos,
    star,
    sword,
    level,
    skinId,
}
