/// <summary>
/// dice is 0, pve is 1 and pvp is 2.
/// </summary>
public enum MidasStateType
{
    /// <summary>
    /// 摇色子
    /// </summary>
    dice = 0,
    /// <summary>
    /// 打怪pve
    /// </summary>
    pve,
    /// <summary>
    /// 玩家pvp
    /// </summary>
    pvp,

}
