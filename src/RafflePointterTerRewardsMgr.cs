/*
 * Singleton that loads type_rafflePoint_terRewards.txt on init and adds no queries.
 */
using UnityEngine;

public class RafflePointterTerRewardsMgr : DataSingleton<RafflePointterTerRewardsMgr>
{           
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_rafflePoint_terRewards.txt");
    }
}
