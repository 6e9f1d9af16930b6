/// <summary>
/// Field keys for a daily recharge record; reward is 0 and activityId is 1.
/// </summary>
public enum DailyRechargeKey
{
    reward,
    activityId
}
