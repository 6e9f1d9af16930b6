/*
 * Shows the paid-activity hub page: one tab per open, featured activity, where selecting a tab
 * loads that activity's child page. Refresh builds the tabs from UserPayActivityMgr data and
 * clicks one. OnClickTab then either sends the activity's list request or, when
 * UserPayActivityMgr.waitRequestId already holds that request code, brings in the child page and
 * clears the marker. VipPageName records which of six child pages is current, so an "OnBuyIAP"
 * broadcast can re-request that activity's list. While the page is shown, Update rebuilds the tabs
 * whenever CheckTime returns true for any activity.
 */
using UnityEngine;
using System.Collections.Generic;

public class PagePayActivity : TweenPage
{
    /// <summary>
    /// Shared context owned by MainPageMgr; OnClickTab writes the selected activity's name into it.
    /// </summary>
    PagePayActivityContext context;
    bool isShow;
    /// <summary>
    /// Id of the most recently clicked tab, set in OnClickTab before its branch runs.
    /// </summary>
    public string CurrentTabID = string.Empty;

    /// <summary>
    /// Child-page key read by DealWithActivityVipData after a purchase. Only the six OnClickTab
    /// branches with a matching case there set it, and it is cleared on every tab click, bring-in
    /// and bring-out, so other activities never trigger a re-request.
    /// </summary>
    [HideInInspector]
    public string VipPageName = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        // Registers this instance in the main context; DealWithActivityVipData checks this same
        // reference before reacting to a purchase.
        MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.payActivityCtx;
        // The listener is removed in OnDestroy so a destroyed page no longer receives purchase
        // broadcasts.
        Messenger.AddListener("OnBuyIAP", DealWithActivityVipData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OnBuyIAP", DealWithActivityVipData);
    }

    private void DealWithActivityVipData()
    {
        // Reacts to a purchase only while the registered page exists and is shown; otherwise it
        // returns without sending anything.
        if (MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null)
        {
            if (!MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.IsShow)
            {
                return;
            }
            // Each case re-sends the list request (isGet 0) that OnClickTab sent for the same
            // child page. An empty VipPageName matches no case, so nothing is sent.
            switch (VipPageName)
            {
                case "PageLuckDraw":
                    Dictionary<string, object> parms = new Dictionary<string, object>();
                    parms.Add("isGet", 0);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8894", parms, true);
                    break;
                case "PageContinuousRecharge":
                    Dictionary<string, object> p1 = new Dictionary<string, object>();
                    p1.Add("isGet", 0);
                    // CurActivityId was stored by the type_activity_lxcz branch of OnClickTab, so
                    // the request targets the activity last opened there.
                    p1.Add("activityId", DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8892", p1, true);
                    break;
                case "PageCumulativeCharge":
                    Dictionary<string, object> p2 = new Dictionary<string, object>();
                    p2.Add("isGet", 0);
                    // LJCZActivityID was stored by the type_activity_ljcz branch of OnClickTab
                    // before its request.
                    p2.Add("activityId", DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8891", p2, true);
                    break;
                case "PageDailyRecharge":
                    Dictionary<string, object> p3 = new Dictionary<string, object>();
                    p3.Add("isGet", 0);
                    // CurActivityId was stored by the type_activity_mrcz branch of OnClickTab.
                    p3.Add("activityId", DataSingleton<DailyRechargeMgr>.instance.CurActivityId);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8890", p3, true);
                    break;
                case "PageComucopia":
                    Dictionary<string, object> p5 = new Dictionary<string, object>();
                    p5.Add("isGet", 0);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8901", p5, true);
                    break;
                case "PageRechargeBenefits":
                    Dictionary<string, object> p6 = new Dictionary<string, object>();
                    p6.Add("isGet", 0);
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("8912", p6, true);
                    break;
            }
        }
    }


    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Cleared before Refresh clicks a tab; only branches with a purchase case set it again.
        VipPageName = string.Empty;
        // Rebuilding on every bring-in picks up activities that opened or closed while the page
        // was away.
        Refresh();
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // A string-named StopCoroutine only stops coroutines started with that same name string.
        StopCoroutine("DelayInitPrefabs");
        // Cleared so that a purchase after leaving the page maps to no re-request.
        VipPageName = string.Empty;
    }

    public override string GetPageName()
    {
        // The title is the localized value stored under that key.
        return DataSingleton<LocalizationMgr>.instance.GetValue("精彩活动");
    }

    void Refresh()
    {
        // Previous tabs are removed so the list is rebuilt from scratch.
        ClearTab();
        tabButtons = new List<TabButtonInfo>();
        for (int i = 0; i < DataSingleton<UserPayActivityMgr>.instance.datas.Count; i++)
        {
            // Every activity id, including closed ones, gets a true entry in the global first-sign
            // map on first sight. Existing entries are not touched, so a value changed elsewhere
            // survives refreshes.
            if (!GlobalStaticData.pagePayActivityCheckIsFristSgin.ContainsKey(DataSingleton<UserPayActivityMgr>.instance.datas[i].id))
            {
                GlobalStaticData.pagePayActivityCheckIsFristSgin.Add(DataSingleton<UserPayActivityMgr>.instance.datas[i].id, true);
            }

            UserPayActivityData data = DataSingleton<UserPayActivityMgr>.instance.datas[i];
            // Only activities that are both open and flagged isAmazing get a tab; tab order
            // follows the order of the datas list.
            if (!data.open || !data.isAmazing)
            {
                continue;
            }
            TabButtonInfo tabInfo = new TabButtonInfo();
            tabInfo.buttonName = data.name;
            // The delegate calls OnClickTab by name with the activity id as its first parameter,
            // so each tab passes its own id. This relies on OnClickTab keeping exactly one
            // parameter.
            EventDelegate ed = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] p = ed.parameters;
            p[0].value = data.id;
            tabInfo.eventDelegate = ed;

            // The tab icon is looked up in the PayActivityMgr table under the activity id.
            tabInfo.buttonIcon = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(data.id, PayActivityKey.tabIcon);

            InitPrefab(data, tabInfo);
            tabButtons.Add(tabInfo);
        }

        // CreateTab fills in the tabButton of each entry, and the selection code below reads it,
        // so selection must come after this call.
        CreateTab();

        // A pending ActivitySate from MainPageMgr selects an activity by its type. It is reset to
        // empty afterwards, so the next refresh falls back to the first tab.
        if (!string.IsNullOrEmpty(MonoSingleton<MainPageMgr>.instance.ActivitySate))
        {
            var activityTypeName = string.Empty;
            // There is no break: when several activities share the type, the last one's name wins,
            // closed ones included. Tabs are then matched by display name, so every tab bearing
            // that name is clicked.
            for (int i = 0; i < DataSingleton<UserPayActivityMgr>.instance.datas.Count; i++)
            {
                var activityData = DataSingleton<UserPayActivityMgr>.instance.datas[i];
                if (activityData.activityType == MonoSingleton<MainPageMgr>.instance.ActivitySate)
                {
                    activityTypeName = activityData.name;
                }
            }
            for (int i = 0; i < tabButtons.Count; i++)
            {
                if (tabButtons[i].buttonName == activityTypeName)
                {
                    tabButtons[i].tabButton.OnClick();
                }
            }
            MonoSingleton<MainPageMgr>.instance.ActivitySate = string.Empty;
        }

        else if (tabButtons.Count > 0)
        {
            // With no pending selection the first tab is opened; its click runs OnClickTab, which
            // usually sends a request first.
            tabButtons[0].tabButton.OnClick();
        }
        else
        {
            // With no visible activity, any child page left from a previous tab is hidden.
            MonoSingleton<ChildPageMgr>.instance.OnlyHideAllPage();
        }
    }


    void Update()
    {
        // Polling runs only while the page is shown.
        if (!IsShow)
        {
            return;
        }

        bool isFresh = false;
        // Every item is checked rather than stopping at the first hit, so CheckTime runs on all of
        // them each frame.
        foreach (var item in DataSingleton<UserPayActivityMgr>.instance.datas)
        {
            if (DataSingleton<UserPayActivityMgr>.instance.CheckTime(item))
            {
                isFresh = true;
            }
        }

        if (isFresh)
        {
            // A refresh clicks a tab again, so OnClickTab runs and sends its request anew.
            Refresh();
        }
    }

    void InitPrefab(UserPayActivityData data, TabButtonInfo tbi)
    {
        // Each tab gets new red-point data naming the HaveActivityRedPoint method, with the
        // activity id as its single argument.
        tbi.redPointData = new RedPointData();
        tbi.redPointData.methodName = "HaveActivityRedPoint";

        tbi.redPointData.methodParams = new string[] { data.id };
    }

    public void OnClickTab(object obj)
    {
        // Reset so that only the branches below that set it again cause a re-request after a
        // purchase.
        VipPageName = string.Empty;
        // obj is the activity id that Refresh placed in the tab's delegate parameter.
        var id = obj.ToString();
        Debuger.Log("OnClickTab id : " + id);
        CurrentTabID = id;
        // The activity is fetched by id again, so the branch is chosen from current manager data.
        UserPayActivityData data = DataSingleton<UserPayActivityMgr>.instance.GetByID(id);
        context.ActivityName = data.name;
        // Branches test substrings with Contains in this order, and the first hit wins, so a type
        // holding two keys goes to the earlier branch. Most branches share one pattern. If
        // waitRequestId already equals the branch's request code, the child page is brought in
        // over this page and the marker cleared. Otherwise the list request is sent with isGet 0,
        // and the page opens only on a later call made once waitRequestId holds that code.
        if (data.activityType.Contains("type_dailySign"))
        {
            // Example: a click while waitRequestId is "8001" opens PageSignIn and empties the
            // marker, so the next click sends the request again.
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8001")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageSignIn", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("id", data.id);
                // signId takes data.activityId, a different field from the id sent above it.
                p.Add("signId", data.activityId);
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8001", p, true);
            }
        }
        else if (data.activityType.Contains("type_lvgifts"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8003")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageLevelReward", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                p.Add("id", data.id);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8003", p, true);
            }
        }
        else if (data.activityType.Contains("type_sword_rewards"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8009")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageFightValReward", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0); //0取列表  1领奖励
                p.Add("id", data.id);//活动唯一
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8009", p, true);
            }
        }
        else if (data.activityType.Contains("type_gowupFund"))
        {
            // Stored before branching, so GrowupFundMgr holds the opened activity's id on both
            // paths.
            DataSingleton<GrowupFundMgr>.instance.CurActivityId = data.id;
            Debuger.Log("CurActivityId : " + DataSingleton<GrowupFundMgr>.instance.CurActivityId);
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8004")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageGowupFund", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                p.Add("activityId", data.id);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8004", p, true);
            }
        }
        else if (data.activityType.Contains("type_vip"))
        {
            // The VIP gift page sends no request and opens directly; waitRequestId is cleared even
            // though no code was checked.
            Debuger.Log("--------------------------------------------------------------Vip Gift--------------------------------------------------------------------");
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageVipGift", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
            DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;

        }
        else if (data.activityType.Contains("type_getPower"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "2051")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageGetPower", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2051", p, true);
            }
        }
        else if (data.activityType.Contains("type_firstPunch"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8007")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageFirstPay", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8007", p, true);
            }
        }
        else if (data.activityType.Contains("type_raffle"))//LuckDraw
        {
            // Sets the key DealWithActivityVipData uses to resend this list after a purchase.
            VipPageName = "PageLuckDraw";
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8894")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageLuckDraw", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8894", p, true);
            }
        }
        else if (data.activityType.Contains("type_activity_lxcz"))
        {
            // Stored before branching so DealWithActivityVipData can resend with the same activity
            // id.
            DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId = data.id;
            VipPageName = "PageContinuousRecharge";
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8892")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageContinuousRecharge", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                // id equals data.id here, because data was looked up by it.
                p.Add("activityId", id);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8892", p, true);
            }
        }
        else if (data.activityType.Contains("type_activity_ljcz"))
        {
            // Stored in ActivityRewardMgr for the purchase re-request in DealWithActivityVipData.
            DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID = id;
            VipPageName = "PageCumulativeCharge";
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8891")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageCumulativeCharge", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                p.Add("activityId", data.id);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8891", p, true);
            }
        }
        else if (data.activityType.Contains("type_activity_mrcz"))
        {
            VipPageName = "PageDailyRecharge";
            // Stored in DailyRechargeMgr for the purchase re-request in DealWithActivityVipData.
            DataSingleton<DailyRechargeMgr>.instance.CurActivityId = id;
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8890")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageDailyRecharge", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                p.Add("activityId", id);
                // Logs both ids, which match because data was fetched by id.
                Debug.Log("id:" + id + "\t\tdataid:" + data.id);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8890", p, true);
            }
        }
        else if (data.activityType.Contains("type_activity_mrxf"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8895")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageSingleDayConsumption", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8895", p, true);
            }
        }
        else if (data.activityType.Contains("type_dimensionGift"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8917")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageBoxDimension", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                // This request is sent with null parameters instead of a dictionary.
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8917", null, true);
            }
        }
        else if (data.activityType.Contains("type_activity_ljxf"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8896")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageCumulativeConsumption", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8896", p, true);
            }
        }
        else if (data.activityType.Contains("type_ljdl"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8897")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageCumulativeLanding", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8897", p, true);
            }
        }
        else if (data.activityType.Contains("type_cornucopia"))
        {
            // Sets the key DealWithActivityVipData uses to resend this list after a purchase.
            VipPageName = "PageComucopia";
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8901")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageComucopia", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8901", p, true);
            }
        }
        else if (data.activityType.Contains("type_joyPurchase"))
        {
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8935")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageHappyPurchase", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                // Also sent with null parameters.
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8935", null, true);
            }
        }
        else if (data.activityType.Contains("recharge_benefits"))
        {
            // Sets the key DealWithActivityVipData uses to resend this list after a purchase.
            VipPageName = "PageRechargeBenefits";
            if (DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8912")
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageRechargeBenefits", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8912", p, true);
            }
        }
        // 双倍翻牌
        else if (data.activityType.Contains("DoubleBonus_ptfb"))
        {
            // Double-bonus pages open directly with no request and no marker change; the extra
            // argument passes the activity type key to BringPage.
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleFB", MonoSingleton<MainPageMgr>.instance.pagePayActivity, "DoubleBonus_ptfb");
        }
        else if (data.activityType.Contains("DoubleBonus_jyfb"))
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleJY", MonoSingleton<MainPageMgr>.instance.pagePayActivity, "DoubleBonus_jyfb");
        }
        else if (data.activityType.Contains("DoubleBonus_emfb"))
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleEM", MonoSingleton<MainPageMgr>.instance.pagePayActivity, "DoubleBonus_emfb");
        }
        else if (data.activityType.Contains("DoubleBonus_jjc"))
        {
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageActivityDoubleJJC", MonoSingleton<MainPageMgr>.instance.pagePayActivity, "DoubleBonus_jjc");
        }
        else if (data.activityType.Contains("test_beefits"))
        {
            // Opens directly, with no request and no change to waitRequestId.
            MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageRechargeRebate", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
        }
        //Team Buy
        else if ( data.activityType.Contains("type_grouponrewards") )
        {
            // Same wait-marker pattern as the branches above, with its own request code.
            if ( DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8902" )
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageTeamBuy", MonoSingleton<MainPageMgr>.instance.pagePayActivity);
                DataSingleton<UserPayActivityMgr>.instance.waitRequestId = string.Empty;
            }
            else
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8902", p, true);
            }
        }
    }

    public override void OnClickBack()
    {
        // Closes this page through MainPageMgr, then hides whichever child page was open, because
        // child pages are brought in separately from this page.
        MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(false);
        MonoSingleton<ChildPageMgr>.instance.OnlyHideAllPage();
    }
}
