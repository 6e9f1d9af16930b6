/*
 * Drives the gold-diamond draw page. When the page opens, it computes the activity's end time and
 * fills the shared BaccaratContent with three draw-count options, the prize slots and up to 15 win
 * records. A "BaccaratDrawReward" message carrying extraction and raffle lists starts a wheel
 * animation. Update advances it one slot per step, lands on the slot encoded in each raffle entry,
 * and then prepends that extraction to the record list. IsDrawing locks the page's buttons until
 * the animation ends, and StopStep pauses the wheel while the big-reward popup is open. Update
 * also refreshes the countdown every second and rebinds once the activity ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageBaccarat : TweenPage
{
    BaccaratContent baccaratContent;
    public UIScrollView uv;
	// Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        // The page registers itself on MainPageMgr's context. BaccaratContent, BaccaratSelectInfor
        // and BaccaratBigRewardContext reach it there to read IsDrawing, clear StopStep and call
        // SetSelectData.
        baccaratContent = MonoSingleton<MainPageMgr>.instance.Context.baccaratContent;
        MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat = this;
        // Each listener added here is removed in OnDestroy with the same method, so the two must
        // stay paired.
        Messenger<List<object>, List<object>>.AddListener("BaccaratDrawReward", BaccaratDrawReward); 
        Messenger.AddListener("BaccaratRechargetDiamous", BaccaratRechargetDiamous); 


    }

    void OnDestroy()
    {
        Messenger<List<object>, List<object>>.RemoveListener("BaccaratDrawReward", BaccaratDrawReward);
        Messenger.RemoveListener("BaccaratRechargetDiamous", BaccaratRechargetDiamous);   
    }

    int turnTime = 0;
    /// <summary>
    /// Seconds per wheel step: 0.1 for a single raffle entry and 0.005 for several. Update also
    /// compares it with 0.1f to tell which mode is running.
    /// </summary>
    float TimeScale;

    object lastRaffle;

    /// <summary>
    /// stepNumber counts the steps still to run, and Index is the slot lit on the next step,
    /// cycling from 0 to 15.
    /// </summary>
    int stepNumber;
    int Index;


    /// <summary>
    /// StopStep freezes only the wheel in Update, while the countdown keeps running. It is set when
    /// a gold-diamond prize lands and cleared by BaccaratBigRewardContext.ClosePlane.
    /// </summary>
    [HideInInspector]
    public bool StopStep = false;
    /// <summary>
    /// Set by BaccaratDrawReward and cleared when stepNumber reaches zero. While it is false,
    /// Update does no wheel work.
    /// </summary>
    [HideInInspector]
    public bool BeginDraw = false;
    /// <summary>
    /// 0-based target slot from the head raffle entry, or -1 when there is none.
    /// </summary>
    int CurrentIndex = 0;
    /// <summary>
    /// 是否继续抽奖
    /// </summary>
    public bool IsDrawing =false;
    /// <summary>
    /// Per-draw queues: ExtractList and RaffleList lose their head entry at each landing, while
    /// ExtractListAll keeps every extraction for lookup by rewardIndex.
    /// </summary>
    List<object> ExtractList =new List<object>();
    List<object> ExtractListAll = new List<object>();
    List<object> RaffleList = new List<object>();
    DateTime endTime;
    DateTime StartTime;
    /// <summary>
    /// Arms the wheel for one draw result. Example with one raffle entry whose raffleIndex ends in
    /// "07": stepNumber = 32 + 7 = 39 and CurrentIndex = 6. Index reaches 6 on steps 7, 23 and 39,
    /// but only the last leaves stepNumber (0) at most 15. So the wheel turns two full laps of 16
    /// and stops on slot 6.
    /// </summary>
    void BaccaratDrawReward(List<object> extractList, List<object> raffleList)
    {
        turnTime = 0;
        if (raffleList.Count == 1)
        {
            TimeScale = 0.1f;
            stepNumber = 32 + GetLastStep(raffleList); ;
        }
        else
        {
            TimeScale = 0.005f;
            stepNumber = 16 + GetLastStep(raffleList);
        }
        // This is the same list object the message carried, not a copy, so the removals in Update
        // also shrink the sender's list; ExtractListAll is filled separately to keep every entry.
        this.ExtractList = extractList;
        ExtractListAll.Clear();
        for (int i = 0; i < extractList.Count;i++)
        {
            ExtractListAll.Add(extractList[i]);
        }
        this.RaffleList = raffleList;
        Index = 0;
        rewardIndex = 0;
        CurrentIndex = GeFirstIndex(raffleList);
        BeginDraw = true;
    }

    /// <summary>
    /// Reads the last two characters of the final entry's raffleIndex as a number: "...12" gives
    /// 12, and an empty raffleIndex gives 0. The list must be non-empty, and a value shorter than
    /// two characters makes Substring throw.
    /// </summary>
    int GetLastStep(List<object> Datas)
    {
        int Step = 0;
        Dictionary<string, object> de = Datas[Datas.Count - 1] as Dictionary<string, object>;
        if (!String.IsNullOrEmpty(de["raffleIndex"].ToString()))
        {
            Step = int.Parse(de["raffleIndex"].ToString().Substring(de["raffleIndex"].ToString().Length - 2, 2));
        }
        return Step;
    }

    /// <summary>
    /// Does the same two-digit read on the first entry, minus one to give a 0-based slot: "...01"
    /// gives 0. It returns -1 for an empty list or an empty raffleIndex, and Update then matches no
    /// slot.
    /// </summary>
    int GeFirstIndex(List<object> Datas)
    {
        int Step = -1;
        if (Datas.Count >= 1)
        {
            Dictionary<string, object> de = Datas[0] as Dictionary<string, object>;
            if (!String.IsNullOrEmpty(de["raffleIndex"].ToString()))
            {
                Step = int.Parse(de["raffleIndex"].ToString().Substring(de["raffleIndex"].ToString().Length - 2, 2)) - 1;
            }
        }
        return Step;
    }

    void BaccaratRechargetDiamous()//钻石直接充值
    {
        baccaratContent.HasGotDiamous = true;
    }



    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Clearing IsDrawing on every open unlocks the buttons even when an earlier animation did
        // not run to its end.
        IsDrawing = false;
        long time = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_goldDiam").starttime;
        double skiptime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_goldDiam").time;
        // StartTime is the Unix epoch in local time. starttime and the server time are
        // milliseconds added to it, and the activity's time value is a number of days.
        StartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)); 
        DateTime _time = StartTime.AddMilliseconds(time);
        endTime = _time.AddDays(skiptime);
        // The end moves back to midnight of the day before the computed end. For example, a start
        // plus duration landing at 15:00 on some day gives 00:00 of the previous day.
        endTime = endTime.Date.AddDays(-1);
        SetActivityTime();
        // BindSelectData must run before BindBaccaratData, which resets CostDiamous to the
        // one-draw cost that matches the count "1" chosen here.
        BindSelectData();
        BindBaccaratData();
        if (uv)
        {
            uv.ResetPosition();
        }
    }

    /// <summary>
    /// A positive remaining span keeps ActivityOver false, and zero or negative marks it over. The
    /// span's day, hour, minute and second parts fill the localized countdown text.
    /// </summary>
    void SetActivityTime()
    {
        DateTime _time = StartTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        TimeSpan time = endTime - _time;
        if (time.Ticks > 0)
        {
            baccaratContent.ActivityOver = false;
        }
        else
        {
            baccaratContent.ActivityOver = true;
        }
        baccaratContent.ActivityTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}小时{2}分{3}秒", time.Days, time.Hours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// Rebuilds the three options with ids "1" to "3", selects only the first, and resets the draw
    /// count to "1".
    /// </summary>
    void BindSelectData()
    {
        baccaratContent.SelectList.Clear();
        for (int i = 1; i <= 3; i++)
        {

            BaccaratSelectInfor selectData = new BaccaratSelectInfor();
            selectData.SeletId = i.ToString();
            if (i == 1)
            {
                selectData.Selected = true;
            }
            else
            {
                selectData.Selected = false;
            }
            baccaratContent.SelectList.Add(selectData);
        }
        baccaratContent.SeletNumber = "1";
    }

    /// <summary>
    /// 选取的次数
    /// </summary>
    public void SetSelectData(string SelectNumber)
    {
        // The selection is rewritten only when the clicked option is not already selected, so
        // clicking the selected one leaves it on.
        bool IsSelect = false;
        for (int i = 0; i < baccaratContent.SelectList.Count; i++)
        {
            if (baccaratContent.SelectList.GetItem(i).SeletId == SelectNumber)
            {
                IsSelect = baccaratContent.SelectList.GetItem(i).Selected;
            }
        }
        if (!IsSelect)
        {
            for (int i = 0; i < baccaratContent.SelectList.Count; i++)
            {
                if (baccaratContent.SelectList.GetItem(i).SeletId == SelectNumber)
                {
                    baccaratContent.SelectList.GetItem(i).Selected = true;
                }
                else
                {
                    baccaratContent.SelectList.GetItem(i).Selected = false;
                }
            }
        }
        // Option ids map to draw counts 1, 10 and 50. An unknown id keeps the previous count but
        // still recomputes the cost below.
        switch (SelectNumber)
        {
            case "1":
                baccaratContent.SeletNumber = "1";
                break;
            case "2":
                baccaratContent.SeletNumber = "10";
                break;
            case "3":
                baccaratContent.SeletNumber = "50";
                break;
            default:
                break;
        }
        // Cost is the per-draw constant times the count: a constant of 20 with option "2" gives 20
        // × 10 = 200.
        baccaratContent.CostDiamous = ((int)DataSingleton<ConstantMgr>.instance.GetValue("goldDiam_extract_cost_diam") * int.Parse(baccaratContent.SeletNumber)).ToString();
    }

    [HideInInspector]
    public string CurrentSelectState = string.Empty;

    public override bool OnClickMask()
    {
        return false;
    }
    void BindBaccaratData()
    {
        SetActivityTime();
        // This flag is true while Update should keep ticking the countdown. It is reset here and
        // set again below from BaccaratIsLastDay, where "1" stops the countdown and marks the
        // activity over.
        IsActivityOver = true;
        StopStep = false;

        string activityId = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_goldDiam").activityId;
        baccaratContent.tipsID = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityId, RaffleKey.price).Split('&')[0];
        baccaratContent.CostDiamous = ((int)DataSingleton<ConstantMgr>.instance.GetValue("goldDiam_extract_cost_diam")).ToString();
        baccaratContent.DrawEffect = string.Empty;

        baccaratContent.SelfGoldDiamous = DataSingleton<ActivityRewardMgr>.instance.BaccaratCurrentJz;
        // HasGotDiamous is true only when the stored current value is exactly "0".
        if (DataSingleton<ActivityRewardMgr>.instance.BaccaratCurrentJz == "0")
        {
            baccaratContent.HasGotDiamous = true;
        }
        else
        {
            baccaratContent.HasGotDiamous = false;
        }
        baccaratContent.GoldDiamous = DataSingleton<ActivityRewardMgr>.instance.BaccaratTotalJZ;
        baccaratContent.PeriodNumber = DataSingleton<ActivityRewardMgr>.instance.BaccaratPeriod;
        baccaratContent.ActivityOver = DataSingleton<ActivityRewardMgr>.instance.BaccaratIsLastDay == "1" ? true : false;
        IsActivityOver = DataSingleton<ActivityRewardMgr>.instance.BaccaratIsLastDay == "1" ? false : true;


        string bags = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityId, RaffleKey.bags1); ;
        List<object> RaffleDataList = new List<object>();
        // Prize slots are the raffle items whose bags value equals the activity's bags1, taken in
        // the dictionary's enumeration order.
        foreach (KeyValuePair<string, Dictionary<string, string>> kp in DataSingleton<RaffleItemMgr>.instance.IdDataDic)
        {
            if (kp.Value[RaffleItemKey.bags.ToString()] == bags)
            {
                RaffleDataList.Add(kp.Value);
            }
        }
        for (int i = 0; i < RaffleDataList.Count; i++)
        {
            Dictionary<string, string> data = RaffleDataList[i] as Dictionary<string, string>;
            UserDrawRewardInfor newdata = null;
            // Existing slot objects are reused by position and new ones are appended. Surplus
            // slots from an earlier bind stay in the list.
            if (i < baccaratContent.ItemList.Count)
            {
                newdata = baccaratContent.ItemList.GetItem(i);
            }
            else
            {
                newdata = new UserDrawRewardInfor();
                baccaratContent.ItemList.Add(newdata);
            }
            // item reads "id&amount". IndexId takes the two characters at positions 3 and 4 of the
            // raffle item id, so that id needs at least five characters.
            string itemTmp = data[RaffleItemKey.item.ToString()];
            newdata.RewardIcon = Tools.GetIconByDataId(itemTmp.Split('&')[0]);
            newdata.cid = itemTmp.Split('&')[0];
            newdata.CurrentSate = false;
            newdata.IndexId = int.Parse(data[RaffleItemKey.id.ToString()].Substring(3, 2));


            // For cid "28", the amount is shown with a percent sign.
            if (newdata.cid == "28")
            {
                newdata.RewardNumber = itemTmp.Split('&')[1] + "%";
            }
            else
            {
                newdata.RewardNumber = itemTmp.Split('&')[1];
            }

            newdata.Effect1 = string.Empty;
            newdata.Effect2 = string.Empty;
        }
        int TempCount = 0;
        // At most the first 15 entries of BaccaratRewardList are shown. The loop walks them from
        // the highest index down, so the rows come out in reverse list order.
        if (DataSingleton<ActivityRewardMgr>.instance.BaccaratRewardList.Count >= 15)
        {
            TempCount = 15;
        }
        else
        {
            TempCount = DataSingleton<ActivityRewardMgr>.instance.BaccaratRewardList.Count;
        }
        List<BJLRewardRcordInfor> TempPayCountDetailDatas = new List<BJLRewardRcordInfor>();
        for (int i = TempCount-1; i >= 0;i-- )
        {
            Dictionary<string, object> data = DataSingleton<ActivityRewardMgr>.instance.BaccaratRewardList[i] as Dictionary<string, object>;
            BJLRewardRcordInfor newdata = new BJLRewardRcordInfor();
            newdata.UserName = data["userName"].ToString();
            string d = data["item"].ToString();
            // Gold-diamond items read "id&percent&amount" and show as percent, "%", the item name
            // and the amount in parentheses. Other items show as name, "  X ", amount.
            if (DataSingleton<RaffleItemMgr>.instance.IsGoldDiamond(d.Split('&')[0]))
            {
                newdata.GoodName = d.Split('&')[1] + "%" + Tools.GetNameByDataId(d.Split('&')[0]) + "(" + d.Split('&')[2] + "金钻)";
            }
            else
            {
                newdata.GoodName = Tools.GetNameByDataId(d.Split('&')[0]) + "  X " + d.Split('&')[1];
            }
            TempPayCountDetailDatas.Add(newdata);
        }
        int TempTempCount = TempPayCountDetailDatas.Count;
        // Rows past the new count are removed from the end before the delayed copy starts.
        if (baccaratContent.RewardRecordList.Count > TempTempCount)
        {
            int realCount = baccaratContent.RewardRecordList.Count;
            for (int i = realCount-1; i >TempTempCount-1; i--)
            {
                baccaratContent.RewardRecordList.Remove(baccaratContent.RewardRecordList.GetItem(i));
            }
        }
        StartCoroutine(Tools.DelayCopyContextList<BJLRewardRcordInfor>(TempPayCountDetailDatas, baccaratContent.RewardRecordList, 0));
        // TempDatas is the rolling source for record rows during draws, and it gets the same first
        // 15 entries, appended from index 14 down.
        for (int i = 14; i >= 0; i--)
        {
            if (DataSingleton<ActivityRewardMgr>.instance.BaccaratRewardList.Count > i)
            {
                TempDatas.Add(DataSingleton<ActivityRewardMgr>.instance.BaccaratRewardList[i]);
            }

        }
      
    }
    List<object> TempDatas = new List<object>();
    /// <summary>
    /// 是否活动结束
    /// </summary>
    bool IsActivityOver = true;
    float TempTime = 0;
    void Update()
    {
        // The countdown is refreshed once per second of accumulated frame time. When
        // SetActivityTime flags the activity over, the page rebinds once and the countdown stops.
        if (IsActivityOver)
        {
            TempTime += Time.deltaTime;
            if (TempTime >= 1)
            {
                SetActivityTime();
                TempTime = 0;
            }
            if (baccaratContent.ActivityOver)
            {
                BindBaccaratData();
                IsActivityOver = false;
            }

        }
        // Returning here pauses only the wheel, since the countdown above has already run this
        // frame.
        if (StopStep)
        {
            return;
        }
        if (BeginDraw)
        {
            baccaratContent.DrawEffect = "1";
            if (stepNumber > 0)
            {
                Dtemp += Time.deltaTime;
                // Dtemp is zeroed after each step, so a frame advances at most one step. At 0.005
                // s, that means about one slot per frame.
                if (Dtemp >= TimeScale)
                {
                    Dtemp = 0;
                    stepNumber--;
                    // Lights only slot Index; the loop assumes ItemList holds at least 16 slots.
                    for (int i = 0; i < 16; i++)
                    {
                        if (i == Index)
                        {
                            baccaratContent.ItemList.GetItem(i).CurrentSate = true;
                        }
                        else
                        {
                            baccaratContent.ItemList.GetItem(i).CurrentSate = false;
                        }

                    }

                   

                    // In multi-raffle mode, the target is re-read from the head entry every step,
                    // so it follows RaffleList after each landing. In single mode, it stays as set
                    // in BaccaratDrawReward.
                    if (TimeScale != 0.1f)
                    {
                        CurrentIndex = GeFirstIndex(RaffleList);
                    }

                    if (CurrentIndex != -1 && Index == CurrentIndex)
                    {
                        // Passing the target counts as a landing only in the final lap, when at
                        // most 15 steps remain.
                        if (stepNumber <= 15)
                        {
                            // Emptying Effect2 first makes the bound value change even if it
                            // already held "1".
                            baccaratContent.ItemList.GetItem(Index).Effect2 = string.Empty;
                            baccaratContent.ItemList.GetItem(Index).Effect2 = "1";
                            Dictionary<string, object> dia = RaffleList[0] as Dictionary<string, object>;
                            Dictionary<string, object> diaa = ExtractListAll[rewardIndex] as Dictionary<string, object>;
                            // A gold-diamond extraction pauses the wheel through StopStep. It
                            // stores the item's third '&' part as bigRewards and opens the
                            // big-reward popup with the second part.
                            if (DataSingleton<RaffleItemMgr>.instance.IsGoldDiamond(diaa["item"].ToString().Split('&')[0]))
                            {
                                StopStep = true;
                                DataSingleton<ActivityRewardMgr>.instance.bigRewards = diaa["item"].ToString().Split('&')[2];
                                MonoSingleton<MainPageMgr>.instance.BringPageBaccaratBigReward(true, diaa["item"].ToString().Split('&')[1]);
                            }
                            // rewardIndex counts landings, so it walks ExtractListAll in order.
                            rewardIndex++;
                        }

                        baccaratContent.SelfGoldDiamous = DataSingleton<ActivityRewardMgr>.instance.BaccaratCurrentJz;

                        if (TimeScale == 0.1f)
                        {
                            if (stepNumber <= 15)
                            {
                                List<object> NewDa = new List<object>();
                                // New records are prepended after the 15th is dropped, so
                                // TempDatas holds at most 15 entries with the newest extraction at
                                // index 0.
                                if (TempDatas.Count >= 15)
                                {
                                    TempDatas.RemoveAt(14);
                                }
                                if (ExtractList.Count >= 1)
                                {
                                    NewDa.Add(ExtractList[0]);
                                }
                                for (int i = 0; i < TempDatas.Count; i++)
                                {
                                    NewDa.Add(TempDatas[i]);
                                }
                                TempDatas = NewDa;
                                for (int i = 0; i < NewDa.Count; i++)
                                {
                                    Dictionary<string, object> data = NewDa[i] as Dictionary<string, object>;
                                    BJLRewardRcordInfor newdata = null;
                                    // Rows are rewritten in place from NewDa. Dropping row 14 when
                                    // 15 exist keeps RewardRecordList at 15 rows at most.
                                    if (baccaratContent.RewardRecordList.Count >= 15)
                                    {
                                        baccaratContent.RewardRecordList.Remove(baccaratContent.RewardRecordList.GetItem(14));
                                    }
                                    if (i < baccaratContent.RewardRecordList.Count)
                                    {
                                        newdata = baccaratContent.RewardRecordList.GetItem(i);
                                    }
                                    else
                                    {
                                        newdata = new BJLRewardRcordInfor();
                                        baccaratContent.RewardRecordList.Add(newdata);
                                    }

                                    newdata.UserName = data["userName"].ToString();
                                    string d = data["item"].ToString();
                                    if (DataSingleton<RaffleItemMgr>.instance.IsGoldDiamond(d.Split('&')[0]))
                                    {
                                        newdata.GoodName = d.Split('&')[1] + "%" + Tools.GetNameByDataId(d.Split('&')[0]) + "(" + d.Split('&')[2] + "金钻)";
                                    }
                                    else
                                    {
                                        newdata.GoodName = Tools.GetNameByDataId(d.Split('&')[0]) + "  X " + d.Split('&')[1];
                                    }
                                }
                                if (ExtractList.Count >= 1)
                                {
                                    ExtractList.RemoveAt(0);
                                }
                                if (uv)
                                {
                                     uv.ResetPosition();
                                }
                                
                                // Consumes the head raffle entry. The next entry gets 16 more
                                // steps plus the two-digit value of the last entry, and zero steps
                                // ends the draw.
                                RaffleList.RemoveAt(0);
                                if (RaffleList.Count > 0)
                                {
                                    stepNumber = 16 + GetLastStep(RaffleList);
                                }
                                else
                                {
                                    stepNumber = 0;
                                }
                            }

                        }
                        else
                        {
                            // The same record update and raffle advance as the single-raffle
                            // branch.
                            if (stepNumber <= 15)
                            {
                                List<object> NewDa = new List<object>();
                                if (TempDatas.Count >= 15)
                                {
                                    TempDatas.RemoveAt(14);
                                }
                                if (ExtractList.Count >= 1)
                                {
                                    NewDa.Add(ExtractList[0]);
                                }
                                for (int i = 0; i < TempDatas.Count; i++)
                                {
                                    NewDa.Add(TempDatas[i]);
                                }
                                TempDatas = NewDa;
                                for (int i = 0; i < NewDa.Count; i++)
                                {
                                    Dictionary<string, object> data = NewDa[i] as Dictionary<string, object>;
                                    BJLRewardRcordInfor newdata = null;
                                    if (baccaratContent.RewardRecordList.Count >= 15)
                                    {
                                        baccaratContent.RewardRecordList.Remove(baccaratContent.RewardRecordList.GetItem(14));
                                    }
                                    if (i < baccaratContent.RewardRecordList.Count)
                                    {
                                        newdata = baccaratContent.RewardRecordList.GetItem(i);
                                    }
                                    else
                                    {
                                        newdata = new BJLRewardRcordInfor();
                                        baccaratContent.RewardRecordList.Add(newdata);
                                    }

                                    newdata.UserName = data["userName"].ToString();
                                    string d = data["item"].ToString();
                                    if (DataSingleton<RaffleItemMgr>.instance.IsGoldDiamond(d.Split('&')[0]))
                                    {
                                        newdata.GoodName = d.Split('&')[1] + "%" + Tools.GetNameByDataId(d.Split('&')[0]) + "(" + d.Split('&')[2] + "金钻)";
                                    }
                                    else
                                    {
                                        newdata.GoodName = Tools.GetNameByDataId(d.Split('&')[0]) + "  X " + d.Split('&')[1];
                                    }
                                }
                                if (ExtractList.Count >= 1)
                                {
                                    ExtractList.RemoveAt(0);
                                }
                                if (uv)
                                {
                                    uv.ResetPosition();
                                }
                                RaffleList.RemoveAt(0);
                                if (RaffleList.Count > 0)
                                {
                                    stepNumber = 16 + GetLastStep(RaffleList);
                                }
                                else
                                {
                                    stepNumber = 0;
                                }
                            }
                        }
                    }
                    // Index wraps from 15 back to 0, giving 16 slots.
                    Index++;
                    if (Index == 16)
                    {
                        Index = 0;
                    }
                }
            }
            else
            {
                // Once all steps are spent, the totals are refreshed from ActivityRewardMgr and
                // IsDrawing is cleared, which unlocks the BaccaratContent buttons.
                baccaratContent.PeriodNumber = DataSingleton<ActivityRewardMgr>.instance.BaccaratPeriod;
                baccaratContent.SelfGoldDiamous = DataSingleton<ActivityRewardMgr>.instance.BaccaratCurrentJz;
                baccaratContent.GoldDiamous = DataSingleton<ActivityRewardMgr>.instance.BaccaratTotalJZ;
                BeginDraw = false;
                IsDrawing = false;
                baccaratContent.DrawEffect = string.Empty;
            }
        }
    }
    /// <summary>
    /// Dtemp accumulates frame time between steps, and rewardIndex is reset by BaccaratDrawReward.
    /// </summary>
    float Dtemp = 0;
    int rewardIndex = 0;
}
