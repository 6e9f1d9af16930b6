/*
 * Runs the airship rob screen, turning ship data held by UserRobMgr into bound context items for
 * the player's own ship slots and for other players' ships placed through robManager. Server
 * replies arrive as Messenger events registered in Awake, and those handlers refresh the context.
 * Button handlers check local limits, build request dictionaries and send them through
 * HttpRequestControl. Both the send-out flow and the rob flow pick heroes on the bottom page into
 * curHeroList, and isBeginFight decides which panel, masks and checks those picks belong to. While
 * the page is shown, Update refreshes countdowns once a second and asks about other ships every
 * ten seconds.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageRob : TweenPage
{
    /// <summary>
    /// Context taken from MainPageMgr in Awake; every panel's bound state below is written into it
    /// rather than kept here.
    /// </summary>
    PageRobContext context;
    /// <summary>
    /// The five tween panels are shown with Play(true) and hidden with Play(false); ResetState
    /// hides all of them, so each handler that opens one calls it first.
    /// </summary>
    public UIPlayTween myInfo;
    public UIPlayTween outShipInfo;
    public UIPlayTween otherInfo;
    public UIPlayTween fightInfo;
    public UIPlayTween rule;
    /// <summary>
    /// Holds the other-player ship objects; its ships list is walked from the last index down
    /// whenever entries are released.
    /// </summary>
    public RobShipManager robManager;
    /// <summary>
    /// True from OnClickRob until the next ResetState; picks the rob-fight hero panel, positions
    /// and checks instead of the send-out ones.
    /// </summary>
    bool isBeginFight;
    /// <summary>
    /// Scale, resource type and slot index of the ship being prepared in the send-out panel, set by
    /// SetOutShipInfo and OnClickOutShip; scale 5 counts as the top.
    /// </summary>
    int curShipScale;
    int curShipResType;
    int curShipPosition;
    /// <summary>
    /// Set by BringBottom and cleared whenever the bottom page is lowered; OnClickBottom ignores
    /// hero clicks while it is false, while ResetState leaves it unchanged.
    /// </summary>
    bool isBringBottom;
    /// <summary>
    /// Realtime stamps reset in GetShips; Update compares them against one second for countdowns
    /// and ten seconds for the ship poll.
    /// </summary>
    float lastRefreshTime;
    float lastSendTime;
    /// <summary>
    /// Hero ids picked on the bottom page, at most three; cleared when a rob or send-out starts,
    /// sent as the heros field, and copied to GameControl before a rob battle.
    /// </summary>
    List<string> curHeroList = new List<string>();

    protected override void Awake()
    {
        base.Awake();
        // Publishes this page on the main context and takes its own context from there, so the
        // context must already exist when Awake runs.
        MonoSingleton<MainPageMgr>.instance.Context.pageRob = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageRobCtx;
        // Each key registered here is removed with the same handler in OnDestroy; a new listener
        // needs a matching removal there.
        Messenger.AddListener("GetShips", GetShips);
        Messenger.AddListener("GetOtherShips", GetOtherShips);
        Messenger.AddListener("GetMyShips", GetMyShips);
        Messenger<ShipData>.AddListener("RefreshShips", RefreshShips);
        Messenger<ShipData>.AddListener("GetHighScaleShips", GetHighScaleShips);
        Messenger<RobShipData>.AddListener("OutShip", OutShip);
        Messenger<List<object>>.AddListener("GetRobLog", GetRobLog);
        Messenger<RobShipInfo>.AddListener("GetShipInfo", GetShipInfo);
        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
        Messenger.AddListener("RobShip", RobShip);
        Messenger.AddListener("RefreshRobResources", RefreshRobResources);
        Messenger<List<RobShipData>>.AddListener("AdddRobShip", AdddRobShip);
        Messenger<int>.AddListener("RemoveOtherShip",RemoveOtherShip);
    }

    /// <summary>
    /// Hands the id from a RemoveOtherShip event to robManager, which releases that ship by id.
    /// </summary>
    private void RemoveOtherShip(int id)
    {
        robManager.ReleseRob(id);
    }

    public void OnClickInfo()
    {
        // Closes every other panel first so the rules panel opens alone.
        ResetState();
        rule.Play(true);
        // Rule text is read from the airshipRule.txt entry of the preloaded config data.
        context.rule.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["airshipRule.txt"].ToString();
    }

    /// <summary>
    /// Before the page leaves it releases all other-player ships, hides bottom-page masks and sends
    /// a heartbeat, then lets the base class continue.
    /// </summary>
    protected override void OnPreBringOut()
    {
        ReleaseAllShips();
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.HideAllMasks();
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
        base.OnPreBringOut();
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("GetShips", GetShips);
        Messenger.RemoveListener("GetOtherShips", GetOtherShips);
        Messenger.RemoveListener("GetMyShips", GetMyShips);
        Messenger<ShipData>.RemoveListener("RefreshShips", RefreshShips);
        Messenger<ShipData>.RemoveListener("GetHighScaleShips", GetHighScaleShips);
        Messenger<RobShipData>.RemoveListener("OutShip", OutShip);
        Messenger<List<object>>.RemoveListener("GetRobLog", GetRobLog);
        Messenger<RobShipInfo>.RemoveListener("GetShipInfo", GetShipInfo);
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
        Messenger.RemoveListener("RobShip", RobShip);
        Messenger.RemoveListener("RefreshRobResources", RefreshRobResources);
        Messenger<List<RobShipData>>.RemoveListener("AdddRobShip", AdddRobShip);
        Messenger<int>.RemoveListener("RemoveOtherShip",RemoveOtherShip);
    }

    void GetShips()
    {
        // Both timers restart from now, so the first countdown tick and ship poll in Update come
        // one and ten seconds after this refresh.
        lastRefreshTime = lastSendTime = Time.realtimeSinceStartup;
        context.RemainOutShipTimes = DataSingleton<LocalizationMgr>.instance.GetValue("剩余派遣次数：{0}",
            DataSingleton<UserRobMgr>.instance.remainOutShipTimes);
        context.RemainRobTimes = DataSingleton<LocalizationMgr>.instance.GetValue("剩余掠夺次数：{0}",
            DataSingleton<UserRobMgr>.instance.remainRobTimes);
        // Own slots are rebuilt before other ships, each from its own list in UserRobMgr.
        GetMyShips();
        GetOtherShips();
    }

    public void OnClickHide()
    {
        ResetState();
        // If the bottom hero page is up it returns to the normal position and hero clicks stop
        // counting.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBottom.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
            isBringBottom = false;
        }
    }

    /// <summary>
    /// RefreshShips and GetHighScaleShips only reload the send-out panel with the new cid;
    /// curShipPosition decides which own slot receives it.
    /// </summary>
    void RefreshShips(ShipData sd)
    {
        SetOutShipInfo(sd.cid);
    }

    /// <summary>
    /// Pushes current resource amounts into ships already shown instead of rebuilding them; nothing
    /// is done when no other ships are shown.
    /// </summary>
    void RefreshRobResources()
    {
        if (robManager.ships.Count == 0)
        {
            return;
        }
        for (int i = robManager.ships.Count - 1; i >= 0; i--)
        {
            // Other ships whose id GetTheShip no longer returns are released; the rest take the
            // new current amount.
            var data = DataSingleton<UserRobMgr>.instance.GetTheShip(robManager.ships[i].id);
            if (data == null)
            {
                robManager.ReleseRob(robManager.ships[i]);
                continue;
            }
            robManager.ships[i].SetRes(data.currentRes);
        }

        for (int i = 0; i < DataSingleton<UserRobMgr>.instance.myShipsData.Count; i++)
        {
            var data = DataSingleton<UserRobMgr>.instance.myShipsData[i];
            if (data == null)
            {
                continue;
            }
            // Own slots are matched by list position and only updated when the id at that index
            // agrees with the record.
            var mrsi = context.MyShips.GetItem(i);
            if (mrsi.id == data.id)
            {
                // The float cast keeps the fraction: 30 of 120 gives 0.25 instead of integer 0.
                mrsi.RemainResProcess = data.currentRes / (float) data.totalRes;
                mrsi.RemainRes = string.Format("{0}/{1}", data.currentRes, data.totalRes);
            }
        }
    }

    /// <summary>
    /// Copies a server ship record into the control data robManager draws, looking the icon up in
    /// the airship table by cid.
    /// </summary>
    void SetOtherShip(RobShipData rsd, ShipControlData data)
    {
        data.id = rsd.id;
        data.icon =
            DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(rsd.cid + string.Empty,
                AirShipKey.icon + string.Empty);
        data.curRes = rsd.currentRes;
        data.totalRes = rsd.totalRes;
        data.level = "LV" + rsd.level;
        // Ships that IsMyShip recognises show a localized label in place of the level text.
        if (DataSingleton<UserRobMgr>.instance.IsMyShip(data.id))
        {
            data.level = DataSingleton<LocalizationMgr>.instance.GetValue("我的飞船");
        }
        data.head = rsd.head;
        data.endTime = rsd.disappearTime;
        data.way = rsd.way;
        // realEndTime is in milliseconds, start plus hours converted: 2 hours adds 7,200,000.
        data.realEndTime = rsd.startTime + rsd.hours*3600*1000;
    }

    /// <summary>
    /// Adds the event's ships on top of those already shown, without releasing the existing ones as
    /// GetOtherShips does.
    /// </summary>
    void AdddRobShip(List<RobShipData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var sc = new ShipControlData();
            SetOtherShip(list[i], sc);
            robManager.AddRobShip(sc);
        }
    }

    /// <summary>
    /// Releases every other-player ship, last index first; an empty list returns at once.
    /// </summary>
    void ReleaseAllShips()
    {
        if (robManager.ships.Count == 0)
        {
            return;
        }
        for (int i = robManager.ships.Count - 1; i >= 0; i--)
        {
            robManager.ReleseRob(robManager.ships[i]);
        }
    }

    void GetOtherShips()
    {
        var init_refresh_list_count = (int) DataSingleton<ConstantMgr>.instance.GetValue("init_refresh_list_count");
        // Refresh price grows with refreshes already used, cost × (initial count − remaining + 1):
        // with 5 initial and 5 left the multiplier is 1, with 3 left it is 3; the sum is stored as
        // a string.
        context.RefreshCostGold =
            ((int)DataSingleton<ConstantMgr>.instance.GetValue("refresh_airship_list_cost") *
             (init_refresh_list_count - DataSingleton<UserRobMgr>.instance.remainRefreshTimes + 1)) + string.Empty;
        context.RefreshTip =
            DataSingleton<LocalizationMgr>.instance.GetValue("刷新({0})",
                DataSingleton<UserRobMgr>.instance.remainRefreshTimes);
        // Current ships are released first, so this is a full replace from otherShipsData; null
        // entries are skipped.
        ReleaseAllShips();
        for (int i = 0; i < DataSingleton<UserRobMgr>.instance.otherShipsData.Count; i++)
        {
            var data = DataSingleton<UserRobMgr>.instance.otherShipsData[i];
            if (data == null)
                continue;
            var sc = new ShipControlData();
            SetOtherShip(data, sc);
            robManager.AddRobShip(sc);
        }
    }

    void GetMyShips()
    {
        // One item is added per index even for a null record, so slot positions match the list
        // indices that curShipPosition and RefreshRobResources rely on.
        List<MyRobShipItem> items = new List<MyRobShipItem>();
        // UpHeros is emptied and refilled from every ship's comma-separated hero ids, skipping
        // empty parts; IsUpHero later blocks those heroes from another send-out.
        DataSingleton<UserRobMgr>.instance.UpHeros.Clear();
        for (int i = 0; i < DataSingleton<UserRobMgr>.instance.myShipsData.Count; i++)
        {
            var rsd = DataSingleton<UserRobMgr>.instance.myShipsData[i];
            MyRobShipItem mrsi = new MyRobShipItem();
            mrsi.index = i;
            if (rsd == null)
            {
                // A null record still yields a slot carrying only its index; its other fields keep
                // their defaults.
                items.Add(mrsi);
                continue;
            }
            if (!string.IsNullOrEmpty(rsd.heros))
            {
                var heros = rsd.heros.Split(',');
                for (int j = 0; j < heros.Length; j++)
                {
                    if (!string.IsNullOrEmpty(heros[j]))
                    {
                        DataSingleton<UserRobMgr>.instance.AddHero(heros[j]);
                    }
                }
            }
            SetShipData(rsd, mrsi);
            items.Add(mrsi);
        }
        Tools.CopyContextList(items, context.MyShips);
    }

    void GetHighScaleShips(ShipData sd)
    {
        SetOutShipInfo(sd.cid);
    }

    /// <summary>
    /// Handles a sent-out ship: refreshes the send-out counter, records its heroes, updates the
    /// slot whose index matches, then lowers the bottom page and hides the send-out panel.
    /// </summary>
    void OutShip(RobShipData rsd)
    {
        context.RemainOutShipTimes = DataSingleton<LocalizationMgr>.instance.GetValue("剩余派遣次数：{0}",
            DataSingleton<UserRobMgr>.instance.remainOutShipTimes);
        for (int i = 0; i < context.MyShips.Count; i++)
        {
            var mrsi = context.MyShips.GetItem(i);
            if (!string.IsNullOrEmpty(rsd.heros))
            {
                var heros = rsd.heros.Split(',');
                for (int j = 0; j < heros.Length; j++)
                {
                    if (!string.IsNullOrEmpty(heros[j]))
                    {
                        DataSingleton<UserRobMgr>.instance.AddHero(heros[j]);
                    }
                }
            }
            
            if (mrsi.index == rsd.index)
            {
                SetShipData(rsd, mrsi);
            }
        }
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBottom.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
            isBringBottom = false;
        }
        outShipInfo.Play(false);
    }

    void GetRobLog(List<object> list)
    {
    }

    void RobShip()
    {
        // GameControl gets the chosen heroes, game type, scene and terrain before the rob level
        // starts loading asynchronously.
        MonoSingleton<GameControl>.instance.godPvpPlayers.Clear();
        MonoSingleton<GameControl>.instance.godPvpPlayers.AddRange(curHeroList);
        MonoSingleton<GameControl>.instance.gameType = GameType.RobShip;
        MonoSingleton<GameControl>.instance.sceneName = "newPvp";
        MonoSingleton<GameControl>.instance.terrainName = "level_rob";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("level_rob");
    }

    public void OnClickSelect(RobResourceItem rri)
    {
        // Maps a resource choice to a cid at the current scale, cid = (ResType − 1) × 5 + scale:
        // type 2 at scale 3 gives 8.
        int cid = (rri.ResType - 1)*5 + curShipScale;
        SetOutShipInfo(cid);
    }

    /// <summary>
    /// Hides all five panels and leaves fight mode; the bottom page and isBringBottom are not
    /// touched here.
    /// </summary>
    void ResetState()
    {
        rule.Play(false);
        myInfo.Play(false);
        otherInfo.Play(false);
        fightInfo.Play(false);
        outShipInfo.Play(false);
        isBeginFight = false;
    }

    void BringBottom()
    {
        isBringBottom = true;
        // Send-out mode uses robPos with the send-out masks and checks; fight mode uses robPos1
        // and the rob variants.
        if (!isBeginFight)
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.robPos);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRobMasks();
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRobUpChecks();
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.robPos1);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRob1Masks();
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRob1UpChecks();
        }
        // In both modes the selection, red points and pvp masks are then cleared.
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRedPoints(false);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.HidePvpMasks();
    }

    public void OnClickRob()
    {
        // With no rob attempts left a tip is shown and nothing changes.
        if (DataSingleton<UserRobMgr>.instance.remainRobTimes == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有掠夺次数了！"));
            return;
        }
        ResetState();
        fightInfo.Play(true);
        // Fight mode is set before SetHeroDatas and BringBottom because both read isBeginFight to
        // choose the fight panel and positions.
        isBeginFight = true;
        curHeroList.Clear();
        SetHeroDatas();
        BringBottom();
    }

    public void OnClickCancel()
    {
        ResetState();
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBottom.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
            isBringBottom = false;
        }
    }

    public void OnClickFight()
    {
        // Rob request for the ship last loaded into otherInfo; an empty hero list shows a tip and
        // nothing is sent.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("shipId", context.otherInfo.id);
        if (curHeroList.Count == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请至少出战一个英雄！"));
            return;
        }
        data.Add("heros", Tools.ListToString(curHeroList));
        // The target's id and cid are also stored on GameControl before the request goes out.
        MonoSingleton<GameControl>.instance.robShipId = context.otherInfo.id;
        MonoSingleton<GameControl>.instance.robShipCid = context.otherInfo.cid;
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2105", data, true);
    }

    public void OnPressItem(MyRobShipItem mrsi)
    {
        ResetState();
        myInfo.Play(true);
        // Opens the own-ship detail panel filled from the pressed slot via Copy.
        context.myInfo.Copy(mrsi);
    }

    public void OnPressUpItem()
    {
        ResetState();
    }

    void OnClickBottom(string hid)
    {
        // Hero clicks count only while this page has brought the bottom page up.
        if (!isBringBottom)
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();
        // Send-out mode rejects heroes already out on a ship; fight mode rejects heroes for which
        // IsRobHero is true.
        if (!isBeginFight && DataSingleton<UserRobMgr>.instance.IsUpHero(hid))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("此英雄正在被派遣！"));
            return;
        }
        if (isBeginFight && DataSingleton<UserRobMgr>.instance.IsRobHero(hid))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("此英雄今天已经成功掠夺一次！"));
            return;
        }
        // Clicking a picked hero removes it; a new one is added only while fewer than three are
        // picked, so a fourth click is ignored without a tip.
        if (curHeroList.Contains(hid))
        {
            curHeroList.Remove(hid);
        }
        else if (curHeroList.Count < 3)
        {
            curHeroList.Add(hid);
        }
        // Check marks and the panel's hero list are refreshed for whichever mode is active.
        if (!isBeginFight)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRobUpChecks(curHeroList);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRob1UpChecks(curHeroList);
        }
        SetHeroDatas();
    }

    public void OnClickMaxScale()
    {
        // Scale 5 is the top, so no scale request is made from it.
        if (curShipScale == 5)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经是最大规模飞船了！"));
            return;
        }
        // Confirmation with the diamond cost comes first, then the diamond limit check, and only
        // then the request with the current resource type.
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty,
            DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石刷最大规模飞船？"),
            () =>
            {
                MonoSingleton<CommonPageMgr>.instance.BringCostLimit(
                    CommonPageMgr.CostLimitType.diamLimit, int.Parse(context.outShipInfo.CostDiam),
                    () =>
                    {
                        Dictionary<string, object> data = new Dictionary<string, object>();
                        data.Add("type", curShipResType);
                        MonoSingleton<HttpRequestControl>.instance.SendRequest("2101", data, true);
                    }, string.Empty);
            }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
            DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false, "2", context.outShipInfo.CostDiam);
    }

    /// <summary>
    /// Same top-scale guard as OnClickMaxScale, but the request is sent at once without
    /// confirmation.
    /// </summary>
    public void OnClickRandomScale()
    {
        if (curShipScale == 5)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经是最大规模飞船了！"));
            return;
        }

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", curShipResType);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2100", data, true);
    }

    public void OnClickInnerOutShip()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("cid", context.outShipInfo.cid);
        // Send-out needs three heroes; since the picker stops at three, this means exactly three,
        // sent with the cid and the slot position.
        if (curHeroList.Count < 3)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请派遣三个英雄！"));
            return;
        }
        data.Add("heros", Tools.ListToString(curHeroList));
        data.Add("position", curShipPosition);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2102", data, true);
    }

    void SetOutShipInfo(int cid)
    {
        // A cid of 0 is replaced with 1 before any table lookup.
        if (cid == 0)
        {
            cid = 1;
        }
        // The cid goes both into the panel and into the slot at curShipPosition, so reopening that
        // slot starts from it.
        var mrsi = context.MyShips.GetItem(curShipPosition);
        context.outShipInfo.cid = cid;
        mrsi.cid = cid;
        // Scale and type are parsed from the airship table; a missing or non-numeric value makes
        // int.Parse throw.
        curShipScale = context.outShipInfo.Scale = int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid + string.Empty,
            AirShipKey.scale + string.Empty));
        curShipResType = int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid + string.Empty,
            AirShipKey.type + string.Empty));
        // Resource types count from 1 and list indices from 0, hence the minus one.
        context.outShipInfo.RobRess.SelectItem(curShipResType - 1);
        // The reward field is split on '&' and its second part is the carried amount, doubled
        // while the slot's IsDouble is set, so 50 shows as 100.
        var args = DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid + string.Empty,
            AirShipKey.reward + string.Empty).Split('&');
        int bei = 1;
        if (context.MyShips.GetItem(curShipPosition).IsDouble)
        {
            bei = 2;
        }
        context.outShipInfo.ScaleTex = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级（可运载{1}单位资源）", context.outShipInfo.Scale, int.Parse(args[1])*bei);
        context.outShipInfo.Icon = DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid + string.Empty,
            AirShipKey.icon + string.Empty);
        context.outShipInfo.CostHours = DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时",
            DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid + string.Empty,
                AirShipKey.hour + string.Empty));
    }

    public void OnClickOutShip(int index)
    {
        // With no send-out attempts left a tip is shown and the panel stays closed.
        if (DataSingleton<UserRobMgr>.instance.remainOutShipTimes == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经没有派遣次数了！"));
            return;
        }
        BringBottom();
        ResetState();
        outShipInfo.Play(true);
        curShipPosition = index;
        // Gold and diamond costs come from constants as strings; CostDiam is parsed later by
        // OnClickMaxScale.
        context.outShipInfo.CostGold = DataSingleton<ConstantMgr>.instance.GetValue("refresh_airship_scale_cost") +
                                       string.Empty;
        context.outShipInfo.CostDiam = DataSingleton<ConstantMgr>.instance.GetValue("top_airship_scale_cost") +
                                       string.Empty;
        curHeroList.Clear();
        SetHeroDatas();
        List<RobResourceItem> items = new List<RobResourceItem>();
        // Builds three resource choices with ResType 1 to 3, each with handlers that show and hide
        // its tip on press.
        for (int i = 1; i <= 3; i++)
        {
            RobResourceItem rri = new RobResourceItem();
            rri.CID = (18 + i) + string.Empty;
            rri.ResType = i;
            rri.press = OnPressResItem;
            rri.pressUp = OnPressResUpItem;
            items.Add(rri);
        }
        Tools.CopyContextList(items, context.outShipInfo.RobRess);
        // The panel starts from the slot's stored cid, which SetOutShipInfo turns from 0 into 1.
        SetOutShipInfo(context.MyShips.GetItem(curShipPosition).cid);
    }

    /// <summary>
    /// Builds icons for the picked heroes and sums their fight values, writing to the fight panel
    /// in fight mode and to the send-out panel otherwise; no picks gives 0 and an empty list.
    /// </summary>
    void SetHeroDatas()
    {
        List<BountyTaskHeroItem> items = new List<BountyTaskHeroItem>();
        int fightVal = 0;
        for (int i = 0; i < curHeroList.Count; i++)
        {
            BountyTaskHeroItem btmi = new BountyTaskHeroItem();
            btmi.IsShow = true;
            btmi.id = curHeroList[i];
            btmi.SetSkinIcon(btmi.id, true, false);
            fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(curHeroList[i], false, string.Empty, false);
            items.Add(btmi);
        }
        if (!isBeginFight)
        {
            context.outShipInfo.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", fightVal);
            Tools.CopyContextList(items, context.outShipInfo.Heros);
        }
        else
        {
            context.fightInfo.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", fightVal);
            Tools.CopyContextList(items, context.fightInfo.Heros);
        }
    }

    /// <summary>
    /// Fills the other-ship panel from server info; HaveLog is false when there are no logs.
    /// </summary>
    void GetShipInfo(RobShipInfo rsi)
    {
        ResetState();
        List<GodPvpFightLogItem> itemLogs = new List<GodPvpFightLogItem>();
        for (int i = 0; i < rsi.logs.Count; i++)
        {
            GodPvpFightLogItem gpfli = new GodPvpFightLogItem();
            gpfli.IsShow = true;
            gpfli.LContent = rsi.logs[i].ToString();
            itemLogs.Add(gpfli);
        }
        otherInfo.Play(true);
        Tools.CopyContextList(itemLogs, context.otherInfo.Logs);
        context.otherInfo.HaveLog = itemLogs.Count != 0;
        context.otherInfo.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", rsi.sword);
        Tools.SetHeros(rsi.roles, context.otherInfo.Heros);
        context.otherInfo.Name = rsi.nickname;
        // The id and cid kept here are what OnClickFight sends and stores on GameControl.
        context.otherInfo.id = rsi.id;
        context.otherInfo.cid = rsi.cid;
        context.otherInfo.Level = "LV" + rsi.level;
        context.otherInfo.ResType =
            int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(rsi.cid + string.Empty,
                AirShipKey.type + string.Empty));
        context.otherInfo.Icon = DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(rsi.cid + string.Empty,
            AirShipKey.icon + string.Empty);
        context.otherInfo.RemainResProcess = rsi.currentRes / (float)rsi.totalRes;
        context.otherInfo.RemainRes = string.Format("{0}/{1}", rsi.currentRes, rsi.totalRes);
        context.otherInfo.RemainRobTimes = DataSingleton<LocalizationMgr>.instance.GetValue("本次可掠夺：{0}", rsi.lootRes);
        // robHeros on UserRobMgr is replaced with the list from each ship info.
        DataSingleton<UserRobMgr>.instance.robHeros = rsi.robHeros;
    }

    void Update()
    {
        // Nothing runs while the page is hidden, so countdowns and polling pause.
        if (!IsShow)
        {
            return;
        }

        for (int i = 0; i < context.MyShips.Count; i++)
        {
            var mrsi = context.MyShips.GetItem(i);
            // IsDouble is recomputed for every slot each frame from server time.
            mrsi.IsDouble = IsDouble();
        }

        // Countdowns update at most once a second and only for slots in state 1.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            for (int i = 0; i < context.MyShips.Count; i++)
            {
                var mrsi = context.MyShips.GetItem(i);
                if (mrsi.State == 1)
                {
                    CaculateRemainTime(mrsi);
                }
            }
        }
        if (Time.realtimeSinceStartup - lastSendTime > 10)
        {
            // The stamp is reset before the id check, so with no ids nothing is sent and the next
            // try waits another ten seconds.
            lastSendTime = Time.realtimeSinceStartup;
            Dictionary<string, object> data = new Dictionary<string, object>();
            var ids = DataSingleton<UserRobMgr>.instance.GetOtherShipIds();
            if (string.IsNullOrEmpty(ids))
            {
                return;
            }
            data.Add("shipIds", ids);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2112", data, true);
        }
    }

    /// <summary>
    /// True during hours 9, 14 and 19 of server time shown in the device's local time zone: 14:30
    /// gives true, 15:00 false.
    /// </summary>
    bool IsDouble()
    {
        // The epoch is moved to local time and server milliseconds added, so hours follow the
        // device's zone.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime now = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        return (now.Hour >= 9 && now.Hour < 10) ||
               (now.Hour >= 14 && now.Hour < 15) ||
               (now.Hour >= 19 && now.Hour < 20);
    }

    /// <summary>
    /// State 0 sets only id, state and timing and returns; other states also fill icon, resources,
    /// level, logs and heroes, and state 1 starts the countdown.
    /// </summary>
    void SetShipData(RobShipData rsd, MyRobShipItem mrsi)
    {
        mrsi.IsShow = true;
        mrsi.id = rsd.id;
        mrsi.State = rsd.state;
        mrsi.hours = rsd.hours;
        mrsi.startTime = rsd.startTime;
        if (mrsi.State == 0)
        {
            return;
        }
        mrsi.Icon = DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(rsd.cid + string.Empty,
                AirShipKey.icon + string.Empty);
        mrsi.RemainResProcess = rsd.currentRes / (float) rsd.totalRes;
        mrsi.RemainRes = string.Format("{0}/{1}", rsd.currentRes, rsd.totalRes);
        mrsi.ResType =
            int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(rsd.cid + string.Empty,
                AirShipKey.type + string.Empty));
        mrsi.Level = "LV" + rsd.level;
        mrsi.Head = rsd.head;
        mrsi.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", rsd.sword);
        List<GodPvpFightLogItem> itemLogs = new List<GodPvpFightLogItem>();
        for (int i = 0; i < rsd.logs.Count; i++)
        {
            GodPvpFightLogItem gpfli = new GodPvpFightLogItem();
            gpfli.IsShow = true;
            gpfli.LContent = rsd.logs[i].ToString();
            itemLogs.Add(gpfli);
        }
        mrsi.HaveLog = itemLogs.Count != 0;
        Tools.CopyContextList(itemLogs, mrsi.Logs);
        Tools.SetHeros(rsd.heros, mrsi.Heros);
        if (rsd.state == 1)
        {
            CaculateRemainTime(mrsi);
        }
    }

    void CaculateRemainTime(MyRobShipItem mrsi)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime now = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        DateTime end = startTime.AddMilliseconds(mrsi.startTime).AddHours(mrsi.hours);
        // Once server time reaches start plus hours the slot moves to state 2, which Update no
        // longer counts down.
        if (now >= end)
        {
            mrsi.State = 2;
        }
        else
        {
            TimeSpan ts = end - now;
            // Only the span's Hours, Minutes and Seconds parts are formatted as HH:MM:SS.
            mrsi.RemainTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
            // Diamond cost counts every started minute: 1h 20m 5s left costs 81 times the
            // constant, exactly 1h 20m 0s costs 80.
            if (ts.Seconds != 0)
            {
                mrsi.CostDiam = (int)DataSingleton<ConstantMgr>.instance.GetValue("compelate_airship_diam") * (ts.Hours * 60 + ts.Minutes + 1);
            }
            else
            {
                mrsi.CostDiam = (int)DataSingleton<ConstantMgr>.instance.GetValue("compelate_airship_diam") * (ts.Hours * 60 + ts.Minutes);
            }
        }
    }

    public override void OnClickBack()
    {
        // Back closes this page through MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.BringPageRob(false);
    }

    public override string GetPageName()
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue("黑暗森林");
    }

    /// <summary>
    /// Pressing a resource item shows a tip for its CID above it; releasing hides it.
    /// </summary>
    void OnPressResItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    void OnPressResUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
