/// <summary>
/// Field keys for a cornucopia record: cost, then rewards, then daily rewards.
/// </summary>
public enum ComucopiaKey
{
    id,
    cost,
    rewards,
    dailyRewards
}
