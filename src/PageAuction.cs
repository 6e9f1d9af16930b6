/*
 * Runs an auction page. It asks the server for product pages and record lists, turns the returned
 * dictionaries into AuctionItemContext and RecordItem entries held in the shared
 * PageAuctionContext, and ticks each product's countdown once a second while the page is shown.
 * Server replies arrive through Messenger events that are registered in Awake and removed in
 * OnDestroy. Each reply handler rebuilds its list, sorts it and copies it into the bound context
 * list. Bids and fixed-price buys send request 12003 and remember the row's Index in curItemId, so
 * a later sale or refresh can remove or update the matching grid row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PageAuction : TweenPage
{
	private PageAuctionContext Context;
    /// <summary>
    /// Local-time equivalent of the Unix epoch. Every millisecond timestamp in this class is added
    /// to it. Because end times and ServerTime share this base, the local offset cancels out when
    /// they are subtracted.
    /// </summary>
    private DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
	[HideInInspector]
	public int CurTab = 1;
    /// <summary>
    /// Both list loaders set this from totalSize at 30 items per page, and OnClickNextPage uses it
    /// as the upper page bound. It stays -1 until the first reply.
    /// </summary>
    public int WorldTotalPageCount = -1;
    public int GuildTotalPageCount = -1;
    /// <summary>
    /// Seconds left until the next countdown tick in Update; each tick resets it to 1.
    /// </summary>
    private float gapSec = 1f;
    public UIScrollView scrollView;
    public UIScrollView recordScrollView;
    public UIGrid grid;
    public UITweener ruleTween;
    public UITweener recordTween;
    private List<NguiItemDataContext> itemDataList = new List<NguiItemDataContext>();
    public int additionIndex = 0;
    /// <summary>
    /// Index of the row last sent a buy or bid, so that GoodIsSale can target it when called
    /// without an item.
    /// </summary>
    public int curItemId;
    /// <summary>
    /// 1-based number of the product page on screen. It is 0 after InitData or a tab click until a
    /// product reply is loaded.
    /// </summary>
    public int CurPage;
    private int tempCd;

    protected override void Awake()
    {
        // The removals in OnDestroy mirror these registrations one for one, so any event added
        // here needs a matching removal there.
        base.Awake();
        Messenger<int>.AddListener("BringGuildProductListData", BringGuildProductListData);
        Messenger<int>.AddListener("BringWorldProductListData", BringWorldProductListData);
        Messenger<List<Dictionary<string, object>>>.AddListener("LoadRecordListData", LoadRecordListData);
        Messenger.AddListener("RefreshSharedDiam", RefreshSharedDiam);
        // InitContext must run before anything reads Context, because OnPreBringIn and every reply
        // handler dereference it.
        InitContext();
        scrollView.onDragFinished += OnDragFinshed;
    }
    #region Init
    void OnDestroy()
    {
        Messenger<int>.RemoveListener("BringGuildProductListData", BringGuildProductListData);
        Messenger<int>.RemoveListener("BringWorldProductListData", BringWorldProductListData);
        Messenger<List<Dictionary<string, object>>>.RemoveListener("LoadRecordListData", LoadRecordListData);
        Messenger.RemoveListener("RefreshSharedDiam", RefreshSharedDiam);
        scrollView.onDragFinished -= OnDragFinshed;
    }
    void InitContext()
    {
        // Publishes this page to MainPageMgr's context and takes the shared auction context from
        // it, so the UI bindings and this class work on the same lists.
        MonoSingleton<MainPageMgr>.instance.Context.pageAuction = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageAuctionCtx;
    }

    protected override void OnPreBringIn()
    {
        // Each time the page is brought in, the tabs are rebuilt and the current tab is clicked
        // again through InitState.
        base.OnPreBringIn();
        InitData();
        InitState(CurTab);
    }

    /// <summary>
    /// Fills the product list with 30 local entries whose remainTime alternates between 30 and 15
    /// seconds, without any server request. This lets the countdown and row removal run on their
    /// own.
    /// </summary>
    public void TestLoadWorldProduct()
    {
        List<AuctionItemContext> templist = new List<AuctionItemContext>();
        for (int i = 0; i < 30; i++)
        {
            AuctionItemContext info = new AuctionItemContext();
            info.IsShow = true;
            info.type = "1";
            info.IsShowMyTip = false;
            int tempTime = 30;
            if (i % 2 == 0)
            {
                tempTime = 30;
            }
            else
            {
                tempTime = 15;
            }
            info.remainTime = tempTime;    
            templist.Add(info);
        }
        // Index is assigned before copying because grid rows are matched against Index when an
        // item expires or is sold.
        for (int i = 0; i < templist.Count; i++)
        {
            templist[i].Index = i;
        }
        StartCoroutine(Tools.DelayCopyContextList<AuctionItemContext>(templist, Context.AuctionProductList, 0));
        scrollView.ResetPosition();
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
        // Clearing the list on exit also empties Update's countdown loop, which runs over this
        // list.
        Context.AuctionProductList.Clear();
    }

    void InitData()
    {
        // InitData rebuilds the tabs each time the page opens: ids 1 and 2 for the auction tabs and ids
        // 1 to 3 for the record tabs.
        Context.AuctionTabData.Clear();
        Context.recordInfo.RecordTabData.Clear();
        for (int i = 1; i < 3; i++)
		{
			var tabData = new AuctionTabItemData();
			tabData.id = i;
			tabData.TabIsClicked = false;
			Context.AuctionTabData.Add(tabData);
        }
        for (int i = 1; i < 4; i++)
        {
            var tabData = new RecordTabItemData();
            tabData.id = i;
            tabData.TabIsClicked = false;
            Context.recordInfo.RecordTabData.Add(tabData);
        }
        CurPage = 0;
    }

    /// <summary>
    /// Profit text is built only on tab 1 with at least one product:
    /// AuctionProductMgr.ParticipationProfit is inserted into the localized format. With an empty
    /// list, or on any other tab, the text comes from the empty-key lookup instead.
    /// </summary>
    private void RefreshSharedDiam()
    {
        if (CurTab == 1)
        {
            if (Context.AuctionProductList.Count == 0)
            {
                Context.ParticipationProfit = DataSingleton<LocalizationMgr>.instance.GetValue("");
            }
            else
            {
                string tempParticipationProfit = DataSingleton<AuctionProductMgr>.instance.ParticipationProfit;
                Context.ParticipationProfit = DataSingleton<LocalizationMgr>.instance.GetValue("预计本场拍卖后可获得分红{0}钻石",tempParticipationProfit);
            }
        }
        else
        {
            Context.ParticipationProfit = DataSingleton<LocalizationMgr>.instance.GetValue("");
        }
    }

    public void OnClickAuctionTab(int id)
    {
        // Stops running coroutines, including a pending DelayCopyContextList started for the
        // previous tab, before the new request is sent.
        StopAllCoroutines();
		// Only the tab whose id matches is flagged as clicked. id 1 then requests page 1 with
		// 12001 and id 2 with 12002; any other id only changes the flags.
		for (int i = 0; i < Context.AuctionTabData.Count; i++)
		{
			var list = Context.AuctionTabData.GetItem(i);
			if (list.id == id)
			{
				list.TabIsClicked = true;
			}
			else
			{
				list.TabIsClicked = false;
			}
        }
        CurPage = 0;
        if (id == 1)
        {
            Dictionary<string, object> tempParams = new Dictionary<string,object>();
            tempParams.Add("page",1);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12001", tempParams, true);
        }
        else if (id == 2)
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("page", 1);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12002", tempParams, true);
        }
	}

    /// <summary>
    /// Each record tab sends request 12004 with its own type value: id 1 sends type 2, id 2 sends
    /// type 1, and id 3 sends type 3. Record replies are handled by LoadRecordListData through
    /// Messenger.
    /// </summary>
    public void OnClickRecordTabItem(int id)
    {
        for (int i = 0; i < Context.recordInfo.RecordTabData.Count; i++)
        {
            var list = Context.recordInfo.RecordTabData.GetItem(i);
            if (list.id == id)
            {
                list.TabIsClicked = true;
            }
            else
            {
                list.TabIsClicked = false;
            }
        }
        if (id == 1)
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("type", 2);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12004", tempParams, true);
        }
        if (id == 2)
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("type", 1);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12004", tempParams, true);
        }
        if (id == 3)
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("type", 3);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12004", tempParams, true);
        }
    }

    void InitState(int i)
    {
        // Tab ids start at 1 but AuctionTabData is 0-based, so CurTab 1 clicks item 0. InitData
        // must have filled the list first, or this lookup has nothing to index.
        Context.AuctionTabData.GetItem(i - 1).TabClick();
    }

    #endregion

    #region TimeManager

    void Update()
    {
        // Nothing ticks while the page is hidden. Once a full second has accumulated, each
        // product's remainTime drops by one and its countdown text is rebuilt. Items at or below
        // zero get 00:00:00 and their grid row is removed by TimeOverItem.
        if (!IsShow)
        {
            return;
        }
        gapSec -= Time.deltaTime;
        if (gapSec < 0f)
        {
            gapSec = 1f;
            for (int i = 0; i < Context.AuctionProductList.Count; i++)
            {
                aic = Context.AuctionProductList.GetItem(i);
                // Steps by exactly one second per tick, however far gapSec went below zero.
                aic.remainTime--;
                if (aic.remainTime <= 0)
                {
                    aic.ProductCountDown = DataSingleton<LocalizationMgr>.instance.GetValue("00:00:00");
                    TimeOverItem(aic);
                }
                else
                {
                    // Example: remainTime 3725 gives hour 1, minute (3725 - 3600) / 60 = 2 and
                    // second 5, shown as 01:02:05. remainTime 125 takes the zero-hour branch and
                    // shows 00:02:05. D2 pads each part to two digits.
                    int tempHour = aic.remainTime / 3600;
                    if (tempHour == 0)
                    {
                        int tempMinute = aic.remainTime / 60;
                        int tempSecond = aic.remainTime % 60;
                        aic.ProductCountDown = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}", tempHour, tempMinute, tempSecond);
                    }
                    else
                    {
                        int tempMinute = (aic.remainTime - tempHour * 3600) / 60;
                        int tempSecond = aic.remainTime % 60;
                        aic.ProductCountDown = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}", tempHour, tempMinute, tempSecond);
                    }                    
                }
            }
        }
    }
    IEnumerator TimeManager()
    {
        yield return null;
    }
    #endregion

    #region ButtonClick


    public void RightlyBuyClick(AuctionItemContext aic)
    {
        // Both the diamond balance and the fixed price are parsed as integers. If the balance is
        // short, the cost-limit prompt shows the price. Otherwise request 12003 carries the item
        // id, the type string set by the loader ("1" or "2") and the fixed price.
        int myCost = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
        int buyCost = int.Parse(aic.RightlyPrice);
        if (myCost < buyCost)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, buyCost, null, "");
        }
        else
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("itemid", aic.id);
            tempParams.Add("type", aic.type);
            tempParams.Add("price", aic.RightlyPrice);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12003", tempParams, true);
            // Stored after sending, so that a later GoodIsSale call without an item targets this
            // row.
            curItemId = aic.Index;
            Debuger.Log("一口价");
        }
    }

    public void AuctionBuyClick(AuctionItemContext aic)
    {
        // Same flow as RightlyBuyClick, but with AucPrice (the next-bid amount computed by the
        // loaders) sent as an int rather than a string.
        int myCost = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
        int buyCost = int.Parse(aic.AucPrice);
        int sentPrice = buyCost;
        if (myCost < sentPrice)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, buyCost, null, "");
        }
        else
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("itemid", aic.id);
            tempParams.Add("type", aic.type);
            tempParams.Add("price", sentPrice);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12003", tempParams, true);
            curItemId = aic.Index;
        }
    }

    void BringGuildProductListData(int page)
    {
        // Reply pages are counted from 0; adding one gives the 1-based number used for CurPage and
        // the pager text.
        int tempCurPage = page + 1;
        LoadGuildProductListData(DataSingleton<AuctionProductMgr>.instance.GuildProductsDatas, tempCurPage);
    }
    void LoadGuildProductListData(List<Dictionary<string, object>> Cdatas, int tempCurPage)
    {
        // Rebuilds the product list from one page of raw dictionaries. The pager sprites and text
        // come from totalSize, and the notices from the total and the page's entry count. Each
        // dictionary then becomes an AuctionItemContext, and the list is sorted by PriceCompare,
        // reindexed and copied into the context by a coroutine.
        int tempCount = Cdatas.Count;
        int totleCount = DataSingleton<AuctionProductMgr>.instance.totalSize;
        Context.AuctionProductList.Clear();
        // Ceiling division by the page size of 30. totalSize 65 gives 2 full pages plus a
        // remainder of 5, so 3 pages; 60 gives exactly 2.
        int tempTotalPageCount = totleCount / 30;
        if (totleCount % 30 > 0)
        {
            WorldTotalPageCount = tempTotalPageCount + 1;
        }
        else
        {
            WorldTotalPageCount = tempTotalPageCount;
        }
        // button_11 is set for a direction with no further page and button_09 for one that has
        // one. With 0 or 1 pages both are button_11; on the first page only next gets button_09,
        // and on the last page only previous does.
        if (WorldTotalPageCount == 1 || WorldTotalPageCount == 0)
        {
            Context.PrePageSprite = "button_11";
            Context.NextPageSprite = "button_11";
        }
        else
        {
            if (tempCurPage == 1)
            {
                Context.PrePageSprite = "button_11";
                Context.NextPageSprite = "button_09";
            }
            else if (tempCurPage == WorldTotalPageCount)
            {
                Context.PrePageSprite = "button_09";
                Context.NextPageSprite = "button_11";
            }
            else
            {
                Context.PrePageSprite = "button_09";
                Context.NextPageSprite = "button_09";
            }
        }
        Context.PageCount = string.Format("{0}/{1}", tempCurPage, WorldTotalPageCount);
        Debuger.Log("WorldTotalPageCount : " + WorldTotalPageCount);
        // A total of zero overrides the pager with 0/0 and both button_11 sprites, and sets
        // IsNoProduct.
        if (totleCount == 0)
        {
            Context.ConditionNotice = DataSingleton<LocalizationMgr>.instance.GetValue("售罄");
            Context.PrePageSprite = "button_11";
            Context.NextPageSprite = "button_11";
            Context.PageCount = string.Format("{0}/{1}", 0, 0);
            Context.IsNoProduct = true;
        }
        else
        {
            Context.ConditionNotice = "";
			Context.IsNoProduct = false;            
        }
        if (!(string.IsNullOrEmpty(DataSingleton<AuctionProductMgr>.instance.ParticipationProfit)) && Context.AuctionProductList.Count != 0)
        {
            string tempParticipationProfit = DataSingleton<AuctionProductMgr>.instance.ParticipationProfit;
            Context.ParticipationProfit = DataSingleton<LocalizationMgr>.instance.GetValue("预计本场拍卖后可获得分红{0}钻石", tempParticipationProfit);
        }
        // An empty page overrides the notice set above. If the user's guildName is empty, one
        // localized notice is shown; otherwise it is the same notice as for a zero total.
        // IsNoProduct is set either way.
        if (tempCount == 0)
        {
            string tempGuildName = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName);
            if (string.IsNullOrEmpty(tempGuildName))
            {
                Context.ConditionNotice = DataSingleton<LocalizationMgr>.instance.GetValue("尚未加入战队");
                Context.IsNoProduct = true;
            }
            else
            {
                Context.ConditionNotice = DataSingleton<LocalizationMgr>.instance.GetValue("售罄");
                Context.IsNoProduct = true;
            }
        }
        else
        {
            Context.ConditionNotice = "";
			Context.IsNoProduct = false;
        }
        List<AuctionItemContext> templist = new List<AuctionItemContext>();
        // Compared with each entry's callUid, so IsShowMyTip is set on entries whose callUid is
        // the user's own uid.
        string tempMyUID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid);
        for (int i = 0; i < tempCount; i++)
        {
            Dictionary<string, object> dic = Cdatas[i];
            AuctionItemContext info = new AuctionItemContext();
            info.IsShow = true;
            info.id = dic[AuctionItemKey.id.ToString()].ToString();
            info.gid = dic[AuctionItemKey.gid.ToString()].ToString();
            info.type = "1";
            info.callUid = dic[AuctionItemKey.callUid.ToString()].ToString();
            info.IsShowMyTip = false;
            if (info.callUid == tempMyUID)
            {
                info.IsShowMyTip = true;
            }
            string tempItemCID = dic[AuctionItemKey.item.ToString()].ToString();
            // The item field holds the CID and the amount joined by '&'. For example, "X&3" gives
            // CID X and Amount 3. At least two parts are needed, or reading index 1 throws.
            string[] resultItemCID = tempItemCID.Split('&');
            info.CID = resultItemCID[0];
            info.Amount = resultItemCID[1];
            info.RightlyPrice = dic[AuctionItemKey.fixedPrice.ToString()].ToString();
            // A callUid of "0" takes the sale price unchanged. Any other callUid gives the sale
            // price times 1.15, truncated to int and capped at the fixed price. Example: salePrice
            // 300 with fixedPrice 320 gives about 345, which is above 320, so AucPrice is 320.
            if (info.callUid == "0")
            {
                info.AucPrice = dic[AuctionItemKey.salePrice.ToString()].ToString();
            }
            else
            {
                int tempSalePrice  =  int.Parse(dic[AuctionItemKey.salePrice.ToString()].ToString());
                int tempOneDiamPrice = int.Parse(info.RightlyPrice);
                int tempAucprice  = (int)(tempSalePrice * 1.15);
                if (tempAucprice > tempOneDiamPrice)
                {
                    info.AucPrice = tempOneDiamPrice + "";
                }
                else
                {
                    info.AucPrice = tempAucprice + "";
                }
            }
            // endtime and ServerTime are both milliseconds added to dtStart. An endtime 90000 ms
            // after ServerTime gives remainTime 90; fractional seconds are dropped by the int
            // cast.
            long endTime = long.Parse(dic[AuctionItemKey.endtime.ToString()].ToString());
            DateTime endDate = dtStart.AddMilliseconds(endTime);
            DateTime curServerTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
            TimeSpan tempTimeSpan  = endDate - curServerTime;
            int endSecond  = (int)tempTimeSpan.TotalSeconds;
            info.remainTime = endSecond;
            templist.Add(info);
        }
        // Sorting before numbering makes Index follow display order, highest fixed price first.
        templist.Sort(PriceCompare);
        for (int i = 0; i < templist.Count; i++)
        {
            templist[i].Index = i;
        }
        StartCoroutine(Tools.DelayCopyContextList<AuctionItemContext>(templist, Context.AuctionProductList, 0));
        scrollView.ResetPosition();
        // CurPage is advanced only after the page has been built, so it matches the PageCount text
        // set above.
        CurPage = tempCurPage;
        RefreshSharedDiam();
    }

    void BringWorldProductListData(int page)
    {
        // Converts the 0-based reply page to the 1-based number, as in BringGuildProductListData.
        int tempCurPage = page + 1;
        LoadWorldProductListData(DataSingleton<AuctionProductMgr>.instance.WorldProductsDatas, tempCurPage);
    }
    void LoadWorldProductListData(List<Dictionary<string, object>> Cdatas, int tempCurPage)
    {
        // Same steps as LoadGuildProductListData, except that entries get type "2", an empty page
        // gets no guild-name check, and the profit text is left entirely to RefreshSharedDiam.
        int tempCount = Cdatas.Count;
        int totleCount = DataSingleton<AuctionProductMgr>.instance.totalSize;
        Context.AuctionProductList.Clear();
        int tempTotalPageCount = totleCount / 30;
        if (totleCount % 30 > 0)
        {
            WorldTotalPageCount = tempTotalPageCount + 1;
        }
        else
        {
            WorldTotalPageCount = tempTotalPageCount;
        }
        if (WorldTotalPageCount == 1 || WorldTotalPageCount == 0)
        {
            Context.PrePageSprite = "button_11";
            Context.NextPageSprite = "button_11";
        }
        else
        {
            if (tempCurPage == 1)
            {
                Context.PrePageSprite = "button_11";
                Context.NextPageSprite = "button_09";
            }
            else if (tempCurPage == WorldTotalPageCount)
            {
                Context.PrePageSprite = "button_09";
                Context.NextPageSprite = "button_11";
            }
            else
            {
                Context.PrePageSprite = "button_09";
                Context.NextPageSprite = "button_09";
            }
        }

        Context.PageCount = string.Format("{0}/{1}", tempCurPage, WorldTotalPageCount);
        Debuger.Log("WorldTotalPageCount : " + WorldTotalPageCount);
        if (totleCount == 0)
        {
            Context.ConditionNotice = DataSingleton<LocalizationMgr>.instance.GetValue("售罄");
            Context.PrePageSprite = "button_11";
            Context.NextPageSprite = "button_11";
            Context.PageCount = string.Format("{0}/{1}", 0, 0);
            Context.IsNoProduct = true;
        }
        else
        {
            Context.ConditionNotice = "";
			Context.IsNoProduct = false;            
        }
        List<AuctionItemContext> templist = new List<AuctionItemContext>();
        string tempMyUID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid);
        for (int i = 0; i < tempCount; i++)
        {
            Dictionary<string, object> dic = Cdatas[i];
            AuctionItemContext info = new AuctionItemContext();
            info.IsShow = true;
            info.id = dic[AuctionItemKey.id.ToString()].ToString();
            info.gid = dic[AuctionItemKey.gid.ToString()].ToString();
            info.type = "2";
            info.callUid = dic[AuctionItemKey.callUid.ToString()].ToString();
            info.IsShowMyTip = false;
            if (info.callUid == tempMyUID)
            {
                info.IsShowMyTip = true;
            }
            string tempItemCID = dic[AuctionItemKey.item.ToString()].ToString();
            string[] resultItemCID = tempItemCID.Split('&');
            info.CID = resultItemCID[0];
            info.Amount = resultItemCID[1];
            info.RightlyPrice = dic[AuctionItemKey.fixedPrice.ToString()].ToString();
            if (info.callUid == "0")
            {
                info.AucPrice = dic[AuctionItemKey.salePrice.ToString()].ToString();
            }
            else
            {
                int tempSalePrice  =  int.Parse(dic[AuctionItemKey.salePrice.ToString()].ToString());
                int tempOneDiamPrice  =  int.Parse(info.RightlyPrice);
                int tempAucprice  = (int)(tempSalePrice * 1.15);
                if (tempAucprice > tempOneDiamPrice)
                {
                    info.AucPrice = tempOneDiamPrice + "";
                }
                else
                {
                    info.AucPrice = tempAucprice + "";
                }
            }
            long endTime = long.Parse(dic[AuctionItemKey.endtime.ToString()].ToString());
            DateTime endDate = dtStart.AddMilliseconds(endTime);
            DateTime curServerTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
            TimeSpan tempTimeSpan = endDate - curServerTime;
            int endSecond = (int)(tempTimeSpan.TotalSeconds);
            info.remainTime = endSecond;
            templist.Add(info);
        }
        templist.Sort(PriceCompare);
        for (int i = 0; i < templist.Count; i++)
        {
            templist[i].Index = i;
        }
        // CurPage still holds the previous page at this point. When it was not 1, the grid is also
        // repositioned after the copy starts; both branches start the same copy and reset the
        // scroll view.
        if (CurPage == 1)
        {
            StartCoroutine(Tools.DelayCopyContextList<AuctionItemContext>(templist, Context.AuctionProductList, 0));
            scrollView.ResetPosition();
        }
        else
        {
            StartCoroutine(Tools.DelayCopyContextList<AuctionItemContext>(templist, Context.AuctionProductList, 0));
            scrollView.ResetPosition();
            grid.Reposition();
        }
        CurPage = tempCurPage;
        Debuger.Log("CurPage : " + CurPage);
        RefreshSharedDiam();
    }

    /// <summary>
    /// Scratch reference shared by Update and RefreshCurItem for the entry being examined. It keeps
    /// whichever entry the last loop visited.
    /// </summary>
    AuctionItemContext aic;
    /// <summary>
    /// Orders by fixed price descending, then by id ascending. Prices 500, 800, 800 with ids 7, 9,
    /// 4 sort as (800, 4), (800, 9), (500, 7). Both fields must parse as numbers or the sort
    /// throws.
    /// </summary>
    private int PriceCompare(AuctionItemContext a1, AuctionItemContext a2)
    {
        if (int.Parse(a1.RightlyPrice) > int.Parse(a2.RightlyPrice))
        {
            return -1;
        }
        else if (int.Parse(a1.RightlyPrice) < int.Parse(a2.RightlyPrice))
        {
            return 1;
        }
        else
        {
            if (long.Parse(a1.id) > long.Parse(a2.id))
            {
                return 1;
            }
            else if (long.Parse(a1.id) < long.Parse(a2.id))
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// 刷新当前购买的栏的内容
    /// </summary>
    /// <param name="isDown">0 未到截止时间 1 到了截止时间，倒下来了</param>
    public void RefreshCurItem(Dictionary<string, object> dic, int isDown, int isRefresh)
    {
        // Finds the first list entry with the dictionary's id. isDown 1 removes its row and shows
        // the purchase tip. Otherwise, a status that differs from CurTab removes the row and
        // returns early, skipping RefreshSharedDiam. A matching status rewrites the entry in
        // place, using the same parsing rules as the loaders. With no match, only the profit text
        // is refreshed.
        string id = dic[AuctionItemKey.id.ToString()].ToString();
        string tempMyUID = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid);
        for (int i = 0; i < Context.AuctionProductList.Count; i++)
        {
            aic = Context.AuctionProductList.GetItem(i);
            if (id == aic.id)
            {
                if (isDown == 1)
                {
                    GoodIsSale(1,aic);
                    string tempStr = DataSingleton<LocalizationMgr>.instance.GetValue("购买成功，货物已通过邮件的方式发送至您的邮箱");
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(tempStr);
                }
                else
                {
					// The status is compared with CurTab, so it shares the tabs' 1 and 2
					// numbering.
					int auctionStatus = int.Parse(dic[AuctionItemKey.status.ToString()].ToString());
                    if (CurTab != auctionStatus)
                    {
                        GoodIsSale(1, aic);
                        string tempTip = DataSingleton<LocalizationMgr>.instance.GetValue("这个宝物离开本拍卖行啦！下次请赶早哦！");
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(tempTip);
                        return;
                    }
                    aic.IsShow = true;
                    aic.id = dic[AuctionItemKey.id.ToString()].ToString();
                    aic.gid = dic[AuctionItemKey.gid.ToString()].ToString();
                    aic.callUid = dic[AuctionItemKey.callUid.ToString()].ToString();
                    aic.IsShowMyTip = false;
                    if (aic.callUid == tempMyUID)
                    {
                        aic.IsShowMyTip = true;
                    }
                    string tempItemCID = dic[AuctionItemKey.item.ToString()].ToString();
                    string[] resultItemCID = tempItemCID.Split('&');
                    aic.CID = resultItemCID[0];
                    aic.Amount = resultItemCID[1];
                    aic.RightlyPrice = dic[AuctionItemKey.fixedPrice.ToString()].ToString();
                    if (aic.callUid == "0")
                    {
                        aic.AucPrice = dic[AuctionItemKey.salePrice.ToString()].ToString();
                    }
                    else
                    {
                        int tempSalePrice  =  int.Parse(dic[AuctionItemKey.salePrice.ToString()].ToString());
                        int tempOneDiamPrice = int.Parse(aic.RightlyPrice);
                        int tempAucprice = (int)(tempSalePrice * 1.15);
                        if (tempAucprice > tempOneDiamPrice)
                        {
                            aic.AucPrice = tempOneDiamPrice + "";
                        }
                        else
                        {
                            aic.AucPrice = tempAucprice + "";
                        }
                    }
                    long endTime = long.Parse(dic[AuctionItemKey.endtime.ToString()].ToString());
                    DateTime endDate = dtStart.AddMilliseconds(endTime);
                    DateTime curServerTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
                    TimeSpan tempTimeSpan = endDate - curServerTime;
                    int endSecond = (int)(tempTimeSpan.TotalSeconds);
                    aic.remainTime = endSecond;
                    string tempStr = "";
                    // isRefresh 1 selects the pageauction_refresh_des text; any other value shows
                    // the bid tip.
                    if (isRefresh != 1)
                    {
                        tempStr = DataSingleton<LocalizationMgr>.instance.GetValue("出价成功!");
                    }
                    else
                    {
                        tempStr = DataSingleton<LocalizationMgr>.instance.GetValue("pageauction_refresh_des");
                    }
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(tempStr);
                }
                // Stops at the first entry with that id; later entries with the same id are not
                // touched.
                break;
            }
        }
        RefreshSharedDiam();
    }


    /// <summary>
    /// GoodIsSale removes the grid row whose Index equals the passed item's Index, or curItemId
    /// when no item is passed. When isOther is 2, it also
    /// tells the user that their item was bought.
    /// </summary>
    public void GoodIsSale(int isOther = 1, AuctionItemContext aic = null)
    {
        // Rows are matched on the NguiItemDataContext Index that the loaders assign from sorted
        // position. Each matching row is destroyed, and the grid is repositioned after every
        // removal.
        int targetIndex = aic != null ? aic.Index : curItemId;
        List<Transform> childList = grid.GetChildList();
        for (int i = 0; i < childList.Count; i++)
        {
            NguiItemDataContext c = childList[i].GetComponent<NguiItemDataContext>();
            if (c != null)
            {
                if (c.Index == targetIndex)
                {
                    // isOther 2 adds the item-bought tip; the default of 1 removes the row without
                    // any tip.
                    if (isOther == 2)
                    {
                        string tempInfo = DataSingleton<LocalizationMgr>.instance.GetValue("您的物品已经被购买了");
                        MonoSingleton<CommonPageMgr>.instance.BringTextTip(tempInfo);
                    }
                    DestroyImmediate(c.gameObject);
                    Debuger.Log("删掉了该物品 : " + c.Index);
                    grid.Reposition();
                }
            }
            else
            {
                // Children without a NguiItemDataContext are logged and otherwise left in place.
                Debuger.LogError("List object not bind NguiItemDataContext");
            }
        }
    }
    private void TimeOverItem(AuctionItemContext aic)
    {
        // Performs the same row removal as GoodIsSale for an item whose countdown reached zero,
        // but never shows a tip. Update calls it for every entry with remainTime at or below zero.
        List<Transform> childList = grid.GetChildList();
        for (int i = 0; i < childList.Count; i++)
        {
            NguiItemDataContext c = childList[i].GetComponent<NguiItemDataContext>();
            if (c != null)
            {
                if (c.Index == aic.Index)
                {
                    DestroyImmediate(c.gameObject);
                    Debuger.Log("时间到了 : " + c.Index);
                    grid.Reposition();
                }
            }
            else
            {
                Debuger.LogError("List object not bind NguiItemDataContext");
            }
        }
    }

    public void OnClickItemGetInfo(string cid)
    {
        // Opens the detail view for the given CID, passing an empty second argument.
        MonoSingleton<MainPageMgr>.instance.GotoShowInfo(cid, "");
    }

    void LoadRecordListData(List<Dictionary<string, object>> Cdatas)
    {
        // Builds record rows from the reply: cost, item name, nickname, and a localized outcome
        // for type "1" or "2" (other types leave Type unset). It alternates backgrounds by reply
        // order and adds a time string. The rows are then sorted newest first, copied into the
        // record context, and the record panel tween is played forward.
        int tempCount = Cdatas.Count;
        Context.recordInfo.AuctionRecordList.Clear();
        List<RecordItem> templist = new List<RecordItem>();
        for (int i = 0; i < tempCount; i++)
        {
            Dictionary<string, object> dic = Cdatas[i];
            RecordItem info = new RecordItem();
            info.Cost = dic[AuctionRecordKey.cost.ToString()].ToString();
            info.ProductName = dic[AuctionRecordKey.itemname.ToString()].ToString();
            info.UserName = dic[AuctionRecordKey.nickname.ToString()].ToString();
			string tempType = dic[AuctionRecordKey.type.ToString()].ToString();
            if (tempType == "1")
            {
                info.Type = DataSingleton<LocalizationMgr>.instance.GetValue("一口价成交");
            }else if (tempType == "2")
            {
                info.Type = DataSingleton<LocalizationMgr>.instance.GetValue("竞拍成交");
            }
            if (i % 2 == 0)
            {
                info.Background = "plane_normal15";
            }
            else
            {
                info.Background = "plane_normal16";
            }
            long endTime = long.Parse(dic[AuctionRecordKey.time.ToString()].ToString());
            info.timeSpan = endTime;
            DateTime endDate = dtStart.AddMilliseconds(endTime);
            // The date parts come from the local-time dtStart base, so month, day, hour and minute
            // are shown in the device's time zone, each padded to two digits.
            string tempTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}月{1:D2}日{2:D2}:{3:D2}", endDate.Month, endDate.Day,endDate.Hour,endDate.Minute);
            info.Time = tempTime;
            templist.Add(info);
        }
        templist.Sort(RecordListCompare);
        Tools.CopyContextList<RecordItem>(templist, Context.recordInfo.AuctionRecordList);
        recordScrollView.ResetPosition();
        recordTween.Play(true);
    }

    /// <summary>
    /// Descending by raw timestamp: 2000 sorts before 1000, and equal stamps compare as 0.
    /// </summary>
    private int RecordListCompare(RecordItem ri1, RecordItem ri2)
    {
        if (ri1.timeSpan > ri2.timeSpan)
        {
            return -1;
        }
        else if (ri1.timeSpan < ri2.timeSpan)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public void OnClickRuleInfo()
    {
        // Title and body depend on CurTab; the body is read from config data under
        // guildAuctionRule.txt or worldAuctionRule.txt. Any other tab value keeps the previous
        // text but still plays the tween forward.
        if (CurTab == 1)
        {
            Context.RuleTitle = DataSingleton<LocalizationMgr>.instance.GetValue("战队拍卖规则");
            Context.RuleContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["guildAuctionRule.txt"].ToString();
        }
        else if (CurTab == 2)
        {
            Context.RuleTitle = DataSingleton<LocalizationMgr>.instance.GetValue("世界拍卖规则");
            Context.RuleContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["worldAuctionRule.txt"].ToString();
        }
        ruleTween.Play(true);
    }
    public void CloseRuleInfo()
    {
        // Reverses the tween that OnClickRuleInfo plays forward.
        ruleTween.Play(false);
    }
    #endregion
    public void OnClickAuctionRecord()
    {
        // Calls RecordTabClick on the first record tab. The record panel tween itself is played
        // forward by LoadRecordListData.
        Context.recordInfo.RecordTabData.GetItem(0).RecordTabClick();
    }

    public void CloseAuctionRecord()
    {
        // Reverses the tween that LoadRecordListData plays forward.
        recordTween.Play(false);
    }

    private void OnDragFinshed()
    {
        // Returns at once on tab 1. On other tabs it measures the panel's constraint offset at the
        // content's lower and upper bounds.
        if (CurTab == 1)
        {
            return;
        }
        var contraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);
        var contraintMax = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.max, scrollView.bounds.max);
        if (contraint.y < 1f)
        {
        }
        if (Mathf.Abs(contraintMax.y) < 1f)
        {
        }
    }

    public void OnClickPrePage()
    {
        // Requests the previous page of the current tab and does nothing below page 1. CurPage
        // changes only when the reply is loaded, so clicking again before then requests the same
        // page.
        int tempCurPage = CurPage - 1;
        if (tempCurPage < 1)
        {
            return;
        }
        if (CurTab == 2)
        {
            Dictionary<string, object> tempParams = new Dictionary<string,object>();
            tempParams.Add("page",tempCurPage);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12002",tempParams,true);
        }
        else if(CurTab == 1)
        {
            Dictionary<string, object> tempParams = new Dictionary<string,object>();
            tempParams.Add("page",tempCurPage);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12001",tempParams,true);
        }
    }

    public void OnClickNextPage()
    {
        // Mirrors OnClickPrePage, bounded by WorldTotalPageCount, which both loaders set. Before
        // any reply that count is -1, so no next page is requested.
        int tempCurPage = CurPage + 1;
        if (tempCurPage > WorldTotalPageCount)
        {
            return;
        }
        if (CurTab == 2)
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("page", tempCurPage);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12002", tempParams, true);
        }
        else if (CurTab == 1)
        {
            Dictionary<string, object> tempParams = new Dictionary<string, object>();
            tempParams.Add("page", tempCurPage);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12001", tempParams, true);
        }
    }
}
