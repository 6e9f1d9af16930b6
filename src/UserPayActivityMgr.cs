/*
 * Builds the list of paid activities for the player by joining server entries with per-id
 * configuration read from PayActivityMgr, then keeps that list sorted and updates its open and
 * red-point flags. ApplyData rebuilds datas, sorts it with Compare and broadcasts refresh
 * messages. Unless onlyOne is set or the activity page is already shown, it then takes the first
 * open featured entry. For that entry it either sends the detail request for its type, recording
 * the code in waitRequestId, or opens the matching child page. The other methods read or update
 * only what the last ApplyData built.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One activity entry. id, activityType, activityId, starttime, endtime and haveRedPoint come from
/// the server entry, the descriptive fields come from PayActivityMgr config for the same id, and
/// open is set by CheckTime.
/// </summary>
public class UserPayActivityData
{
    public string id;
    public string activityType;
    public string activityId;
    public string name;
    public string descrip;
    public bool isAutoOpen;
    /// <summary>
    /// Milliseconds since the Unix epoch, like endtime, compared with ServerTimeMgr.ServerTime in
    /// CheckTime.
    /// </summary>
    public long starttime;
    /// <summary>
    /// Stays 0 when the config has no time value, and CheckTime then treats the entry as always
    /// open.
    /// </summary>
    public double time;
    public int order;
    public bool open;
    public bool haveRedPoint;
    public bool isAmazing;
    public string page;
    public string childPage;
    public long endtime;
    public string rightTex;
}

public class UserPayActivityMgr : DataSingleton<UserPayActivityMgr>
{
    /// <summary>
    /// Re-sorted by Compare on every ApplyData. Every lookup below scans it linearly and returns
    /// the first match.
    /// </summary>
    public List<UserPayActivityData> datas = new List<UserPayActivityData>();
    /// <summary>
    /// Set from data.result in SetFirstPayData. The value 1 turns on the red point of
    /// type_firstPunch entries.
    /// </summary>
    public int firstPayState = 0;
    public object curFirstPayData;
    public object curActivityDatas;
    /// <summary>
    /// Code of the detail request sent by the last full ApplyData, or empty if none was sent. It is
    /// cleared at the start of each full run.
    /// </summary>
    public string waitRequestId = string.Empty;

    public void ApplyData(List<System.Object> list, bool onlyOne = false)
    {
        // Every field below is read from PayActivityMgr by id, so nothing is rebuilt while it has
        // no entries, and the old datas is left untouched.
        if (DataSingleton<PayActivityMgr>.instance.IdDataDic.Count == 0)
        {
            return;
        }

        datas.Clear();
        // Set to "1" when any entry is type_luckyTurnable. If none is, the saved
        // LuckyTurntableData preference is deleted after the loop.
        string hasLuckyTurntable = string.Empty;
        foreach (System.Object obj in list)
        {
            // Each element must be a Dictionary<string, object> with id, activityType, activityId,
            // starttime, endtime and needRemind keys. A missing key or an unparsable number throws
            // after datas was cleared, so only the entries before it remain.
            Dictionary<string, object> tDict = (Dictionary<string, object>)obj;
            UserPayActivityData tData = new UserPayActivityData();
            tData.id = tDict["id"].ToString();
            tData.activityType = tDict["activityType"].ToString();
            if (tData.activityType == "type_luckyTurnable")
                hasLuckyTurntable = "1";
            tData.activityId = tDict["activityId"].ToString();
            if (tData.activityType == "type_dailySign")
            {
                // For example, type_dailySign with activityId 3 becomes "type_dailySign&3".
                // Exact-type lookups must use this combined form, while the branches below still
                // match it through Contains.
                tData.activityType = string.Format("{0}&{1}", tData.activityType, tData.activityId);
            }
            tData.name = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.name);
            tData.childPage = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.childPage);
            tData.descrip = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.descrip);
            // Any config value other than "0", including null, counts as true; the same holds for
            // needRemind and isAmazing.
            tData.isAutoOpen = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.isAutoOpen) == "0" ? false : true;
            tData.starttime = long.Parse(tDict["starttime"].ToString());
            tData.endtime = long.Parse(tDict["endtime"].ToString());
            // time is parsed only when present. order, below, has no such check and must parse as
            // an int.
            if (DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.time) != null)
            {
                tData.time = double.Parse(DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.time));
            }
            tData.order = int.Parse(DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.order));
            tData.haveRedPoint = tDict["needRemind"].ToString() == "0" ? false : true;
            tData.isAmazing = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.isAmazing) == "0" ? false : true;
            tData.page = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.page);
            tData.rightTex = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(tData.id, PayActivityKey.rightTex);
            // Sets open from the current server time before the entry is stored, so GetFirstData
            // sees fresh flags.
            CheckTime(tData);
            datas.Add(tData);
        }
        // Red-pointed entries come first, then higher order. List.Sort is not stable, so entries
        // that compare equal may change relative position.
        datas.Sort(Compare);

        Messenger.Broadcast("PageLobbySetDoubleRecharge");
        Messenger.Broadcast("RefreshRedPoints");
        if (String.IsNullOrEmpty(hasLuckyTurntable) && PlayerPrefs.HasKey("LuckyTurntableData"))
            PlayerPrefs.DeleteKey("LuckyTurntableData");

        // With onlyOne the list and red points are refreshed, but no request is sent, no page
        // opens and waitRequestId keeps its earlier value.
        if (onlyOne) return;
        waitRequestId = string.Empty;
        // If the pay activity page is already showing, nothing is started automatically and
        // waitRequestId stays empty.
        if (MonoSingleton<MainPageMgr>.IsExist() && MainPageMgr.instance.Context.pagePayActivity != null && MainPageMgr.instance.Context.pagePayActivity.IsShow) return;

        // The first entry in sorted order that is both open and isAmazing decides what happens
        // next.
        UserPayActivityData data = GetFirstData();
        if (data != null)
        {
            // A stored activity state replaces the chosen event's type, so the branch below
            // follows it; the stored entry itself keeps its own type.
            if (!String.IsNullOrEmpty(MainPageMgr.instance.ActivitySate))
            {
                UserPayActivityData stored = data;
                data = new UserPayActivityData();
                data.id = stored.id;
                data.activityId = stored.activityId;
                data.activityType = MainPageMgr.instance.ActivitySate;
            }

            // Branches match with Contains and are tried in this order, so the first type name
            // found inside activityType wins, including the "&id" form of daily sign types.
            if (data.activityType.Contains("type_dailySign"))
            {
                // Each request branch records the code it sends in waitRequestId. The page-opening
                // branches further down leave it empty.
                waitRequestId = "8001";
                var dic = new Dictionary<string, object>();
                dic.Add("id", data.id);
                // The sign request sends the entry id as id and the entry's activityId as signId.
                dic.Add("signId", data.activityId);
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest(waitRequestId, dic, true);
            }
            else if (data.activityType.Contains("type_lvgifts"))
            {
                waitRequestId = "8003";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                dic.Add("id", data.id);
                HttpRequestControl.instance.SendRequest("8003", dic, true);
            }
            else if (data.activityType.Contains("type_sword_rewards"))
            {
                waitRequestId = "8009";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                dic.Add("id", data.id);
                HttpRequestControl.instance.SendRequest("8009", dic, true);
            }
            else if (data.activityType.Contains("type_gowupFund"))
            {
                waitRequestId = "8004";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                // This request and the ljcz, lxcz and mrcz requests send the entry id under the
                // key activityId instead of id.
                dic.Add("activityId", data.id);
                HttpRequestControl.instance.SendRequest("8004", dic, true);
            }
            else if (data.activityType.Contains("type_getPower"))
            {
                waitRequestId = "2051";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("2051", dic, true);
            }
            else if (data.activityType.Contains("type_firstPunch"))
            {
                waitRequestId = "8007";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8007", dic, true);
            }
            else if (data.activityType.Contains("type_ljdl"))
            {
                waitRequestId = "8897";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8897", dic, true);
            }
            else if (data.activityType.Contains("type_raffle"))
            {
                waitRequestId = "8894";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8894", dic, true);
            }
            else if (data.activityType.Contains("type_activity_ljcz"))
            {
                waitRequestId = "8891";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                dic.Add("activityId", data.id);
               //活动id 记录登陆请求存下
                DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID = data.id;
                HttpRequestControl.instance.SendRequest("8891", dic, true);
            }
            else if (data.activityType.Contains("type_activity_lxcz"))
            {
                waitRequestId = "8892";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                dic.Add("activityId", data.id);
                HttpRequestControl.instance.SendRequest("8892", dic, true);
            }
            else if (data.activityType.Contains("type_activity_mrcz"))
            {
                waitRequestId = "8890";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                dic.Add("activityId", data.id);
                HttpRequestControl.instance.SendRequest("8890", dic, true);
            }
            else if (data.activityType.Contains("type_activity_mrxf"))
            {
                waitRequestId = "8895";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8895", dic, true);
            }
            else if (data.activityType.Contains("type_activity_ljxf"))
            {
                waitRequestId = "8896";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8896", dic, true);
            }
            else if (data.activityType.Contains("type_cornucopia"))
            {
                waitRequestId = "8901";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8901", dic, true);
            }
            else if (data.activityType.Contains("recharge_benefits"))
            {
                waitRequestId = "8912";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8912", dic, true);
            }
            else if (data.activityType.Contains("type_dimensionGift"))
            {
                waitRequestId = "8917";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8917", dic, true);
            }
            else if (data.activityType.Contains("type_joyPurchase"))
            {
                waitRequestId = "8935";
                // This request is sent with no parameter dictionary.
                HttpRequestControl.instance.SendRequest("8935", null, true);
            }
            else if (data.activityType.Contains("DoubleBonus_ptfb"))
            {
                // Page branches open the pay activity page first and then the named child page
                // inside it. The DoubleBonus pages also pass their own type key as the last
                // argument.
                MainPageMgr.instance.BringPagePayActivity(true);
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleFB", MainPageMgr.instance.pagePayActivity, "DoubleBonus_ptfb");
            }
            else if (data.activityType.Contains("type_vip"))
            {
                MainPageMgr.instance.BringPagePayActivity(true);
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageVipGift", MainPageMgr.instance.pagePayActivity, string.Empty);
            }
            else if (data.activityType.Contains("DoubleBonus_jyfb"))
            {
                MainPageMgr.instance.BringPagePayActivity(true);
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleJY", MainPageMgr.instance.pagePayActivity, "DoubleBonus_jyfb");
            }
            else if (data.activityType.Contains("DoubleBonus_emfb"))
            {
                MainPageMgr.instance.BringPagePayActivity(true);
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleEM", MainPageMgr.instance.pagePayActivity, "DoubleBonus_emfb");
            }
            else if (data.activityType.Contains("DoubleBonus_jjc"))
            {
                MainPageMgr.instance.BringPagePayActivity(true);
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleJJC", MainPageMgr.instance.pagePayActivity, "DoubleBonus_jjc");
            }
            else if (data.activityType.Contains("test_beefits"))
            {
                MainPageMgr.instance.BringPagePayActivity(true);
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageRechargeRebate", MainPageMgr.instance.pagePayActivity, string.Empty);
            }
            else if (data.activityType.Contains("type_grouponrewards"))
            {
                waitRequestId = "8902";
                var dic = new Dictionary<string, object>();
                dic.Add("isGet", 0);
                HttpRequestControl.instance.SendRequest("8902", dic, true);
            }
        }
        else if (String.IsNullOrEmpty(waitRequestId) && MonoSingleton<MainPageMgr>.IsExist())
        {
            MainPageMgr.instance.BringPagePayActivity(true);
        }
    }

    /// <summary>
    /// Recomputes data.open and returns whether it changed. A time of 0 forces open to true and
    /// returns false without comparing. Otherwise open is true only strictly between starttime and
    /// endtime: with starttime 1000 and endtime 5000, a server time of 1000 or 5000 gives false.
    /// </summary>
    public bool CheckTime(UserPayActivityData data)
    {
        bool tState = data.open;
        if (data.time == 0)
        {
            data.open = true;
            return false;
        }
        if (data.time != 0 && data.starttime < ServerTimeMgr.instance.ServerTime && ServerTimeMgr.instance.ServerTime < data.endtime)
        {
            data.open = true;
        }
        else
        {
            data.open = false;
        }
        return tState != data.open;
    }

    /// <summary>
    /// Red-pointed entries sort first. Among entries with the same red-point state, higher order
    /// comes first, so orders 5, 2 and 9 sort as 9, 5, 2. Equal order returns 0.
    /// </summary>
    private int Compare(UserPayActivityData data1, UserPayActivityData data2)
    {
        if (data1.haveRedPoint && !data2.haveRedPoint)
        {
            return -1;
        }
        else if (!data1.haveRedPoint && data2.haveRedPoint)
        {
            return 1;
        }
        if (data1.order > data2.order)
        {
            return -1;
        }
        else if (data1.order < data2.order)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Matches the entry id and returns null when no entry has it.
    /// </summary>
    public UserPayActivityData GetByID(string id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == id)
            {
                return datas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Compares with ==, so a daily sign entry matches only its combined
    /// "type_dailySign&amp;activityId" string.
    /// </summary>
    public UserPayActivityData GetDataByAcitivityType(string ActivityType)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].activityType == ActivityType)
            {
                return datas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Needs both fields to match exactly, with the same combined-type rule for daily sign entries.
    /// </summary>
    public UserPayActivityData GetDataByTypeAndId(string ActivityType, string ActivityId)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].activityType == ActivityType && datas[i].activityId == ActivityId)
            {
                return datas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// open reflects the CheckTime run of the last ApplyData, not the current time. Returns null if
    /// no entry is both open and isAmazing.
    /// </summary>
    public UserPayActivityData GetFirstData()
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].open && datas[i].isAmazing)
            {
                return datas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Expects a dictionary whose "data" dictionary holds an integer "result". A result of 1 turns
    /// red points on for every type_firstPunch entry, and any other value turns them off.
    /// </summary>
    public void SetFirstPayData(System.Object datas)
    {
        curFirstPayData = datas;
        Dictionary<string, object> tDict = datas as Dictionary<string, object>;
        Dictionary<string, object> tDic2 = tDict["data"] as Dictionary<string, object>;
        firstPayState = int.Parse(tDic2["result"].ToString());
        SetRedPoint("type_firstPunch", firstPayState == 1, string.Empty);
    }

    /// <summary>
    /// True when fewer than 7 days have been signed and the server time falls on a later day count
    /// than lastDate. Both values are milliseconds since the epoch, and the local start time
    /// cancels out in each subtraction, so days are counted as whole 24-hour steps from the epoch.
    /// For example, lastDate at 2.3 days and now at 3.1 days give Ceil values 3 and 4, and the
    /// difference of 1 returns true.
    /// </summary>
    public bool CheckSignInData(System.Object datas)
    {
        curActivityDatas = datas;
        Dictionary<string, object> tDict = datas as Dictionary<string, object>;
        Dictionary<string, object> tDic2 = tDict["data"] as Dictionary<string, object>;
        long date = long.Parse(tDic2["lastDate"].ToString());
        int day = int.Parse(tDic2["day"].ToString());
        var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        TimeSpan now = startTime.AddMilliseconds(ServerTimeMgr.instance.ServerTime) - startTime;
        TimeSpan last = startTime.AddMilliseconds(date) - startTime;
        return day < 7 && Mathf.Ceil((float)now.TotalDays) - Mathf.Ceil((float)last.TotalDays) >= 1;
    }

    /// <summary>
    /// Matches the argument against each entry's id field, not its activityId. An unknown id gives
    /// false.
    /// </summary>
    public bool HaveRedPoint(string activityId)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == activityId)
            {
                return datas[i].haveRedPoint;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a new list of type_giftPackage entries in sorted order, which is empty if there are
    /// none.
    /// </summary>
    public List<UserPayActivityData> GetCombineActivitys()
    {
        List<UserPayActivityData> tList = new List<UserPayActivityData>();
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].activityType == "type_giftPackage")
            {
                tList.Add(datas[i]);
            }
        }
        return tList;
    }

    /// <summary>
    /// With an empty ActivityId, every entry of the type is updated; otherwise only the entry with
    /// that id is. RefreshRedPoints is broadcast once for each entry whose flag actually changes,
    /// so nothing is broadcast if no flag changes.
    /// </summary>
    public void SetRedPoint(string activityType, bool bo, string ActivityId = "")
    {
        if (String.IsNullOrEmpty(ActivityId))
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].activityType == activityType && datas[i].haveRedPoint != bo)
                {
                    datas[i].haveRedPoint = bo;
                    Messenger.Broadcast("RefreshRedPoints");
                }
            }
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].activityType == activityType && datas[i].haveRedPoint != bo && datas[i].id == ActivityId)
                {
                    datas[i].haveRedPoint = bo;
                    Messenger.Broadcast("RefreshRedPoints");
                }
            }
        }
    }

    /// <summary>
    /// Collects config ids from PayActivityMgr whose isAmazing is "0" and that have no entry in
    /// datas. Each config dictionary must hold the id and isAmazing keys.
    /// </summary>
    public List<string> GetInvaildIds()
    {
        List<string> tList = new List<string>();
        foreach (var item in DataSingleton<PayActivityMgr>.instance.IdDataDic.Values)
        {
            var id = item[PayActivityKey.id + string.Empty];
            if (item[PayActivityKey.isAmazing + string.Empty] == "0" && !HaveActivity(id) )
            {
                tList.Add(id);
            }
        }
        return tList;
    }

    bool HaveActivity(string id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds the entry's endtime in milliseconds to a local-time epoch start. An unknown id gives
    /// default(DateTime).
    /// </summary>
    public DateTime GetEndTime(string id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == id)
            {
                var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
                DateTime date = startTime.AddMilliseconds(datas[i].endtime);
                return date;
            }
        }
        return new DateTime();
    }


    /// <summary>
    /// True as soon as any entry has the literal id "22".
    /// </summary>
    public bool isOpenDoubleRecharge()
    {
        if (datas == null)
            return false;
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id.Equals("22"))
                return true;
        }
        return false;
    }

}
