/*
 * Singleton with the same four public fields as the continuous-recharge holder, kept as separate
 * state.
 */
using System.Collections.Generic;

public class DailyRechargeMgr : DataSingleton<DailyRechargeMgr>
{
    public string CurActivityId = string.Empty;
    public object curData;
    public bool isBuy = false;
    public List<string> getRewardList = new List<string>();
}
