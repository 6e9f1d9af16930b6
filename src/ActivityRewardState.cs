/// <summary>
/// Server chestState of the continuous-recharge final chest.
/// </summary>
public enum ActivityRewardState
{
	UnReceived = 0,
	Received = 1,
}
