/// <summary>
/// Field keys for a growth fund record: level, reward, activity id and VIP level.
/// </summary>
public enum GrowupFundKey
{
    lv,
    reward,
    activityId,
    viplv
}
