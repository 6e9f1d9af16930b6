/*
 * Drives the stronghold detail page of the world fight. A "LookDetailCrystal" message fills the
 * shared context from a server dictionary and stores curId, holdState and holdOwner, which every
 * later request reuses. A slot click (OnClickAttack) records the slot and action. A
 * "WorldFightPointHeros" message then loads per-hero availability, opens the fight panel and the
 * bottom hero bar. OnClickBottom picks up to three heroes and OnClickFight sends the request that
 * fits the action. "WorldFightPutHeros" copies the pick into GameControl and loads a PvP or PvE
 * scene, while Update refreshes the two countdowns once a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Registers itself in Awake as the MainPageMgr context's pageWorldFightPoint, which is how other
/// code reaches this instance.
/// </summary>
public class PageWorldFightPoint : TweenPage
{
    /// <summary>
    /// Bound view model taken from MainPageMgr; every display value this page shows is written
    /// through it.
    /// </summary>
    private PageWorldFightPointContext context;
    public UIScrollView holdScroll;
    public UIScrollView logScroll;
    public UIPlayTween fightInfo;
    public UITable table;

    /// <summary>
    /// Slot action: 1, 3 or 4 from OnClickAttack, or 2 from OnClickDown. It picks the request in
    /// OnClickFight and the panel titles in WorldFightPointHeros.
    /// </summary>
    private int fightState;
    /// <summary>
    /// Slot position sent as "position" in requests and passed to GameControl.Lord_Position for
    /// PvP.
    /// </summary>
    private int curIndex;
    /// <summary>
    /// Hero ids picked in the bottom bar. OnClickBottom caps the list at three and OnClickFight
    /// refuses fewer than three.
    /// </summary>
    private List<String> curHeroList = new List<string>();
    /// <summary>
    /// Stronghold id from the last LookDetailCrystal. It is the key for CastellanContestMgr lookups
    /// and is sent with every request.
    /// </summary>
    private String curId;

    /// <summary>
    /// Stronghold "state" from the server. 1 leads to the PvP path and the "VS" title, 3 blocks
    /// help, and 0 or 2 show the crystal blood.
    /// </summary>
    private int holdState;
    private int holdOwner;
    /// <summary>
    /// True from BringBottom until ResetState closes a shown bottom page; OnClickBottom ignores
    /// hero clicks while it is false.
    /// </summary>
    private bool isBringBottom;

    /// <summary>
    /// Keyed by hero id and rebuilt on each WorldFightPointHeros message; it holds each hero's
    /// state and hp.
    /// </summary>
    private Dictionary<string, WorldFightBanHero> banHeros = new Dictionary<string, WorldFightBanHero>();
    /// <summary>
    /// Sent as "hasHero" "1" or "0" when fightState is 3.
    /// </summary>
    private bool hasEnemy;
    /// <summary>
    /// Server-time milliseconds at which the countdown ends; 0 means no countdown and a blank
    /// RemainTime.
    /// </summary>
    private long breakTime;
    private float lastRefreshTime;
    /// <summary>
    /// Set when tab 3 is chosen so that the next Update relays out the table once.
    /// </summary>
    private bool isRefresh;
    /// <summary>
    /// Server-time milliseconds at which the help cooldown ends. Its initial 0 means no cooldown.
    /// </summary>
    private long lastCoolTime;
    /// <summary>
    /// Cooldown in seconds; OnClickHelp multiplies it by 1000, so 300 becomes 300000 ms.
    /// </summary>
    private int disCoolTime = 300;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPointCtx;

        // The context is shared through MainPageMgr, so it is cleared before the three tags (tagId
        // 1, 2, 3) are added. This keeps the tag list from growing if Awake runs again.
        // OnClickTheme selects them by themeId - 1.
        context.Themes.Clear();
        for (int i = 0; i < 3; i++)
        {
            WorldFightPointTagItem tagItem = new WorldFightPointTagItem();
            tagItem.tagId = (i + 1);
            context.Themes.Add(tagItem);
        }

        // Each AddListener here is paired with a RemoveListener in OnDestroy using the same
        // delegate; the two lists must stay in step.
        Messenger<Dictionary<string, object>>.AddListener("LookDetailCrystal", LookDetailCrystal);
        Messenger<String>.AddListener("OnClickBottom", OnClickBottom);
        Messenger<List<object>>.AddListener("WorldFightPointHeros", WorldFightPointHeros);
        Messenger<int, int>.AddListener("RecoveryCrystalBlood", RecoveryCrystalBlood);
        Messenger.AddListener("WorldFightPutHeros", WorldFightPutHeros);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("LookDetailCrystal", LookDetailCrystal);
        Messenger<String>.RemoveListener("OnClickBottom", OnClickBottom);
        Messenger<List<object>>.RemoveListener("WorldFightPointHeros", WorldFightPointHeros);
        Messenger<int, int>.RemoveListener("RecoveryCrystalBlood", RecoveryCrystalBlood);
        Messenger.RemoveListener("WorldFightPutHeros", WorldFightPutHeros);
    }

    protected override void OnPreBringOut()
    {
        // Sends request 7315 with no parameters and hides the bottom page masks before the base
        // class runs its bring-out.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7315", null, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.HideAllMasks();
        base.OnPreBringOut();
    }


    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Both scroll views go back to their start each time the page is shown.
        holdScroll.ResetPosition();
        logScroll.ResetPosition();
    }

    void Update()
    {
        // Uses real time, so timeScale does not affect it. The countdown texts are recomputed at
        // most once per second, so they change in one-second steps.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            CaculateRemainTime();
            CaculateCoolTime();
        }

        // Runs on the first frame after OnClickTheme(3): it marks the panel dirty, clears the
        // flag, then repositions the table once.
        if (isRefresh)
        {
            Panel.SetDirty();
            isRefresh = false;
            table.Reposition();
        }
    }

    public void OnClickHelp()
    {
        // The cooldown starts before the chat is sent. For example, server time 1,000,000 ms gives
        // lastCoolTime 1,300,000, and the CaculateCoolTime call sets IsCool at once.
        lastCoolTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime + disCoolTime * 1000;
        CaculateCoolTime();

        Dictionary<object, object> sendChatDic = new Dictionary<object, object>();
        // Keys are enum names turned into strings by + "". The payload goes to socket request 101
        // with channel "5", textType "4", and the stronghold name from context.Title inside the
        // message.
        sendChatDic.Add(UserChatKey.talker + "", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + ""));
        sendChatDic.Add(UserChatKey.talkerName + "", DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName + ""));
        sendChatDic.Add(UserChatKey.talkerHead + "", DataSingleton<UserMgr>.instance.GetValue(UserKey.head + ""));
        sendChatDic.Add(UserChatKey.channel + "", "5");
        sendChatDic.Add(UserChatKey.sayTime + "", GetTime());
        sendChatDic.Add(UserChatKey.recharge + "", DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge + ""));
        sendChatDic.Add(UserChatKey.exp + "", DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + ""));
        sendChatDic.Add(UserChatKey.msg + "", DataSingleton<LocalizationMgr>.instance.GetValue("在[7de437]{0}[-]请求协助！", context.Title));
        sendChatDic.Add(UserChatKey.chatType + "", 1);
        // Carries curId so the chat entry points at this stronghold.
        sendChatDic.Add(UserChatKey.strongHoldId + "", curId);
        sendChatDic.Add(UserChatKey.textType + "", "4");
        sendChatDic.Add(UserChatKey.voiceTime + "", 0);
        Debuger.Log("SendData=" + MiniJSON.Json.Serialize(sendChatDic));
        MonoSingleton<SocketRequestControl>.instance.SendRequest(101, sendChatDic);
    }

    string GetTime()
    {
        return Tools.GetServerDateTime().ToString("HH:mm:ss〃");
    }

    void CaculateCoolTime()
    {
        // When CanHelp is false, IsCool and CoolTime keep whatever values they had last.
        if (!context.CanHelp) return;

        // Both instants are built from the same base, so the local-zone shift cancels and the
        // comparison depends only on the two millisecond values. For example, lastCoolTime 90,000
        // ms ahead of server time gives a span of 1:30 and "00:01:30".
        DateTime centuryBegin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime currentTime = centuryBegin.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        DateTime useTime = centuryBegin.AddMilliseconds(lastCoolTime);
        
        if (currentTime >= useTime) context.IsCool = false;
        else
        {
            context.IsCool = true;
            TimeSpan span = useTime - currentTime;
            context.CoolTime = DataSingleton<LocalizationMgr>.instance.GetValue("冷却时间：{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }
    }

    void CaculateRemainTime()
    {
        // A breakTime of 0 blanks the text. A time at or past the end shows "00:00:00". Otherwise
        // the span is shown, for example 3,725,000 ms left as "01:02:05".
        if (breakTime == 0)
        {
            context.RemainTime = string.Empty;
            return;
        }

        DateTime centuryBegin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime currentTime = centuryBegin.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        DateTime useTime = centuryBegin.AddMilliseconds(breakTime);
        
        if (currentTime >= useTime) context.RemainTime = "00:00:00";
        else
        {
            TimeSpan span = useTime - currentTime;
            context.RemainTime = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }
    }

    void LookDetailCrystal(Dictionary<string, object> dic)
    {
        // Hides the fight panel and bottom bar left from an earlier selection, then shows the
        // first tab.
        ResetState();
        context.State = 1;
        context.Themes.SelectItem(0);

        Dictionary<string, object> stronghold = dic["stronghold"] as Dictionary<string, object>;
        // Reset to 0 so that, when the key is missing, the countdown of a previously viewed
        // stronghold is cleared.
        breakTime = 0;
        if(stronghold.ContainsKey("breakTime"))
        {
            breakTime = long.Parse(stronghold["breakTime"].ToString());
        }

        CaculateRemainTime();

        string id = stronghold["id"].ToString();
        // Set before the CastellanContestMgr lookups below, and kept for every later request.
        curId = id;

        int currentBlood = int.Parse(stronghold["hp"].ToString());
        int maxBlood = int.Parse(stronghold["totalHp"].ToString());
        RecoveryCrystalBlood(currentBlood, maxBlood);

        context.Title = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.name + "");
        context.Tip = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.text + "");
        holdState = int.Parse(stronghold["state"].ToString());
        holdOwner = int.Parse(stronghold["owner"].ToString());
        context.canPass = stronghold["canPass"].ToString() == "1";
        // Updated only when "isLeader" is present. Help needs leader "1", canPass, and holdState
        // other than 3; otherwise the previous CanHelp stays.
        context.CanHelp = dic.ContainsKey("isLeader") ? dic["isLeader"].ToString() == "1" && context.canPass && holdState != 3 : context.CanHelp;

        List<GodPvpFightLogItem> fightLogDatas = new List<GodPvpFightLogItem>();
        // Each record becomes one visible log line, copied into context.Logs.
        List<object> records = dic["records"] as List<object>;
        for (int i = 0; i < records.Count; i++)
        {
            GodPvpFightLogItem item = new GodPvpFightLogItem();
            item.IsShow = true;
            item.LContent = records[i].ToString();
            fightLogDatas.Add(item);
        }
        Tools.CopyContextList<GodPvpFightLogItem>(fightLogDatas, context.Logs);

        List<object> heros = stronghold["heros"] as List<object>;
        // Count occupied slots per camp for the holdState 1 title. For example, two camp "1"
        // heroes and one other give the format arguments 2 and 1.
        int camp1 = 0;
        int camp2 = 0;
        List<WorldFightPointItem> datas = new List<WorldFightPointItem>();
        for(int i = 0; i < heros.Count; i++)
        {
            Dictionary<string, object> hero = heros[i] as Dictionary<string, object>;
            WorldFightPointItem item = new WorldFightPointItem();
            item.IsShow = true;
            item.State = int.Parse(hero["state"].ToString());
            // Slot state 5 is shown as 6 when the stronghold can be passed.
            if (item.State == 5 && context.canPass) item.State = 6;
            item.HaveHero = false;
            // A slot without "nickname" is empty: HaveHero stays false and no camp is counted.
            if(hero.ContainsKey("nickname"))
            {
                item.Name = hero["nickname"].ToString();
                item.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力 {0}", hero["sword"].ToString());
                Tools.SetHeros(hero["heros"].ToString(), item.Heros);
                if (hero["camp"].ToString() == "1")
                {
                    camp1++;
                    item.Camp = DataSingleton<LocalizationMgr>.instance.GetValue("领主方");
                }
                else 
                {
                    camp2++;
                    item.Camp = DataSingleton<LocalizationMgr>.instance.GetValue("联盟方"); 
                }
                item.HaveHero = true;
            }
            // Slot positions are 1-based.
            item.index = i + 1;
            datas.Add(item);
        }
        Tools.CopyContextList<WorldFightPointItem>(datas, context.Items);

        // Only holdState 0 and 2 set HaveBlood; CanAddBlood comes from the server's "canCure".
        context.HaveBlood = false;
        context.CanAddBlood = stronghold["canCure"].ToString() == "1";
        if(holdState == 0)
        {
            if (holdOwner == 1)
                context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("领主方占领");
            else if (holdOwner == 2)
                context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("联盟方占领");
            else
                context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("无人占领");

            context.HaveBlood = true;
        }
        else if (holdState == 1)
        {
            context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("领主{0} VS 联盟{1}", camp1, camp2);
        }
        else if (holdState == 2)
        {
            if (holdOwner == 1)
                context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("领主方占领");
            else if (holdOwner == 2)
                context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("联盟方占领");
            context.HaveBlood = true;
        }
        else if (holdState == 3)
        {
            context.HoldTitle = DataSingleton<LocalizationMgr>.instance.GetValue("已被摧毁");
        }

        // The type comes from config. holdState 1 gives yellow art, 3 leaves Icon as it was, and
        // the other states colour by owner (0 green, 1 red, else blue). Type 5 reuses the art of
        // 4, so type 5 held by owner 2 gives "battleIcon_4_blue".
        int type = int.Parse(DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.type + ""));
        if (holdState == 1)
        {
            if (type == 3)
                context.Icon = string.Format("battleIcon_{0}_yellow", 3);
            else if (type == 5)
                context.Icon = string.Format("battleIcon_{0}_yellow", 4);
        }
        else if (holdState != 3)
        {
            if (holdOwner == 0)
            {
                if (type == 3)
                    context.Icon = string.Format("battleIcon_{0}_green", 3);
                else if (type == 4)
                    context.Icon = string.Format("battleIcon_{0}_green", 4);
                else if (type == 5)
                    context.Icon = string.Format("battleIcon_{0}_green", 4);
            }
            else if (holdOwner == 1)
            {
                context.Icon = string.Format("battleIcon_{0}_red", type);
                if (type == 5)
                    context.Icon = string.Format("battleIcon_{0}_red", 4);
            }
            else
            {
                context.Icon = string.Format("battleIcon_{0}_blue", type);
                if (type == 5)
                    context.Icon = string.Format("battleIcon_{0}_blue", 4);
            }
        }

        context.CrystalNum = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.addcostinminute + "");
        context.IntelgralNum = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.addintegralinminute + "");

        //show totalAdd and singleAdd
        float buff = float.Parse(stronghold["buff"].ToString());
        context.TotalPropertyAdd = string.Empty;
        // The config location picks which side's text shows the server buff. Locations other than
        // 1 and 2 leave the text empty.
        int position = int.Parse(DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.location + ""));
        if (position == 1) context.TotalPropertyAdd = DataSingleton<LocalizationMgr>.instance.GetValue("领主方基本属性增加{0}%", buff);
        else if(position == 2) context.TotalPropertyAdd = DataSingleton<LocalizationMgr>.instance.GetValue("联盟方基本属性增加{0}%",buff);
        context.SinglePropertyAdd = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(id, CastellanContestKey.buff + "");
    }
    
    public void OnClickTheme(int themeId)
    {
        // themeId 1 to 3 maps to tag index 0 to 2; only tab 3 schedules the table relayout.
        context.State = themeId;
        context.Themes.SelectItem(themeId - 1);

        if (themeId == 3)
        {
            isRefresh = true;
        }
    }

    public void OnClickFight()
    {
        // The list can hold at most three, so this check requires exactly three heroes, even for
        // fightState 3, which sends no heroes.
        if (curHeroList.Count < 3)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请上阵3个英雄！"));
            return;
        }

        // fightState 1 sends 7309 when holdState is 1, otherwise 7313 with the state. fightState 4
        // sends 7311 and 3 sends 7326. For 2 or any other value nothing is sent.
        if (fightState == 1)
        {
            if (holdState == 1)
            {
                Dictionary<string, object> sendDic = new Dictionary<string, object>();
                sendDic.Add("id", curId);
                sendDic.Add("position", curIndex);
                sendDic.Add("heros", GetHeroStr());
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7309", sendDic, true);
            }
            else
            {
                Dictionary<string, object> sendDic = new Dictionary<string, object>();
                sendDic.Add("id", curId);
                sendDic.Add("position", curIndex);
                sendDic.Add("heros", GetHeroStr());
                sendDic.Add("state", holdState);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7313", sendDic, true);
            }
        }
        else if (fightState == 4)
        {
            Dictionary<string, object> sendDic = new Dictionary<string, object>();
            sendDic.Add("id", curId);
            sendDic.Add("position", curIndex);
            sendDic.Add("heros", GetHeroStr());
            sendDic.Add("state", holdState);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7311", sendDic, true);
        }
        else if (fightState == 3)
        {
            Dictionary<string, object> sendDic = new Dictionary<string, object>();
            sendDic.Add("id", curId);
            sendDic.Add("position", curIndex);
            sendDic.Add("hasHero", hasEnemy ? "1" : "0");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7326", sendDic, true);
        }
    }

    void WorldFightPutHeros()
    {
        // The pick and the stronghold data are copied into GameControl before GotoPvp or GotoPve
        // starts the scene load.
        MonoSingleton<GameControl>.instance.LordPlayerDatas.Clear();
        for (int i = 0; i < curHeroList.Count; i++)
            MonoSingleton<GameControl>.instance.LordPlayerDatas.Add(curHeroList[i]);

        MonoSingleton<GameControl>.instance.LordID = curId;
        MonoSingleton<GameControl>.instance.Lord_State = holdState;
        MonoSingleton<GameControl>.instance.Lord_Owner = holdOwner;

        if (holdState == 1)
        {
            GotoPvp();
        }
        else
        {
            GotoPve();
        }
    }

    void GotoPve()
    {
        // LordPlayerBlood is filled in the same order as LordPlayerDatas, so index i of both
        // refers to the same hero.
        MonoSingleton<GameControl>.instance.LordPlayerBlood.Clear();
        for (int i = 0; i < curHeroList.Count; i++)
        {
            // A hero absent from the latest WorldFightPointHeros list is free (IsBanHero) and whole:
            // 100, the percent the fight reports back.
            float blood = banHeros.ContainsKey(curHeroList[i]) ? banHeros[curHeroList[i]].hp : 100f;
            MonoSingleton<GameControl>.instance.LordPlayerBlood.Add(blood);
        }

        MonoSingleton<GameControl>.instance.gameType = GameType.Lord_Pve;
        MonoSingleton<GameControl>.instance.sceneName = "Gvg1.1";
        MonoSingleton<GameControl>.instance.terrainName = "gvg01_01";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("gvg01_01");
    }

    void GotoPvp()
    {
        // PvP also passes the slot position, which the PvE path does not.
        MonoSingleton<GameControl>.instance.Lord_Position = curIndex;
        MonoSingleton<GameControl>.instance.gameType = GameType.Lord_Pvp;
        MonoSingleton<GameControl>.instance.sceneName = "Gvg1.2";
        MonoSingleton<GameControl>.instance.terrainName = "level_pvp1";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("level_pvp1");
    }

    void RecoveryCrystalBlood(int curHp, int maxHp)
    {
        // Float division gives the fraction, for example 750 of 1000 shows "750/1000" and 0.75. A
        // full crystal turns off CanAddBlood.
        context.BloodStr = string.Format("{0}/{1}", curHp, maxHp);
        context.BloodVal = curHp / (float)maxHp;

        MonoSingleton<GameControl>.instance.CrystalCurrentBlood = curHp;
        MonoSingleton<GameControl>.instance.CrystalMaxBlood = maxHp;

        if (context.BloodVal == 1) context.CanAddBlood = false;
    }

    void ResetState()
    {
        // Plays the fight panel tween in reverse to hide it. The bottom page is closed, and
        // isBringBottom cleared, only when that page is showing.
        fightInfo.Play(false);
        if (MonoSingleton<MainPageMgr>.instance.Context.pageBottom.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
            isBringBottom = false;
        }
    }

    public void OnClickCancel()
    {
        ResetState();
    }

    public void OnClickHide()
    {
        // Closes the whole page through MainPageMgr, unlike Cancel and HideInfo, which only close
        // the fight panel.
        MonoSingleton<MainPageMgr>.instance.BringPageWorldFightPoint(false);
    }

    public void OnClickHideInfo()
    {
        ResetState();
    }

    public void OnClickAddBlood()
    {
        // The config value is "cost|percent". A value such as "50|20" costs 50 diamonds and the
        // text shows 20. The confirm dialog leads to a diamond-limit check, which then calls
        // OnClickInnerAddBlood.
        string[] str = DataSingleton<CastellanContestMgr>.instance._GetValueByPropertyName(curId, CastellanContestKey.recoverycrystalcash + "").Split('|');
        int costDiam = int.Parse(str[0]);

        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(DataSingleton<LocalizationMgr>.instance.GetValue("恢复耐久"),
            DataSingleton<LocalizationMgr>.instance.GetValue("花费钻石使水晶耐久恢复{0}%", str[1]), delegate()
            {
                MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, costDiam, OnClickInnerAddBlood);
            }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
            DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false, "2", costDiam + "");
    }

    private void OnClickInnerAddBlood()
    {
        Dictionary<string, object> sendDic = new Dictionary<string, object>();
        sendDic.Add("id", curId);
        sendDic.Add("oldState", holdState);
        sendDic.Add("oldOwner", holdOwner);
        // Sends the state and owner this page last saw along with the stronghold id.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7322", sendDic, true);
    }

    public void OnClickAttack(int index,int State, bool hasEnemy)
    {
        // Only records the slot, the action and the enemy flag, then sends 7316. Heroes are picked
        // after a WorldFightPointHeros message arrives.
        curIndex = index;

        fightState = State;
        this.hasEnemy = hasEnemy;

        Dictionary<string, object> sendDic = new Dictionary<string, object>();
        sendDic.Add("oldState", holdState);
        sendDic.Add("id", curId);
        sendDic.Add("oldOwner", holdOwner);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7316", sendDic, true);
    }

    void WorldFightPointHeros(List<object> list)
    {
        banHeros.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> dic = list[i] as Dictionary<string, object>;
            WorldFightBanHero banHero = new WorldFightBanHero();
            banHero.id = dic["id"].ToString();
            banHero.state = int.Parse(dic["state"].ToString());
            banHero.hp = float.Parse(dic["hp"].ToString());

            // Each entry needs "id", "state" and "hp". Dictionary.Add throws if the same id
            // appears twice.
            banHeros.Add(banHero.id, banHero);
        }

        // Panel titles follow fightState. The selection is cleared, so every attempt starts from
        // no heroes.
        fightInfo.Play(true);
        if (fightState == 1)
        {
            context.fightInfo.Title = DataSingleton<LocalizationMgr>.instance.GetValue("占据英雄");
            context.fightInfo.FightTex = DataSingleton<LocalizationMgr>.instance.GetValue("占据");
        }
        else if (fightState == 3)
        {
            context.fightInfo.Title = DataSingleton<LocalizationMgr>.instance.GetValue("进攻英雄");
            context.fightInfo.FightTex = DataSingleton<LocalizationMgr>.instance.GetValue("进攻");
        }
        else if (fightState == 4)
        {
            context.fightInfo.Title = DataSingleton<LocalizationMgr>.instance.GetValue("替换英雄");
            context.fightInfo.FightTex = DataSingleton<LocalizationMgr>.instance.GetValue("替换");
        }

        curHeroList.Clear();
        SetHeroDatas();
        BringBottom();
    }

    void BringBottom()
    {
        // The flag is set first so bottom clicks are accepted. Masks come from banHeros, and the
        // checks come from the now empty curHeroList.
        isBringBottom = true;
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.worldFightPointPos);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowWorldFightPointMasks(banHeros);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowBottomChecks(true, curHeroList);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRedPoints(false);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.HidePvpMasks();
    }

    void OnClickBottom(string hid)
    {
        if (!isBringBottom) return;
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();

        // Listed heroes in states 1 to 4 are refused with a tip. State 5, other states and
        // unlisted heroes go on to the toggle.
        if (IsBanHero(hid))
        {
            if (banHeros[hid].state == 1)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("the_hero_in_defend"));
                return;
            }
            else if (banHeros[hid].state == 2)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("the_hero_in_recover"));
                return;
            }
            else if (banHeros[hid].state == 3)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("the_hero_in_fight"));
                return;
            }
            else if (banHeros[hid].state == 4)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("the_hero_has_hurt"));
                return;
            }
        }

        // A picked hero is removed. An unpicked one is added only while fewer than three are
        // picked; otherwise the click does nothing.
        if (curHeroList.Contains(hid)) curHeroList.Remove(hid);
        else if (curHeroList.Count < 3) curHeroList.Add(hid);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowBottomChecks(true, curHeroList);
        SetHeroDatas();
    }

    void SetHeroDatas()
    {
        // Rebuilds the panel icons and sums fight values, for example 1200 + 900 + 1500 shows
        // 3600.
        List<BountyTaskHeroItem> datas = new List<BountyTaskHeroItem>();
        int fightVal = 0;
        for (int i = 0; i < curHeroList.Count; i++)
        {
            BountyTaskHeroItem item = new BountyTaskHeroItem();
            item.IsShow = true;
            item.id = curHeroList[i];
            item.SetSkinIcon(item.id, true);
            fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(curHeroList[i]);
            datas.Add(item);
        }

        context.fightInfo.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", fightVal);
        Tools.CopyContextList<BountyTaskHeroItem>(datas, context.fightInfo.Heros);
    }

    public void OnClickDown(int index, List<string> heros)
    {
        // Sets fightState 2 and sends 7312 right away with the heroes passed in, without using
        // curHeroList.
        fightState = 2;
        curIndex = index;
        Dictionary<string, object> sendDic = new Dictionary<string, object>();
        sendDic.Add("id", curId);
        sendDic.Add("position", index);
        sendDic.Add("heros", Tools.ListToString(heros));
        sendDic.Add("oldState", holdState);
        sendDic.Add("oldOwner", holdOwner);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7312", sendDic, true);
    }

    public bool IsBanHero(string hid)
    {
        // Returns true only for heroes listed in banHeros whose state is not 5.
        if (!banHeros.ContainsKey(hid)) return false;
        if (banHeros[hid].state == 5) return false;

        return true;
    }

    string GetHeroStr(bool haveHp = false)
    {
        // Builds "id:fight" entries joined by commas, for example "a:100,b:200". With haveHp each
        // entry becomes "id:hp:fight". The only calls here pass no argument, so hp is not
        // included.
        string str = string.Empty;
        for (int i = 0; i < curHeroList.Count; i++)
        {
            str = str + curHeroList[i] + ":";
            if(haveHp)
            {
                str = str + banHeros[curHeroList[i]].hp + ":";
            }

            str += DataSingleton<RoleMgr>.instance.GetFightVal(curHeroList[i]);

            if (i != curHeroList.Count - 1) str += ",";
        }
        return str;
    }
}
