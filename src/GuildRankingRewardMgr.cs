/*
 * Loads the guild ranking reward table from type_guildRankingReward.txt through LoadDataSyn during
 * InitData.
 */
using UnityEngine;



public class GuildRankingRewardMgr : DataSingleton<GuildRankingRewardMgr>
{
 

    public GuildRankingRewardMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_guildRankingReward.txt");
    }
}
