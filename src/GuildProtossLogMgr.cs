/*
 * Data singleton for guild protoss log rows; InitData only runs the base initialization.
 */
using UnityEngine;
using MiniJSON;

public class GuildProtossLogMgr : DataSingleton<GuildProtossLogMgr>
{

    public GuildProtossLogMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
    }
}
