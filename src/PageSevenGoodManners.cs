/*
 * Drives a seven-day reward page with tabs "1" to "5" for each day: a single-entry reward tab, two
 * task-list tabs and two shop tabs. BindMallData is the central entry point. It resolves the
 * displayed day, fills the tab and day tags in the shared SevenGoodMannersContext, binds the
 * selected tab through BindFunctionData, then recomputes red-dot flags in BindRedPoint and
 * broadcasts RefreshRedPoints. Data comes from the SevenPrizeMgr singleton: its DailyBenefitsList
 * entries are dictionaries with id, state and sometimes currNum, and each id is looked up in its
 * config. Shop views and purchases are remembered per day in PlayerPrefs strings that the red-dot
 * logic reads back.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageSevenGoodManners : TweenPage
{
    /// <summary>
    /// Red-dot flags for the five tabs, numbered like the FunctionID values "1" to "5".
    /// BindRedPoint clears and recomputes all five on every call.
    /// </summary>
    [HideInInspector]
    public bool RedPointFunction1;

    [HideInInspector]
    public bool RedPointFunction2;

    [HideInInspector]
    public bool RedPointFunction3;

    [HideInInspector]
    public bool RedPointFunction4;

    [HideInInspector]
    public bool RedPointFunction5;

    /// <summary>
    /// Red-dot flags for days 1 to 7. Unlike the tab flags, they are cleared only on the first
    /// BindRedPoint after the page opens. Later calls rewrite only the displayed day's flag and may
    /// switch reached days on.
    /// </summary>
    [HideInInspector]
    public bool RedPointDay1;

    [HideInInspector]
    public bool RedPointDay2;

    [HideInInspector]
    public bool RedPointDay3;

    [HideInInspector]
    public bool RedPointDay4;

    [HideInInspector]
    public bool RedPointDay5;

    [HideInInspector]
    public bool RedPointDay6;

    [HideInInspector]
    public bool RedPointDay7;

    /// <summary>
    /// Selected tab as a string from "1" to "5". BindFunctionData parses it with int.Parse, so it
    /// must hold an integer by the time BindMallData runs.
    /// </summary>
    [HideInInspector]
    public string FunctionID = string.Empty;

    /// <summary>
    /// Day currently displayed, "1" to "7". BindMallData sets it from its argument or from the
    /// current day.
    /// </summary>
    [HideInInspector]
    public string DayID = string.Empty;

    /// <summary>
    /// Latest day the player has reached, copied from SevenPrizeMgr.CurrentDay at each
    /// BindMallData. Days up to and including it count as unlocked.
    /// </summary>
    [HideInInspector]
    public string ReachDay = string.Empty;

    /// <summary>
    /// Scroll views whose positions are reset after each rebind; the list may be unassigned.
    /// </summary>
    public List<UIScrollView> usvList;

    /// <summary>
    /// Shared data context cached in Awake; every Bind method writes its lists and values here.
    /// </summary>
    private SevenGoodMannersContext sevenGoodMannersContext;

    /// <summary>
    /// Zero until the first BindRedPoint after OnPreBringIn, which seeds the day flags from
    /// SevenRemind and then increments it.
    /// </summary>
    private int RecordRedPoint;

    /// <summary>
    /// Row count from the previous bind of the TeamList tasks, used to remove surplus rows when a
    /// later bind has fewer tasks.
    /// </summary>
    private int OldTeamCount;

    /// <summary>
    /// Row count from the previous bind of the EMYJ list, used the same way as OldTeamCount.
    /// </summary>
    private int OldEMYJCount;

    /// <summary>
    /// Caches the context, registers this page in MainPageMgr's context, and subscribes to the two
    /// events that OnDestroy unsubscribes from.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        this.sevenGoodMannersContext = MonoSingleton<MainPageMgr>.instance.Context.sevenGoodMannersContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners = this;
        Messenger.AddListener("UpdateDailyBenefitsID", new Action(this.UpdateDailyBenefitsID));
        Messenger.AddListener("UpdateCurrentTask", new Action(this.UpdateTaskData));
    }

    /// <summary>
    /// Delegates built from the same method and target compare equal, so these new Action instances
    /// match the ones added in Awake.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("UpdateDailyBenefitsID", new Action(this.UpdateDailyBenefitsID));
        Messenger.RemoveListener("UpdateCurrentTask", new Action(this.UpdateTaskData));
    }

    /// <summary>
    /// Re-requests task data for the displayed day, but only while the page is shown with one of
    /// the task tabs, "2" or "3", selected. Other tabs ignore the event.
    /// </summary>
    private void UpdateTaskData()
    {
        if (this.IsShow && (this.FunctionID == "2" || this.FunctionID == "3"))
        {
            Dictionary<string, object> requestDic = new Dictionary<string, object>();
            requestDic.Add("isGet", 0);
            requestDic.Add("needRemind", "1");
            requestDic.Add("day", this.DayID);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8913", requestDic, true);
        }
    }

    /// <summary>
    /// Rebinds the day already displayed and keeps the selected tab.
    /// </summary>
    private void UpdateDailyBenefitsID()
    {
        this.BindMallData(this.DayID);
    }

    /// <summary>
    /// Switches to tab fid and rebinds the displayed day, so the new tab's data and flags appear.
    /// </summary>
    public void UpdateDailyBenefits(string fid)
    {
        this.FunctionID = fid;
        this.BindMallData(this.DayID);
    }

    /// <summary>
    /// Returns false for every mask click.
    /// </summary>
    public override bool OnClickMask()
    {
        return false;
    }

    /// <summary>
    /// Each time the page is brought in, red-dot seeding is re-armed. The page opens on the current
    /// day, because "0" in BindMallData means the current day.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.RecordRedPoint = 0;
        this.BindMallData("0");
    }

    /// <summary>
    /// Recomputes every red-dot flag from SevenPrizeMgr and PlayerPrefs, then broadcasts
    /// RefreshRedPoints. DayID and ReachDay must be integer strings here, since both go through
    /// int.Parse.
    /// </summary>
    public void BindRedPoint()
    {
        this.RedPointFunction1 = false;
        this.RedPointFunction2 = false;
        this.RedPointFunction3 = false;
        this.RedPointFunction4 = false;
        this.RedPointFunction5 = false;
        // Seeding runs once per opening: the day flags are cleared and each day listed in
        // SevenRemind switches its flag on. Values outside "1" to "7" are ignored.
        if (this.RecordRedPoint == 0)
        {
            this.RedPointDay7 = false;
            this.RedPointDay6 = false;
            this.RedPointDay5 = false;
            this.RedPointDay4 = false;
            this.RedPointDay3 = false;
            this.RedPointDay2 = false;
            this.RedPointDay1 = false;
            this.RecordRedPoint++;
            for (int i = 0; i < DataSingleton<SevenPrizeMgr>.instance.SevenRemind.Count; i++)
            {
                string remindDay = DataSingleton<SevenPrizeMgr>.instance.SevenRemind[i].ToString();
                switch (remindDay)
                {
                case "1":
                    this.RedPointDay1 = true;
                    break;
                case "2":
                    this.RedPointDay2 = true;
                    break;
                case "3":
                    this.RedPointDay3 = true;
                    break;
                case "4":
                    this.RedPointDay4 = true;
                    break;
                case "5":
                    this.RedPointDay5 = true;
                    break;
                case "6":
                    this.RedPointDay6 = true;
                    break;
                case "7":
                    this.RedPointDay7 = true;
                    break;
                }
            }
        }
        // Set when any tab 1, 2 or 3 entry has state "0". It later becomes the displayed day's
        // flag.
        bool hasUnclaimed = false;
        // Tabs 1 to 3 get a dot when any of their entries in DailyBenefitsList has state "0".
        // Entries of other tabs are skipped here.
        for (int j = 0; j < DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList.Count; j++)
        {
            Dictionary<string, object> benefit = DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList[j] as Dictionary<string, object>;
            string entryTab = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(benefit["id"].ToString(), SevenPrizeKey.tab);
            switch (entryTab)
            {
            case "1":
                if (benefit["state"].ToString() == "0")
                {
                    this.RedPointFunction1 = true;
                    hasUnclaimed = true;
                }
                break;
            case "2":
                if (benefit["state"].ToString() == "0")
                {
                    this.RedPointFunction2 = true;
                    hasUnclaimed = true;
                }
                break;
            case "3":
                if (benefit["state"].ToString() == "0")
                {
                    this.RedPointFunction3 = true;
                    hasUnclaimed = true;
                }
                break;
            }
        }
        // The shop dots for tabs 4 and 5 are evaluated only for reached days. For a future day
        // both stay false from the reset above.
        if (int.Parse(this.DayID) <= int.Parse(this.ReachDay))
        {
            // Tab 4 gets a dot when the day is in neither the viewed list SelfPriceFirst nor the
            // bought list SelfPriceFirstHadBuy. Both hold concatenated day digits: with viewed
            // "13" and bought "2", day 4 is dotted while days 1, 2 and 3 are not.
            if (!PlayerPrefs.HasKey("SelfPriceFirst"))
            {
                if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                {
                    this.RedPointFunction4 = true;
                }
                else
                {
                    string @string = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                    if (!@string.Contains(this.DayID))
                    {
                        this.RedPointFunction4 = true;
                    }
                    else
                    {
                        this.RedPointFunction4 = false;
                    }
                }
            }
            else
            {
                string string2 = PlayerPrefs.GetString("SelfPriceFirst");
                if (!string2.Contains(this.DayID.ToString()))
                {
                    if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                    {
                        this.RedPointFunction4 = true;
                    }
                    else
                    {
                        string string3 = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                        if (!string3.Contains(this.DayID.ToString()))
                        {
                            this.RedPointFunction4 = true;
                        }
                        else
                        {
                            this.RedPointFunction4 = false;
                        }
                    }
                }
                else
                {
                    this.RedPointFunction4 = false;
                }
            }
            // Same rule for tab 5, with VipMallFirst as the viewed list and VipMallFirstHadBuy as
            // the bought list.
            if (!PlayerPrefs.HasKey("VipMallFirst"))
            {
                if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
                {
                    this.RedPointFunction5 = true;
                }
                else
                {
                    string string4 = PlayerPrefs.GetString("VipMallFirstHadBuy");
                    if (!string4.Contains(this.DayID))
                    {
                        this.RedPointFunction5 = true;
                    }
                    else
                    {
                        this.RedPointFunction5 = false;
                    }
                }
            }
            else
            {
                string string5 = PlayerPrefs.GetString("VipMallFirst");
                if (!string5.Contains(this.DayID.ToString()))
                {
                    if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
                    {
                        this.RedPointFunction5 = true;
                    }
                    else
                    {
                        string string6 = PlayerPrefs.GetString("VipMallFirstHadBuy");
                        if (!string6.Contains(this.DayID.ToString()))
                        {
                            this.RedPointFunction5 = true;
                        }
                        else
                        {
                            this.RedPointFunction5 = false;
                        }
                    }
                }
                else
                {
                    this.RedPointFunction5 = false;
                }
            }
        }
        // The displayed day's flag is overwritten with the tab 1 to 3 result, which may clear a
        // dot set by SevenRemind seeding.
        string dayID = this.DayID;
        switch (dayID)
        {
        case "1":
            this.RedPointDay1 = hasUnclaimed;
            break;
        case "2":
            this.RedPointDay2 = hasUnclaimed;
            break;
        case "3":
            this.RedPointDay3 = hasUnclaimed;
            break;
        case "4":
            this.RedPointDay4 = hasUnclaimed;
            break;
        case "5":
            this.RedPointDay5 = hasUnclaimed;
            break;
        case "6":
            this.RedPointDay6 = hasUnclaimed;
            break;
        case "7":
            this.RedPointDay7 = hasUnclaimed;
            break;
        }
        // For each reached day, HasRedPoint can switch that day's flag on for a shop not yet
        // viewed or bought; this pass never switches a flag off. With ReachDay "3", only days 1 to
        // 3 are checked.
        for (int k = 0; k < 7; k++)
        {
            if (int.Parse(this.ReachDay) >= k + 1)
            {
                int day = k + 1;
                switch (day)
                {
                case 1:
                    if (this.HasRedPoint("1"))
                    {
                        this.RedPointDay1 = true;
                    }
                    break;
                case 2:
                    if (this.HasRedPoint("2"))
                    {
                        this.RedPointDay2 = true;
                    }
                    break;
                case 3:
                    if (this.HasRedPoint("3"))
                    {
                        this.RedPointDay3 = true;
                    }
                    break;
                case 4:
                    if (this.HasRedPoint("4"))
                    {
                        this.RedPointDay4 = true;
                    }
                    break;
                case 5:
                    if (this.HasRedPoint("5"))
                    {
                        this.RedPointDay5 = true;
                    }
                    break;
                case 6:
                    if (this.HasRedPoint("6"))
                    {
                        this.RedPointDay6 = true;
                    }
                    break;
                case 7:
                    if (this.HasRedPoint("7"))
                    {
                        this.RedPointDay7 = true;
                    }
                    break;
                }
            }
        }
        // Listeners refresh their red-dot display once all flags are final.
        Messenger.Broadcast("RefreshRedPoints");
    }

    /// <summary>
    /// Tells whether either shop still deserves a dot on the given day by combining the viewed and
    /// bought PlayerPrefs lists. The three branches cover neither viewed list existing, exactly one
    /// existing, and both existing.
    /// </summary>
    private bool HasRedPoint(string days)
    {
        bool result = false;
        // Neither shop has a viewed list: the result is true when either bought list is missing or
        // lacks the day.
        if (!PlayerPrefs.HasKey("SelfPriceFirst") && !PlayerPrefs.HasKey("VipMallFirst"))
        {
            if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
            {
                result = true;
            }
            else
            {
                string @string = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                if (!@string.Contains(days))
                {
                    result = true;
                }
            }
            if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
            {
                result = true;
            }
            else
            {
                string string2 = PlayerPrefs.GetString("VipMallFirstHadBuy");
                if (!string2.Contains(days))
                {
                    result = true;
                }
            }
        }
        else
        {
            // Exactly one viewed list exists: only the shop without one is tested, by its bought
            // list. The shop that has a viewed list adds nothing in this branch.
            if (!PlayerPrefs.HasKey("SelfPriceFirst") || !PlayerPrefs.HasKey("VipMallFirst"))
            {
                if (!PlayerPrefs.HasKey("SelfPriceFirst"))
                {
                    if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                    {
                        result = true;
                    }
                    else
                    {
                        string string3 = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                        if (!string3.Contains(days))
                        {
                            result = true;
                        }
                    }
                }
                if (!PlayerPrefs.HasKey("VipMallFirst"))
                {
                    if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
                    {
                        result = true;
                    }
                    else
                    {
                        string string4 = PlayerPrefs.GetString("VipMallFirstHadBuy");
                        if (!string4.Contains(days))
                        {
                            result = true;
                        }
                    }
                }
            }
            // Both viewed lists exist: a shop yields true only when its viewed list lacks the day
            // and its bought list is missing or lacks the day. With SelfPriceFirst "12",
            // VipMallFirst "123" and no SelfPriceFirstHadBuy, day 3 returns true through the
            // self-price shop.
            if (PlayerPrefs.HasKey("SelfPriceFirst") && PlayerPrefs.HasKey("VipMallFirst"))
            {
                if (PlayerPrefs.HasKey("SelfPriceFirst"))
                {
                    string string5 = PlayerPrefs.GetString("SelfPriceFirst");
                    if (!string5.Contains(days))
                    {
                        if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                        {
                            result = true;
                        }
                        else
                        {
                            string string6 = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                            if (!string6.Contains(days))
                            {
                                result = true;
                            }
                        }
                    }
                }
                if (PlayerPrefs.HasKey("VipMallFirst"))
                {
                    string string7 = PlayerPrefs.GetString("VipMallFirst");
                    if (!string7.Contains(days))
                    {
                        if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
                        {
                            result = true;
                        }
                        else
                        {
                            string string8 = PlayerPrefs.GetString("VipMallFirstHadBuy");
                            if (!string8.Contains(days))
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Central rebind, in this order: resolve the day, refresh the tab and day tags, bind the
    /// selected tab, recompute red dots, reset scroll positions. The red-dot pass comes after
    /// BindFunctionData so that it sees any PlayerPrefs written while a shop is bound.
    /// </summary>
    public void BindMallData(string dayId = "0")
    {
        this.ReachDay = DataSingleton<SevenPrizeMgr>.instance.CurrentDay;
        // "0" selects the day reached so far, so the page opens on today.
        if (dayId == "0")
        {
            this.DayID = DataSingleton<SevenPrizeMgr>.instance.CurrentDay;
        }
        else
        {
            this.DayID = dayId;
        }
        // The five tab tags are reused by index when present and appended otherwise, so the list
        // ends with at least five items. Only the tag equal to FunctionID is marked current.
        for (int i = 0; i < 5; i++)
        {
            FunctionTag functionTag = null;
            if (this.sevenGoodMannersContext.FucntionTagList.Count > i)
            {
                functionTag = this.sevenGoodMannersContext.FucntionTagList.GetItem(i);
            }
            else
            {
                functionTag = new FunctionTag();
                this.sevenGoodMannersContext.FucntionTagList.Add(functionTag);
            }
            functionTag.FunctionId = (i + 1).ToString();
            functionTag.TagName = DataSingleton<SevenPrizeMgr>.instance.GetTabName((i + 1).ToString(), this.DayID);
            if ((i + 1).ToString() == this.FunctionID)
            {
                functionTag.CurrentState = true;
            }
            else
            {
                functionTag.CurrentState = false;
            }
        }
        // Seven day tags are reused or appended the same way. FontColor is 1 for the displayed
        // day, 2 for other reached days and 3 for days not yet reached. With ReachDay "3" and
        // DayID "2", day 2 gets 1, days 1 and 3 get 2, and days 4 to 7 get 3.
        for (int j = 0; j < 7; j++)
        {
            DateTag dateTag = null;
            if (j < this.sevenGoodMannersContext.DayTagList.Count)
            {
                dateTag = this.sevenGoodMannersContext.DayTagList.GetItem(j);
            }
            else
            {
                dateTag = new DateTag();
                this.sevenGoodMannersContext.DayTagList.Add(dateTag);
            }
            dateTag.Day = (j + 1).ToString();
            if (this.DayID == (j + 1).ToString())
            {
                dateTag.FontColor = 1;
            }
            else if (int.Parse(this.ReachDay) >= j + 1)
            {
                dateTag.FontColor = 2;
            }
            else
            {
                dateTag.FontColor = 3;
            }
            // Reached days get the plane_name10 background and IsReachDay true; later days get
            // plane_name11 and false.
            if (int.Parse(this.ReachDay) >= j + 1)
            {
                dateTag.BgIcon = "plane_name10";
                dateTag.IsReachDay = true;
            }
            else
            {
                dateTag.BgIcon = "plane_name11";
                dateTag.IsReachDay = false;
            }
        }
        this.BindFunctionData(this.FunctionID, this.DayID);
        this.BindRedPoint();
        // When usvList is unassigned, no scroll view is reset.
        if (this.usvList != null)
        {
            for (int k = 0; k < this.usvList.Count; k++)
            {
                this.usvList[k].ResetPosition();
            }
        }
    }

    /// <summary>
    /// Stores the tab number in the context and dispatches to the binder for tab fid. Values
    /// outside "1" to "5" are stored but bind nothing. fid must be an integer string.
    /// </summary>
    private void BindFunctionData(string fid, string did)
    {
        this.sevenGoodMannersContext.FunctionState = int.Parse(fid);
        string functionId = fid;
        switch (functionId)
        {
        case "1":
            this.BindDailyBenefits(did);
            break;
        case "2":
            this.BindEMYJData(did);
            break;
        case "3":
            this.BindTeamData(did);
            break;
        // Opening the self-price shop on a reached day appends the day to the viewed list
        // SelfPriceFirst, so "12" becomes "123" for day 3. It then recomputes the dots so the
        // tab's dot goes away. A day already listed leaves the list alone and skips the recompute.
        case "4":
            if (int.Parse(this.DayID) <= int.Parse(this.ReachDay))
            {
                if (!PlayerPrefs.HasKey("SelfPriceFirst"))
                {
                    PlayerPrefs.SetString("SelfPriceFirst", this.DayID);
                    this.RedPointFunction4 = false;
                    this.BindRedPoint();
                }
                else
                {
                    string viewedDays = PlayerPrefs.GetString("SelfPriceFirst");
                    if (!viewedDays.Contains(this.DayID))
                    {
                        this.RedPointFunction4 = false;
                        viewedDays += this.DayID;
                        PlayerPrefs.SetString("SelfPriceFirst", viewedDays);
                        this.BindRedPoint();
                    }
                }
            }
            this.BindSelfMall(did);
            break;
        // Same bookkeeping for the VIP shop, using VipMallFirst.
        case "5":
            if (int.Parse(this.DayID) <= int.Parse(this.ReachDay))
            {
                if (!PlayerPrefs.HasKey("VipMallFirst"))
                {
                    PlayerPrefs.SetString("VipMallFirst", this.DayID);
                    this.RedPointFunction5 = false;
                    this.BindRedPoint();
                }
                else
                {
                    string viewedDays = PlayerPrefs.GetString("VipMallFirst");
                    if (!viewedDays.Contains(this.DayID))
                    {
                        this.RedPointFunction5 = false;
                        viewedDays += this.DayID;
                        PlayerPrefs.SetString("VipMallFirst", viewedDays);
                        this.BindRedPoint();
                    }
                }
            }
            this.BindVipMall(did);
            break;
        }
    }

    /// <summary>
    /// Fills VipMallList with every tab "5" entry in DailyBenefitsList, in list order, reusing
    /// existing items by index. Each reward is read as "itemId&amp;count" and only the first pair
    /// is used, so "10025&amp;3" gives ItemId "10025" and Number 3.
    /// </summary>
    private void BindVipMall(string did)
    {
        List<object> vipEntries = new List<object>();
        for (int i = 0; i < DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList.Count; i++)
        {
            Dictionary<string, object> benefit = DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList[i] as Dictionary<string, object>;
            string id = benefit["id"].ToString();
            string entryTab = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.tab);
            if (entryTab == "5")
            {
                vipEntries.Add(benefit);
            }
        }
        // Instruction text comes from a localized template with the day number in its placeholder.
        this.sevenGoodMannersContext.DayInstruction = DataSingleton<LocalizationMgr>.instance.GetValue("{0}日特供，开通任意VIP即可购买", new object[]
        {
            did
        });
        int num = 0;
        if (vipEntries.Count >= 1)
        {
            for (int j = 0; j < vipEntries.Count; j++)
            {
                Dictionary<string, object> entry = vipEntries[j] as Dictionary<string, object>;
                string id = entry["id"].ToString();
                string text3 = entry["state"].ToString();
                string entryType = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.type);
                string reward = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.reward);
                VipStoreItem item = null;
                if (j < this.sevenGoodMannersContext.VipMallList.Count)
                {
                    item = this.sevenGoodMannersContext.VipMallList.GetItem(j);
                }
                else
                {
                    item = new VipStoreItem();
                    this.sevenGoodMannersContext.VipMallList.Add(item);
                }
                item.Ids = id;
                string itemId = reward.Split(new char[]
                {
                    '&'
                })[0];
                item.ItemId = itemId;
                item.Number = int.Parse(reward.Split(new char[]
                {
                    '&'
                })[1]);
                item.NameAndNumber = Tools.GetNameByDataId(itemId) + "X" + reward.Split(new char[]
                {
                    '&'
                })[1];
                item.IsHero = (Tools.GetDataIdType(reward.Split(new char[]
                {
                    '&'
                })[0], false) == DataIdType.Hero);
                item.Icon = Tools.GetIconByDataId(itemId);
                // Hero frame and background names take the item id's last character, so item
                // "10025" gets "head_box051a" and "head_box05b".
                if (item.IsHero)
                {
                    item.HeroBox = "head_box0" + itemId.Substring(itemId.Length - 1, 1) + "1a";
                    item.HeroBg = "head_box0" + itemId.Substring(itemId.Length - 1, 1) + "b";
                }
                item.BasePrice = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.oldprize);
                item.CurrentPrice = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.number);
                item.States = int.Parse(text3);
                if (int.Parse(text3) == 1)
                {
                    num++;
                }
                // States keeps the raw state number; IsReach is true only for state "2".
                item.IsReach = (text3 == "2");
            }
            // Whenever the VIP list has entries, the day is appended to VipMallFirstHadBuy unless
            // already present. That clears the VIP shop's dot for this day in BindRedPoint and
            // HasRedPoint.
            if (!PlayerPrefs.HasKey("VipMallFirstHadBuy"))
            {
                PlayerPrefs.SetString("VipMallFirstHadBuy", did);
            }
            else
            {
                string @string = PlayerPrefs.GetString("VipMallFirstHadBuy");
                if (!@string.Contains(did))
                {
                    PlayerPrefs.SetString("VipMallFirstHadBuy", @string + did);
                }
            }
        }
    }

    /// <summary>
    /// Tab 1 reads tab "1" entries through the shared binder.
    /// </summary>
    private void BindDailyBenefits(string did)
    {
        this.DailyBenefitsOrSelfMallBind(DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList, did, "1");
    }

    /// <summary>
    /// Tab 4 uses the same binder with tab "4", which also records purchases.
    /// </summary>
    private void BindSelfMall(string did)
    {
        this.DailyBenefitsOrSelfMallBind(DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList, did, "4");
    }

    /// <summary>
    /// Finds the entry whose tab matches and whose configured dayTime equals did, copies its
    /// prices, id and state into the context, and rebuilds RewardList from its reward. When several
    /// entries match, the last one wins. When none matches, BtnState and RewardList keep their
    /// previous values.
    /// </summary>
    private void DailyBenefitsOrSelfMallBind(List<object> lists, string did, string tab)
    {
        string reward = string.Empty;
        string text2 = string.Empty;
        for (int i = 0; i < lists.Count; i++)
        {
            Dictionary<string, object> benefit = lists[i] as Dictionary<string, object>;
            string id = benefit["id"].ToString();
            string entryTab = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.tab);
            if (entryTab == tab)
            {
                string dayTime = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.dayTime);
                if (dayTime == did)
                {
                    reward = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.reward);
                    this.sevenGoodMannersContext.BasePrice = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.oldprize);
                    this.sevenGoodMannersContext.CurrentPrice = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.number);
                    this.sevenGoodMannersContext.Ids = id;
                    text2 = benefit["state"].ToString();
                }
            }
        }
        if (!string.IsNullOrEmpty(text2))
        {
            this.sevenGoodMannersContext.BtnState = int.Parse(text2);
            // A self-price entry in state 1 adds the day to SelfPriceFirstHadBuy, so the shop's
            // dot stops showing for that day.
            if (tab == "4" && int.Parse(text2) == 1)
            {
                if (!PlayerPrefs.HasKey("SelfPriceFirstHadBuy"))
                {
                    PlayerPrefs.SetString("SelfPriceFirstHadBuy", did);
                }
                else
                {
                    string @string = PlayerPrefs.GetString("SelfPriceFirstHadBuy");
                    if (!@string.Contains(did))
                    {
                        PlayerPrefs.SetString("SelfPriceFirstHadBuy", @string + did);
                    }
                }
            }
        }
        // The reward string holds comma-separated "cid&amount" pairs: "101&5,202&1" yields two
        // rows, cid "101" with amount "5" and cid "202" with amount "1".
        if (!string.IsNullOrEmpty(reward))
        {
            this.sevenGoodMannersContext.RewardList.Clear();
            for (int j = 0; j < reward.Split(new char[]
			{
				','
			}).Length; j++)
            {
                string cid = reward.Split(new char[]
                {
                    ','
                })[j].Split(new char[]
                {
                    '&'
                })[0];
                string amount = reward.Split(new char[]
                {
                    ','
                })[j].Split(new char[]
                {
                    '&'
                })[1];
                Reward30Infor item;
                if (this.sevenGoodMannersContext.RewardList.Count > j)
                {
                    item = this.sevenGoodMannersContext.RewardList.GetItem(j);
                }
                else
                {
                    item = new Reward30Infor();
                    this.sevenGoodMannersContext.RewardList.Add(item);
                }
                item.cid = cid;
                item.RewardIcon = Tools.GetIconByDataId(cid);
                item.RewardNumber = amount;
                item.EquipName = Tools.GetNameByDataId(cid);
                item.EquipDescript = Tools.GetDesByDataId(cid);
                item.IsHero = (Tools.GetDataIdType(cid, false) == DataIdType.Hero);
            }
        }
    }

    /// <summary>
    /// Builds rows from entries with config tab "3", ordered by Tools.GetOrderListByState and
    /// marked State 3. The rows are handed with TeamList as target to Tools.DelayCopyContextList,
    /// run as a coroutine. With no tab "3" entries nothing changes.
    /// </summary>
    private void BindTeamOrEMYJData(List<object> lists, string did)
    {
        List<object> tasks = new List<object>();
        for (int i = 0; i < lists.Count; i++)
        {
            Dictionary<string, object> benefit = lists[i] as Dictionary<string, object>;
            string id = benefit["id"].ToString();
            string entryTab = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.tab);
            if (entryTab == "3")
            {
                tasks.Add(benefit);
            }
        }
        if (tasks.Count >= 1)
        {
            tasks = Tools.GetOrderListByState(tasks);
            List<DailyTaskItem> taskItems = new List<DailyTaskItem>();
            // When TeamList already holds more rows than there are tasks, surplus rows are removed
            // from the end. Five rows and three tasks removes indices 4 and 3.
            if (this.sevenGoodMannersContext.TeamList.Count > tasks.Count)
            {
                int count = this.sevenGoodMannersContext.TeamList.Count;
                for (int k = count - 1; k >= 0; k--)
                {
                    if (k >= tasks.Count)
                    {
                        this.sevenGoodMannersContext.TeamList.Remove(this.sevenGoodMannersContext.TeamList.GetItem(k));
                    }
                }
                this.OldTeamCount = tasks.Count;
            }
            for (int l = 0; l < tasks.Count; l++)
            {
                Dictionary<string, object> task = tasks[l] as Dictionary<string, object>;
                string taskId = task["id"].ToString();
                string state = task["state"].ToString();
                string target = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.number);
                string currNum = task["currNum"].ToString();
                DailyTaskItem dailyTaskItem = new DailyTaskItem();
                dailyTaskItem.Name = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.descript);
                dailyTaskItem.Guide = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.dropguide);
                dailyTaskItem.Sort = int.Parse(state);
                dailyTaskItem.Level = int.Parse(taskId);
                dailyTaskItem.State = 3;
                // States 0 and 3 show progress as currNum over the configured target, so currNum
                // "3" with target "5" gives 0.6 and "3/5". Other states hide the progress.
                if (int.Parse(state) == 0 || int.Parse(state) == 3)
                {
                    dailyTaskItem.Progress = float.Parse(currNum) / float.Parse(target);
                    dailyTaskItem.ShowProgress = true;
                    dailyTaskItem.ProgressDis = currNum + "/" + target;
                }
                else
                {
                    dailyTaskItem.ShowProgress = false;
                }
                string reward = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.reward);
                this.ShowTaskOrAchieveRewards(dailyTaskItem.AwardCollection, reward);
                taskItems.Add(dailyTaskItem);
            }
            base.StartCoroutine(Tools.DelayCopyContextList<DailyTaskItem>(taskItems, this.sevenGoodMannersContext.TeamList, 0));
            // Trims rows beyond the new task count, walking down from the old last index. With
            // OldTeamCount 5 and three tasks it removes index 4, then index 3.
            if (this.OldTeamCount > tasks.Count)
            {
                for (int m = 0; m < this.OldTeamCount; m++)
                {
                    if (m >= tasks.Count)
                    {
                        this.sevenGoodMannersContext.TeamList.Remove(this.sevenGoodMannersContext.TeamList.GetItem(this.OldTeamCount - 1 - m + tasks.Count));
                    }
                }
            }
            // Remembered so the next bind knows how many rows it may need to remove.
            this.OldTeamCount = tasks.Count;
        }
    }

    /// <summary>
    /// Same row building for entries with config tab "2", marked State 2 and handed to the
    /// coroutine with the EMYJ list as target. Unlike the tab "3" binder, it trims surplus rows
    /// only after starting the copy, using OldEMYJCount.
    /// </summary>
    private void BindEMYJData(List<object> lists, string did)
    {
        List<object> tasks = new List<object>();
        for (int i = 0; i < lists.Count; i++)
        {
            Dictionary<string, object> benefit = lists[i] as Dictionary<string, object>;
            string id = benefit["id"].ToString();
            string entryTab = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(id, SevenPrizeKey.tab);
            if (entryTab == "2")
            {
                tasks.Add(benefit);
            }
        }
        if (tasks.Count >= 1)
        {
            tasks = Tools.GetOrderListByState(tasks);
            List<DailyTaskItem> taskItems = new List<DailyTaskItem>();
            for (int j = 0; j < tasks.Count; j++)
            {
                Dictionary<string, object> task = tasks[j] as Dictionary<string, object>;
                string taskId = task["id"].ToString();
                string state = task["state"].ToString();
                string target = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.number);
                string currNum = task["currNum"].ToString();
                DailyTaskItem dailyTaskItem = new DailyTaskItem();
                dailyTaskItem.Name = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.descript);
                dailyTaskItem.Guide = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.dropguide);
                dailyTaskItem.Sort = int.Parse(state);
                dailyTaskItem.Level = int.Parse(taskId);
                dailyTaskItem.State = 2;
                if (int.Parse(state) == 0 || int.Parse(state) == 3)
                {
                    dailyTaskItem.Progress = float.Parse(currNum) / float.Parse(target);
                    dailyTaskItem.ShowProgress = true;
                    dailyTaskItem.ProgressDis = currNum + "/" + target;
                }
                else
                {
                    dailyTaskItem.ShowProgress = false;
                }
                string reward = DataSingleton<SevenPrizeMgr>.instance._GetValueByPropertyName(taskId, SevenPrizeKey.reward);
                this.ShowTaskOrAchieveRewards(dailyTaskItem.AwardCollection, reward);
                taskItems.Add(dailyTaskItem);
            }
            base.StartCoroutine(Tools.DelayCopyContextList<DailyTaskItem>(taskItems, this.sevenGoodMannersContext.EMYJ, 0));
            // Removes rows past the new count from the highest index down, then records the count
            // for the next bind.
            if (this.OldEMYJCount > tasks.Count)
            {
                for (int k = 0; k < this.OldEMYJCount; k++)
                {
                    if (k >= tasks.Count)
                    {
                        this.sevenGoodMannersContext.EMYJ.Remove(this.sevenGoodMannersContext.EMYJ.GetItem(this.OldEMYJCount - 1 - k + tasks.Count));
                    }
                }
            }
            this.OldEMYJCount = tasks.Count;
        }
    }

    /// <summary>
    /// Tab 2 binder over the shared DailyBenefitsList.
    /// </summary>
    private void BindEMYJData(string did)
    {
        this.BindEMYJData(DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList, did);
    }

    /// <summary>
    /// Tab 3 binder over the shared DailyBenefitsList.
    /// </summary>
    private void BindTeamData(string did)
    {
        this.BindTeamOrEMYJData(DataSingleton<SevenPrizeMgr>.instance.DailyBenefitsList, did);
    }

    /// <summary>
    /// Rebuilds a reward icon collection from comma-separated "cid&amp;amount" pairs. The value "0"
    /// means no rewards and leaves the collection empty. Each item shows a tip while pressed and
    /// hides it on release.
    /// </summary>
    private void ShowTaskOrAchieveRewards(Collection<BaseItemContext> collection, string str3)
    {
        collection.Clear();
        if (!(str3 == "0"))
        {
            string[] entries = str3.Split(new char[]
            {
                ','
            });
            for (int i = 0; i < entries.Length; i++)
            {
                string[] parts = entries[i].Split(new char[]
                {
                    '&'
                });
                BaseItemContext baseItemContext = new BaseItemContext();
                baseItemContext.CID = parts[0];
                baseItemContext.Amount = parts[1];
                baseItemContext.press = new BaseItemContext.OnPress(this.OnPressItem);
                baseItemContext.pressUp = new Action(this.OnPressUpItem);
                collection.Add(baseItemContext);
            }
        }
    }

    /// <summary>
    /// Shows the press tip above the pressed item for its CID.
    /// </summary>
    public void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// Hides the tip opened by OnPressItem.
    /// </summary>
    public void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
