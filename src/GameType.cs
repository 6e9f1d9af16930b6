using UnityEngine;

/// <summary>
/// None is 0. The values are positional, so adding a mode anywhere but the end renumbers every mode
/// after it.
/// </summary>
public enum GameType
{
    None,
    Level,
    PVP,
    Guard,
    Hide,
    Run,
    Activity,//活动任务
    Activity1,//活动任务1
    Midas_Pve,//点金pve
    Midas_Pvp,//点金pvp
    Monster_Hunting,//怪物狩猎
    GuildBoss,//公会副本
    GuildProtoss,//公会祈福
    New_Pvp,//新pvp模块  
    Teach,//教学
	RobShip,//抢船副本
    Friend_Pvp,//好友挑战
    Lord_Pve,//君主pve
    Lord_Pvp,//君主pvp
    Teach_Guild,//公会教学副本
    Climb_Tower,      //后台 仙灵塔
    /// <summary>
    /// WorldBoss is 21 here, counted from None = 0.
    /// </summary>
    WorldBoss,        //跨服BOSS战
    WorldBossUserRob,        //跨服BOSS战-抢夺
    LightFight, //光暗战
    Hero,       // 英雄战
    Guild_Pvp,      //公会竞技      
}
