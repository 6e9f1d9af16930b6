/*
 * Singleton holder of activity state: a current activity id, untyped data, a purchase flag and a
 * list of string ids.
 */
using System.Collections.Generic;

public class ContinuousRechargeMgr : DataSingleton<ContinuousRechargeMgr>
{
    public string CurActivityId = string.Empty;
    public object curData;
    public bool isBuy = false;
    public List<string> getRewardList = new List<string>();
}
