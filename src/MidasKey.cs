public enum MidasEventType
{
    /// <summary>
    /// 随机移动
    /// </summary>
    randommove = 0,
    /// <summary>
    /// 获得奖励
    /// </summary>
    gain,
    /// <summary>
    /// 打怪pve
    /// </summary>
    pvefight,
    /// <summary>
    /// 玩家pvp
    /// </summary>
    pvpfight,
    /// <summary>
    /// 传送门
    /// </summary>
    portal,
    /// <summary>
    /// 其他
    /// </summary>
    byroad,
    /// <summary>
    /// 终点地块
    /// </summary>
    end,
    /// <summary>
    /// 起点地块(不可作为地块配置)
    /// </summary>
    start,
    /// <summary>
    /// none follows start, so it is 8.
    /// </summary>
    none,
}
/// <summary>
/// The values are implicit, from id = 0 to finishState = 10.
/// </summary>
public enum MidasKey
{
    id,             //field_name = #1,
    nextId,         //field_name = nextId
    direct,         //field_name = direct
    preId,          //field_name = preId
    eventType,      //field_name = eventType
    para1,          //field_name = para1
    para2,          //field_name = para2
    eventname,      //eventname
    icon,           //icon    
    initState,      //初始化box状态
    finishState,    //完成时的box状态
}
