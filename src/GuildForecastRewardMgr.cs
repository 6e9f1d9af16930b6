/*
 * Loads the guild forecast reward table from type_guildForecastReward.txt through LoadDataSyn
 * during InitData.
 */
using UnityEngine;


public class GuildForecastRewardMgr : DataSingleton<GuildForecastRewardMgr>
{
    public GuildForecastRewardMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_guildForecastReward.txt");
    }
}
