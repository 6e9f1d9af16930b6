/*
 * Runs the red envelope activity page, which has four numbered tabs, a paged list, a detail list
 * and a ranking. Clicking a tab or sub-tab sends a numbered HTTP request through
 * HttpRequestControl. The page redraws only when one of the Messenger events subscribed in Awake
 * fires; each handler then reads the lists and flags held by ActivityRewardMgr and rebuilds rows
 * on the shared redBagManageContext. Several lists are trimmed at once but refilled later by a
 * coroutine, so a handler may read a list that still holds the previous rows. CurrentPage,
 * RankType and TempTime carry state between a request and the handler for its answer.
 */
using UnityEngine;
using System.Collections.Generic;
public class PageRedBagManage : TweenPage {
    /// <summary>
    /// Shared context taken from MainPageMgr in Awake; every tab, list, flag and label this page
    /// shows is written into this object, so all handlers must run after Awake has cached it.
    /// </summary>
    private RedBagManageContext redBagManageContext;
    [HideInInspector]
    public int CurrentPage = 0;
    /// <summary>
    /// Start time and duration of the "type_redbagShare" activity, read once in Awake and passed to
    /// Tools.GetNewTimeFormat to build ActivityTime. Later changes to the activity data are not
    /// seen by this page.
    /// </summary>
    private long startTime;
    private double AddTime;

    [HideInInspector]
    public string RankType = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        // The context must be cached before any listener is added below, because every handler
        // dereferences it. The page also stores itself on the same Context so other code can reach
        // it.
        redBagManageContext = MonoSingleton<MainPageMgr>.instance.Context.redBagManageContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage = this;
        // Both activity values are read only here, so ActivityTime keeps counting from these
        // numbers for the life of the page.
        startTime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_redbagShare").starttime;
        AddTime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_redbagShare").time;
        // Each of these eight subscriptions has a matching RemoveListener in OnDestroy; keep the
        // two lists paired when adding or renaming an event.
        Messenger.AddListener("UpdateSendRedData", UpdateSendRedData);
        Messenger.AddListener("UpdateGrabRedBagData", UpdateGrabRedBagData);
        Messenger.AddListener("ChangeRedBagState", ChangeRedBagState);
        Messenger.AddListener("UpdateMySendRedBagData", UpdateMySendRedBagData);
        Messenger.AddListener("UpdateMyGrabRedBagData", UpdateMyGrabRedBagData);
        Messenger.AddListener("UpdateRedBagRankData", UpdateRedBagRankData);
        Messenger.AddListener("OnBuyIAP", OnBuyIAP);
        Messenger.AddListener("UpdateSendRedBagData", UpdateSendRedBagData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("UpdateSendRedData", UpdateSendRedData);
        Messenger.RemoveListener("UpdateGrabRedBagData", UpdateGrabRedBagData);
        Messenger.RemoveListener("ChangeRedBagState", ChangeRedBagState);
        Messenger.RemoveListener("UpdateMySendRedBagData", UpdateMySendRedBagData);
        Messenger.RemoveListener("UpdateMyGrabRedBagData", UpdateMyGrabRedBagData);
        Messenger.RemoveListener("UpdateRedBagRankData", UpdateRedBagRankData);
        Messenger.RemoveListener("OnBuyIAP", OnBuyIAP);
        Messenger.RemoveListener("UpdateSendRedBagData", UpdateSendRedBagData);
    }
    /// <summary>
    /// Seconds gathered by Update while tab 2 is on page 0. It is reset when the page is brought in
    /// and when UpdateSendRedBagData runs. ChangeRedBagState does not reset it.
    /// </summary>
    private float TempTime=0f;
    void UpdateSendRedBagData()
    {
        // Same work as UpdateSendRedData, plus a restart of the auto-refresh timer, so a later
        // return to tab 2 waits a full 10 seconds before its first refresh.
        TempTime = 0f;
        BindRedBagData(1);
        BindSendRedBagData();
    }
    void OnBuyIAP()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Sends the same request, "8927" with isGet 0, that ControllerTag sends for tab "1", so
        // balances and kings are fetched again after a purchase.
        data.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8927", data, true);
    }
    void UpdateRedBagRankData()
    {
        // Only the tag whose FunctionId equals RankType is marked active. With RankType empty, no
        // tag is marked.
        for (int k = 0; k < redBagManageContext.RankTags.Count; k++)
        {
            if (redBagManageContext.RankTags[k].FunctionId == RankType)
            {
                redBagManageContext.RankTags[k].CurrentState = true;
            }
            else
            {
                redBagManageContext.RankTags[k].CurrentState = false;
            }
        }

        // A rank of "-1" hides the player's own row. In that case myRank keeps whatever it held
        // before, including its old RewardList.
        if (DataSingleton<ActivityRewardMgr>.instance.MyRBRank == "-1")
        {
            redBagManageContext.IsMyRank = false;
        }
        else
        {
            redBagManageContext.IsMyRank = true;
            redBagManageContext.myRank.UserName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
            // MyRBRank must be a numeric string here; int.Parse throws on anything else, and the
            // rest of the ranking is then not rebuilt.
            int ownRank = int.Parse(DataSingleton<ActivityRewardMgr>.instance.MyRBRank);
            string MyHead = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
            redBagManageContext.myRank.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(MyHead, HeroIconInfor.HeroIcon);
            redBagManageContext.myRank.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(MyHead, HeroIconInfor.HeroBg);
            redBagManageContext.myRank.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(MyHead, HeroIconInfor.HeroBox);
            redBagManageContext.myRank.ItemIcon = RankType == "0" ? "icon_jb" : "icon_zs";
            redBagManageContext.myRank.ItemName = RankType == "0" ? DataSingleton<LocalizationMgr>.instance.GetValue("金币") : DataSingleton<LocalizationMgr>.instance.GetValue("钻石");
            redBagManageContext.myRank.ItemNumber = DataSingleton<ActivityRewardMgr>.instance.MyRBItemNumber;
            // Ranks 1 to 3 use a medal sprite instead of text. For example, rank 2 gives
            // "number02" and an empty RankNumber, while rank 7 gives the fixed sprite plus the
            // localized "第{0}名" text with 7 filled in. Rank 0 or a negative rank also falls to the
            // text branch.
            if (ownRank > 0 && ownRank < 4)
            {
                redBagManageContext.myRank.RankIcon = "number0" + ownRank;
                redBagManageContext.myRank.RankNumber = string.Empty;
            }
            else
            {
                redBagManageContext.myRank.RankIcon = "AAAACCCC";
                redBagManageContext.myRank.RankNumber = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}名", new object[] { ownRank.ToString() });
            }
            // The reward table id is the opposite of RankType: RankType "0" looks up table "1",
            // and any other RankType looks up table "0". The top-list loop uses the same rule.
            string rewardType = RankType == "0" ? "1" : "0";
            string rewardText = DataSingleton<RedBagRwewardMgr>.instance.GetRBReward(rewardType, ownRank);
            redBagManageContext.myRank.RewardList.Clear();
            // Each ';' entry must be "cid&amount" with a non-empty cid. For example,
            // "1203&5;2004&1" gives two items, the first with CID "1203", Amount "5", StepBorder
            // "head_box031a" and StepBg "head_box03b". An entry without '&' or with an empty cid
            // throws, and an empty rewardText is one empty entry, so it throws too.
            for (int m = 0; m < rewardText.Split(';').Length; m++)
            {
                BaseItemContext bic = new BaseItemContext();
                string cid = rewardText.Split(';')[m].Split('&')[0];
                bic.StepBorder = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
                bic.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
                bic.CID = cid;
                bic.Amount = rewardText.Split(';')[m].Split('&')[1];
                bic.press = new BaseItemContext.OnPress(OnPressItem);
                bic.pressUp = new System.Action(OnPressUpItem);
                redBagManageContext.myRank.RewardList.Add(bic);
            }
        }

        // Rows are built in a new list first and only later copied into RankList, so RankList is
        // never half-built while these rows are being read.
        List<RbRankInfor> rankRows = new List<RbRankInfor>();

        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.RedBagRankData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.RedBagRankData[i] as Dictionary<string, object>;
            RbRankInfor rbri = new RbRankInfor();
            string head = dict["head"].ToString();
            rbri.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            rbri.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            rbri.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            // Rank is taken from the position in RedBagRankData, so the server must send rows
            // already sorted; the first three positions get medals.
            if (i < 3)
            {
                rbri.RankIcon = "number0" + (i + 1).ToString();
                rbri.RankNumber = string.Empty;
            }
            else
            {
                rbri.RankIcon = "AAAACCCC";
                rbri.RankNumber = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}名", new object[] { (i + 1).ToString() });
            }

            rbri.UserName = dict["nickName"].ToString();
            rbri.ItemIcon = RankType == "0" ? "icon_jb" : "icon_zs";
            rbri.ItemName = RankType == "0" ? DataSingleton<LocalizationMgr>.instance.GetValue("金币") : DataSingleton<LocalizationMgr>.instance.GetValue("钻石");
            // Each row must hold "head", "nickName" and "sendMoney"; a missing key throws
            // KeyNotFoundException and stops the rebuild.
            rbri.ItemNumber = dict["sendMoney"].ToString();
            string rewardType = RankType == "0" ? "1" : "0";
            string rewardText = DataSingleton<RedBagRwewardMgr>.instance.GetRBReward(rewardType, i + 1);
            rbri.RewardList.Clear();
            // Top-list reward entries are split on ';', the same as in the player's own row.
            // Both use '&' between cid and amount.
            for (int j = 0; j < rewardText.Split(';').Length; j++)
            {
                BaseItemContext bic = new BaseItemContext();
                string cid = rewardText.Split(';')[j].Split('&')[0];
                bic.StepBorder = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
                bic.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
                bic.CID = cid;
                bic.Amount = rewardText.Split(';')[j].Split('&')[1];
                bic.press = new BaseItemContext.OnPress(OnPressItem);
                bic.pressUp = new System.Action(OnPressUpItem);
                rbri.RewardList.Add(bic);
            }
            rankRows.Add(rbri);
        }
        // keepCount is 0, so this loop removes every existing rank row before the new rows are copied
        // in.
        int keepCount = 0;
        if (redBagManageContext.RankList.Count > keepCount)
        {
            int oldCount = redBagManageContext.RankList.Count;
            for (int i = oldCount - 1; i > keepCount - 1; i--)
            {
                redBagManageContext.RankList.Remove(redBagManageContext.RankList[i]);
            }
        }

        // NoRankData drives the empty-state display and is set at once. The rows arrive later
        // through the coroutine.
        if (rankRows.Count >= 1)
        {
            redBagManageContext.NoRankData = false;
        }
        else
        {
            redBagManageContext.NoRankData = true;
        }
        // DelayCopyContextList fills RankList from rankRows through a coroutine, so RankList may
        // still be empty during this frame.
        StartCoroutine(Tools.DelayCopyContextList<RbRankInfor>(rankRows, redBagManageContext.RankList, 0));
    }
    void OnPressItem(BaseItemContext bic)
    {
        // Appending string.Empty turns a null CID into an empty string before it is passed to the
        // tips.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    void OnPressUpItem()
    {
        // Hides the tips that OnPressItem showed; every reward item gets this pair of handlers.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    public void OnClickTagMySendRB(string Index)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isGet", Index);
        data.Add("index", 0);
        // Sub-tab "1" asks for 4 rows per page and any other value asks for 6. This matches the 6
        // that ControllerTag sends for tab "3".
        data.Add("length", Index == "1" ? 4 : 6);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8930", data, true);
        CurrentPage = 0;
        // A tag is highlighted when its list position, as a string, equals Index.
        // UpdateMyGrabRedBagData and UpdateMySendRedBagData rebuild these tags again when their
        // data comes back.
        for (int k = 0; k < redBagManageContext.MyRBTags.Count; k++)
        {
            if (k.ToString() == Index)
            {
                redBagManageContext.MyRBTags[k].CurrentState = true;
            }
            else
            {
                redBagManageContext.MyRBTags[k].CurrentState = false;
            }
        }
    }
    public void OnClickRankTag(string FunctionId)
    {
        // Clicking the tag that is already shown sends nothing.
        if (RankType == FunctionId)
        {
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", FunctionId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8931", data, true);
        // RankType changes only after the request is sent. UpdateRedBagRankData reads this field
        // when it builds the rows, so it must hold the new type by the time that handler runs.
        RankType = FunctionId;
    }
    void UpdateMyGrabRedBagData()//领取的红包
    {
        // The previous-page button is shown on any page after the first.
        if (CurrentPage == 0)
        {
            redBagManageContext.LastPageShow = false;
        }
        else
        {
            redBagManageContext.LastPageShow = true;
        }

        // GrabhasNextPage equal to "1" is the only value that shows the next-page button.
        if (DataSingleton<ActivityRewardMgr>.instance.GrabhasNextPage == "1")
        {
            redBagManageContext.NextPageShow = true;
        }
        else
        {
            redBagManageContext.NextPageShow = false;
        }
        // The sub-tags are rebuilt with "0" active, which overrides the highlight set in
        // OnClickTagMySendRB.
        redBagManageContext.MyRBTags.Clear();
        for (int i = 0; i < 2; i++)
        {
            FunctionTag tag = new FunctionTag();
            tag.FunctionId = i.ToString();
            if (i == 0)
            {
                tag.CurrentState = true;
            }
            else
            {
                tag.CurrentState = false;
            }
            redBagManageContext.MyRBTags.Add(tag);
        }
        // IsMyRedBag false selects the view of grabbed envelopes; UpdateMySendRedBagData sets it
        // to true.
        redBagManageContext.IsMyRedBag = false;
        List<GrabRedBagInfor> grabRows = new List<GrabRedBagInfor>();
        int newCount = 0;

        List<System.Object> records = DataSingleton<ActivityRewardMgr>.instance.MyGrabRedBagData;
        // When ActivityRewardMgr holds no list, only the empty flag is set, and MyGrabRedBagList
        // keeps its old rows.
        if (records != null)
        {
            newCount = records.Count;
            for (int m = 0; m < records.Count; m++)
            {
                Dictionary<string, object> record = records[m] as Dictionary<string, object>;
                GrabRedBagInfor GRBi = new GrabRedBagInfor();
                // Type "0" maps to "icon_jb" and cid "1"; any other type maps to "icon_zs" and cid
                // "2".
                GRBi.ItemIcon = record["type"].ToString() == "0" ? "icon_jb" : "icon_zs";
                GRBi.cid = record["type"].ToString() == "0" ? "1" : "2";

                string typeName = record["type"].ToString() == "0" ? DataSingleton<LocalizationMgr>.instance.GetValue("金币") : DataSingleton<LocalizationMgr>.instance.GetValue("钻石");
                // The localized template takes the sender name as {0} and the localized currency
                // name as {1}.
                GRBi.UserName = DataSingleton<LocalizationMgr>.instance.GetValue("{0}发的{1}红包    获得  奖励", new object[] { record["userName"].ToString(), typeName });
                GRBi.ItemNumber = record["amount"].ToString();
                grabRows.Add(GRBi);
            }
            // Trailing rows beyond the new count are removed from the end. For example, 6 old rows
            // and 4 new ones remove indices 5 and then 4, and the coroutine then fills the list.
            if (redBagManageContext.MyGrabRedBagList.Count > newCount)
            {
                int oldCount = redBagManageContext.MyGrabRedBagList.Count;
                for (int i = oldCount - 1; i > newCount - 1; i--)
                {
                    redBagManageContext.MyGrabRedBagList.Remove(redBagManageContext.MyGrabRedBagList[i]);
                }
            }

            if (grabRows.Count >= 1)
            {
                redBagManageContext.MyGrabNoListDate = false;
            }
            else
            {
                redBagManageContext.MyGrabNoListDate = true;
            }
            StartCoroutine(Tools.DelayCopyContextList<GrabRedBagInfor>(grabRows, redBagManageContext.MyGrabRedBagList, 0));
        }
        else
        {
            redBagManageContext.MyGrabNoListDate = true;
        }
    }
    void UpdateMySendRedBagData()//查看自主红包
    {
        // These page flags read the same CurrentPage and GrabhasNextPage values as the
        // grabbed-envelope view.
        if (CurrentPage == 0)
        {
            redBagManageContext.LastPageShow = false;
        }
        else
        {
            redBagManageContext.LastPageShow = true;
        }

        if (DataSingleton<ActivityRewardMgr>.instance.GrabhasNextPage == "1")
        {
            redBagManageContext.NextPageShow = true;
        }
        else
        {
            redBagManageContext.NextPageShow = false;
        }
        redBagManageContext.MyRBTags.Clear();
        // The sub-tags are rebuilt with "1" active, the opposite of UpdateMyGrabRedBagData.
        for (int i = 0; i < 2; i++)
        {
            FunctionTag tag = new FunctionTag();
            tag.FunctionId = i.ToString();
            if (i == 1)
            {
                tag.CurrentState = true;
            }
            else
            {
                tag.CurrentState = false;
            }
            redBagManageContext.MyRBTags.Add(tag);
        }
        redBagManageContext.IsMyRedBag = true;
        List<CurrentRbInfor> sendRows = new List<CurrentRbInfor>();
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.MySendRedBagData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.MySendRedBagData[i] as Dictionary<string, object>;
            CurrentRbInfor CrInfor = new CurrentRbInfor();
            if (i == 0)
            {
                // The first sender's name becomes the header; BindMyRBDetail("0") below sets it
                // again from the same record.
                redBagManageContext.QRBUserName = dict["sendName"].ToString();
            }
            CrInfor.BtnIcon = "plane09";
            // RecordId here is the row position as a string, not a server id. BindMyRBDetail
            // matches on it, so the rows must keep the order of MySendRedBagData.
            CrInfor.RecordId = i.ToString();
            CrInfor.UserName = dict["sendName"].ToString();
            if (dict["type"].ToString() == "0")
            {
                CrInfor.ItemIcon = "icon_jb";
                CrInfor.RbName = DataSingleton<LocalizationMgr>.instance.GetValue("金币红包");
            }
            else
            {
                CrInfor.ItemIcon = "icon_zs";
                CrInfor.RbName = DataSingleton<LocalizationMgr>.instance.GetValue("钻石红包");
            }
            int MaxCount = int.Parse(dict["receiveMax"].ToString());
            int CurrentCount = int.Parse(dict["receiveNum"].ToString());
            // A row can still be received while receiveNum is below receiveMax. For example, 3 of
            // 5 gives true with label "3/5", and 5 of 5 gives false. Both fields must be numeric.
            if (CurrentCount < MaxCount)
            {
                CrInfor.canReceive = true;
            }
            else
            {
                CrInfor.canReceive = false;
            }
            CrInfor.LeftNumber = CurrentCount + "/" + MaxCount;
            sendRows.Add(CrInfor);
        }

        int newCount = sendRows.Count;
        if (redBagManageContext.MySendRBList.Count > newCount)
        {
            int oldCount = redBagManageContext.MySendRBList.Count;
            for (int i = oldCount - 1; i > newCount - 1; i--)
            {
                redBagManageContext.MySendRBList.Remove(redBagManageContext.MySendRBList[i]);
            }
        }
        if (sendRows.Count >= 1)
        {
            redBagManageContext.MyGrabNoMainData = false;
        }
        else
        {
            redBagManageContext.MyGrabNoMainData = true;
        }
        StartCoroutine(Tools.DelayCopyContextList<CurrentRbInfor>(sendRows, redBagManageContext.MySendRBList, 0));
        // Always opens the detail of the first envelope. If the list is empty, no record matches
        // and the detail shows its empty state.
        BindMyRBDetail("0");
    }
    public void BindMyRBDetail(string Index)
    {
        System.Object ReceiveRecords = null;
        string redBagType = string.Empty;
        // The selection is applied to MySendRBList as it is now. When called from
        // UpdateMySendRedBagData, that may still be the previous set of rows.
        for (int j = 0; j < redBagManageContext.MySendRBList.Count; j++)
        {
            if (redBagManageContext.MySendRBList[j].RecordId == Index)
            {
                redBagManageContext.MySendRBList[j].SelectBox = true;
            }
            else
            {
                redBagManageContext.MySendRBList[j].SelectBox = false;
            }
        }

        // The whole list is scanned. When nothing matches, ReceiveRecords stays null and the empty
        // flag is raised.
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.MySendRedBagData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.MySendRedBagData[i] as Dictionary<string, object>;
            if (i.ToString() == Index)
            {
                ReceiveRecords = dict["receiveRecords"];
                redBagManageContext.QRBUserName = dict["sendName"].ToString();
                redBagType = dict["type"].ToString();
            }
        }

        List<GrabRedBagInfor> receiveRows = new List<GrabRedBagInfor>();
        int newCount = 0;
        if (ReceiveRecords != null)
        {
            List<System.Object> records = ReceiveRecords as List<System.Object>;
            // If receiveRecords is present but not a List<object>, neither the list nor
            // MyGrabNoSecondData is changed.
            if (records != null)
            {
                newCount = records.Count;
                for (int m = 0; m < records.Count; m++)
                {
                    Dictionary<string, object> record = records[m] as Dictionary<string, object>;
                    GrabRedBagInfor GRBi = new GrabRedBagInfor();
                    GRBi.ItemIcon = redBagType == "0" ? "icon_jb" : "icon_zs";
                    GRBi.cid = redBagType == "0" ? "1" : "2";
                    GRBi.UserName = record["receiveName"].ToString();
                    GRBi.ItemNumber = record["receiveAmount"].ToString();
                    receiveRows.Add(GRBi);
                }

                if (redBagManageContext.MySendDetail.Count > newCount)
                {
                    int oldCount = redBagManageContext.MySendDetail.Count;
                    for (int i = oldCount - 1; i > newCount - 1; i--)
                    {
                        redBagManageContext.MySendDetail.Remove(redBagManageContext.MySendDetail[i]);
                    }
                }

                if (receiveRows.Count >= 1)
                {
                    redBagManageContext.MyGrabNoSecondData = false;
                }
                else
                {
                    redBagManageContext.MyGrabNoSecondData = true;
                }
                StartCoroutine(Tools.DelayCopyContextList<GrabRedBagInfor>(receiveRows, redBagManageContext.MySendDetail, 0));
            }
        }
        else
        {
            redBagManageContext.MyGrabNoSecondData = true;
        }
    }
    void ChangeRedBagState()
    {
        string receiveNum = string.Empty;
        string receiveMax = string.Empty;
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.GrabRecordData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.GrabRecordData[i] as Dictionary<string, object>;
            // Compares against ActivityRewardMgr.redBagId, the envelope just grabbed. If no record
            // matches, receiveNum and receiveMax stay empty and the label becomes "/".
            if (dict["redBagId"].ToString() == DataSingleton<ActivityRewardMgr>.instance.redBagId)
            {
                dict["canReceive"] = "0";
                // receiveNum is written back as an int. Later reads go through ToString, so
                // int.Parse still works on it. canReceive becomes "0" so the red point scan below
                // no longer counts this envelope.
                dict["receiveNum"] = int.Parse(dict["receiveNum"].ToString()) + 1;
                receiveMax = dict["receiveMax"].ToString();
                receiveNum = dict["receiveNum"].ToString();
            }
        }

        // Rows in QHBTotalList carry the server redBagId as RecordId, so the row is found by the
        // same id as the record.
        for (int i = 0; i < redBagManageContext.QHBTotalList.Count; i++)
        {
            if (redBagManageContext.QHBTotalList[i].RecordId == DataSingleton<ActivityRewardMgr>.instance.redBagId)
            {
                redBagManageContext.QHBTotalList[i].canReceive = false;
                redBagManageContext.QHBTotalList[i].LeftNumber = receiveNum + "/" + receiveMax;
            }
        }

        // The red point stays on while any cached record can still be received, that is, while its
        // canReceive is "1".
        bool hasRedPoint = false;
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.GrabRecordData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.GrabRecordData[i] as Dictionary<string, object>;
            if (dict["canReceive"].ToString() == "1")
            {
                hasRedPoint = true;
            }
        }
        DataSingleton<ActivityRewardMgr>.instance.RBShareHasRedPoint = hasRedPoint;
        Messenger.Broadcast("RefreshRedPoints");
        // Reloads the page the user is on, so the row counts come from the server instead of only
        // from the local increment.
        DataSingleton<ActivityRewardMgr>.instance.BrushRedBagData(CurrentPage);
    }
    void UpdateGrabRedBagData()
    {
        // The next-page button depends only on GrabhasNextPage; the previous-page button depends
        // on CurrentPage.
        if (DataSingleton<ActivityRewardMgr>.instance.GrabhasNextPage == "1")
        {
            redBagManageContext.NextPageShow = true;
        }
        else
        {
            redBagManageContext.NextPageShow = false;
        }

        if (CurrentPage == 0)
        {
            redBagManageContext.LastPageShow = false;
        }
        else
        {
            redBagManageContext.LastPageShow = true;
        }
        // Rebuilds the four main tags with tab 2 active, because this answer can arrive after
        // another tab was chosen.
        BindRedBagData(2);
        // Same red point scan as in ChangeRedBagState, so the red point matches the freshly loaded
        // records.
        bool hasRedPoint = false;
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.GrabRecordData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.GrabRecordData[i] as Dictionary<string, object>;
            if (dict["canReceive"].ToString() == "1")
            {
                hasRedPoint = true;
            }
        }
        DataSingleton<ActivityRewardMgr>.instance.RBShareHasRedPoint = hasRedPoint;
        Messenger.Broadcast("RefreshRedPoints");
        // The list is bound last, after the tabs and flags, and selects its first envelope.
        BindGrabRedBagData();
    }
    void UpdateSendRedData()
    {
        // Shows tab 1: rebuilds the tags, then the balances and king entries.
        BindRedBagData(1);
        BindSendRedBagData();
    }
    public void BindGrabRedBagData()  //绑定抢红包数据
    {
        // Builds the grabbable envelope rows from GrabRecordData and opens the first one's receive
        // details through BindQHBInforData.
        List<CurrentRbInfor> grabRows = new List<CurrentRbInfor>();
        string firstId = string.Empty;
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.GrabRecordData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.GrabRecordData[i] as Dictionary<string, object>;
            CurrentRbInfor CrInfor = new CurrentRbInfor();
            if (i == 0)
            {
                redBagManageContext.QRBUserName = dict["sendName"].ToString();
                CrInfor.BtnIcon = "plane09";
                // firstId stays empty when the list is empty. BindQHBInforData then finds no match
                // and shows the empty state.
                firstId = dict["redBagId"].ToString();
            }
            else
            {
                CrInfor.BtnIcon = "plane10";
            }
            // Unlike the send list, RecordId here is the server redBagId. BindQHBInforData and
            // ChangeRedBagState both match rows on it.
            CrInfor.RecordId = dict["redBagId"].ToString();
            // Only canReceive "1" counts as receivable; any other value shows the row as not
            // receivable.
            CrInfor.canReceive = dict["canReceive"].ToString() == "1" ? true : false;
            CrInfor.UserName = dict["sendName"].ToString();
            if (dict["type"].ToString() == "0")
            {
                CrInfor.ItemIcon = "icon_jb";
                CrInfor.RbName = DataSingleton<LocalizationMgr>.instance.GetValue("金币红包");
            }
            else
            {
                CrInfor.ItemIcon = "icon_zs";
                CrInfor.RbName = DataSingleton<LocalizationMgr>.instance.GetValue("钻石红包");
            }
            int MaxCount = int.Parse(dict["receiveMax"].ToString());
            int CurrentCount = int.Parse(dict["receiveNum"].ToString());
            CrInfor.LeftNumber = CurrentCount + "/" + MaxCount;
            grabRows.Add(CrInfor);
        }

        int newCount = grabRows.Count;
        if (redBagManageContext.QHBTotalList.Count > newCount)
        {
            int oldCount = redBagManageContext.QHBTotalList.Count;
            for (int i = oldCount - 1; i > newCount - 1; i--)
            {
                redBagManageContext.QHBTotalList.Remove(redBagManageContext.QHBTotalList[i]);
            }
        }
        if (grabRows.Count >= 1)
        {
            redBagManageContext.GrabNoMainData = false;
        }
        else
        {
            redBagManageContext.GrabNoMainData = true;
        }
        StartCoroutine(Tools.DelayCopyContextList<CurrentRbInfor>(grabRows, redBagManageContext.QHBTotalList, 0));
        // Runs at once with firstId, while QHBTotalList may still hold the previous rows; the
        // highlight is applied to those rows.
        BindQHBInforData(firstId);
    }
    public void BindQHBInforData(string RecordId)
    {
        string redBagType = string.Empty;
        System.Object ReceiveRecords = null;
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.GrabRecordData.Count; i++)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = DataSingleton<ActivityRewardMgr>.instance.GrabRecordData[i] as Dictionary<string, object>;
            // If two records share an id, the later one wins, because the loop keeps scanning
            // after a match.
            if (dict["redBagId"].ToString() == RecordId)
            {
                redBagManageContext.QRBUserName = dict["sendName"].ToString();
                ReceiveRecords = dict["receiveRecords"];
                redBagType = dict["type"].ToString();
            }
        }

        // The selected row gets "plane09" and SelectBox; every other row gets "plane10". With an
        // empty RecordId, nothing is selected.
        for (int i = 0; i < redBagManageContext.QHBTotalList.Count; i++)
        {
            if (redBagManageContext.QHBTotalList[i].RecordId == RecordId)
            {
                redBagManageContext.QHBTotalList[i].BtnIcon = "plane09";
                redBagManageContext.QHBTotalList[i].SelectBox = true;
            }
            else
            {
                redBagManageContext.QHBTotalList[i].BtnIcon = "plane10";
                redBagManageContext.QHBTotalList[i].SelectBox = false;
            }
        }

        List<GrabRedBagInfor> receiveRows = new List<GrabRedBagInfor>();
        int newCount = 0;
        // No matching record raises GrabNoSecondData and leaves QHBRBList unchanged.
        if (ReceiveRecords != null)
        {
            List<System.Object> records = ReceiveRecords as List<System.Object>;
            if (records != null)
            {
                newCount = records.Count;
                for (int m = 0; m < records.Count; m++)
                {
                    Dictionary<string, object> record = records[m] as Dictionary<string, object>;
                    GrabRedBagInfor GRBi = new GrabRedBagInfor();

                    GRBi.ItemIcon = redBagType == "0" ? "icon_jb" : "icon_zs";
                    GRBi.cid = redBagType == "0" ? "1" : "2";

                    GRBi.UserName = record["receiveName"].ToString();
                    GRBi.ItemNumber = record["receiveAmount"].ToString();
                    receiveRows.Add(GRBi);
                }

                if (redBagManageContext.QHBRBList.Count > newCount)
                {
                    int oldCount = redBagManageContext.QHBRBList.Count;
                    for (int i = oldCount - 1; i > newCount - 1; i--)
                    {
                        redBagManageContext.QHBRBList.Remove(redBagManageContext.QHBRBList[i]);
                    }
                }

                if (receiveRows.Count >= 1)
                {
                    redBagManageContext.GrabNoSecondData = false;
                }
                else
                {
                    redBagManageContext.GrabNoSecondData = true;
                }
                StartCoroutine(Tools.DelayCopyContextList<GrabRedBagInfor>(receiveRows, redBagManageContext.QHBRBList, 0));
            }
        }
        else
        {
            redBagManageContext.GrabNoSecondData = true;
        }
    }
    protected override void OnPreBringIn()
    {
        // Every time the page is shown, it starts on tab 1 with a reset refresh timer.
        base.OnPreBringIn();
        TempTime = 0f;
        BindRedBagData(1);
        BindSendRedBagData();
    }
    void BindRedBagData(int Function)
    {
        redBagManageContext.FunctionState = Function;
        redBagManageContext.MTags.Clear();
        for (int i = 1; i < 5; i++)
        {
            FunctionTag tag = new FunctionTag();
            tag.FunctionId = i.ToString();
            if (i == Function)
            {
                tag.TabIcon = "plane11";
                tag.BtnColor = Color.red;
            }
            else
            {
                tag.TabIcon = "plane12";
                tag.BtnColor = Color.yellow;
            }
            redBagManageContext.MTags.Add(tag);
        }
        // The same label is recomputed every frame by Update while tab 1 is shown.
        redBagManageContext.ActivityTime = Tools.GetNewTimeFormat(AddTime, startTime);
    }

    public override bool OnClickMask()
    {
        return false;
    }

    void BindSendRedBagData()
    {
        // Always sets tab 1, whatever tab was active before.
        redBagManageContext.FunctionState = 1;

        // redDiam and the gold value must be numeric and fit in an int; int.Parse throws
        // otherwise, and the king list below is not rebuilt.
        redBagManageContext.CDiamous = Tools.ExchangeNumberWWW(int.Parse(DataSingleton<ActivityRewardMgr>.instance.redDiam));
        redBagManageContext.CGoldCoin = Tools.ExchangeNumberWWW(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.gold.ToString())));
        // Tab 1 has no paging, so both page buttons are hidden.
        redBagManageContext.NextPageShow = false;
        redBagManageContext.LastPageShow = false;

        redBagManageContext.KingList.Clear();

        // Exactly two king entries are built: index 0 from the goldKing fields and index 1 from
        // the diamKing fields.
        for (int i = 0; i < 2; i++)
        {
            RedBagKingInfor rbki = new RedBagKingInfor();
            string head = i == 0 ? DataSingleton<ActivityRewardMgr>.instance.goldKingHead : DataSingleton<ActivityRewardMgr>.instance.diamKingHead;
            rbki.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            rbki.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            rbki.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            rbki.UserName = i == 0 ? DataSingleton<ActivityRewardMgr>.instance.goldKing : DataSingleton<ActivityRewardMgr>.instance.diamKing;
            redBagManageContext.KingList.Add(rbki);
        }
    }
    public void ControllerTag(string FunctionId)
    {
        if (FunctionId == redBagManageContext.FunctionState.ToString())
        {
            return;
        }
        CurrentPage = 0;
        // The existing tags are recolored in place instead of being rebuilt as in BindRedBagData,
        // so the widgets bound to them stay the same.
        for (int i = 0; i < redBagManageContext.MTags.Count; i++)
        {
            if (FunctionId == redBagManageContext.MTags[i].FunctionId)
            {
                redBagManageContext.MTags[i].TabIcon = "plane11";
                redBagManageContext.MTags[i].BtnColor = Color.red;
            }
            else
            {
                redBagManageContext.MTags[i].TabIcon = "plane12";
                redBagManageContext.MTags[i].BtnColor = Color.yellow;
            }
        }
        // int.Parse throws for a non-numeric FunctionId, after the tags were already recolored.
        redBagManageContext.FunctionState = int.Parse(FunctionId);
        redBagManageContext.LastPageShow = false;
        redBagManageContext.NextPageShow = false;
        // Each case only sends a request. The rows are built later by the handler for that
        // request's Messenger event.
        switch (FunctionId)
        {
            case "1":
                Dictionary<string, object> data1 = new Dictionary<string, object>();
                data1.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8927", data1, true);
                break;
            case "2":
                Dictionary<string, object> data2 = new Dictionary<string, object>();
                data2.Add("index", 0);
                data2.Add("length", 4);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8928", data2, true);
                break;
            case "3":
                Dictionary<string, object> data3 = new Dictionary<string, object>();
                data3.Add("isGet", 0);
                data3.Add("index", 0);
                data3.Add("length", 6);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8930", data3, true);
                break;
            case "4":
                Dictionary<string, object> data = new Dictionary<string, object>();
                // The ranking always opens on type 1. RankType is set to match so the answer is
                // drawn with the right icons and reward table.
                data.Add("type", 1);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8931", data, true);
                RankType = "1";
                redBagManageContext.RankTags.Clear();
                // Two rank tags are rebuilt: "1" first and active, then "0".
                for (int i = 0; i < 2; i++)
                {
                    FunctionTag tag = new FunctionTag();
                    if (i == 0)
                    {
                        tag.FunctionId = "1";
                        tag.CurrentState = true;
                    }
                    else
                    {
                        tag.FunctionId = "0";
                        tag.CurrentState = false;
                    }
                    redBagManageContext.RankTags.Add(tag);
                }
                break;
        }
    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // On tab 1, the activity time label is rebuilt every frame, so it counts down without any
        // new request.
        if (redBagManageContext.FunctionState == 1)
        {
            redBagManageContext.ActivityTime = Tools.GetNewTimeFormat(AddTime, startTime);
        }
        // The auto-refresh runs only on tab 2 and only on its first page, so paging away stops it.
        if (redBagManageContext.FunctionState == 2 && CurrentPage==0)
        {
            TempTime += Time.deltaTime;
            // The timer fires after 10 seconds of frames. For example, at 60 frames per second
            // that is about 600 frames. It then asks ActivityRewardMgr to reload page 0 and starts
            // counting from 0 again.
            if (TempTime >= 10)
            {
                DataSingleton<ActivityRewardMgr>.instance.BrushRedBagData(0);
                TempTime = 0.0f;
            }
        }
    }
}
