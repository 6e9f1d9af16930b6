/*
 * Shows the activity stages of one module as a list of item contexts plus a tab per stage, and
 * opens a chosen stage in the info panel. RefreshMissionInfo hides every existing item, then
 * refills items in order from the ActivityFbMgr rows whose module matches moduleType. When called
 * with tabs, it also records which tab to open. OnPreBringIn runs this with tabs and clicks the
 * chosen tab, and returning from a higher page refreshes the items without touching the tabs. The
 * context comes from MainPageMgr, so MainPageMgr must exist when Awake runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;



public class PageActivity : TweenPage
{
    public PageActivityContext Context;
    public PageActivityInfo info;
    /// <summary>
    /// Selects which activity module rows are shown, and also picks the localized module name key.
    /// </summary>
    public int moduleType =1;

    /// <summary>
    /// Index of the tab to open on bring-in. -1 means nothing has been chosen yet.
    /// </summary>
    private  int firstOpenIndex = -1;
    public PageActivity()
    {
    }

    /// <summary>
    /// Registers this page with MainPageMgr, which PageActivityItemContext uses to route clicks
    /// back here, and adopts the shared context.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.pageActivity = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageActivityCtx;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        //  开放时间内的第一个活动
        firstOpenIndex = -1;

        // Order matters: old tabs are cleared, RefreshMissionInfo fills tabButtons and sets
        // firstOpenIndex, and only then are the tabs created.
        ClearTab();
        RefreshMissionInfo(true);
        CreateTab();
        Debuger.Log("firstOpenIndex=" + firstOpenIndex);

        // If no activity was requested and none is in its open time, firstOpenIndex stays -1 and
        // the first tab, if any, is opened instead.
        if (firstOpenIndex < 0 && tabButtons.Count > 0)
        {
            firstOpenIndex = 0;
        }
        if (firstOpenIndex >= 0)
        {
            // Clicking the tab passes its item context to OnClickTab, which loads that stage into
            // the info panel.
            tabButtons[firstOpenIndex].tabButton.OnClick();
        }
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
    }
    /// <summary>
    /// Waits until the end of the frame, then clicks the tab at firstOpenIndex. firstOpenIndex must
    /// be a valid index into tabButtons.
    /// </summary>
    IEnumerator YieldBringAcitivtyInfo()
    {
        yield return new WaitForEndOfFrame();
        Debuger.Log("firstOpenIndex=" + firstOpenIndex);

        tabButtons[firstOpenIndex].tabButton.OnClick();
    }
    /// <summary>
    /// Refreshes names, remaining counts and red points after a higher page closes, but keeps the
    /// existing tabs.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);

        RefreshMissionInfo();
    }
    /// <summary>
    /// Items are matched by position. The n-th matching row refills the n-th context, and a new
    /// context is appended only when the collection is too short. For example, with five contexts
    /// and three matching rows, indices 3 and 4 stay hidden.
    /// </summary>
    void RefreshMissionInfo(bool isRefreshTab = false)
    {
        // 根据不同的模块读取相对应活动模块的关卡数据
        Context.ModuleName = DataSingleton<LocalizationMgr>.instance.GetValue("activityModule" + moduleType);
        Context.ModuleType = moduleType;
        for (int i = 0; i < Context.MissionCollection.Count; i++)
        {
            ResetMissionItem(Context.MissionCollection.GetItem(i));
        }
        int index = 0;
        foreach (Dictionary<string, string> activityData in DataSingleton<ActivityFbMgr>.instance.IdDataDic.Values)
        {
            if (activityData[ActivityFbKey.module + string.Empty] == (moduleType) + string.Empty)
            {
                string activityId = activityData[ActivityFbKey.id + string.Empty];


                PageActivityItemContext tempCtx;
                if (index < Context.MissionCollection.Count)
                {
                    tempCtx = Context.MissionCollection.GetItem(index);
                }
                else
                {
                    tempCtx = new PageActivityItemContext();
                    Context.MissionCollection.Add(tempCtx);
                }
                SetMissionItem(tempCtx, activityData);
                if (isRefreshTab)
                {
                    // 将关卡信息存储到对应的Tab中
                    if (MonoSingleton<GameControl>.instance.ActivityId == activityId)
                    {
                        // A requested ActivityId takes priority over any other choice, and it is
                        // cleared so it applies only to this opening.
                        firstOpenIndex = index;
                        MonoSingleton<GameControl>.instance.ActivityId = string.Empty;
                    }

                    // While a requested id is still pending, no fallback is picked. If none was
                    // requested, the first stage in its open time is chosen.
                    if (firstOpenIndex == -1
                        && tempCtx.isInOpenTime
                        && string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.ActivityId))
                    {
                        firstOpenIndex = index;
                    }
                    TabButtonInfo tempTabInfo = new TabButtonInfo();
                    tempTabInfo.buttonName = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.name);
                    tempTabInfo.buttonIcon = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.tabIcon);

                    // The stage's item context is bound as the delegate's first parameter, so
                    // OnClickTab receives the item for that tab.
                    EventDelegate bteventA = new EventDelegate(this, "OnClickTab");
                    bteventA.parameters[0].value = tempCtx;
                    tempTabInfo.eventDelegate = bteventA;
                    tabButtons.Add(tempTabInfo);
                }
                index++;

            }


        }

    }
    void OnClickTab(PageActivityItemContext paic)
    {
        OnClickMission(paic);
    }
    /// <summary>
    /// Hides an item and forgets its id. A context not refilled in the pass stays hidden.
    /// </summary>
    void ResetMissionItem(PageActivityItemContext item)
    {
        item.IsShow = false;
        item.activityId = string.Empty;
    }
    /// <summary>
    /// Copies one activity row into an item. Closed stages are locked and drawn dark gray.
    /// </summary>
    void SetMissionItem(PageActivityItemContext item, Dictionary<string, string> activityData)
    {
        string activityId = activityData[ActivityFbKey.id + string.Empty];
        string missionName = activityData[ActivityFbKey.name + string.Empty];
        string rewardDescript = activityData[ActivityFbKey.rewarddesc + string.Empty];
        string advice = activityData[ActivityFbKey.advice + string.Empty];
        item.IsShow = true;

        // 开启时间
        bool isMissionInTime = DataSingleton<ActivityFbMgr>.instance.IsMissionInTime(activityId);
        if (isMissionInTime)
        {
            item.PictureColor = Color.white;
            item.IsLock = false;
        }
        else
        {
            // Multiplying by 0.25 also scales alpha, so alpha is set back to 1. The result is
            // (0.25, 0.25, 0.25, 1).
            Color gray = Color.white * 0.25f;
            gray.a = 1;
            item.PictureColor = gray;
            item.IsLock = true;
        }
        item.isInOpenTime = isMissionInTime;
        item.MissionName = missionName;
        item.RewardDescript = rewardDescript;

        item.OpenTime = GetOpenTimeDescript(activityId);
        item.MissionTexture = GetMissionTexture(activityId);
        item.Advice = advice;
        // 剩余挑战次数

        int count = int.Parse(DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.times + string.Empty));

        // Remaining tries are the configured times minus the user's count. For example, times 3
        // with 1 used gives "2".
        item.RemainPlayTime = (count - DataSingleton<UserMgr>.instance.GetActivityFbCount(activityId)) + string.Empty;

        //  红点显示
        item.IsShowRedPoint = DataSingleton<ActivityFbMgr>.instance.IsMissionCanFight(activityId);

        item.activityId = activityId;
    }

    // 获取开启时间的字符串
    string GetOpenTimeDescript(string activityId)
    {
        string openDates = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.opendate + string.Empty);
        // The opendate column lists weekday numbers joined by '&', for example "1&3&5", which
        // become three names separated by "、".
        string[] dates = openDates.Split('&');
        string weeks = string.Empty;
        for (int i = 0; i < dates.Length; i++)
        {
            int weedOfDay = int.Parse(dates[i]);
            weeks += GetWeedDayString(weedOfDay);
            if (i != dates.Length - 1)
            {
                weeks += "、";
            }

        }
        // The weekday list gets "5:00" appended and is placed between two orange text pieces.
        string str = DataSingleton<LocalizationMgr>.instance.GetValue(
           "{0}{1}{2}"
        , Tools.TargetColorText(Constant.orange1, "每周"), Tools.TargetColorText(Constant.green1, weeks + "5:00"), Tools.TargetColorText(Constant.orange1, "开启")
        );
        return str;
    }
    /// <summary>
    /// Maps 1 to 7 to localized weekday names. Any other number gives an empty string, but the
    /// separator is still added.
    /// </summary>
    string GetWeedDayString(int dayOfWeek)
    {
        switch (dayOfWeek)
        {
            case 1:
                return DataSingleton<LocalizationMgr>.instance.GetValue("一");
            case 2:
                return DataSingleton<LocalizationMgr>.instance.GetValue("二");
            case 3:
                return DataSingleton<LocalizationMgr>.instance.GetValue("三");
            case 4:
                return DataSingleton<LocalizationMgr>.instance.GetValue("四");
            case 5:
                return DataSingleton<LocalizationMgr>.instance.GetValue("五");
            case 6:
                return DataSingleton<LocalizationMgr>.instance.GetValue("六");
            case 7:
                return DataSingleton<LocalizationMgr>.instance.GetValue("日");
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Loads the stage picture from "Textures/" plus the row's pictureid.
    /// </summary>
    Texture2D GetMissionTexture(string activityId)
    {
        string pictureId = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.pictureid + string.Empty);
        Texture2D tex2D = MonoSingleton<ResourceManager>.instance.Load("Textures/" + pictureId, typeof(Texture2D), false, true) as Texture2D;
        return tex2D;

    }

    /// <summary>
    /// Hands the item to the info panel and reinitializes it through its OnPreBringIn.
    /// </summary>
    public void OnClickMission(PageActivityItemContext item)
    {

        info.pageActivityItemCtx = item;
        info.OnPreBringIn();

    }


    /// <summary>
    /// Returns the localized module name that RefreshMissionInfo stored.
    /// </summary>
    public override string GetPageName()
    {
        return Context.ModuleName;
    }

    /// <summary>
    /// Closes this page through MainPageMgr for the same moduleType.
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();


        MonoSingleton<MainPageMgr>.instance.BringPageActivity(false, moduleType);
    }
}
