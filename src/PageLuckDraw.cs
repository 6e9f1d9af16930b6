/*
 * Runs a spin-the-wheel raffle over ten reward slots. BindReward runs when the page is brought in
 * or on "rebrushLuckDraw", and rebuilds the slot list, the weighted pick table and the
 * recent-winner list from the raffle managers. The "AcitivityLuckDraw" message picks the winning
 * slot and arms the spin: a nonzero bag value forces the reward when CDataNumber is 0 or 9, and
 * otherwise the pick is by weight. Update then moves a highlight one slot per interval until it
 * lands on the winner. A coroutine then marks that reward and sends request "8894". The pick reads
 * Ldml and LDIL, so BindReward must have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PageLuckDraw : ChildTweenPage
{
    /// <summary>
    /// Created and bound to itemData in OnAwake. Its RewardList and ShowUserRewardList hold what
    /// the page shows.
    /// </summary>
    LuckDrawContext luckDrawContext;
    public UIScrollView usv;
    /// <summary>
    /// Set by AcitivityLuckDraw and cleared when the spin ends. UpdateLuckDraw does nothing while
    /// it is false.
    /// </summary>
    bool BeginLuckDraw = false;
    public bool IsLuckDrawing = false;
    int CurrentReIndex = 0;
    /// <summary>
    /// Number of highlight steps in a whole spin: one full pass over LDIL plus ReachJeepStep. With
    /// ten slots and the winner at index 3, ReachJeepStep is 4 and the spin takes 14 steps.
    /// </summary>
    int TotalJeepStep = 0;
    /// <summary>
    /// The winner's slot index plus one. The pick methods set it, and it is not reset between
    /// draws.
    /// </summary>
    int ReachJeepStep = 0;
    /// <summary>
    /// Time gathered since the last step. It is reset to 0 on every step.
    /// </summary>
    float THoldUI = 0;
    int CurrentRunStep = 0;
    /// <summary>
    /// Step intervals in seconds. TempHoldUI is used for the fast first steps and RunUI for the
    /// slower rest.
    /// </summary>
    float TempHoldUI = 0.05f;
    float RunUI = 0.15f;
    /// <summary>
    /// All ten slots in display order. The spin cycles through this list by CRewardIndex.
    /// </summary>
    private List<LuckDrawItem> LDIL = new List<LuckDrawItem>();
    /// <summary>
    /// Only slots with a positive rate. Each keeps its slot position in Index, so a weighted pick
    /// maps back to a position in LDIL.
    /// </summary>
    private List<LuckDrawModel> Ldml = new List<LuckDrawModel>();
    private string CurrentRewardID = string.Empty;
    private float RHoldTime = 0.1f;
    /// <summary>
    /// Next LDIL position to highlight. It wraps to 0 at LDIL.Count.
    /// </summary>
    private int CRewardIndex = 0;

    public override void OnAwake()
    {
        luckDrawContext = new LuckDrawContext();
        itemData.SetContext(luckDrawContext);
        // Registers this page so other code can reach it through MainPageMgr's context.
        MonoSingleton<MainPageMgr>.instance.Context.pageLuckDraw = this;

        Messenger.AddListener("AcitivityLuckDraw", AcitivityLuckDraw);
        Messenger.AddListener("rebrushLuckDraw", BindReward);
    }

    void OnDestroy()
    {
        // Removes the same two listeners that OnAwake added, so neither message reaches a
        // destroyed page.
        Messenger.RemoveListener("AcitivityLuckDraw", AcitivityLuckDraw);
        Messenger.RemoveListener("rebrushLuckDraw", BindReward);
    }

    void AcitivityLuckDraw()
    {
        BeginLuckDraw = true;
        string activityId = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_raffle").activityId;
        string bag1 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityId, RaffleKey.bags1.ToString());
        string bag2 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityId, RaffleKey.bags2.ToString());
        string bag3 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityId, RaffleKey.bags3.ToString());

        // CDataNumber 0 checks bag3 and CDataNumber 9 checks bag2. A nonzero bag value takes the
        // reward from FirstOrTenthGetReward instead of the weighted pick, and every other count
        // always uses the weighted pick. int.Parse throws if the bag value is not a number.
        switch (DataSingleton<RaffleItemMgr>.instance.CDataNumber)
        {
            case 0: if (int.Parse(bag3) == 0) { InitLuckDraw(); } else { string r0 = DataSingleton<RaffleItemMgr>.instance.FirstOrTenthGetReward(bag1, bag3, true); InitLuckDrawData(r0); } break;
            case 9: if (int.Parse(bag2) == 0) { InitLuckDraw(); } else { string r1 = DataSingleton<RaffleItemMgr>.instance.FirstOrTenthGetReward(bag1, bag2, false); InitLuckDrawData(r1); } break;
            default: InitLuckDraw(); break;
        }

        // Runs after the pick so that ReachJeepStep is current. The added LDIL.Count gives one
        // full lap before the highlight lands.
        TotalJeepStep = (LDIL.Count + ReachJeepStep);
    }

    void InitLuckDrawData(string RewardIDs)
    {
        // Looks up the slot that holds the given reward so the spin lands on it. Only
        // positive-rate slots in Ldml are searched.
        for (int i = 0; i < Ldml.Count; i++)
        {
            if (Ldml[i].RewardID == RewardIDs)
            {
                CurrentReIndex = Ldml[i].Index;
                ReachJeepStep = Ldml[i].Index + 1;
                break;
            }
        }
        CurrentRewardID = RewardIDs;
    }

    void InitLuckDraw()
    {
        // Weighted pick: sum all rates, draw an int in [0, sum), and take the first slot whose
        // running total exceeds the draw. With rates 10, 30 and 60 the sum is 100, and a draw of
        // 25 passes 10 and stops at 40, so the second slot wins.
        int TempValue = 0;
        for (int i = 0; i < Ldml.Count; i++)
        {
            TempValue += Ldml[i].RewardRate;
        }

        // With int arguments, Random.Range excludes the maximum, so each slot wins with
        // probability rate divided by sum.
        int TempRandomNumber = UnityEngine.Random.Range(0, TempValue);
        int TempCount = 0;
        for (int i = 0; i < Ldml.Count; i++)
        {
            TempCount += Ldml[i].RewardRate;
            if (TempRandomNumber < TempCount)
            {
                CurrentRewardID = Ldml[i].RewardID;
                CurrentReIndex = Ldml[i].Index;
                ReachJeepStep = Ldml[i].Index + 1;
                break;
            }
        }
    }

    void UpdateLuckDraw()
    {
        // A spin runs while CurrentRunStep has not passed TotalJeepStep, and at most one step is
        // taken per frame.
        if (BeginLuckDraw)
        {
            //快速运行状态
            if (TotalJeepStep >= CurrentRunStep)
            {
                THoldUI += Time.deltaTime;
                // Steps taken while CurrentRunStep is 0 to 8 use the fast interval. So the first
                // nine highlights are fast and the rest wait RunUI.
                if (CurrentRunStep <= 8)
                {
                    if (THoldUI >= TempHoldUI)
                    {
                        CurrentRunStep++;
                        THoldUI = 0;

                        // The index wraps before it is used, so the highlight loops over LDIL.
                        // Step k highlights position k mod LDIL.Count, and the last step,
                        // TotalJeepStep - 1, lands on ReachJeepStep - 1, which is the winner's
                        // index. With 14 steps and ten slots, the last highlight is position 3.
                        if (CRewardIndex == LDIL.Count)
                            CRewardIndex = 0;

                        ChangeSelectState(LDIL[CRewardIndex].RewardID);

                        CRewardIndex++;
                    }
                }
                else //慢速运行状态
                {
                    if (THoldUI >= RunUI)
                    {
                        CurrentRunStep++;
                        THoldUI = 0;

                        if (CRewardIndex == LDIL.Count)
                            CRewardIndex = 0;

                        ChangeSelectState(LDIL[CRewardIndex].RewardID);

                        CRewardIndex++;
                    }                                        
                }

                // End of spin: the counters reset for the next draw, then the winner is revealed
                // and claimed.
                if (TotalJeepStep == CurrentRunStep)
                {
                    BeginLuckDraw = false;
                    CurrentRunStep = 0;
                    CRewardIndex = 0;
                    StartCoroutine(WaitorSendReward(0));
                }
            }
        }
    }

    IEnumerator WaitorSendReward(float WTime)
    {
        // Only the entry with the winning ID gets ShowReward. All other entries are cleared.
        for (int i = 0; i < (luckDrawContext.RewardList.Count); i++)
        {
            if (luckDrawContext.RewardList.GetItem(i).RewardID == CurrentRewardID)
                luckDrawContext.RewardList.GetItem(i).ShowReward = true;
            else
                luckDrawContext.RewardList.GetItem(i).ShowReward = false;
        }

        yield return new WaitForSeconds(WTime);

        // Request "8894" carries isGet 1 and the winning reward ID.
        Dictionary<string, object> SendValue = new Dictionary<string, object>();
        SendValue.Add("isGet", 1);
        SendValue.Add("id", CurrentRewardID);

        MonoSingleton<HttpRequestControl>.instance.SendRequest("8894", SendValue, true);
    }

    public void ChangeSelectState(string RewardIds)
    {
        // Every entry with a matching ID gets state 2, which marks it as highlighted. All other
        // entries get state 1.
        for (int i = 0; i < (luckDrawContext.RewardList.Count); i++)
        {
            if (luckDrawContext.RewardList.GetItem(i).RewardID == RewardIds)
                luckDrawContext.RewardList.GetItem(i).CurrentState = 2;
            else
                luckDrawContext.RewardList.GetItem(i).CurrentState = 1;
        }
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindReward();
    }

    void BindReward()
    {
        // Rebuilds all page data from the managers. "rebrushLuckDraw" also calls it, so every list
        // is cleared before it is refilled.
        IsLuckDrawing = false;
        luckDrawContext.IsDrawing = false;
        string activityId = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_raffle").activityId;
        string bag1 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityId, RaffleKey.bags1.ToString());
        string _descrip = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_raffle").descrip;
        // descrip must contain '|'. The text before it goes to BContent and the text after it to
        // SContent.
        luckDrawContext.SContent = _descrip.Split('|')[1];
        luckDrawContext.BContent = _descrip.Split('|')[0];
        CRewardIndex = 0;
        CurrentRunStep = 0;

        int MaxLuckDrawNumber = (int)DataSingleton<ConstantMgr>.instance.GetValue("daily_luck_draw_number");

        // Remaining draws are RechargetLDNumber minus CDataNumber, and remaining daily draws are
        // the daily cap minus CDataNumber. For example, 3 earned, 1 used and a cap of 5 give 2 and
        // 4.
        luckDrawContext.LuckDrawNumber = (DataSingleton<RaffleItemMgr>.instance.RechargetLDNumber - DataSingleton<RaffleItemMgr>.instance.CDataNumber).ToString();
        luckDrawContext.DailyCanLuckDrawNumber = (MaxLuckDrawNumber - DataSingleton<RaffleItemMgr>.instance.CDataNumber).ToString();

        luckDrawContext.TodayRecharge = DataSingleton<RaffleItemMgr>.instance.DailyRecharget;
        luckDrawContext.ActivityTime = DataSingleton<RaffleItemMgr>.instance.ActivityLuckDrawTime;
        // Drawing is allowed only when both remainders are positive. With 3 earned and 3 used it
        // is false.
        if ((DataSingleton<RaffleItemMgr>.instance.RechargetLDNumber - DataSingleton<RaffleItemMgr>.instance.CDataNumber) > 0
            && MaxLuckDrawNumber > DataSingleton<RaffleItemMgr>.instance.CDataNumber)
        {
            luckDrawContext.CanLuckDraw = true;
        }
        else
        {
            luckDrawContext.CanLuckDraw = false;
        }

        if (luckDrawContext.RewardList.Count >= 1)
            luckDrawContext.RewardList.Clear();
        if (luckDrawContext.ShowUserRewardList.Count >= 1)
            luckDrawContext.ShowUserRewardList.Clear();
        if (Ldml.Count >= 1)
            Ldml.Clear();
        if (LDIL.Count >= 1)
            LDIL.Clear();

        List<object> LuckDrawRewardRes = DataSingleton<RaffleItemMgr>.instance.GetRewardDataByBag(bag1);
        // Always reads exactly ten rows from bag1, so the bag must hold at least ten. The item
        // field is "id&amount": the part before '&' gives the icon and the hero flag, and the part
        // after it gives RNumber.
        for (int i = 0; i < 10; i++)
        {
            Dictionary<string, string> RData = LuckDrawRewardRes[i] as Dictionary<string, string>;
            LuckDrawItem tempRItem = new LuckDrawItem();
            tempRItem.RewardID = RData[RaffleItemKey.id.ToString()].ToString();

            string _item = RData[RaffleItemKey.item.ToString()].ToString().Split('&')[0];
            tempRItem.IsHero = Tools.GetDataIdType(_item, false) == DataIdType.Hero;
            tempRItem.IsRight = false;
            tempRItem.IsSelecting = false;
            tempRItem.IsSelected = false;

            tempRItem.GetRate = int.Parse(RData[RaffleItemKey.rate.ToString()].ToString());

            // A slot is marked IsSelected when its ID appears in LuckDrawIDs.
            for (int r = 0; r < DataSingleton<RaffleItemMgr>.instance.LuckDrawIDs.Count; r++)
            {
                string TmpRId = DataSingleton<RaffleItemMgr>.instance.LuckDrawIDs[r];
                if (tempRItem.RewardID == TmpRId)
                {
                    tempRItem.IsSelected = true;
                    break;
                }
            }

            // Zero-rate slots still appear and are spun over, but they can never be picked,
            // because only Ldml feeds the pick.
            if (tempRItem.GetRate > 0)
            {
                LuckDrawModel ldm = new LuckDrawModel();
                ldm.Index = i;
                ldm.RewardID = tempRItem.RewardID;
                ldm.RewardRate = tempRItem.GetRate;
                Ldml.Add(ldm);
            }
            LDIL.Add(tempRItem);

            tempRItem.CurrentState = 1;
            tempRItem.ShowReward = false;
            tempRItem.RIcon = Tools.GetIconByDataId(_item);
            tempRItem.RNumber = RData[RaffleItemKey.item.ToString()].Split('&')[1];

            luckDrawContext.RewardList.Add(tempRItem);
        }

        int TemLastRecordNumber = DataSingleton<RaffleItemMgr>.instance.LuckDrawRecordList.Count;
        // At most the first 15 records are shown. Each rewards value is "id:amount".
        if (TemLastRecordNumber >= 15)
            TemLastRecordNumber = 15;
        for (int i = 0; i < TemLastRecordNumber; i++)
        {
            Dictionary<string, object> GLuckDrawRes = DataSingleton<RaffleItemMgr>.instance.LuckDrawRecordList[i] as Dictionary<string, object>;

            UserDrawRewardInfor tempUDRI = new UserDrawRewardInfor();
            tempUDRI.UserName = GLuckDrawRes[LuckDrawRecordKey.nickname.ToString()].ToString();
            string LuckDrawId = GLuckDrawRes[LuckDrawRecordKey.rewards.ToString()].ToString().Split(':')[0];
            tempUDRI.RewardIcon = Tools.GetIconByDataId(LuckDrawId);
            tempUDRI.cid = LuckDrawId;
            tempUDRI.RewardNumber = GLuckDrawRes[LuckDrawRecordKey.rewards.ToString()].ToString().Split(':')[1];
            tempUDRI.TimeInfor = GLuckDrawRes[LuckDrawRecordKey.time.ToString()].ToString();

            luckDrawContext.ShowUserRewardList.Add(tempUDRI);
        }

        // Resets the scroll view, if one is assigned, so the refilled record list starts back at
        // its start.
        if (usv)
        {
            usv.ResetPosition();
        }
    }

    void Update()
    {
        // Drives the spin once per frame. Nothing happens unless BeginLuckDraw is set.
        UpdateLuckDraw();
    }
}
