/*
 * Table filled through ApplyDataBase; the override only forwards the list to the base.
 */
using System.Collections.Generic;

public class PvpFetterHeroMgr : DataSingleton<PvpFetterHeroMgr>
{
    public PvpFetterHeroMgr()
    {
    }

    public override void ApplyDataBase(List<object> values)
    {
        base.ApplyDataBase(values);
    }

}
