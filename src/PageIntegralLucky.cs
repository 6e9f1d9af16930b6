/*
 * Runs the points lucky draw, where the player picks one of nine face-down cards to spend
 * accumulated points. IntegralLuckyRewardItem and IntegralLuckyGetItem are bound row contexts:
 * card clicks forward to the page, and earning-row clicks open the get-info page.
 * PageIntegralLuckyContext holds the bound labels and collections, and its buttons forward to the
 * page. Request "8905" with isGet 0 fetches the balance and activity window, and with isGet 1 plus
 * a card index it draws. Both answers arrive as "GetIntegralLucky": without "rewards" they refresh
 * the labels, and with rewards they start the reveal coroutine. OnClickLucky must run before a
 * pick, because it creates the nine cards the reveal fills by position.
 */
using UnityEngine;
using EZData;
using System.Collections;
using System.Collections.Generic;

public class IntegralLuckyRewardItem : BaseItemContext
{
    /// <summary>
    /// Position 0 to 8 among the cards, sent as the draw index when this card is clicked.
    /// </summary>
    public int index;

    /// <summary>
    /// During a reveal Tween1 is set to "1" first, and Tween0 is set 0.4 s later.
    /// </summary>
    private readonly Property<string> _privateTween0Property = new Property<string>();
    public Property<string> Tween0Property { get { return _privateTween0Property; } }
    public string Tween0 { get { return Tween0Property.GetValue(); } set { Tween0Property.SetValue(value); } }

    private readonly Property<string> _privateTween1Property = new Property<string>();
    public Property<string> Tween1Property { get { return _privateTween1Property; } }
    public string Tween1 { get { return Tween1Property.GetValue(); } set { Tween1Property.SetValue(value); } }

    /// <summary>
    /// One of Effect1 to Effect5, chosen by the item's colour grade, is set only on the picked
    /// card.
    /// </summary>
    private readonly Property<string> _privateEffect1Property = new Property<string>();
    public Property<string> Effect1Property { get { return _privateEffect1Property; } }
    public string Effect1 { get { return Effect1Property.GetValue(); } set { Effect1Property.SetValue(value); } }

    private readonly Property<string> _privateEffect2Property = new Property<string>();
    public Property<string> Effect2Property { get { return _privateEffect2Property; } }
    public string Effect2 { get { return Effect2Property.GetValue(); } set { Effect2Property.SetValue(value); } }

    private readonly Property<string> _privateEffect3Property = new Property<string>();
    public Property<string> Effect3Property { get { return _privateEffect3Property; } }
    public string Effect3 { get { return Effect3Property.GetValue(); } set { Effect3Property.SetValue(value); } }

    private readonly Property<string> _privateEffect4Property = new Property<string>();
    public Property<string> Effect4Property { get { return _privateEffect4Property; } }
    public string Effect4 { get { return Effect4Property.GetValue(); } set { Effect4Property.SetValue(value); } }

    private readonly Property<string> _privateEffect5Property = new Property<string>();
    public Property<string> Effect5Property { get { return _privateEffect5Property; } }
    public string Effect5 { get { return Effect5Property.GetValue(); } set { Effect5Property.SetValue(value); } }

    /// <summary>
    /// Set only on the picked card.
    /// </summary>
    private readonly Property<bool> _privateHaveTipProperty = new Property<bool>();
    public Property<bool> HaveTipProperty { get { return _privateHaveTipProperty; } }
    public bool HaveTip { get { return HaveTipProperty.GetValue(); } set { HaveTipProperty.SetValue(value); } }

    public void OnClickShow()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralLucky.OnClickShow(index);
    }
}

public class IntegralLuckyGetItem : Context
{
    /// <summary>
    /// Drop-guide value from the draw config, passed unchanged to the get-info page.
    /// </summary>
    public string getInfo;
    private readonly Property<string> _privateTipProperty = new Property<string>();
    public Property<string> TipProperty { get { return _privateTipProperty; } }
    public string Tip { get { return TipProperty.GetValue(); } set { TipProperty.SetValue(value); } }

    private readonly Property<string> _privateGetTipProperty = new Property<string>();
    public Property<string> GetTipProperty { get { return _privateGetTipProperty; } }
    public string GetTip { get { return GetTipProperty.GetValue(); } set { GetTipProperty.SetValue(value); } }

    public virtual void OnClickGo()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, getInfo, true);
    }
}

public class PageIntegralLuckyContext : Context
{
    private readonly Property<bool> _privateShowBackProperty = new Property<bool>();
    public Property<bool> ShowBackProperty { get { return _privateShowBackProperty; } }
    public bool ShowBack { get { return ShowBackProperty.GetValue(); } set { ShowBackProperty.SetValue(value); } }

    private readonly Property<string> _privateCostTipProperty = new Property<string>();
    public Property<string> CostTipProperty { get { return _privateCostTipProperty; } }
    public string CostTip { get { return CostTipProperty.GetValue(); } set { CostTipProperty.SetValue(value); } }

    private readonly Property<string> _privateOpenTimeProperty = new Property<string>();
    public Property<string> OpenTimeProperty { get { return _privateOpenTimeProperty; } }
    public string OpenTime { get { return OpenTimeProperty.GetValue(); } set { OpenTimeProperty.SetValue(value); } }

    private readonly Property<string> _privateIntegralNumProperty = new Property<string>();
    public Property<string> IntegralNumProperty { get { return _privateIntegralNumProperty; } }
    public string IntegralNum { get { return IntegralNumProperty.GetValue(); } set { IntegralNumProperty.SetValue(value); } }

    private readonly Property<string> _privateTotalIntegralNumProperty = new Property<string>();
    public Property<string> TotalIntegralNumProperty { get { return _privateTotalIntegralNumProperty; } }
    public string TotalIntegralNum { get { return TotalIntegralNumProperty.GetValue(); } set { TotalIntegralNumProperty.SetValue(value); } }

    /// <summary>
    /// Holds the three earning rows built in Awake.
    /// </summary>
    private readonly Collection<IntegralLuckyGetItem> _privateGetInfos = new Collection<IntegralLuckyGetItem>(false);
    public Collection<IntegralLuckyGetItem> GetInfos { get { return _privateGetInfos; } }

    /// <summary>
    /// Replaced with nine fresh cards on each OnClickLucky.
    /// </summary>
    private readonly Collection<IntegralLuckyRewardItem> _privateItems = new Collection<IntegralLuckyRewardItem>(false);
    public Collection<IntegralLuckyRewardItem> Items { get { return _privateItems; } }

    public void OnClickPreview()
    {
        // The preview model is read from row "15" of the raffle config.
        string modelid = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName("15", RaffleKey.previewicon1 + string.Empty);
        MonoSingleton<MainPageMgr>.instance.BringLuckyPreviewPage(true, modelid);
    } 

    public void OnClickLucky()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralLucky.OnClickLucky();
    }

    public void OnClickBack1()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralLucky.OnClickBack1();
    }

    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralLucky.OnClickBack();
    }
}

public class PageIntegralLucky : TweenPage
{
    PageIntegralLuckyContext context;

    public UIPlayTween lucky;

    /// <summary>
    /// Card picked in the last OnClickShow; the reveal highlights and turns it first.
    /// </summary>
    int curIndex = 0;
    /// <summary>
    /// True from a draw result until all nine reveals finish. While it is set, picks and the
    /// close-cards click are ignored.
    /// </summary>
    bool isDelay;
    /// <summary>
    /// Counts finished single-card reveals; the batch reveal waits for it to reach 9.
    /// </summary>
    int delayCount;

    /// <summary>
    /// Server time of the last info load, which Update uses to decide when to refetch.
    /// </summary>
    long getdataTime;

    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralLucky = this;

        context = MonoSingleton<MainPageMgr>.instance.Context.pageIntegralLuckyCtx;

        context.GetInfos.Clear();
        // Rows 1 to 3 of the draw config: a diamond cost, a stamina cost and arena participation,
        // each labelled as earning one point.
        for (int i = 1; i < 4; i++)
        {
            IntegralLuckyGetItem itGet = new IntegralLuckyGetItem();
            itGet.GetTip = DataSingleton<LocalizationMgr>.instance.GetValue("可获得1积分");
            if (i == 1)
            {
                itGet.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("消耗{0}钻石", DataSingleton<IntegralDrawMgr>.instance._GetValueByPropertyName(i + string.Empty, IntegralDrawKey.number));
            }
            else if (i == 2)
            {
                itGet.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("消耗{0}体力", DataSingleton<IntegralDrawMgr>.instance._GetValueByPropertyName(i + string.Empty, IntegralDrawKey.number));
            }
            else if (i == 3)
            {
                itGet.Tip = DataSingleton<LocalizationMgr>.instance.GetValue("参与竞技场");

            }
            itGet.getInfo = DataSingleton<IntegralDrawMgr>.instance._GetValueByPropertyName(i + string.Empty, IntegralDrawKey.dropguide);
            context.GetInfos.Add(itGet);
        }

        // The cost label reads the per-draw point cost from the constant table.
        context.CostTip = DataSingleton<LocalizationMgr>.instance.GetValue("消耗{0}积分", DataSingleton<ConstantMgr>.instance.GetValue("accumulationLottery_expend"));

        Messenger<Dictionary<string, object>>.AddListener("GetIntegralLucky", GetIntegralLucky);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetIntegralLucky", GetIntegralLucky);
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        Dictionary<string, object> dicP = new Dictionary<string, object>();
        dicP.Add("isGet", 0);
        // Returning from any page stacked above refetches balance and activity info with isGet 0.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8905", dicP, true);
    }

    void GetIntegralLucky(Dictionary<string, object> dic)
    {
        // Info answers carry no "rewards". They set the balance, the total with its configured
        // cap, the activity window and the refetch timestamp.
        if (!dic.ContainsKey("rewards"))
        {
            context.IntegralNum = dic["accumulation"].ToString();
            context.TotalIntegralNum = DataSingleton<LocalizationMgr>.instance.GetValue("{0}(最多{1})", dic["total"].ToString(), DataSingleton<ConstantMgr>.instance.GetValue("accumulationLottery_max"));
            context.OpenTime = DataSingleton<LocalizationMgr>.instance.GetValue("活动时间：{0}", Tools.GetActivityTime(dic["startTime"].ToString(), dic["endTime"].ToString()));
            getdataTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
        }
        else
        {
            context.IntegralNum = dic["accumulation"].ToString();
            // The new balance shows at once, while the cards reveal over time.
            StartCoroutine(DelayShowLuckyRewards(dic));
            isDelay = true;
        }
    }

    IEnumerator DelayShowLuckyRewards(Dictionary<string, object> data)
    {
        delayCount = 0;

        // Reward totals update the user's properties before any card turns.
        var rewards = data["rewards"] as Dictionary<string, object>;
        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);

        List<object> list = data["list"] as List<object>;
        // Entry i of "list" fills card i with item id, amount and tip handlers.
        for (int i = 0; i < list.Count; i++)
        {
            var dic = list[i] as Dictionary<string, object>;
            IntegralLuckyRewardItem itReward = context.Items.GetItem(i);
            itReward.CID = dic["id"].ToString();
            itReward.Amount = dic["num"].ToString();
            itReward.press = OnPressItem;
            itReward.pressUp = OnPressUpItem;
        }

        IntegralLuckyRewardItem curItem = context.Items.GetItem(curIndex);
        // Colour grades 1 to 5 light the matching effect on the picked card; any other value
        // lights none.
        int color = Tools.GetColorByDataId(curItem.CID + string.Empty);
        switch (color)
        {
            case 1: curItem.Effect1 = "1"; break;
            case 2: curItem.Effect2 = "1"; break;
            case 3: curItem.Effect3 = "1"; break;
            case 4: curItem.Effect4 = "1"; break;
            case 5: curItem.Effect5 = "1"; break;
        }
        curItem.HaveTip = true;
        // Waits for the picked card's two-step reveal (0.8 s), then pauses a further 0.4 s.
        yield return StartCoroutine(DelayShowLuckyReward(curItem));

        yield return new WaitForSeconds(0.4f);

        // The other eight cards start 0.2 s apart and run overlapped, so this loop does not wait
        // for each to finish.
        for (int i = 0; i < context.Items.Count; i++)
        {
            var item = context.Items.GetItem(i);
            if (i != curIndex)
            {
                StartCoroutine(DelayShowLuckyReward(item));
                yield return new WaitForSeconds(0.2f);
            }
        }

        // Waits until all nine reveals, the picked card plus eight, have counted. Only then does
        // the page unlock and show the back button.
        while (delayCount != 9)
        {
            yield return null;
        }

        isDelay = false;
        context.ShowBack = true;
    }

    /// <summary>
    /// Two 0.4 s steps and then one count, so a card takes 0.8 s from start to counted.
    /// </summary>
    IEnumerator DelayShowLuckyReward(IntegralLuckyRewardItem curItem)
    {
        curItem.Tween1 = "1";
        yield return new WaitForSeconds(0.4f);
        curItem.Tween0 = "1";
        yield return new WaitForSeconds(0.4f);
        delayCount++;
    }


    public override bool OnClickMask()
    {
        return false;
    }

    public void OnClickBack1()
    {
        if (isDelay)
        {
            return;
        }
        // Plays the card tween backward to leave the card view, but not while a reveal runs.
        lucky.Play(false);
    }

    public void OnClickLucky()
    {
        // Plays the card tween forward and clears any state left from an earlier draw, so a new
        // pick starts from nine blank cards.
        lucky.Play(true);

        isDelay = false;
        context.ShowBack = false;
        context.Items.Clear();
        for (int i = 0; i < 9; i++)
        {
            IntegralLuckyRewardItem item = new IntegralLuckyRewardItem();
            item.index = i;
            context.Items.Add(item);
        }
    }

    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageIntegralLucky(false);
    }

    float lastRefreshTime;

    /// <summary>
    /// Ignored during a reveal. Otherwise it remembers the pick and sends the draw request, passing
    /// the current balance string as accumulationCount.
    /// </summary>
    public void OnClickShow(int index)
    {
        if (isDelay)
        {
            return;
        }

        curIndex = index;
        Dictionary<string, object> dicP = new Dictionary<string, object>();
        dicP.Add("index", index);
        dicP.Add("isGet", 1);
        dicP.Add("accumulationCount", context.IntegralNum);

        MonoSingleton<HttpRequestControl>.instance.SendRequest("8905", dicP, true);
    }

    void Update()
    {
        if (!IsShow)
            return;
        // Checked once per real second, and only while the page is shown.
        if (UnityEngine.Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = UnityEngine.Time.realtimeSinceStartup;
            // When Tools.RefreshTimePoint returns true for the last load time, resets the
            // timestamp and refetches info.
            if (Tools.RefreshTimePoint(getdataTime, 0))
            {
                getdataTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;

                Dictionary<string, object> dicP = new Dictionary<string, object>();
                dicP.Add("isGet", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8905", dicP, true);
            }
        }
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
