/// <summary>
/// Field keys for a god PVP reward record: name plus daily and weekly rewards.
/// </summary>
public enum GodPvpRewardKey
{
    id,
    name,
    dailyRewards,
    weeklyRewards,
}
