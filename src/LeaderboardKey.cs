/// <summary>
/// There is no id key. uid is 0 and score is 10.
/// </summary>
public enum LeaderboardKey
{
    uid,             //uid
    name,            //名称
    head,            //头像
    lv,              //等级
    sword,           //战力
    roles,           //英雄
    rank,            //排名
    gold,            //金币
    diam,            //宝石
    coin,            //魔石
    score,           //点金分数
    nickname,
    pot,
    victoryCount,
    defeatedCount,
    curSword,
    division,
}
