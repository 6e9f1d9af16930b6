/*
 * Drives a server-wide points event page with a countdown, the current reward tier, a limited
 * diamond purchase and a claim button. Awake builds a preview list of every tier and subscribes to
 * the "GetServerWelfareData" message. GetServerWelfareData then stores the end time, tier and
 * counts in fields and in the shared context, and the two SetData overloads turn them into bound
 * text and the CanGet and IsGetAll flags. Update refreshes the countdown once a second while the
 * page is shown, and the buttons send request "8926" with isGet 1 to claim or 2 to buy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageServerWelfare : TweenPage
{
    #region 变量

    /// <summary>
    /// Shared binding context taken from MainPageMgr in Awake; every displayed value is written
    /// here.
    /// </summary>
    PageServerWelfareContext context;

    /// <summary>
    /// Event end in local time, set only by the "endTime" branch; until then it holds DateTime's
    /// default, so the countdown shows the ended text.
    /// </summary>
    DateTime endTime;

    /// <summary>
    /// Tier number from the server; it can be past the highest configured tier, which SetData()
    /// treats as everything claimed.
    /// </summary>
    int curGrad;

    /// <summary>
    /// Purchases left, computed as the configured limit minus the server's buyNum; OnClickBuy stops
    /// at 0.
    /// </summary>
    int remainTimes;

    int curTotalIntegralNum;

    #endregion



    #region Mono
    protected override void Awake()
    {
        base.Awake();
        MainPageMgr.instance.Context.pageServerWelfare = this;
        context = MainPageMgr.instance.Context.pageServerWelfareCtx;
        // Tier numbers are the 1-based position in IdDataDic's enumeration and serve as the string
        // key for the totalpoints and prize lookups. Example: the third entry becomes grade "3".
        List<PreviewServerWelfareItem> data = new List<PreviewServerWelfareItem>();
        {
            int index = 1;
            foreach (var item in DataSingleton<ServerWelfareMgr>.instance.IdDataDic.Values)
            {
                PreviewServerWelfareItem previewItem = new PreviewServerWelfareItem();
                previewItem.IsShow = true;
                previewItem.Grade = (index++).ToString();
                previewItem.IntegralNum = DataSingleton<ServerWelfareMgr>.instance._GetValueByPropertyName(previewItem.Grade, ServerWelfareKey.totalpoints);
                Tools.SetItemRewards(previewItem.Rewards, DataSingleton<ServerWelfareMgr>.instance._GetValueByPropertyName(previewItem.Grade + "", ServerWelfareKey.prize), ',', '&', OnPressItem, OnPressUpItem);
                data.Add(previewItem);
            }
        }
        Tools.CopyContextList(data, context.PreviewItems);

        // Paired with the removal in OnDestroy so the message never calls back into a destroyed
        // page.
        Messenger<Dictionary<string,object>>.AddListener("GetServerWelfareData", GetServerWelfareData);
    }
    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetServerWelfareData", GetServerWelfareData);
    }

    /// <summary>
    /// Handles three message shapes. A message with endTime is the full load, one with grade but no
    /// endTime follows a claim, and any other follows a purchase. In the last two, dic["rewards"]
    /// throws if the key is missing, and the cast yields null when the value is not a dictionary.
    /// </summary>
    void GetServerWelfareData(Dictionary<string,object> dic)
    {
        if (dic.ContainsKey("endTime"))
        {
            // The epoch is converted to local time and the server's milliseconds are added to it.
            // UpdateTimes builds the current time on the same basis, so the two can be subtracted
            // directly.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
            endTime = startTime.AddMilliseconds(long.Parse(dic["endTime"].ToString()));
            UpdateTimes();
            curGrad = int.Parse(dic["grade"].ToString());
            // SetData(dic) must run before SetData(), which parses context.MyIntegralNum and
            // compares curTotalIntegralNum, both set by the first call.
            SetData(dic);
            SetData();
            context.PriceTex = ((int)DataSingleton<ConstantMgr>.instance.GetValue("pointBenifit_buy_cost_diam")).ToString();
        }
        else if (dic.ContainsKey("grade"))
        {
            // After a claim only the tier changes; SetData() reuses the personal and total points
            // stored by the last full or purchase update.
            curGrad = int.Parse(dic["grade"].ToString());
            SetData();
            var rewardsDic = dic["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardsDic);
        }
        else
        {
            DataSingleton<UserMgr>.instance.UpdateUserProperty(dic);
            var rewardsDic = dic["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardsDic);
            SetData(dic);
            SetData();
        }
    }

    /// <summary>
    /// Copies the counts from a full or purchase reply. Example: a limit of 3 with buyNum 1 gives
    /// remainTimes 2 and the text "2/3".
    /// </summary>
    void SetData(Dictionary<string, object> dic)
    {
        var buyCount = (int)DataSingleton<ConstantMgr>.instance.GetValue("pointBenifit_buy_num");
        curTotalIntegralNum = int.Parse(dic["totalPoint"].ToString());
        remainTimes = buyCount- int.Parse(dic["buyNum"].ToString());
        context.RemainTimes =string.Format("{0}/{1}",remainTimes, buyCount);
        context.IntegralNum = DataSingleton<LocalizationMgr>.instance.GetValue("当前积分：{0}", curTotalIntegralNum);
        context.MyIntegralNum = dic["personalPoint"].ToString();
    }

    /// <summary>
    /// Picks the tier to show. When curGrad is past the highest tier it shows the last one, so with
    /// 5 tiers a curGrad of 6 shows tier 5 and sets IsGetAll. CanGet needs both the tier's personal
    /// minimum and a server total at or above the tier's threshold; int.Parse throws if either
    /// config value or MyIntegralNum is not numeric.
    /// </summary>
    void SetData()
    {
        int grade = 0;
        if (curGrad > DataSingleton<ServerWelfareMgr>.instance.maxGrade())
        {
            grade = curGrad - 1;
        }
        else
        {
            grade = curGrad;
        }
        context.AllIntegralTex = DataSingleton<LocalizationMgr>.instance.GetValue("{0}档全服积分达到", grade);
        context.AllIntegralNum = DataSingleton<ServerWelfareMgr>.instance._GetValueByPropertyName(grade + "", ServerWelfareKey.totalpoints);
        context.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("个人积分最低{0}可领取", DataSingleton<ServerWelfareMgr>.instance._GetValueByPropertyName(grade + "", ServerWelfareKey.personalPoints));
        Tools.SetItemRewards(context.Rewards, DataSingleton<ServerWelfareMgr>.instance._GetValueByPropertyName(grade + "", ServerWelfareKey.prize), ',', '&', OnPressItem, OnPressUpItem);

        int needIntegralNum = int.Parse(DataSingleton<ServerWelfareMgr>.instance._GetValueByPropertyName(grade + "", ServerWelfareKey.personalPoints));
        int myIntegralNum = int.Parse(context.MyIntegralNum);

        context.IsGetAll = curGrad > DataSingleton<ServerWelfareMgr>.instance.maxGrade();
        context.CanGet =needIntegralNum <= myIntegralNum && curTotalIntegralNum >= int.Parse(context.AllIntegralNum);
    }

    float lastRefreshTime = 0;
    /// <summary>
    /// Throttles the countdown to about once a second using real time, which ignores
    /// Time.timeScale; nothing runs while the page is hidden.
    /// </summary>
    void Update()
    {
        if (!IsShow) return;
        if(Time.realtimeSinceStartup - lastRefreshTime > 1f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    void UpdateTimes()
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        System.DateTime nowTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        if (endTime > nowTime)
        {
            // Example: 90061 seconds left shows 1 day, 1 hour, 1 minute and 1 second.
            var ts = endTime - nowTime;
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒结束", ts.Days, ts.Hours, ts.Minutes,ts.Seconds);
        }
        else
        {
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }
    }

    /// <summary>
    /// Press and release on a reward icon show and hide its tip by CID; both handlers are passed to
    /// every SetItemRewards call except the one for the rule list.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        CommonPageMgr.instance.BringPressShowTips(true, bic.CID + "", PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        CommonPageMgr.instance.BringPressShowTips(false, "", PressDirection.Top, PressShowType.Custom);
    }



    /// <summary>
    /// With purchases left, shows a cost confirmation priced at PriceTex, and BringCostLimit then
    /// checks the diamond cost before request "8926" is sent with isGet 2.
    /// </summary>
    public void OnClickBuy()
    {
        if(remainTimes==0)
        {
            CommonPageMgr.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经没有次数了！"));
        }
        else
        {
            CommonPageMgr.instance.BringMsgPageWithCost("", DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石购买？"), () =>
           {
               CommonPageMgr.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(context.PriceTex), () =>
               {
                   Dictionary<string, object> dic = new Dictionary<string, object>();
                   dic.Add("isGet", 2);
                   HttpRequestControl.instance.SendRequest("8926", dic);

               });
           }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"),false,"2",context.PriceTex);
        }
    }

    /// <summary>
    /// Claims the tier in curGrad, which is the raw server value rather than the clamped tier that
    /// SetData() shows.
    /// </summary>
    public void OnClickGet()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("isGet", 1);
        dic.Add("grade", curGrad);
        HttpRequestControl.instance.SendRequest("8926", dic);
    }

    public void OnClickHide()
    {
        preview.Play(false);
    }

    public void OnClickPreview()
    {
        preview.Play(true);
        previewScroll.ResetPosition();
    }
    public UIPlayTween preview;
    public UIScrollView previewScroll;

    public override bool OnClickMask()
    {
        return false;
    }
    #endregion

    #region 规则页
    public UIPlayTween rule;
    public void ShowRule()
    {
        rule.Play(true);

        // Rule text comes from the preloaded "gradeReward.txt" config with each '|' turned into a
        // line break. The list below then has one row per tier with its server-total threshold and
        // prizes, without press handlers.
        context.Content = FirstInitData.instance.ConfigDatas["gradeReward.txt"].ToString().Replace('|','\n');
        List<GodPvpRuleItem> data = new List<GodPvpRuleItem>();
        foreach (var item in DataSingleton<ServerWelfareMgr>.instance.IdDataDic.Values)
        {
            GodPvpRuleItem ruleItem = new GodPvpRuleItem();
            ruleItem.IsShow = true;
            ruleItem.RankTitle = DataSingleton<LocalizationMgr>.instance.GetValue("全服积分达到{0}分", item[ServerWelfareKey.totalpoints + ""]);
            Tools.SetItemRewards(ruleItem.Items, item[ServerWelfareKey.prize + ""], ',', '&', null, null);
            data.Add(ruleItem);
        }
        Tools.CopyContextList(data, context.RewardCollection);
    }

    public void OnClickCloseInfo()
    {
        rule.Play(false);
    }
    #endregion
}
