/// <summary>
/// Field keys for an integral gift first record: day, first reward and gift id.
/// </summary>
public enum IntegralGiftFirstKey
{
    id,
    day,
    firstReward,
	giftId,
}
