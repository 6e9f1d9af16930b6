/// <summary>
/// Field keys for a daily task record: level requirement, descriptions, count, activity points,
/// rewards and guide.
/// </summary>
public enum DailyTaskKey
{
    id,
    functionId,
    lvreq,
    timesname,
    taskdesc,
    icon,
    times,
    activity,
    rewards,
    guide,
}
