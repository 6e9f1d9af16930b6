using UnityEngine;

/// <summary>
/// The sword and team keys come in three slots each, numbered 4 to 9.
/// </summary>
public enum GodPvpItemKey
{
    id,//id
    uid,//uid
    nickname,//昵称
    lv,//等级
    sword1,//英雄id
    sword2,
    sword3,
    team1,//人物id
    team2,
    team3,
    defeatedCount,//失败的次数
    rank,//排名
    head,//头像
    pot,//潜力值
    topDivision,//曾经的最高段位
}
