/*
 * Runs the page that exchanges the stock of item 122999 for stones of a chosen hero.
 * PageConvertStone registers itself with MainPageMgr in Awake and uses the shared
 * PageConvertStoneContext. It listens for GetConvertStoneData to build and sort the offer list,
 * and for ToConvertStone to apply a finished exchange. Each ConvertStoneItem in Items forwards
 * clicks and held presses back to the page. The page copies the selected row into context.CurItem
 * for display and keeps the exchange count in convertTime. UpdateItemInfo holds that count to at
 * most the lower of the row's remaining quota and what the stock pays for, and OnClickConvert
 * sends it.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

/// <summary>
/// One offer row; remainNum is the number of exchanges still allowed, and the press fields track
/// one held add or reduce button.
/// </summary>
public class ConvertStoneItem : BaseStoneContext
{
    public int remainNum;
    /// <summary>
    /// Set by the first event of a press and cleared by OnPressUpAdd or OnPressUpReduce, so only
    /// that first event restarts the timing.
    /// </summary>
    bool isBeginPress;
    float beginTime;
    int beginIndex;

    private readonly Property<bool> _privateCanCallProperty = new Property<bool>();
    public Property<bool> CanCallProperty
    {
        get { return this._privateCanCallProperty; }
    }
    public bool CanCall
    {
        get { return this.CanCallProperty.GetValue(); }
        set { this.CanCallProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsHaveProperty = new Property<bool>();
    public Property<bool> IsHaveProperty
    {
        get { return this._privateIsHaveProperty; }
    }
    public bool IsHave
    {
        get { return this.IsHaveProperty.GetValue(); }
        set { this.IsHaveProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateCanGetProperty = new Property<bool>();
    public Property<bool> CanGetProperty
    {
        get { return this._privateCanGetProperty; }
    }
    public bool CanGet
    {
        get { return this.CanGetProperty.GetValue(); }
        set { this.CanGetProperty.SetValue(value); }
    }

    private readonly Property<string> _privateStoneNameProperty = new Property<string>();
    public Property<string> StoneNameProperty
    {
        get { return this._privateStoneNameProperty; }
    }
    public string StoneName
    {
        get { return this.StoneNameProperty.GetValue(); }
        set { this.StoneNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTipProperty = new Property<string>();
    public Property<string> TipProperty
    {
        get { return this._privateTipProperty; }
    }
    public string Tip
    {
        get { return this.TipProperty.GetValue(); }
        set { this.TipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateGetTipProperty = new Property<string>();
    public Property<string> GetTipProperty
    {
        get { return this._privateGetTipProperty; }
    }
    public string GetTip
    {
        get { return this.GetTipProperty.GetValue(); }
        set { this.GetTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateRemainNumStrProperty = new Property<string>();
    public Property<string> RemainNumStrProperty
    {
        get { return this._privateRemainNumStrProperty; }
    }
    public string RemainNumStr
    {
        get { return this.RemainNumStrProperty.GetValue(); }
        set { this.RemainNumStrProperty.SetValue(value); }
    }

    private readonly Property<string> _privateCostTipProperty = new Property<string>();
    public Property<string> CostTipProperty
    {
        get { return this._privateCostTipProperty; }
    }
    public string CostTip
    {
        get { return this.CostTipProperty.GetValue(); }
        set { this.CostTipProperty.SetValue(value); }
    }

    private readonly Property<float> _privateStoneProgressVal1Property = new Property<float>();
    public Property<float> StoneProgressVal1Property
    {
        get { return this._privateStoneProgressVal1Property; }
    }
    public float StoneProgressVal1
    {
        get { return this.StoneProgressVal1Property.GetValue(); }
        set { this.StoneProgressVal1Property.SetValue(value); }
    }


    /// <summary>
    /// Separate item context; on context.CurItem the page gives it the fixed id 122999 and press
    /// handlers that show and hide a tip.
    /// </summary>
    public BaseItemContext CustomStone { get; private set; }

    public ConvertStoneItem()
    {
        CustomStone = new BaseItemContext();
    }

    /// <summary>
    /// Copies the display fields and remainNum from another row, then lets the base copy the rest.
    /// source must be a ConvertStoneItem or the cast throws. CustomStone and the press state are
    /// not copied, so context.CurItem keeps its own.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        ConvertStoneItem csi = (ConvertStoneItem)source;
        CostTip = csi.CostTip;
        GetTip = csi.GetTip;
        Tip = csi.Tip;
        StoneName = csi.StoneName;
        CanGet = csi.CanGet;
        CanCall = csi.CanCall;
        IsHave = csi.IsHave;
        RemainNumStr = csi.RemainNumStr;
        remainNum = csi.remainNum;
        StoneProgressVal1 = csi.StoneProgressVal1;
        base.Copy(source);
    }

    /// <summary>
    /// Starts a new timing only when no press is active, so repeated OnPressAdd or OnPressReduce
    /// calls during one hold keep the same beginTime and beginIndex. realtimeSinceStartup is not
    /// affected by time scale.
    /// </summary>
    void ResetPress()
    {
        if (!isBeginPress)
        {
            isBeginPress = true;
            beginTime = Time.realtimeSinceStartup;
            beginIndex = 0;
        }
    }

    public void OnPressAdd()
    {
        ResetPress();
        // beginIndex goes by ref so Tools.OnPressAdd can advance it between calls; the page's
        // AddItem is the step it repeats, with 0.1f as its timing argument.
        Tools.OnPressAdd(ref beginIndex, beginTime, 0.1f, MonoSingleton<MainPageMgr>.instance.Context.pageConvertStone.AddItem);
    }
    public void OnPressUpAdd()
    {
        isBeginPress = false;
    }
    public void OnPressReduce()
    {
        ResetPress();
        Tools.OnPressAdd(ref beginIndex, beginTime, 0.1f, MonoSingleton<MainPageMgr>.instance.Context.pageConvertStone.ReduceItem);
    }
    public void OnPressUpReduce()
    {
        isBeginPress = false;
    }
    /// <summary>
    /// Opens the get-info page for this row's stone id.
    /// </summary>
    public void OnClickGet()
    {
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(CID, string.Empty, true);
    }
    public void OnClickGoPicture()
    {
        MonoSingleton<MainPageMgr>.instance.RequestBringPicturePage(0);
    }
    public void OnClickSelect()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageConvertStone.OnClickSelect(this);
    }
    public void OnClickConvert()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageConvertStone.OnClickConvert();
    }
}

/// <summary>
/// Bindable page state: StoneNum is the count of item 122999, RefreshTex is the refresh label with
/// the refreshes left, and CostDiam is the refresh cost read from ConstantMgr.
/// </summary>
public class PageConvertStoneContext : Context
{
    private readonly Property<string> _privateStoneNumProperty = new Property<string>();
    public Property<string> StoneNumProperty
    {
        get { return this._privateStoneNumProperty; }
    }
    public string StoneNum
    {
        get { return this.StoneNumProperty.GetValue(); }
        set { this.StoneNumProperty.SetValue(value); }
    }

    private readonly Collection<ConvertStoneItem> _privateItems = new Collection<ConvertStoneItem>(false);
    public Collection<ConvertStoneItem> Items
    {
        get { return this._privateItems; }
    }

    private readonly Property<string> _privateRefreshTexProperty = new Property<string>();
    public Property<string> RefreshTexProperty
    {
        get { return this._privateRefreshTexProperty; }
    }
    public string RefreshTex
    {
        get { return this.RefreshTexProperty.GetValue(); }
        set { this.RefreshTexProperty.SetValue(value); }
    }

    private readonly Property<string> _privateCostDiamProperty = new Property<string>();
    public Property<string> CostDiamProperty
    {
        get { return this._privateCostDiamProperty; }
    }
    public string CostDiam
    {
        get { return this.CostDiamProperty.GetValue(); }
        set { this.CostDiamProperty.SetValue(value); }
    }


    /// <summary>
    /// Display copy of the selected row; the page copies into it rather than binding the row
    /// itself, and keeps the row in its own curItem.
    /// </summary>
    public ConvertStoneItem CurItem { get; private set; }

    public PageConvertStoneContext()
    {
        CurItem = new ConvertStoneItem();
    }

    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageConvertStone(false);
    }
    public void OnClickRefresh()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageConvertStone.OnClickRefresh();
    }
}

public class PageConvertStone : TweenPage
{
    PageConvertStoneContext context;
    /// <summary>
    /// Exchange count currently chosen; UpdateItemInfo, AddItem and ReduceItem set it, and
    /// OnClickConvert and ToConvertStone read it.
    /// </summary>
    int convertTime;

    public UIScrollView scroll;

    /// <summary>
    /// Row from Items last selected; ToConvertStone lowers its remainNum.
    /// </summary>
    ConvertStoneItem curItem;
    /// <summary>
    /// Refreshes left, taken from exchangeRefreshTimes in the last data message; 0 blocks
    /// OnClickRefresh.
    /// </summary>
    int refreshTime;

    protected override void Awake()
    {
        base.Awake();
        // Registering here lets ConvertStoneItem and PageConvertStoneContext reach this page
        // through MainPageMgr; OnDestroy removes both listeners again.
        MonoSingleton<MainPageMgr>.instance.Context.pageConvertStone = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageConvertStoneCtx;
        // The display row's extra item shows 122999, the same id whose count gives StoneNum and
        // the exchange limit.
        context.CurItem.CustomStone.CID = "122999";
        context.CurItem.CustomStone.press = OnPressItem;
        context.CurItem.CustomStone.pressUp = OnPressUpItem;
        Messenger.AddListener("ToConvertStone", ToConvertStone);
        Messenger<Dictionary<string, object>>.AddListener("GetConvertStoneData", GetConvertStoneData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("ToConvertStone", ToConvertStone);
        Messenger<Dictionary<string, object>>.RemoveListener("GetConvertStoneData", GetConvertStoneData);
    }

    public void OnClickRefresh()
    {
        // With no refreshes left, a two-button box opens whose confirm goes to PageIAP; otherwise
        // request 6004 is sent with no payload.
        if (refreshTime == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(string.Empty,
                DataSingleton<LocalizationMgr>.instance.GetValue("今日刷新次数已用完，提升VIP可增加刷新次数"),
                () => { MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP"); },
                DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
                DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true);
        }
        else
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("6004", null, true);
        }
    }
    /// <summary>
    /// Clears red point 62 and broadcasts RefreshRedPoints only when that point was set. It then
    /// refreshes the cost and stock labels, stores refreshTime and rebuilds the list. dic must hold
    /// exchangeRefreshTimes and items, or the indexer throws.
    /// </summary>
    void GetConvertStoneData(Dictionary<string, object> dic)
    {
        if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(62))
        {
            DataSingleton<UserMgr>.instance.redPointIDs.Remove(62);
            Messenger.Broadcast("RefreshRedPoints");
        }
        context.CostDiam = DataSingleton<ConstantMgr>.instance.GetValue("hunshiExchangeRefreshCostDiam").ToString();
        context.StoneNum = DataSingleton<UserMgr>.instance.GetItemCtn("122999").ToString();
        refreshTime = int.Parse(dic["exchangeRefreshTimes"].ToString());
        context.RefreshTex = DataSingleton<LocalizationMgr>.instance.GetValue("刷新({0})", refreshTime);
        InitStoneList(dic["items"] as List<object>);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        scroll.ResetPosition();
    }

    /// <summary>
    /// A page opened on top may change ownership or stone counts, so both the display copy and the
    /// selected row are re-evaluated. SetItem is called without a dictionary, which keeps their
    /// remainNum, and both are then re-initialised.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        SetItem(context.CurItem, context.CurItem.CID);
        context.CurItem.Init();
        context.CurItem.HeroData.Init();
        SetItem(curItem, curItem.CID);
        curItem.Init();
        curItem.HeroData.Init();
    }
    /// <summary>
    /// Builds one row per entry, sorts it, copies the rows into Items and selects the first. An
    /// empty list leaves nothing newly selected and curItem unchanged. If items is not a
    /// List&lt;object&gt;, the as-cast gives null and list.Count throws.
    /// </summary>
    void InitStoneList(List<object> list)
    {
        List<ConvertStoneItem> tempList = new List<ConvertStoneItem>();
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> dic = list[i] as Dictionary<string, object>;
            ConvertStoneItem csi = new ConvertStoneItem();
            SetItem(csi, dic["hunshiId"].ToString(), dic);
            tempList.Add(csi);
        }
        tempList.Sort(Compare);
        Tools.CopyContextList<ConvertStoneItem>(tempList, context.Items);
        if (tempList.Count > 0)
            OnClickSelect(context.Items.GetItem(0));
        scroll.ResetPosition();
    }
    /// <summary>
    /// Resets the three flags before recomputing, so a re-run keeps no earlier state. With a
    /// dictionary, remainNum is exchangeLimitNum minus exchangeNum, so 5 and 2 give 3; without one,
    /// the old remainNum stays. For a hero not owned, CanCall is set when stoneCtn reaches
    /// needStone, such as 50 of 50, and CanGet is set otherwise. For an owned hero both stay false.
    /// </summary>
    void SetItem(ConvertStoneItem csi, string stoneId, Dictionary<string, object> dic = null)
    {
        csi.IsHave = false;
        csi.CanCall = false;
        csi.CanGet = false;
        csi.CID = stoneId;
        string str = string.Empty;
        if (dic != null)
        {
            csi.remainNum = int.Parse(dic["exchangeLimitNum"].ToString()) - int.Parse(dic["exchangeNum"].ToString());
            csi.RemainNumStr = DataSingleton<LocalizationMgr>.instance.GetValue("剩余数量:{0}", csi.remainNum);
        }
        csi.IsHave = DataSingleton<UserRolesMgr>.instance.GetHeroId(csi.CID, ref str);
        csi.StoneName = DataSingleton<LocalizationMgr>.instance.GetValue("魂石：{0}", csi.HeroData.Name);
        csi.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("可用于召唤{0}或者升阶", csi.HeroData.Name);
        string num = csi.HeroData.StarLv;
        if (!csi.IsHave)
        {
            if (csi.HeroData.stoneCtn >= csi.HeroData.needStone)
                csi.CanCall = true;
            else
                csi.CanGet = true;
        }
    }
    /// <summary>
    /// Owned rows sort first, then lower numeric CID. An owned 300 precedes an unowned 100, and an
    /// unowned 100 precedes an unowned 200. int.Parse throws on a non-numeric CID.
    /// </summary>
    int Compare(ConvertStoneItem csi1, ConvertStoneItem csi2)
    {
        if (csi1.IsHave && !csi2.IsHave)
            return -1;
        if (!csi1.IsHave && csi2.IsHave)
            return 1;
        if (int.Parse(csi1.CID) < int.Parse(csi2.CID))
            return -1;
        if (int.Parse(csi1.CID) > int.Parse(csi2.CID))
            return 1;
        return 0;
    }
    /// <summary>
    /// Makes csi the current row, copies it into the display row and starts the count at the
    /// allowed maximum. That maximum is the lower of remainNum and the stock divided by
    /// exchange_stone_rate: with rate 10, stock 25 and remainNum 5, nMax is 2 and the count starts
    /// at 2.
    /// </summary>
    void UpdateItem(ConvertStoneItem csi)
    {
        curItem = csi;
        context.CurItem.Copy(csi);
        int nRate = (int)DataSingleton<ConstantMgr>.instance.GetValue("exchange_stone_rate");
        int nMax = DataSingleton<UserMgr>.instance.GetItemCtn("122999") / nRate;
        UpdateItemInfo(Mathf.Min(curItem.remainNum, nMax));
    }
    /// <summary>
    /// Accepts count if it does not exceed the same maximum, else retries with count minus 1; with
    /// a maximum of 3, a request for 4 ends with convertTime 3. The cost label shows rate times
    /// count. For an owned hero only, progress is (stoneCtn + convertTime) / needStone, so (30 + 2)
    /// / 50 gives 0.64, and the float cast keeps the division from truncating.
    /// </summary>
    void UpdateItemInfo(int count)
    {
        int nRate = (int)DataSingleton<ConstantMgr>.instance.GetValue("exchange_stone_rate");
        int nMax = DataSingleton<UserMgr>.instance.GetItemCtn("122999") / nRate;
        if (Mathf.Min(curItem.remainNum, nMax) >= count)
        {
            context.CurItem.CostTip = DataSingleton<LocalizationMgr>.instance.GetValue("消耗{0}通用魂石", nRate * count);
            context.CurItem.GetTip = DataSingleton<LocalizationMgr>.instance.GetValue("获得{0}{1}", count, context.CurItem.Name);
            convertTime = count;
        }
        else
        {
            UpdateItemInfo(count - 1);
        }
        if (context.CurItem.IsHave)
            context.CurItem.StoneProgressVal1 = (context.CurItem.HeroData.stoneCtn + convertTime) / (float)context.CurItem.HeroData.needStone;
        else
            context.CurItem.StoneProgressVal1 = 0;
    }

    /// <summary>
    /// Runs after a successful exchange. It refreshes the stock label, subtracts the exchanged
    /// count from the row's quota and re-initialises the row and the display copy. UpdateItem then
    /// resets the count to the new maximum. It needs curItem to have been set by an earlier
    /// selection.
    /// </summary>
    void ToConvertStone()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("兑换成功！"));
        context.StoneNum = DataSingleton<UserMgr>.instance.GetItemCtn("122999").ToString();
        curItem.remainNum -= convertTime;
        curItem.RemainNumStr = DataSingleton<LocalizationMgr>.instance.GetValue("剩余数量:{0}", curItem.remainNum);
        curItem.Init();
        curItem.HeroData.Init();
        context.CurItem.Init();
        context.CurItem.HeroData.Init();
        UpdateItem(curItem);
    }

    public override bool OnClickMask()
    {
        return false;
    }
    /// <summary>
    /// Marks the row selected in Items by its reference index, which is -1 when the row is absent,
    /// then makes it current.
    /// </summary>
    public void OnClickSelect(ConvertStoneItem csi)
    {
        context.Items.SelectItem(GetItemIndex(csi));
        UpdateItem(csi);
    }
    int GetItemIndex(ConvertStoneItem csi)
    {
        for (int i = 0; i < context.Items.Count; i++)
        {
            if (context.Items.GetItem(i) == csi)
                return i;
        }
        return -1;
    }
    /// <summary>
    /// Raises convertTime by one and lets UpdateItemInfo pull it back when the maximum is passed.
    /// </summary>
    public void AddItem()
    {
        UpdateItemInfo(++convertTime);
    }
    public void ReduceItem()
    {
        // Keeps the count at one or more, and leaves a count of 0 as it is.
        if (convertTime == 0 || convertTime == 1)
            return;
        UpdateItemInfo(--convertTime);
    }
    public void OnClickConvert()
    {
        // A count of 0 means nothing can be exchanged. One tip shows when the quota is used up and
        // another otherwise, and no request is sent.
        if (convertTime == 0)
        {
            if (curItem.remainNum == 0)
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("exchange_stone_info5"));
            else
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("exchange_stone_info1"));
            return;
        }
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("num", convertTime);
        dic.Add("stoneid", context.CurItem.CID);
        // Sends the chosen count and the display row's stone id as request 6001; the counts
        // themselves are changed only in ToConvertStone.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("6001", dic, true);
    }

    /// <summary>
    /// Shows the press tip above the pressed item; OnPressUpItem hides it.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top,
            PressShowType.Custom, string.Empty);
    }
}
