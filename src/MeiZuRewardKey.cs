/// <summary>
/// Field keys for a reward record: type, rewards, two text fields and an isopen flag.
/// </summary>
public enum MeiZuRewardKey
{
    id,
    type,
    rewards,
    text1,
    text2,
    isopen,
}
