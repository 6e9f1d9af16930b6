/*
 * Bit flags for main-page entries, each member a distinct power of two, from Mission (1) to
 * Lord_Pvp (524288), so that several can share one value.
 */
using System;

/// <summary>
/// With Flags, Mission | Pvp is 3 and prints as "Mission, Pvp"; None (0) means no bit set, and a
/// new member needs the next free bit, 1048576, to avoid overlap.
/// </summary>
[Flags]
public enum MainPageKey
{
    None = 0,
    Mission = 1,
    Pvp = 2,
    Equipment = 4,
    Skill = 8,
    Talent = 16,
    Hero = 32,
    Midas = 64,
    Hunting = 128,
    GuildBoss=256,
    EliteMission=512,
    NightmareMission=1024,
    Activity2 = 2048,//普通活动2
    Activity1 = 4096,//普通活动1
    Guild = 8192,// 公会
    GUildProtoss=16384,
    BuyPower=32768,
    New_Pvp = 65536,
	RobShip =131072,
    Lord_Pve = 262144,
    Lord_Pvp = 524288,
}
