/*
 * Extends a level reward entry with an activity id, so that claiming a reward sends that id along
 * with the entry's CID.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrowupFundItem : LevelRewardItem
{
    public string ActivityId = string.Empty;

    /// <summary>
    /// Sends request "8004" with isGet 1, the entry's CID as "lv", and ActivityId. The final true
    /// argument is passed through to HttpRequestControl unchanged.
    /// </summary>
    public override void OnClickGetReward()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("isGet", 1);
        dic.Add("lv", CID);
        dic.Add("activityId", ActivityId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8004", dic, true);
    }

    public override void Copy(BaseUnitContext source)
    {
        // The base copy runs first. The cast then requires the source to really be a
        // GrowupFundItem, or it throws InvalidCastException.
        base.Copy(source);
        GrowupFundItem itemSource = (GrowupFundItem)source;
        ActivityId = itemSource.ActivityId;
    }
}
