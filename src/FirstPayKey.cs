/// <summary>
/// Field keys for a first-pay record: recharge amount, rewards and attribute bonus.
/// </summary>
public enum FirstPayKey
{
    id,
    recharge,
    rewards,
    attrAdd,
}
