/*
 * Loads the raffle activity table, which RaffleItemMgr reads for its bag names.
 */
using UnityEngine;

public class RaffleMgr : DataSingleton<RaffleMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_raffle.txt");
    }
}
