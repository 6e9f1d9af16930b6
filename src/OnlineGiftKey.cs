/// <summary>
/// Field keys for an online gift record: online time and rewards.
/// </summary>
public enum OnlineGiftKey
{
    id,
    online,
    rewards,
}
