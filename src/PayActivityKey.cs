/// <summary>
/// Field keys for a pay activity record: type and ids, tab display, auto-open, level, time, order,
/// broadcast, description, pages, reward condition and mutex, right texture and an extra parameter.
/// </summary>
public enum PayActivityKey
{
    id,
    activityType,
    activityId,
    name,
    tabIcon,
    isAutoOpen,
    needLevel,
    time,
    order,
    broadcast,
    descrip,
    isAmazing,
    page,
    childPage,
    rewardCondition,
    mutexReward,
	rightTex,
	extraParam,
}
