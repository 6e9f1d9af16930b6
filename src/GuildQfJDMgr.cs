/*
 * Loads the type_guildqfjd.txt table through LoadDataSyn in InitData and exposes a public
 * GuildQFJDRewards string field, which this class itself never sets.
 */
using UnityEngine;


public class GuildQfJDMgr : DataSingleton<GuildQfJDMgr>
{
    public string GuildQFJDRewards = string.Empty;

    public GuildQfJDMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_guildqfjd.txt");
    }
    void Start()
    {

    }


    void Update()
    {
    }
}
