/*
 * Loads the guild red bag table from type_guildRedBag.txt through LoadDataSyn during InitData.
 */
using UnityEngine;
using MiniJSON;

public class GuildRedBagMgr : DataSingleton<GuildRedBagMgr>
{

    public GuildRedBagMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_guildRedBag.txt");
    }
}
