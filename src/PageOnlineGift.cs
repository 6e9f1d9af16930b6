/*
 * Runs the online-time gift page. GetOnlineGift handles the server list: it turns olTime into a
 * start time, builds one item per entry from OnlineGiftMgr config, and scrolls to the first
 * claimable row. Update ticks a clock once a second and unlocks rows whose minute threshold has
 * passed. When Tools.RefreshTimePoint reports a refresh point, it sends request "8012" with isGet
 * 0 instead. Claiming sends "8012" with an id and isGet 1. GetOnlineGiftReward then marks the row,
 * shows rewards, and closes activity "34" once nothing is left unclaimed.
 */
using EZData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items is the bound list of gift rows and OnlineTime is the clock text. OnClickBack forwards to
/// the page registered in MainPageMgr.
/// </summary>
public class PageOnlineGiftContext : EZData.Context
{
    private readonly Collection<OnlineGiftItem> _privateItems = new Collection<OnlineGiftItem>();

    private readonly Property<string> _privateOnlineTimeProperty = new Property<string>();
    
    public Collection<OnlineGiftItem> Items
    {
        get
        {
            return this._privateItems;
        }
    }

    public Property<string> OnlineTimeProperty
    {
        get
        {
            return _privateOnlineTimeProperty;
        }
    }

    /// <summary>
    /// 在线时间
    /// </summary>
    public string OnlineTime
    {
        get
        {
            return OnlineTimeProperty.GetValue();
        }
        set
        {
            OnlineTimeProperty.SetValue(value);
        }
    }

    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageOnlineGift.OnClickBack();
    }
}

public class OnlineGiftItem : BaseItemContext
{
    /// <summary>
    /// minute and id are plain fields, not bindable; Copy carries them over along with the bound
    /// values.
    /// </summary>
    private readonly Property<int> _privateStateProperty = new Property<int>();
    public int minute;
    public string id;
    private readonly Property<string> _privateOnlineTipProperty = new Property<string>();
    
    public Property<int> StateProperty
    {
        get
        {
            return this._privateStateProperty;
        }
    }

    /// <summary>
    /// 可领取状态 2 未解锁 0 可领取 1已领取
    /// </summary>
    public int State
    {
        get
        {
            return StateProperty.GetValue();
        }
        set
        {
            StateProperty.SetValue(value);
        }
    }

    public Property<string> OnlineTipProperty
    {
        get
        {
            return this._privateOnlineTipProperty;
        }
    }

    /// <summary>
    /// 在线时间
    /// </summary>
    public string OnlineTip
    {
        get
        {
            return OnlineTipProperty.GetValue();
        }
        set
        {
            OnlineTipProperty.SetValue(value);
        }
    }

    //点击领取
    public void OnClickGet()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("id", id);
        dic.Add("isGet", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8012", dic, true);
    }

    /// <summary>
    /// The cast throws if source is not an OnlineGiftItem. Own fields are copied first, then the
    /// base fields.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        OnlineGiftItem temp = (OnlineGiftItem)source;
        minute = temp.minute;
        id = temp.id;
        State = temp.State;
        OnlineTip = temp.OnlineTip;
        base.Copy(source);
    }
}

public class PageOnlineGift : TweenPage
{
    PageOnlineGiftContext context;
    /// <summary>
    /// beginTime is the server time in ms when online time started. lastSendTime is the last
    /// request time passed to RefreshTimePoint.
    /// </summary>
    private long beginTime;
    private long lastSendTime;

    /// <summary>
    /// Realtime seconds of the last clock update, which limits updates to about one per second.
    /// </summary>
    private float lastRefreshTime = 0f;

    public UIScrollView scroll;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageOnlineGift = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageOnlineGiftCtx;
        Messenger<Dictionary<string, object>>.AddListener("GetOnlineGift", GetOnlineGift);
        Messenger<Dictionary<string, object>>.AddListener("GetOnlineGiftReward", GetOnlineGiftReward);
    }

    private void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetOnlineGift", GetOnlineGift);
        Messenger<Dictionary<string, object>>.RemoveListener("GetOnlineGiftReward", GetOnlineGiftReward);
    }

    protected override void OnPreBringIn()
    {
        scroll.ResetPosition();
        base.OnPreBringIn();
    }

    private void GetOnlineGift(Dictionary<string, object> dic)
    {
        // Index of the first row in state 0; stays -1 if there is none and then falls back to row
        // 0.
        int firstState = -1;
        List<object> arr = dic["list"] as List<object>;
        // olTime arrives in seconds. Example: 600 gives 600000 ms, so beginTime is ten minutes
        // before now.
        long olTime = long.Parse(dic["olTime"].ToString()) * 1000L;

        beginTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime - olTime;
        lastSendTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;

        List<OnlineGiftItem> items = new List<OnlineGiftItem>();

        for (int i = 0; i < arr.Count; i++)
        {
            Dictionary<string, object> temp = arr[i] as Dictionary<string, object>;
            OnlineGiftItem ogi = new OnlineGiftItem();
            ogi.id = temp["id"].ToString();
            ogi.State = int.Parse(temp["state"].ToString());
            string tempRewards = DataSingleton<OnlineGiftMgr>.instance._GetValueByPropertyName(ogi.id, OnlineGiftKey.rewards);
            // Only the first ';' reward is shown. Its '&' fields [0] and [1] are the CID and
            // amount; for example, "1001&5;..." gives CID 1001, amount 5. Fewer than two fields
            // throws.
            string[] tempReward = tempRewards.Split(';')[0].Split('&');
            ogi.CID = tempReward[0];
            ogi.Amount = tempReward[1];
            ogi.minute = int.Parse(DataSingleton<OnlineGiftMgr>.instance._GetValueByPropertyName(ogi.id, OnlineGiftKey.online));
            ogi.OnlineTip = DataSingleton<LocalizationMgr>.instance.GetValue("在线{0}分钟领取", ogi.minute);
            ogi.press = OnPressItem;
            ogi.pressUp = OnPressUpItem;
            if (ogi.State == 0 && firstState == -1)
            {
                firstState = i;
            }
            items.Add(ogi);
        }
        Tools.CopyContextList(items, context.Items);
        if (firstState == -1)
        {
            firstState = 0;
        }
        // Scrolling waits one frame in the coroutine so the panel moves after the rebuilt list is
        // in place.
        StartCoroutine(DelayAutoMove(firstState));
    }

    private IEnumerator DelayAutoMove(int index)
    {
        yield return null;
        Tools.AutoMovePanel(scroll.transform.GetComponent<UIPanel>(), index);
    }

    private void Update()
    {
        if (!IsShow)
        {
            return;
        }

        // A refresh point resets lastSendTime and asks for the list with isGet 0; the clock is not
        // updated on that frame.
        if (Tools.RefreshTimePoint(lastSendTime, 0))
        {
            lastSendTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isGet", 0);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8012", dic, true);
        }
        else
        {
            if (Time.realtimeSinceStartup - lastRefreshTime > 1f)
            {
                lastRefreshTime = Time.realtimeSinceStartup;
                // Both times are built from the same local-time epoch, so the offset cancels out
                // in their difference.
                DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
                DateTime nowTime = time.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
                DateTime beginTimeData = time.AddMilliseconds(beginTime);
                if (nowTime > beginTimeData)
                {
                    TimeSpan ts = nowTime - beginTimeData;
                    context.OnlineTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
                    // TotalMinutes is fractional, for example 12.5 after 12 min 30 s, and is
                    // compared with each row's whole-minute threshold.
                    UpdateData(ts.TotalMinutes);
                }
                else
                {
                    context.OnlineTime = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Only visible rows in state 2 become 0 once enough minutes have passed; claimed rows (1) are
    /// never changed here.
    /// </summary>
    private void UpdateData(double minute)
    {
        for (int i = 0; i < context.Items.Count; i++)
        {
            OnlineGiftItem ogi = context.Items.GetItem(i);
            if (!ogi.IsShow)
            {
                continue;
            }

            if (minute >= ogi.minute && ogi.State == 2)
            {
                ogi.State = 0;
            }
        }
    }

    private void GetOnlineGiftReward(Dictionary<string, object> dic)
    {
        int stateIndex = 0;
        string id = dic["id"].ToString();

        // stateIndex counts every row that is still unclaimed, so it reaches 0 only when all
        // rows are claimed. In that case, activity "34" is closed.
        for (int i = 0; i < context.Items.Count; i ++)
        {
            OnlineGiftItem ogi = context.Items.GetItem(i);
            if (ogi.IsShow && ogi.State == 0 && ogi.id == id)
            {
                ogi.State = 1;
            }
            else if (ogi.State != 1)
            {
                stateIndex ++;
            }
        }
        // Rewards are shown after the row states are updated.
        Dictionary<string, object> rewards = dic["rewards"] as Dictionary<string, object>;

        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);

        if (stateIndex == 0)
        {
            Messenger<string, bool>.Broadcast("ActivityClose", "34", false);
        }
    }

    /// <summary>
    /// Closes through MainPageMgr without calling the base handler.
    /// </summary>
    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageOnlineGift(false);
    }

    public override bool OnClickMask()
    {
        return false;
    }

    private void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }
}
