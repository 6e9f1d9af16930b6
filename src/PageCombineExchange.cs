/*
 * Drives a tabbed exchange-activity page where each tab shows either a store of items priced in a
 * resource, or tasks with progress and rewards. Server data arrives through two Messenger events.
 * GetCombineExchangeData loads a full snapshot, starts the countdown and rebuilds the tab buttons,
 * then clicks the first one. UpdateCombineExchangeData merges partial changes and redraws the
 * current tab. Both keep three server dictionaries in fields, which UpdateTab reads to fill the
 * shared context, keeping ExchangeActivityMgr's red-point id set in step with claimable tasks.
 * Returning from a higher page re-requests data and then only redraws the current tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageCombineExchange : TweenPage
{
    PageCombineExchangeContext context;
    /// <summary>
    /// Server snapshot: taskRewardInfos maps a condition type to a list of claimed numIds,
    /// exchangeBuyInfos maps a numId to its bought count, and taskInfos maps a condition type to
    /// its current progress. UpdateTab and CheckRedPoints index them directly, so a missing key
    /// throws.
    /// </summary>
    Dictionary<string, object> taskRewardInfos;
    Dictionary<string, object> exchangeBuyInfos;
    Dictionary<string, object> taskInfos;
    /// <summary>
    /// Id of the tab last clicked; UpdateCombineExchangeData and the return path redraw this tab.
    /// </summary>
    string curId;
    public UIScrollView taskScroll;
    public UIScrollView storeScroll;
    /// <summary>
    /// endTime is the activity end in local time. retureUI is set when a higher page closes, so the
    /// next full load skips rebuilding tabs. isGet keeps Update's countdown off until data has
    /// arrived.
    /// </summary>
    DateTime endTime;
    bool retureUI;
    float lastRefreshTime;
    bool isGet;

    protected override void Awake()
    {
        base.Awake();

        // Registers this page on the shared main-page context and takes the context instance held
        // there; all displayed values go through it.
        MonoSingleton<MainPageMgr>.instance.Context.pageCombineExchange = this;

        context = MonoSingleton<MainPageMgr>.instance.Context.pageCombineExchangeCtx;

        // Messenger is used through static calls, so these listeners are removed in OnDestroy to
        // stop callbacks into a destroyed page.
        Messenger<Dictionary<string,object>>.AddListener("GetCombineExchangeData", GetCombineExchangeData);
        Messenger<Dictionary<string, object>>.AddListener("UpdateCombineExchangeData", UpdateCombineExchangeData);
    }

    private void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetCombineExchangeData", GetCombineExchangeData);
        Messenger<Dictionary<string, object>>.RemoveListener("UpdateCombineExchangeData", UpdateCombineExchangeData);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
    }

    /// <summary>
    /// Merges a partial update: each key is applied only if present, so omitted data keeps its old
    /// value. The current tab is then redrawn without resetting its scroll.
    /// </summary>
    void UpdateCombineExchangeData(Dictionary<string, object> dic)
    {
        if (dic.ContainsKey("rewards"))
        {
            Dictionary<string, object> rewardsDic = dic["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardsDic);
        }
        // The new coin count is written to UserMgr and also shown in context.ResNum.
        if (dic.ContainsKey(UserKey.exchangeCoin + string.Empty))
        {
            DataSingleton<UserMgr>.instance.SetValue(UserKey.exchangeCoin + string.Empty, dic[UserKey.exchangeCoin + string.Empty].ToString(), false);
            context.ResNum = dic[UserKey.exchangeCoin + string.Empty].ToString();
        }
        if (dic.ContainsKey("exchangeBuyInfos"))
        {
            exchangeBuyInfos = dic["exchangeBuyInfos"] as Dictionary<string, object>;
        }
        if (dic.ContainsKey("taskRewardInfos"))
        {
            taskRewardInfos = dic["taskRewardInfos"] as Dictionary<string, object>;
        }
        if (dic.ContainsKey("taskInfos"))
        {
            taskInfos = dic["taskInfos"] as Dictionary<string, object>;
        }

        UpdateTab(curId, false);
    }

    /// <summary>
    /// Loads the full snapshot. endTime, exchangeCoin and the three dictionaries must all be
    /// present, or the indexer throws KeyNotFoundException.
    /// </summary>
    void GetCombineExchangeData(Dictionary<string, object> dic)
    {
        // ToLocalTime treats the 1970 epoch as UTC and shifts it to local time. endTime adds the
        // server's milliseconds to that, matching how UpdateTimes builds the current time.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        endTime = startTime.AddMilliseconds(long.Parse(dic["endTime"].ToString()));
        UpdateTimes();
        // Lets Update start refreshing the countdown.
        isGet = true;
        context.ResNum = dic["exchangeCoin"].ToString();
        taskRewardInfos = dic["taskRewardInfos"] as Dictionary<string, object>;
        exchangeBuyInfos = dic["exchangeBuyInfos"] as Dictionary<string, object>;
        taskInfos = dic["taskInfos"] as Dictionary<string, object>;
        
        // After returning from a higher page, only the tab in curId is redrawn and the flag
        // cleared; the existing tab buttons stay.
        if (retureUI)
        {
            UpdateTab(curId, false);
            retureUI = false;
            return;
        }
        ClearTab();

        tabButtons = new List<TabButtonInfo>();

        // One tab button per row of ExchangeActivityMgr's tab list. Its delegate calls OnClickTab
        // with the row id, and its red point names HaveCExchangeRedPoint with the row's signId.
        foreach (Dictionary<string, string> each in DataSingleton<ExchangeActivityMgr>.instance.GetTabList().Values)
        {
            TabButtonInfo tbi = new TabButtonInfo();
            tbi.buttonName = each[ExchangeActivityKey.signText + string.Empty];
            EventDelegate ed = new EventDelegate(this, "OnClickTab");
            ed.parameters[0].value = each[ExchangeActivityKey.id + string.Empty];
            tbi.eventDelegate = ed;
            tbi.buttonIcon = each[ExchangeActivityKey.signIcon + string.Empty];

            InitRedPoint(each[ExchangeActivityKey.signId + string.Empty],tbi);

            tabButtons.Add(tbi);
        }

        // Rebuilds haveRedPointIds from the fresh snapshot before the buttons are created.
        CheckRedPoints();

        CreateTab();

        // Requires at least one tab row; clicking the first selects the initial tab.
        tabButtons[0].tabButton.OnClick();
    }

    /// <summary>
    /// Recomputes red points for task tabs only; a tab whose condition type is an id in
    /// ResourcesMgr.IdDataDic is a store tab and is skipped. A task tab is red when some unclaimed
    /// row has progress at least its needNum, e.g. progress 5 against needNum 5.
    /// </summary>
    void CheckRedPoints()
    {
        DataSingleton<ExchangeActivityMgr>.instance.haveRedPointIds.Clear();
        foreach (Dictionary<string, string> each in DataSingleton<ExchangeActivityMgr>.instance.GetTabList().Values)
        {
            string id = each[ExchangeActivityKey.id + string.Empty];
            string signId = each[ExchangeActivityKey.signId + string.Empty];
            string conditionType = DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(id, ExchangeActivityKey.conditionType);
            if (!DataSingleton<ResourcesMgr>.instance.IdDataDic.ContainsKey(conditionType))
            {
                List<Dictionary<string, string>> infoList = DataSingleton<ExchangeActivityMgr>.instance.GetInfoList(signId);
                bool haveRed = false;
                for (int i = 0; i < infoList.Count; i++)
                {
                    CombineExchangeTaskItem taskInfo = new CombineExchangeTaskItem();
                    Dictionary<string, string> dic = infoList[i];
                    taskInfo.CID = dic[ExchangeActivityKey.id + string.Empty];
                    conditionType = dic[ExchangeActivityKey.conditionType + string.Empty];
                    // Progress is looked up by the row's own condition type, which replaces the
                    // tab's value read above.
                    int taskProgress = int.Parse(taskInfos[conditionType].ToString());
                    if (TaskIsGet(conditionType, dic[ExchangeActivityKey.numId + string.Empty]))
                    {
                        continue;
                    }
                    if (taskProgress >= int.Parse(dic[ExchangeActivityKey.needNum + string.Empty]))
                    {
                        haveRed = true;
                    }
                }
                if (haveRed)
                {
                    DataSingleton<ExchangeActivityMgr>.instance.haveRedPointIds.Add(signId);
                }
            }
        }
    }

    void InitRedPoint(string signId, TabButtonInfo tbi)
    {
        tbi.redPointData = new RedPointData();
        tbi.redPointData.methodName = "HaveCExchangeRedPoint";
        tbi.redPointData.methodParams = new string[] { signId };
    }

    /// <summary>
    /// Redraws one tab. A condition type found in ResourcesMgr.IdDataDic selects the store view
    /// with that resource's icon; otherwise the task view is shown. isReset also moves the matching
    /// scroll view back to its start.
    /// </summary>
    void UpdateTab(string id, bool isReset)
    {
        string conditionType = DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(id, ExchangeActivityKey.conditionType);
        if (DataSingleton<ResourcesMgr>.instance.IdDataDic.ContainsKey(conditionType))
        {
            context.State = (int)ShowState.store;

            BaseItemContext itemContext = new BaseItemContext();
            itemContext.CID = conditionType;
            this.context.ResIcon = itemContext.Icon;
        }
        else
        {
            context.State = (int)ShowState.task;
        }

        context.Descript = DataSingleton<LocalizationMgr>.instance.GetValue("活动说明：{0}", DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(id, ExchangeActivityKey.content));

        string signId = DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(id, ExchangeActivityKey.signId);
        List<Dictionary<string, string>> infoList = DataSingleton<ExchangeActivityMgr>.instance.GetInfoList(signId);

        // The background comes from the first row's advertisePic, so a tab with no rows throws
        // here.
        context.BgTexture = GetTexture(infoList[0][ExchangeActivityKey.advertisePic + string.Empty]);

        if (context.State == (int)ShowState.store)
        {
            if (isReset)
            {
                storeScroll.ResetPosition();
            }

            List<CombineExchangeStoreItem> storeItemList = new List<CombineExchangeStoreItem>();
            for (int i = 0; i < infoList.Count; i++)
            {
                Dictionary<string, string> dic = infoList[i];
                CombineExchangeStoreItem storeItem = new CombineExchangeStoreItem();
                // A store row's rewards field is "itemId&amount"; only the first pair is used.
                string[] rewards = dic[ExchangeActivityKey.rewards + string.Empty].Split(new char[] {'&' });
                storeItem.CID = rewards[0];
                storeItem.Amount = rewards[1];
                // A buyLimit of "0" means no limit and leaves BuyLimit empty, so the item is
                // marked unbought without any bought-count lookup.
                storeItem.BuyLimit = dic[ExchangeActivityKey.buyLimit + string.Empty] != "0" ? DataSingleton<LocalizationMgr>.instance.GetValue("限购{0}次", dic[ExchangeActivityKey.buyLimit + string.Empty]) : string.Empty;
                storeItem.PriceTex = dic[ExchangeActivityKey.needNum + string.Empty];
                // The user's holding of the price resource is read from UserMgr under the field
                // name ResourcesMgr gives for that condition type. For example, price 100 against
                // 80 held sets IsEnough false.
                int userNum = int.Parse(DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(dic[ExchangeActivityKey.conditionType + string.Empty], ResourcesKey.userField)));
                storeItem.IsEnough = int.Parse(storeItem.PriceTex) <= userNum;
                storeItem.PriceTypeIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(dic[ExchangeActivityKey.conditionType + string.Empty], ResourcesKey.icon);

                string numId = dic[ExchangeActivityKey.numId + string.Empty];
                storeItem.numId = numId;
                if (!string.IsNullOrEmpty(storeItem.BuyLimit))
                {
                    // Remaining buys are limit minus bought, e.g. limit 5 and bought 3 shows 2.
                    // Once bought reaches the limit, the state becomes bought and the text shows 0
                    // rather than a negative number.
                    int boughtCount = int.Parse(exchangeBuyInfos[numId].ToString());
                    if (boughtCount >= int.Parse(dic[ExchangeActivityKey.buyLimit + string.Empty]))
                    {
                        storeItem.StoreItemState = (int)StoreItemState.bought;
                    }
                    else
                    {
                        storeItem.StoreItemState = (int)StoreItemState.unBuy;
                    }
                    if (storeItem.StoreItemState == (int)StoreItemState.bought)
                    {
                        storeItem.BuyLimit = DataSingleton<LocalizationMgr>.instance.GetValue("限购{0}次", 0);
                    }
                    else
                    {
                        storeItem.BuyLimit = DataSingleton<LocalizationMgr>.instance.GetValue("限购{0}次", int.Parse(dic[ExchangeActivityKey.buyLimit + string.Empty]) - boughtCount);
                    }
                }
                else
                {
                    storeItem.StoreItemState = (int)StoreItemState.unBuy;
                }
                
                storeItem.BuyText = dic[ExchangeActivityKey.buttonText + string.Empty];
                storeItemList.Add(storeItem);
            }

            // The new list is copied into the context's existing Items collection.
            Tools.CopyContextList<CombineExchangeStoreItem>(storeItemList, context.Items);
        }
        else
        {
            if (isReset)
            {
                taskScroll.ResetPosition();
            }

            // showRed is the red-point state before this redraw; haveRed is recomputed from the
            // rows and compared with it afterwards.
            bool showRed = DataSingleton<ExchangeActivityMgr>.instance.HaveRedPoint(signId);
            bool haveRed = false;

            List<CombineExchangeTaskItem> taskList = new List<CombineExchangeTaskItem>();
            for (int i = 0; i < infoList.Count; i++)
            {
                CombineExchangeTaskItem taskInfo = new CombineExchangeTaskItem();
                Dictionary<string, string> dic = infoList[i];
                taskInfo.CID = dic[ExchangeActivityKey.id + string.Empty];
                conditionType = dic[ExchangeActivityKey.conditionType + string.Empty];
                // taskDesc is a format string that receives needNum. Progress is a ratio, e.g. 3
                // done of needNum 5 gives 0.6 and "3/5", and it can exceed 1.
                taskInfo.Name = string.Format(dic[ExchangeActivityKey.taskDesc + string.Empty], dic[ExchangeActivityKey.needNum + string.Empty]);
                int taskProgress = int.Parse(taskInfos[conditionType].ToString());
                taskInfo.Progress = taskProgress / float.Parse(dic[ExchangeActivityKey.needNum + string.Empty]);
                taskInfo.ProgressDis = string.Format("{0}/{1}", taskProgress, dic[ExchangeActivityKey.needNum + string.Empty]);
                taskInfo.ShowProgress = true;
                taskInfo.ButtonText = dic[ExchangeActivityKey.buttonText + string.Empty];
                // A claimed task shows as received whatever its progress; only unclaimed, finished
                // tasks become claimable and turn the red point on.
                if (TaskIsGet(conditionType, dic[ExchangeActivityKey.numId + string.Empty]))
                {
                    taskInfo.State = (int)TaskItemState.receive;
                }
                else if (taskProgress >= int.Parse(dic[ExchangeActivityKey.needNum + string.Empty]))
                {
                    taskInfo.State = (int)TaskItemState.canReceive;
                    haveRed = true;
                }
                else
                {
                    taskInfo.State = (int)TaskItemState.inComplete;
                }
                // Task rewards are comma-separated "itemId&amount" pairs. Each becomes an item
                // context whose press handlers show and hide the item tip.
                string[] rewards = dic[ExchangeActivityKey.rewards + string.Empty].Split(new char[] { ',' });
                for (int j = 0; j < rewards.Length; j++)
                {
                    BaseItemContext bic = new BaseItemContext();
                    string[] rs = rewards[j].Split(new char[] { '&' });
                    bic.CID = rs[0];
                    bic.press = OnPressItem;
                    bic.pressUp = OnPressUpItem;
                    bic.Amount = rs[1];
                    taskInfo.Rewards.Add(bic);
                }
                taskList.Add(taskInfo);
            }

            // Claimable tasks come first, received ones last and in-progress ones between, with
            // ties ordered by numeric CID.
            taskList.Sort(CompareTask);

            Tools.CopyContextList<CombineExchangeTaskItem>(taskList, context.Tasks);

            // The red-point set changes and RefreshRedPoints is broadcast only when the tab's
            // state flipped, e.g. when the last claimable task is claimed and signId is removed.
            if (showRed != haveRed)
            {
                if (haveRed)
                {
                    DataSingleton<ExchangeActivityMgr>.instance.haveRedPointIds.Add(signId);
                }
                else
                {
                    DataSingleton<ExchangeActivityMgr>.instance.haveRedPointIds.Remove(signId);
                }
                Messenger.Broadcast("RefreshRedPoints");
            }
        }
    }

    /// <summary>
    /// Marks the return, so the next GetCombineExchangeData only redraws curId, and sends request
    /// 7329 with no payload.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);

        retureUI = true;
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7329", null, true);
    }

    /// <summary>
    /// Comparison for List.Sort, where -1 puts task1 first. Canreceive vs inComplete gives -1, and
    /// inComplete vs receive gives -1. Two inComplete tasks with CIDs 12 and 7 give 1, putting 7
    /// first. CIDs must parse as integers.
    /// </summary>
    int CompareTask(CombineExchangeTaskItem task1, CombineExchangeTaskItem task2)
    {
        if (task1.State == (int)TaskItemState.canReceive && task2.State != (int)TaskItemState.canReceive)
        {
            return -1;
        }
        else if (task2.State == (int)TaskItemState.canReceive && task1.State != (int)TaskItemState.canReceive)
        {
            return 1;
        }
        else if (task1.State != (int)TaskItemState.receive && task2.State == (int)TaskItemState.receive)
        {
            return -1;
        }
        else if (task2.State != (int)TaskItemState.receive && task1.State == (int)TaskItemState.receive)
        {
            return 1;
        }
        else if (int.Parse(task1.CID) < int.Parse(task2.CID))
        {
            return -1;
        }
        else if (int.Parse(task2.CID) < int.Parse(task1.CID))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Target of the tab delegates built in GetCombineExchangeData; remembers the tab and redraws
    /// it with the scroll reset.
    /// </summary>
    void OnClickTab(string id)
    {
        curId = id;
        UpdateTab(id, true);
    }

    /// <summary>
    /// Loads from the Textures folder by name; the as-cast yields null if the loaded object is not
    /// a Texture2D.
    /// </summary>
    Texture2D GetTexture(string bgName)
    {
        return MonoSingleton<ResourceManager>.instance.Load("Textures/" + bgName, typeof(Texture2D), false, true) as Texture2D;
    }

    /// <summary>
    /// Callers pass a condition type as taskId and a row numId as signId. It returns true when that
    /// numId appears in the claimed list stored under that key.
    /// </summary>
    bool TaskIsGet(string taskId, string signId)
    {
        foreach (var each in taskRewardInfos)
        {
            if (each.Key == taskId)
            {
                List<object> valueList = each.Value as List<object>;
                for (int i = 0; i < valueList.Count; i++)
                {
                    if (valueList[i].ToString() == signId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCombineExchange(false);
    }

    /// <summary>
    /// The current time is built on the same local-time epoch as endTime. For example, 1 day 2 h 3
    /// min 4 s left formats as those four numbers. At or past endTime the page shows the ended text
    /// and closes itself.
    /// </summary>
    void UpdateTimes()
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime cTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);

        if (endTime > cTime)
        {
            TimeSpan ts = endTime - cTime;
            context.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("活动剩余时间：{0}天{1}时{2}分{3}秒", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
        else
        {
            context.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
            MonoSingleton<MainPageMgr>.instance.BringPageCombineExchange(false);
        }
    }

    void Update()
    {
        if (!isGet)
        {
            return;
        }
        // Uses realtimeSinceStartup, so the countdown refreshes about once per real second
        // whatever Time.timeScale is.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1.0f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    /// <summary>
    /// Shows the item tip above the pressed item; OnPressUpItem hides it with the same placement.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
