/*
 * Drives the wish-well page: the player pays diamonds at the current grade and receives a
 * server-decided diamond amount, split across red-packet items. GetXuYuanChiData handles two kinds
 * of reply: one with "getDiam" starts the DelayShowReward animation, and any other refreshes the
 * log list and the countdown end time. Update repositions the log grid once after each refresh
 * and, while isGet is set, ticks the countdown about once per second. The player opens each dealt
 * packet through OnClickItem, and once all are open the claim button shows. OnClickGet then
 * applies the reward, hides the packets and recomputes cost and availability from curGrade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageXuYuanChi : TweenPage {

    /// <summary>
    /// Shared context taken from MainPageMgr; PageXuYuanChiContext's click handlers reach this page
    /// through the same manager.
    /// </summary>
    private PageXuYuanChiContext context;

    /// <summary>
    /// Wish animation tween, played forward when a wish resolves and reversed in OnClickGet.
    /// </summary>
    public UIPlayTween xuyuanchi;
    public UIScrollView scroll;
    public UIGrid grid;
    /// <summary>
    /// Rule panel tween, opened by OnClickRule and closed by OnClickHide.
    /// </summary>
    public UIPlayTween rule;

    /// <summary>
    /// Set by CopyLogs; Update consumes it once to reposition the grid and scroll the last log row
    /// into view.
    /// </summary>
    bool isRefresh = false;
    /// <summary>
    /// UIPanel of the scroll view, used for clip-region math in Update.
    /// </summary>
    private UIPanel mPanel;

    /// <summary>
    /// 该髓应该显示的数量
    /// </summary>
    int showNum;

    /// <summary>
    /// 已经显示的数量
    /// </summary>
    int curShowNum;

    /// <summary>
    /// 当前档次
    /// </summary>
    int curGrade;

    /// <summary>
    /// 倒计时结束时间
    /// </summary>
    System.DateTime endTime;

    /// <summary>
    /// 是否已经请求过
    /// </summary>
    bool isGet = false;

    /// <summary>
    /// 奖励的数据
    /// </summary>
    Dictionary<string, object> rewardData = new Dictionary<string, object>();

    /// <summary>
    /// 记录列表
    /// </summary>
    List<XuYuanChiLogItem> logs = new List<XuYuanChiLogItem>();

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChi = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageXuYuanChiCtx;
        mPanel = scroll.transform.GetComponent<UIPanel>();

        context.Items.Clear();
        // The rule text comes from the wishwell.txt config entry, with each | turned into a line
        // break.
        context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["wishwell.txt"].ToString().Replace('|', '\n');
        // Exactly seven empty packets are created, matching the index list 0 to 6 in
        // DelayShowReward; changing one count without the other breaks that lookup.
        for (int i = 0; i < 7; i++)
        {
            var item = new XuYuanChiRewardItem();
            context.Items.Add(item);
        }

        // An empty NeedVipLevel marks the VIP text as not yet built; GetXuYuanChiData fills it
        // only while it is empty.
        context.NeedVipLevel = string.Empty;

        Messenger<Dictionary<string, object>>.AddListener("GetXuYuanChiData", GetXuYuanChiData);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetXuYuanChiData", GetXuYuanChiData);
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // Clearing isGet stops the per-second countdown while the page is away; the next
        // non-reward reply sets it again.
        isGet = false;
    }

    /// <summary>
    /// Realtime stamp of the last countdown refresh; starting at 0 lets the first eligible frame
    /// refresh at once.
    /// </summary>
    float lastRefreshTime = 0f;

    void Update()
    {
        if (isRefresh)
        {
            Panel.SetDirty();
            isRefresh = false;
            grid.Reposition();
            // Takes the grid child at the last log index; with no logs there is no row to scroll
            // to, so the method stops.
            var lastTransform = logs.Count > 0 ? grid.transform.GetChild(logs.Count - 1) : null;
            if (!lastTransform)
                return;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mPanel.transform, lastTransform);
            // extra is the bottom of the visible region (clip offset minus half the clip height)
            // and difference is the bottom of the last row, both in panel space. If the row sits
            // below the visible region, the view scrolls by the gap; for example, extra -200 and
            // difference -260 gives a move of 60.
            float extra = mPanel.clipOffset.y - mPanel.baseClipRegion.w / 2;
            float difference = b.center.y - b.extents.y;
            float moveDistance = 0;
            if (extra > difference)
                moveDistance = extra - difference;
            scroll.MoveRelative(new Vector3(0, moveDistance, 0));
        }
        if (!isGet)
            return;
        // Throttles the countdown to about once per second using unscaled real time, so it keeps
        // ticking whatever Time.timeScale is.
        if((Time.realtimeSinceStartup - lastRefreshTime) > 1f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    void GetXuYuanChiData(Dictionary<string, object> dic)
    {
        // The reply is kept so that DelayShowReward and OnClickGet can read getDiam and the user
        // fields later.
        rewardData = dic;
        curGrade = int.Parse(dic["grade"].ToString());
        // A grade above the configured maximum means every grade is used up: the cost shown is
        // that of the last grade and wishing is disabled. For example, with a maximum of 5 and
        // grade 6, the cost is read for grade 5.
        if(curGrade > DataSingleton<XuYuanChiMgr>.instance.GetMaxGrade())
        {
            // CostDiam is only filled while empty, so a reward reply does not overwrite the cost
            // shown for the wish just made; OnClickGet rewrites it afterwards.
            if (string.IsNullOrEmpty(context.CostDiam))
            {
                context.CostDiam = DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName((curGrade - 1) + string.Empty, XuYuanChiKey.needdiam);
            }
            context.CanXuYuan = false;
        }
        else
        {
            if(string.IsNullOrEmpty(context.CostDiam))
            {
                context.CostDiam = DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName(curGrade + string.Empty, XuYuanChiKey.needdiam);
            }
            context.CanXuYuan = true;
        }

        //如果有getDiam字段，表示抽奖状态否则为刷新状态
        if(dic.ContainsKey("getDiam"))
        {
            StartCoroutine(DelayShowReward());
        }
        else
        {
            CopyLogs(dic);
            // Epoch start converted to local time; endTime in the reply counts milliseconds from
            // it.
            var dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
            endTime = dtStart.AddMilliseconds(long.Parse(dic["endTime"].ToString()));
            // The countdown is updated immediately instead of waiting for the next tick; isGet
            // then lets Update keep it running.
            UpdateTimes();
            isGet = true;
        }

        // Built once here; OnClickGet rebuilds it unconditionally after each claim.
        if (context.NeedVipLevel == string.Empty)
        {
            context.NeedVipLevel = DataSingleton<LocalizationMgr>.instance.GetValue("Vip" + DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName(curGrade + string.Empty, XuYuanChiKey.needvip) + "可许愿"); 
        }
    }

    void UpdateTimes()
    {
        // ServerTime is added as milliseconds to the same local epoch as endTime, so both compare
        // on one scale. For example, a gap of 1 day 2 h 3 min 4 s fills the format as 1天2时3分4秒;
        // once the end is reached, the text switches to the ended message.
        var dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        var today = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        if(endTime > today)
        {
            var subTimeSpan = endTime - today;
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("活动倒计时：{0}天{1}时{2}分{3}秒", new object[] {
            subTimeSpan.Days, subTimeSpan.Hours, subTimeSpan.Minutes, subTimeSpan.Seconds});
        }
        else
        {
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }
    }

    void CopyLogs(Dictionary<string, object> dic)
    {
        // Rebuilds logs from wishRecords, replacing earlier entries, then mirrors them into
        // context.Logs; isRefresh makes the next Update lay out the new rows.
        var list = dic["wishRecords"] as List<object>;
        logs.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            var tarDic = list[i] as Dictionary<string, object>;
            var item = new XuYuanChiLogItem();
            item.IsShow = true;
            item.Name = tarDic["userName"].ToString();
            item.Amount = DataSingleton<LocalizationMgr>.instance.GetValue("花费{0}钻石许愿获得{1}钻石", new object[] { tarDic["costDiam"].ToString(), tarDic["wishDiam"].ToString() });
            logs.Add(item);
        }
        Tools.CopyContextList(logs, context.Logs);
        isRefresh = true;
        context.HaveLog = logs.Count > 0;
    }

    /// <summary>
    /// 延迟显示奖励
    /// </summary>
    IEnumerator DelayShowReward()
    {
        // Resets the opened count so that OnClickItem counts this round from zero.
        curShowNum = 0;
        // Setting it to empty first makes each round pass through a change to "1", even when the
        // previous round left it at "1".
        context.BollEffect = string.Empty;
        //水晶球不在翻动而是之间到达终点播放动画
        context.BollEffect = "1";
        // Hides the claim button until every dealt packet has been opened.
        context.IsShowGet = false;
        xuyuanchi.Play(true);
        context.HaveBall = true;
        // The ball shows for three seconds before the packets appear.
        yield return new WaitForSeconds(3f);
        context.HaveBall = false;
        // The packet count is read for grade curGrade - 1, one below the grade in the reply.
        showNum = int.Parse(DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName((curGrade - 1) + string.Empty, XuYuanChiKey.boxnumber));
        // Each slot is used at most once, because the chosen index is removed after it is dealt.
        var indexs = new List<int>() { 0, 1, 2, 3, 4, 5 ,6};
        var getDiam = int.Parse(rewardData["getDiam"].ToString());
        int curDiam = 0;

        for(int i = 0; i < showNum; i++)
        {
            var randomIndex = Random.Range(0, indexs.Count - 1);
            var reward = context.Items.GetItem(indexs[randomIndex]);
            reward.IsReward = false;
            reward.IsShow = true;
            reward.CID = "2";
            reward.ShowEffect = "1";
            reward.PlayTween = "1";
            // Every packet but the last gets a random share from 1 up to the average of what
            // remains, and the last takes the remainder, so the amounts add up to getDiam. For
            // example, with getDiam 100 and 3 packets: the first draws from Random.Range(1, 33),
            // say 20; the second from Random.Range(1, 40), say 30; the last gets 50.
            if(i != showNum - 1)
            {
                var randomNum = Random.Range(1, (getDiam - curDiam) / (showNum - i));
                reward.Amount = randomNum + string.Empty;
                curDiam += randomNum;
            }
            else
            {
                reward.Amount = (getDiam - curDiam).ToString();
            }
            indexs.RemoveAt(randomIndex);
            // Packets appear 0.1 seconds apart.
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override bool OnClickMask()
    {
        return false;
    }

    /// <summary>
    /// 许愿
    /// </summary>
    public void OnClickLucky()
    {
        // The VIP level derived from the player's recharge total must reach the needvip of the
        // current grade; otherwise a prompt offers the recharge page and no request is sent.
        if (DataSingleton<VipMgr>.instance.VipLevel(DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge + string.Empty)) < int.Parse(DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName(curGrade + string.Empty, XuYuanChiKey.needvip)))
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("VIP等级不足，是否提升VIP等级？"), () => {
			MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
			}, DataSingleton<LocalizationMgr>.instance.GetValue("充值"), true, true);
            return;
        }

        // CostDiam is parsed with int.Parse here, so it must hold a number by the time the player
        // wishes.
        MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(context.CostDiam), () => {
			var htDic = new Dictionary<string, object>();
			htDic.Add("isGet", 1);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8922", htDic, true);
		}, string.Empty);
    }

    /// <summary>
    /// 打开规则
    /// </summary>
    public void OnClickRule()
    {
        rule.Play(true);
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void OnClickGet()
    {
        // Applies the stored reply to the user's data, then shows the reward page with one item of
        // CID "2" and amount getDiam.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(rewardData);
        var itemDatas = new List<BaseItemContext>();
        var item = new BaseItemContext();
        item.CID = "2";
        item.Amount = rewardData["getDiam"].ToString();
        itemDatas.Add(item);
        MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, itemDatas);
        xuyuanchi.Play(false);
        // The reward reply's wishRecords refresh the log list here, because GetXuYuanChiData skips
        // CopyLogs for replies carrying getDiam.
        CopyLogs(rewardData);
        // Hides all packets and clears their effects so the next round starts blank; IsReward is
        // reset only for the packets DelayShowReward deals again.
        for (int i = 0; i < context.Items.Count; i++)
        {
            var unit = context.Items.GetItem(i);
            unit.IsShow = false;
            unit.GetEffect = string.Empty;
            unit.ShowEffect = string.Empty;
            unit.PlayTween = string.Empty;
        }
        // Unlike GetXuYuanChiData, this rewrites the VIP text and cost unconditionally, using the
        // grade from the reward reply.
        context.NeedVipLevel = DataSingleton<LocalizationMgr>.instance.GetValue("Vip" + DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName(curGrade+string.Empty, XuYuanChiKey.needvip) + "可许愿");
        if(curGrade > DataSingleton<XuYuanChiMgr>.instance.GetMaxGrade())
        {
            context.CostDiam = DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName((curGrade - 1) + string.Empty, XuYuanChiKey.needdiam);
            context.CanXuYuan = false;
        }
        else
        {
            context.CostDiam = DataSingleton<XuYuanChiMgr>.instance._GetValueByPropertyName(curGrade + string.Empty, XuYuanChiKey.needdiam);
            context.CanXuYuan = true;
        }
    }

    /// <summary>
    /// 点击单个红包
    /// </summary>
    public void OnClickItem()
    {
        // Called by each XuYuanChiRewardItem on its first click; the claim button shows only when
        // the count equals showNum.
        curShowNum++;
        if (curShowNum == showNum)
            context.IsShowGet = true;
    }

    /// <summary>
    /// 隐藏规则
    /// </summary>
    public void OnClickHide()
    {
        rule.Play(false);
    }
}
