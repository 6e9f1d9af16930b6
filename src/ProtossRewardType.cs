/// <summary>
/// Field keys for a protoss reward: icon and number.
/// </summary>
public enum ProtossRewardType
{
    id,
	icon,
	number,
}
