/*
 * Holds the activity reward table from type_activity_reward.txt, plus many public fields of
 * activity state, mostly lists of Dictionary<string, object> entries and string counters. The
 * red-point methods scan those lists and report whether any entry still has a qualifying state.
 * When given an id other than "0", they first set that entry's state to "1" in place, so the
 * shared list itself changes. GetRewardsByType and GetSigleValueByPropertyName look up reward
 * strings in the loaded table by reward_type.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityRewardMgr : DataSingleton<ActivityRewardMgr>
{
    public List<object> LJCZRewardList = new List<object>();
    public string TotalRecharge=string.Empty;
    public string LJCZActivityTime=string.Empty;
    public string LJCZActivityID=string.Empty;

    public List<object> LXCZRewardList = new List<object>();
    public string LXCZDays = string.Empty;
    public string LXCZActivityTime = string.Empty;
    public string LXCastState=string.Empty;

    public List<object> MRCZRewardList = new List<object>();
    public string DailyRechargeRMB=string.Empty;
    public string MRCZActivityTime=string.Empty;
    public int MRCZActivityCurDay=1;

    public List<object> DRXHRewardList = new List<object>();
    public string DRXHDiamonds=string.Empty;
    public string DRXHActivityTime=string.Empty;

    public List<object> LJXFRewardList = new List<object>();
    public string LjXFDiamonds=string.Empty;
    public string LJXFActivityTime=string.Empty;

    public List<object> LJDLRewardList = new List<object>();
    public string LJDLActivityTime=string.Empty;

    public List<object> JBPRewardList = new List<object>();
    public string JBPActivityTime=string.Empty;
    public string JBPEndTime=string.Empty;
    public string JBPRecharget=string.Empty;

    public List<object> RedBagRewardList = new List<object>();
    public string RedBagDay=string.Empty;
    public string RedBagState=string.Empty;

    public string CZFLActivityTime=string.Empty;
    public string CZFLRechargeDiamous = "0";
    public string CZFLGotDiamous = "0";

    public string BaccaratTotalJZ=string.Empty;
    public string BaccaratPeriod=string.Empty;
    public string BaccaratCurrentJz=string.Empty;
    public string BaccaratIsLastDay=string.Empty;
    public List<object> BaccaratRewardList = new List<object>();
    public List<object> BaccaratNewRewardList = new List<object>();
    public string bigRewards=string.Empty;
    public List<object> BaccratHistory = new List<object>();
    public List<object> BaccratMyRecord = new List<object>();
    public string BaccratHasPage=string.Empty;


    public List<object> RBKingList = new List<object>();
    public List<object> RBGrabDetailInfor = new List<object>();
    public List<object> RBGrabTotalInfor = new List<object>();
    public string diamKing=string.Empty;
    public string diamKingHead=string.Empty;
    public string goldKing=string.Empty;
    public string goldKingHead=string.Empty;
    public string redDiam=string.Empty;
    public string GrabhasNextPage=string.Empty;
    public List<object> GrabRecordData = new List<object>();
    public List<object> MySendRedBagData = new List<object>();
    public List<object> MyGrabRedBagData = new List<object>();
    public string redBagId=string.Empty;
    public string MyRBRank=string.Empty;
    public string MyRBItemNumber=string.Empty;
    public List<object> RedBagRankData = new List<object>();


    public string CYHLActivityTime = string.Empty;
    public List<object> CYHLList = new List<object>();
    public string CYHLKeyState = string.Empty;
    public string CYHLCurrentKey = string.Empty;

    public string OneBuyPowerState = string.Empty;

    public bool RBShareHasRedPoint = false;

    public List<object> MeiZuReward = new List<object>();

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_activity_reward.txt");
    }


    //默认0 不改状态 带参数的是改状态
    private bool IsShowRedPoint(List<object> Lists, string Ids = "0")
    {
        // Every entry must be a Dictionary<string, object> with "id" and "state" keys, or the cast
        // gives null or the lookup throws. Example: states ["1","0"] with Ids matching the second
        // entry become ["1","1"], and the result is false. An empty list gives false.
        bool IsShow = false;

        // Every entry whose id matches is marked, so entries with duplicate ids are all set to
        // "1".
        if (Ids != "0")
        {
            for (int i = 0; i < Lists.Count; i++)
            {
                Dictionary<string, object> a = Lists[i] as Dictionary<string, object>;
                if (a["id"].ToString() == Ids)
                {
                    a["state"] = "1";
                }
            }
        }
        for (int i = 0; i < Lists.Count; i++)
        {
            Dictionary<string, object> a = Lists[i] as Dictionary<string, object>;
            // The scan continues after a hit, so the result is just whether any entry has state
            // "0".
            if (a["state"].ToString() == "0")
            {
                IsShow = true;
            }
        }
        return IsShow;
    }
    private bool NSHowRedPoint(List<object> Lists, string Ids = "0")
    {
        // Same marking pass as IsShowRedPoint, but state "2" also shows the point, so states
        // ["1","2"] give true.
        bool IsShow = false;
        if (Ids != "0")
        {
            for (int i = 0; i < Lists.Count; i++)
            {
                Dictionary<string, object> a = Lists[i] as Dictionary<string, object>;
                if (a["id"].ToString() == Ids)
                {
                    a["state"] = "1";
                }
            }
        }
        for (int i = 0; i < Lists.Count; i++)
        {
            Dictionary<string, object> a = Lists[i] as Dictionary<string, object>;
            if (a["state"].ToString() == "0" || a["state"].ToString() == "2")
            {
                IsShow = true;
            }
        }
        return IsShow;
    }

    //累计充值红点
    public bool LJCZRedPoint(string Ids)
    {
        // The wrappers below pass the caller's id straight through. Passing "0" only checks the
        // list; any other id also marks that entry.
        return IsShowRedPoint(LJCZRewardList, Ids);
    }
    //连续充值红点
    public bool LXCZRedPoint(string Ids)
    {
        return IsShowRedPoint(LXCZRewardList, Ids);
    }
    //单日消费红点
    public bool DRXFRedPoint(string Ids)
    {
        return IsShowRedPoint(DRXHRewardList, Ids);
    }
    //每日充值
    public bool MRCZRedPoint(string Ids)
    {
        return IsShowRedPoint(MRCZRewardList, Ids);
    }
    //累计消费
    public bool LJXFRedPoint(string Ids)
    {
        return IsShowRedPoint(LJXFRewardList, Ids);
    }
    //充值抽奖
    public bool CZCJRedPoint()
    {
        // Reads the cap from ConstantMgr and truncates it to int.
        int max = (int)DataSingleton<ConstantMgr>.instance.GetValue("daily_luck_draw_number");
        // True only when RechargetLDNumber exceeds CDataNumber and CDataNumber is still below the
        // cap. For example, 3 and 2 with cap 5 gives true, while 3 and 5 with cap 5 gives false.
        if (DataSingleton<RaffleItemMgr>.instance.RechargetLDNumber - DataSingleton<RaffleItemMgr>.instance.CDataNumber > 0 && max > DataSingleton<RaffleItemMgr>.instance.CDataNumber)
        {

            return true;
        }
        return false;
    }
    //累计登录
    public bool LJDLRedPoint(string Ids)
    {
        // Works like IsShowRedPoint but matches the entry's "day" key instead of "id", so entries
        // here need "day" and "state".
        bool IsShow = false;

        if (Ids != "0")
        {
            for (int i = 0; i < LJDLRewardList.Count; i++)
            {
                Dictionary<string, object> a = LJDLRewardList[i] as Dictionary<string, object>;
                if (a["day"].ToString() == Ids)
                {
                    a["state"] = "1";
                }
            }
        }
        for (int i = 0; i < LJDLRewardList.Count; i++)
        {
            Dictionary<string, object> a = LJDLRewardList[i] as Dictionary<string, object>;
            if (a["state"].ToString() == "0")
            {
                IsShow = true;
            }
        }
        return IsShow;
    }
    //提取红包信息
    public void BrushRedBagData(int Index = 0)
    {
        Dictionary<string, object> para = new Dictionary<string, object>();
        // Sends request code 8928 with the caller's starting index and a fixed length of 4. The
        // method returns nothing and reads no reply.
        para.Add("index", Index);
        para.Add("length", 4);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8928", para, true);
    }
    //聊天活动红点
    public bool CYHLRedPoint()
    {
        bool IsShow = false;
        // With key state "0", the point shows once the current key count reaches the
        // boxDimension_keyNumber constant, for example 5 keys against a constant of 5. An empty
        // count is skipped, but a non-numeric one makes int.Parse throw.
        if (CYHLKeyState == "0" && !string.IsNullOrEmpty(CYHLCurrentKey) && int.Parse(CYHLCurrentKey) >= (int)DataSingleton<ConstantMgr>.instance.GetValue("boxDimension_keyNumber"))
        {
            IsShow = true;
        }
        // With key state "1", the check moves to the list. Here an entry with state "1" shows the
        // point, unlike the "0" used by the other lists.
        if (CYHLKeyState == "1")
        {
            for (int i = 0; i < CYHLList.Count; i++)
            {
                Dictionary<string, object> temp = CYHLList[i] as Dictionary<string, object>;
                if (temp["state"].ToString() == "1")
                {
                    IsShow = true;
                }
            }
        }
        return IsShow;
    }

    /// <summary>
    /// 根据活动类型和时间点获取奖励
    /// </summary>
    /// <param name="DataType">活动的类型</param>
    /// <param name="Number">活动的时间点或档位</param>
    /// <returns></returns>
    public string GetRewardsByType(string DataType, int Number)
    {
        string roundRewards = string.Empty;
        // The activity type is first turned into an activityId through UserPayActivityMgr. A row
        // matches when reward_type equals that id and number equals Number.
        string typeId = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType(DataType).activityId;
        // The loop does not stop at a match, so when several rows match, the one enumerated last
        // wins. No match returns an empty string.
        foreach (var item in IdDataDic)
        {
            if (item.Value[ActivityRewardKey.reward_type + ""] == typeId)
            {
                if (item.Value[ActivityRewardKey.number.ToString()] == Number.ToString())
                {
                    roundRewards = item.Value[ActivityRewardKey.rewards + ""];
                }
            }
        }
        return roundRewards;
    }
    /// <summary>
    /// typeId表中的type字段
    ///  rewardName 表中的字段名
    /// </summary>
    /// <param name="typeId"></param>
    /// <param name="rewardName"></param>
    /// <returns></returns>
    public string GetSigleValueByPropertyName(string typeId, object rewardName)
    {
        // Returns the requested column from the first row whose reward_type equals typeId.
        // rewardName becomes a column name through ToString, and a matching row without that
        // column throws KeyNotFoundException. No match returns an empty string.
        foreach (string item in idDataDic.Keys)
        {
            foreach (string key in idDataDic[item].Keys)
            {
                if (key.Equals("reward_type") && idDataDic[item][key].Equals(typeId))
                {
                    return idDataDic[item][rewardName.ToString()];
                }
            }
        }
        return string.Empty;
    }
    //节日礼包bool
    public bool JBPRedPoint(string Ids)
    {
        // Uses the variant in which state "2" also shows the point.
        return NSHowRedPoint(JBPRewardList, Ids);
    }
}
