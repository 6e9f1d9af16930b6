/*
 * Data singleton for guild log rows; InitData only runs the base initialization.
 */
using UnityEngine;


public class GuildLogMgr : DataSingleton<GuildLogMgr>
{

    public GuildLogMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }



}
