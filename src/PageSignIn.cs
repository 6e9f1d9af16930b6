/*
 * Builds the sign-in activity page from the cached activity payload. PageSignIn reads that payload
 * and turns each configured day into a SevenDaySignInItem. It binds the items to a
 * SevenDaySignInContext twice: TopItems in day order and InfoItems sorted by claim state. The data
 * is rebuilt in OnPreBringIn and whenever the "GetSignInData" message fires. While the page is
 * shown, Update re-derives each InfoItems state every frame and, for timed activities, refreshes
 * the countdown text about once a second. Item clicks go back to the current child page, and item
 * presses open or close the shared tip popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Bindable model for one sign-in day. Each public value wraps an EZData property, so setters go
/// through SetValue. Rewards holds the day's small reward entries.
/// </summary>
public class SevenDaySignInItem : BaseItemContext
{    
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateHaveMainIconProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateMainIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<int> _privateNumProperty = new EZData.Property<int>();
    private readonly EZData.Property<int> _privateGetStateProperty = new EZData.Property<int>();
    private readonly EZData.Property<bool> _privateHaveSignInTipProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateSignInTipProperty = new EZData.Property<string>();

    private readonly EZData.Collection<BaseItemContext> _privateRewards = new EZData.Collection<BaseItemContext>(false);
    private readonly EZData.Property<Vector2> _privatespriteSizeProperty = new EZData.Property<Vector2>();

    public EZData.Property<string> TitleProperty
    {
        get { return this._privateTitleProperty; }
    }

    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> HaveMainIconProperty
    {
        get { return this._privateHaveMainIconProperty; }
    }
    
    public bool HaveMainIcon
    {
        get
        {
            return this.HaveMainIconProperty.GetValue();
        }
        set
        {
            this.HaveMainIconProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> MainIconProperty
    {
        get { return this._privateMainIconProperty; }
    }
    
    public string MainIcon
    {
        get
        {
            return this.MainIconProperty.GetValue();
        }
        set
        {
            this.MainIconProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> NumProperty
    {
        get { return this._privateNumProperty; }
    }
    
    public int Num
    {
        get
        {
            return this.NumProperty.GetValue();
        }
        set
        {
            this.NumProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> GetStateProperty
    {
        get { return this._privateGetStateProperty; }
    }
    
    /// <summary>
    /// Claim state as PageSignIn assigns it: 3 for days already counted, 1 for the single next day
    /// while it can be claimed, and 2 otherwise. PageSignIn.Compare sorts on this value in
    /// ascending order.
    /// </summary>
    public int GetState
    {
        get
        {
            return this.GetStateProperty.GetValue();
        }
        set
        {
            this.GetStateProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> HaveSignInTipProperty
    {
        get { return this._privateHaveSignInTipProperty; }
    }
    
    public bool HaveSignInTip
    {
        get
        {
            return this.HaveSignInTipProperty.GetValue();
        }
        set
        {
            this.HaveSignInTipProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> SignInTipProperty
    {
        get { return this._privateSignInTipProperty; }
    }
    
    public string SignInTip
    {
        get
        {
            return this.SignInTipProperty.GetValue();
        }
        set
        {
            this.SignInTipProperty.SetValue(value);
        }
    }
    
    public EZData.Collection<BaseItemContext> Rewards
    {
        get { return this._privateRewards; }
    }
    
    public EZData.Property<Vector2> spriteSizeProperty
    {
        get { return this._privatespriteSizeProperty; }
    }
    
    public Vector2 spriteSize
    {
        get
        {
            return this.spriteSizeProperty.GetValue();
        }
        set
        {
            this.spriteSizeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Copies every bound value and the reward list from another item, then runs the base copy. The
    /// source must be a SevenDaySignInItem, or the cast throws InvalidCastException.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        SevenDaySignInItem sdsi = (SevenDaySignInItem)source;
        Title = sdsi.Title;
        HaveMainIcon = sdsi.HaveMainIcon;
        MainIcon = sdsi.MainIcon;
        Num = sdsi.Num;
        GetState = sdsi.GetState;
        HaveSignInTip = sdsi.HaveSignInTip;
        SignInTip = sdsi.SignInTip;
        spriteSize = sdsi.spriteSize;
        Tools.CopyContextList<BaseItemContext>(sdsi.Rewards, Rewards);
        base.Copy(source);
    }

    /// <summary>
    /// The cast yields null unless the current child page is a PageSignIn, so this is meant to run
    /// only while the sign-in page is current.
    /// </summary>
    public void OnClickGet()
    {
        PageSignIn ps = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageSignIn;
        ps.OnClickGet(this);
    }

    public void PressDown()
    {
        // Appending string.Empty turns CID into a string to use as the tip key.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    public void PressUp()
    {
        // Passes false with an empty key to close the tip opened in PressDown.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }
}

public class PageSignIn : ChildTweenPage
{
	public UIScrollView scroll;
    /// <summary>
    /// Total grid area that all day cells share; GetSignInData divides the width by the day count.
    /// </summary>
    public Vector2 grid1Size = new Vector2(420, 200);
    /// <summary>
    /// Only the y component is read; each item's sprite takes the cell width and this height.
    /// </summary>
    public Vector2 spriteSize = new Vector2(60, 12);
    private SevenDaySignInContext context;
    private string id;
    private string signInId;
    //读取签到

    private int curSignInDay;  //ta累积登录天数
    private long lastGetTime;//最后领取奖励时间
    private DateTime endTime;//结束时间

    private bool haveLastTime; //判断是否有结束时间
    private float lastRefreshTime;//更新倒计时时间

	/// <summary>
	/// Creates the context once and subscribes to GetSignInData. OnDestroy removes the same
	/// listener, so no handler stays registered on a destroyed page.
	/// </summary>
	public override void OnAwake()
	{
        context = new SevenDaySignInContext();
        itemData.SetContext(context);
        Messenger.AddListener("GetSignInData", GetSignInData);
	}
    

    void OnDestroy()
    {
        Messenger.RemoveListener("GetSignInData", GetSignInData);
    }

    public override void OnStart()
	{
       
    }
    /// <summary>
    /// Expects curActivityDatas to be a dictionary whose "data" entry holds id, signId, lastDate
    /// and day. A missing key throws KeyNotFoundException, and a non-numeric lastDate or day throws
    /// FormatException.
    /// </summary>
    private void GetSignInData()
    {
		scroll.ResetPosition ();
        Dictionary<string, object> signInInfo = DataSingleton<UserPayActivityMgr>.instance.curActivityDatas as Dictionary<string, object>;
        Dictionary<string, object> signInData = signInInfo["data"] as Dictionary<string, object>;
        id = signInData["id"].ToString();
        signInId = signInData["signId"].ToString();
        lastGetTime = long.Parse(signInData["lastDate"].ToString());
        curSignInDay = int.Parse(signInData["day"].ToString());
        // The rewards key is optional; when it is present, its contents go to UserMgr to apply and
        // display.
        if (signInData.ContainsKey("rewards"))
        {
            Dictionary<string,object> rewardData = signInData["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardData);
        }
        
        UserPayActivityData UPAD = DataSingleton<UserPayActivityMgr>.instance.GetByID(id);
        context.Descript= UPAD.descrip;
        // The Unix epoch converted to local time, so adding a millisecond timestamp to it yields a
        // local DateTime.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)); //当地时区
        // A duration of zero turns the countdown off and shows a fixed label instead.
        if (UPAD.time == 0)
        {
            haveLastTime = false;
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久开启");
        }
        else
        {
            haveLastTime = true;
            // The end is the start timestamp in milliseconds plus time in days. For example, time
            // 7 ends seven days after the start at the same clock time; UpdateTimes later
            // truncates this to midnight.
            endTime = startTime.AddMilliseconds(UPAD.starttime).AddDays(UPAD.time);
        }

        bool haveCanGet = false;
        List<SevenDaySignInItem> tempData = new List<SevenDaySignInItem>();
        int dayCount = 0;//每天有多少
        dayCount = DataSingleton<SignInMgr>.instance.GetDayCount(signInId);
        Debug.Log("数量:" + dayCount);

        // Splits the width evenly: with 7 days, each cell is 420 / 7 = 60 wide and keeps the full
        // 200 height.
        context.gridCellSize = new Vector2(grid1Size.x / dayCount, grid1Size.y);
        Vector2 spriteSize1 = new Vector2(context.gridCellSize.x, spriteSize.y);

        // The loop stops at the first day that lacks a title or a reward string. The item count
        // can then be below dayCount, while the cell width stays based on dayCount.
        for (int i = 0; i < dayCount; i++)
        {
            if (DataSingleton<LocalizationMgr>.instance.GetValue("第{0}天", i + 1) == null || DataSingleton<SignInMgr>.instance.GetReward(signInId, "" + (i + 1)) == null)
            {
                Debug.Log("数据:" + DataSingleton<LocalizationMgr>.instance.GetValue("第{0}天", i + 1) + "\t\t" + DataSingleton<SignInMgr>.instance.GetReward(signInId, "" + (i + 1)));
                break;
            }
            SevenDaySignInItem sdsi = new SevenDaySignInItem();
            sdsi.IsShow = true;
            sdsi.Num = i + 1;
            sdsi.spriteSize = spriteSize1;
            sdsi.Title = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}天", i + 1);
            // Days are 1-based. With curSignInDay 3, days 1 to 3 get state 3. Day 4 (i == 3) gets
            // state 1 if RefreshTimePoint(lastGetTime, 0) is true, and later days get 2.
            if (i + 1 <= curSignInDay)
            {
                sdsi.GetState = 3;
            }
            else if(i == curSignInDay && Tools.RefreshTimePoint(lastGetTime, 0))
            {
                sdsi.GetState = 1;
                haveCanGet = true;
            }
            else
            {
                sdsi.GetState = 2;
            }
            sdsi.Rewards.Clear();
            // Format is main;small, where small is a comma list of cid&amount. For example,
            // "0;a&1,b&2" gives no main icon and two rewards. A missing ";" or "&" throws
            // IndexOutOfRangeException.
            string itemString = DataSingleton<SignInMgr>.instance.GetReward(signInId,""+(i + 1));
            string[] items = itemString.Split(';');
            // A first field of "0" means no main item, so CID is left unset in that case.
            sdsi.HaveMainIcon = items[0] != "0";
            sdsi.Effect = string.Empty;
            if(items[0]!="0"){
                sdsi.CID = items[0];
            }
            string[] smallItem = items[1].Split(',');
            for (int j = 0; j < smallItem.Length; j++)
            {
                string[] itemInfo = smallItem[j].Split('&');
                BaseItemContext bic = new BaseItemContext(); 
                bic.press = OnPressItem;
                bic.pressUp = OnPressUpItem;
                bic.CID = itemInfo[0];
                bic.Amount = itemInfo[1];
                sdsi.Rewards.Add(bic);
            }
            tempData.Add(sdsi);
        }
        // The red point key joins the type with signInId, and the point is lit when any day is
        // claimable now.
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint(string.Format("{0}&{1}", "type_dailySign", signInId), haveCanGet);
        // TopItems is filled from tempData before the sort, and InfoItems after it.
        Tools.CopyContextList(tempData, context.TopItems);
        tempData.Sort(this.Compare);
        for (int i = 0; i < tempData.Count; i++)
        {
            // Only the first item after sorting shows the tip, though every item carries the same
            // cumulative-day text.
            tempData[i].HaveSignInTip = i == 0;
            tempData[i].SignInTip = DataSingleton<LocalizationMgr>.instance.GetValue("已经累积登录{0}天", curSignInDay);
        }
        // Fills InfoItems through a coroutine started with delay 0.
        StartCoroutine(Tools.DelayCopyContextList(tempData, context.InfoItems, 0));
	}
    /// <summary>
    /// Uses the same rules as GetSignInData, since Num - 1 == curSignInDay matches i ==
    /// curSignInDay there. A day therefore becomes claimable once RefreshTimePoint turns true,
    /// without a reload.
    /// </summary>
    private void Update()
    {
        if (!isShow)
            return;
        bool haveCanGet = false;
        for (int i = 0; i < context.InfoItems.Count; i++)
        {
            SevenDaySignInItem sdsi = context.InfoItems.GetItem(i);
            if (sdsi.Num <= curSignInDay)
            {
                sdsi.GetState = 3;
            }
            else if ((sdsi.Num - 1 == curSignInDay) && Tools.RefreshTimePoint(lastGetTime, 0))
            {
                sdsi.GetState = 1;
                haveCanGet = true;
            }
            else
            {
                sdsi.GetState = 2;
            }
        }
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_dailySign", haveCanGet);
        if (!haveLastTime)
        {
            return;
        }

        // Throttles the countdown to about once per real-time second; realtimeSinceStartup ignores
        // Time.timeScale.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
            
    }

    /// <summary>
    /// Counts from server time to midnight at the start of endTime's day. For example, 1 day, 2 h,
    /// 3 min and 4 s remaining fills the placeholders with 1, 2, 3 and 4. Once that midnight is
    /// reached, the ended label is shown.
    /// </summary>
    private void UpdateTimes()
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)); //当地时区
        DateTime nowTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        DateTime endDay = new DateTime(endTime.Year,endTime.Month,endTime.Day,0,0,0);
        if (endDay > nowTime)
        {
            TimeSpan ts = endDay - nowTime;
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒结束", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
        else
        {
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }
        
    }
    /// <summary>
    /// Sorts by GetState ascending, then by day number. State 1 items come first, then 2, then 3,
    /// each group in day order.
    /// </summary>
    private int Compare(SevenDaySignInItem data1, SevenDaySignInItem data2)
    {
        if (data1.GetState < data2.GetState)
            return -1;
        if (data1.GetState > data2.GetState)
            return 1;
        if (data1.Num < data2.Num)
            return -1;
        if (data1.Num > data2.Num)
            return 1;
        return 0;
    }
	public override void OnPreBringIn()
	{
		GetSignInData();
	}

	/// <summary>
	/// Sends request 8001 with isGet 1, using the id and signInId stored by the last GetSignInData
	/// run.
	/// </summary>
	public void OnClickGet(SevenDaySignInItem sdsi)
	{
        Dictionary<string, object> info = new Dictionary<string, object>();
        info.Add("id", id);
        info.Add("signId", signInId);
        info.Add("isGet", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8001", info);
	}

    /// <summary>
    /// Press handlers attached to each small reward entry in GetSignInData.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty,
            PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty,
            PressDirection.Top, PressShowType.Custom);
    }
}
