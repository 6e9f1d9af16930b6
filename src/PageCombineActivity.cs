/*
 * Shows a set of pay activities, one tab each, inside a page whose layout comes from GiftVIPMgr
 * config. Awake registers the page with MainPageMgr, takes the shared context and listens for
 * "GetCombineActivityData". A message with "list" rebuilds the tabs, records each activity's state
 * and selects a tab. Any other message is treated as a reward payout. OnClickTab sets the button,
 * positions, textures, sizes and rewards for one activity and sets curData. After the first list,
 * Update refreshes the countdown once a second. OnCloseHigherPage asks the server again with isGet
 * 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageCombineActivity : TweenPage
{
    /// <summary>
    /// Taken from MainPageMgr in Awake and shared with it, so the values set here are the ones that
    /// context holds.
    /// </summary>
    PageCombineActivityContext context;
    DateTime endTime;
    /// <summary>
    /// Stays false until the first activity list arrives, which keeps Update from refreshing the
    /// countdown before curData exists.
    /// </summary>
    bool isGet = false;
    /// <summary>
    /// Maps each activity id to its server state. It is rebuilt from every list message, and
    /// OnClickTab needs the clicked id to be present.
    /// </summary>
    Dictionary<string, int> activityData = new Dictionary<string, int>();
    UserPayActivityData curData;
    string curActivityId;

    public UITexture bg;
    public UITexture bg1;

    /// <summary>
    /// curIndex is the tab selected when a list arrives and is reset to 0 afterwards.
    /// OnCloseHigherPage sets it from clickIndex, the last tab clicked, so the next list can
    /// reselect that tab.
    /// </summary>
    int curIndex = 0;
    int clickIndex = 0;
    public UIGrid rewardGrid;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageCombineActivity = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageCombineActivityCtx;
        // Paired with the RemoveListener in OnDestroy, so the destroyed page no longer gets
        // messages.
        Messenger<Dictionary<string, object>>.AddListener("GetCombineActivityData", GetCombineActivityData);
    }

    private void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetCombineActivityData", GetCombineActivityData);
    }

    //  领取
    public void OnClickButton()
    {
        // State 1 makes the button do nothing.
        if (context.State == 1)
        {
            return;
        }
        string moneyType = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(curActivityId, GiftVIPKey.money_type);
        // State 0, or state 2 when money_type is not "0", sends a claim under "8936" with isGet 1.
        // State 2 with money_type "0" falls through to the charge path.
        if (context.State == 0 || (context.State == 2 && moneyType != "0"))
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("activityId", curData.id);
            dic.Add("id", curActivityId);
            dic.Add("isGet", 1);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8936", dic, true);
        }
        else if (context.State == 2)
        {
            string conditionType = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(curData.id , PayActivityKey.rewardCondition);
            // A rewardCondition of "1" or "2" opens the general IAP page. Any other value buys the
            // activity's configured iapId directly.
            if ( conditionType == "1" || conditionType == "2")
            {
                MonoSingleton<MainPageMgr>.instance.BringPageIAP(true, 0);
            }
            else
            {
                string iapId = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(curActivityId, GiftVIPKey.iapId);
                MonoSingleton<IAPFactory>.instance.Purchase(iapId);
            }
        }
    }

    /// <summary>
    /// Starts at 0, so the first Update after isGet turns true normally refreshes at once. After
    /// that, refreshes are one second of unscaled real time apart.
    /// </summary>
    float lastRefreshTime = 0f;
    void Update()
    {
        if (!isGet)
        {
            return;
        }        

        if (Time.realtimeSinceStartup - lastRefreshTime > 1.0f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    void UpdateTimes()
    {
        // No countdown is shown without selected data or when its time is 0.
        if (curData == null || curData.time == 0)
        {
            return;
        }
        // Takes the Unix epoch into local time and adds ServerTime as milliseconds. For example,
        // 86,400,000 gives the epoch plus one day.
        DateTime startTimeStamp = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime dt = startTimeStamp.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        endTime = DataSingleton<UserPayActivityMgr>.instance.GetEndTime(curData.id);
        // The remaining span fills the days, hours, minutes and seconds slots. For example, 1 day
        // 2:03:04 gives 1, 2, 3 and 4. Once the end has passed, the text switches to the ended
        // message.
        if (endTime > dt)
        {
            TimeSpan ts = endTime - dt;
            context.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("活动倒计时：{0}天{1}时{2}分{3}秒", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
        else
        {
            context.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }
    }


    //  运营活动
    void GetCombineActivityData(Dictionary<string, object> dic)
    {
        // A "list" key marks an activity list. Otherwise the message must carry a "rewards"
        // dictionary.
        if (dic.ContainsKey("list"))
        {
            activityData.Clear();
            List<object> actityList = dic["list"] as List<object>;
            ClearTab();
            tabButtons = new List<TabButtonInfo>();
            for (int i = 0; i < actityList.Count; i++)
            {
                Dictionary<string, object> actityDic = actityList[i] as Dictionary<string, object>;
                TabButtonInfo btnInfo = new TabButtonInfo();
                string activityId = actityDic["id"].ToString();
                btnInfo.buttonName = DataSingleton<GiftVIPMgr>.instance.GetName(activityId);
                // The delegate finds OnClickTab by name. Parameter 0 gets the activity id and
                // parameter 1 the tab index, matching OnClickTab's argument order.
                EventDelegate tabButtonClick = new EventDelegate(this, "OnClickTab");
                EventDelegate.Parameter[] paramenters = tabButtonClick.parameters;
                paramenters[0].value = activityId;
                paramenters[1].value = i;
                btnInfo.eventDelegate = tabButtonClick;
                tabButtons.Add(btnInfo);
                // The state is parsed as an int. A repeated id makes Dictionary.Add throw.
                activityData.Add(activityId, int.Parse(actityDic["state"].ToString()));
            }

            // With two or more activities, tabs are built and the tab at curIndex is clicked,
            // which reaches OnClickTab, so curIndex must be below the count. With exactly one, no
            // tabs are built and OnClickTab is called directly. With none, no activity is
            // selected.
            if (actityList.Count > 1)
            {
                CreateTab();
                tabButtons[curIndex].tabButton.OnClick();
            }
            else if (actityList.Count == 1)
            {
                Dictionary<string, object> actityDic = actityList[0] as Dictionary<string, object>;
                string activityId = actityDic["id"].ToString();
                OnClickTab(activityId, 0);
            }

            if (dic.ContainsKey("recharge"))
            {
                context.Charge = DataSingleton<LocalizationMgr>.instance.GetValue("当前充值额度：{0}", dic["recharge"].ToString());
            }
            else
            {
                context.Charge = string.Empty;
            }
            // The countdown is filled at once, isGet then lets Update keep it current, and
            // curIndex goes back to 0 because the selection above has already used it.
            UpdateTimes();
            isGet = true;
            curIndex = 0;
        }
        else
        {
            //  奖励
            Dictionary<string, object> rewardDic = dic["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardDic);
        }
    }

    //  点Tab
    public void OnClickTab( string id, int index)
    {
        clickIndex = index;
        curActivityId = id;
        // The button text and position lists are split on '|' and indexed by State, so each needs
        // at least State+1 entries. For example, "A|B|C" with State 2 gives "C".
        string[] str = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.buttondes).Split('|');
        context.State = activityData[id];
        context.ButtonName = str[context.State];
        string[] pos = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.buttonpos).Split('|');
        context.ButtonPos = GetPos(pos[context.State]);



        //  交付活动
        string activityId = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.activityId);
        // curData drives the countdown, the claim request and the refresh request sent on closing
        // a higher page.
        curData = DataSingleton<UserPayActivityMgr>.instance.GetByID(activityId);


        context.RewardPos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.RewardPos));
        context.TabPos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.TabPos));

        context.BgPos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.BgPos));
        context.BgTexture = GetTexture(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.BgTexture));
        

        context.Bg1Texture = GetTexture(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.Bg1Texture));
        context.Bg1Pos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.Bg1Pos ));


        // BgScale and Bg1Scale are "width:height" pairs written straight onto the two UITextures.
        // For example, "640:480" gives a width of 640 and a height of 480.
        string[] bgScale = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.BgScale).Split(':');
        bg.width = int.Parse(bgScale[0]);
        bg.height = int.Parse(bgScale[1]);

        string[] bg1Scale = DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.Bg1Scale).Split(':');
        bg1.width = int.Parse(bg1Scale[0]);
        bg1.height = int.Parse(bg1Scale[1]);
        
        context.TimeDownPos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.TimeDownPos));

        context.CloseIcon = "button_close";

        context.ClosePos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.ClosePos));

        context.ChargePos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.ChargePos));

        context.DesPos = GetPos(DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.DesPos));

        context.Descript = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(activityId, PayActivityKey.descrip);

        // The reward string is handed over with ';' and '&' as separators. Press and release on a
        // reward item show and hide its tip.
        Tools.SetItemRewards(context.Rewards, DataSingleton<GiftVIPMgr>.instance._GetValueByPropertyName(id, GiftVIPKey.rewards), ';', '&', OnPressItem, OnPressUpItem);
        // The grid is laid out again so it places the reward items just set.
        rewardGrid.Reposition();
    }

    Vector3 GetPos(string posStr)
    {
        // Expects "x:y:z". For example, "10:-20:0" becomes (10, -20, 0). Fewer than three parts
        // throws.
        string[] strs = posStr.Split(':');
        return new Vector3(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2]));
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
    }

    Texture2D GetTexture(string bgName)
    {
        // Texture names from config are loaded from the Textures folder.
        Texture2D tex = MonoSingleton<ResourceManager>.instance.Load("Textures/" + bgName, typeof(Texture2D), false, true) as Texture2D;
        return tex;
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Keeps the last clicked tab for the tab selection done by the next list message.
        curIndex = clickIndex;
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("activityId", curData.id);
        // Sends "8936" with isGet 0 and no "id", unlike the claim in OnClickButton.
        dic.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8936", dic, true);
    }

    void OnPressItem(BaseItemContext bic)
    {
        // Shows the pressed item's tip above it, and OnPressUpItem hides it again.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

}
