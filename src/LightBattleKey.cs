/// <summary>
/// Field keys for a light battle record: score, rewards and limit.
/// </summary>
public enum LightBattleKey
{
    id,
    score,
    rewards,
    limit,
}
