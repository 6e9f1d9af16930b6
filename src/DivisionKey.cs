/// <summary>
/// Field keys for a division record: level bounds, icon, daily and weekly rewards, and win-count
/// rewards.
/// </summary>
public enum DivisionKey
{
    id,
    name,
    lowLimit,
    limit,
    icon,
    dailyRewards,
    weeklyRewards,
    oneWinRewards,
    twoWinRewards,
    threeWinRewards,
}
