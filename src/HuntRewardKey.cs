/// <summary>
/// Field keys for a hunt reward record: four prop rewards and a roller cost.
/// </summary>
public enum HuntRewardKey
{
    id,
    propReward1,
    propReward2,
    propReward3,
    propReward4,
    rollerCost,
}
