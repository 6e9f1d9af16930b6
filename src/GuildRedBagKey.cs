/// <summary>
/// Field keys for a guild red bag task: type, parameter, reward, red bag count, description and
/// guide.
/// </summary>
public enum GuildRedBagKey
{
	taskId,
    tasktype,
    param,
    taskReward,
    redBagNum,
    taskDesc,
    guide,
}
