/*
 * Applies a server reply's "data" dictionary. A power value, when present, sets getPower and is
 * written to UserMgr. OneBuyPowerState is passed to ActivityRewardMgr, and fetchPowerTime is
 * parsed into lastGetTime.
 */
using System.Collections.Generic;
/// <summary>
/// 领取体力信息
/// </summary>
public class GetPowerMgr : DataSingleton<GetPowerMgr>
{
    public long lastGetTime;
    public bool getPower;
    public void SetData(object datas)
    {
        Dictionary<string, object> _info = datas as Dictionary<string, object>;
        Dictionary<string, object> _data = _info["data"] as Dictionary<string, object>;
        getPower = _data.ContainsKey("power");
        if (getPower)
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.power + string.Empty, _data["power"].ToString(), true);
        }
        if (_data.ContainsKey("OneBuyPowerState"))
        {
            DataSingleton<ActivityRewardMgr>.instance.OneBuyPowerState = _data["OneBuyPowerState"].ToString();
        }
        // fetchPowerTime is read unconditionally, so if it is missing this throws after the
        // earlier values are already written.
        lastGetTime = long.Parse(_data["fetchPowerTime"].ToString());
    }
 
}
