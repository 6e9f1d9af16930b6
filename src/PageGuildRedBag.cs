/*
 * Runs the guild red bag page. It requests the player's own bags and the guild's bags from the
 * server and turns each response into GuildRedBagItem rows. It also opens a detail panel for a
 * chosen bag. Requests go out through HttpRequestControl, and responses arrive as Messenger events
 * that OnAwake subscribes to and OnDestroy drops. GetGuildRedBagData rebuilds both lists through
 * SetDatas, updates the totals and the red point list, and may open the detail of a bag the player
 * just opened. Update refreshes own-bag countdowns every second and requests new data every ten
 * seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EZData;

/// <summary>
/// Binding context for the whole page. It holds both bag lists, the summary totals and the rule
/// text. It also holds a set of detail fields mirroring GuildRedBagItem, so the detail panel shows
/// whichever bag was last copied in.
/// </summary>
public class PageGuildRedBagContext : Context
{
    public string id;
    public long gcTime;
    public string taskId;
    public string totalTime;
    public int getRedBagNum;

    /// <summary>
    /// Items1 holds the player's own bags and Items2 the guild's bags, as SetDatas fills them.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Collection<GuildRedBagItem> _privateItems1 = new Collection<GuildRedBagItem>(false);
    public Collection<GuildRedBagItem> Items1
    {
        get
        {
            return this._privateItems1;
        }
    }
    [NonSerialized][HideInInspector]
    private readonly Collection<GuildRedBagItem> _privateItems2 = new Collection<GuildRedBagItem>(false);
    public Collection<GuildRedBagItem> Items2
    {
        get
        {
            return this._privateItems2;
        }
    }

    /// <summary>
    /// True when the matching list in the last response was not empty.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateHaveRedBag1Property = new Property<bool>();
    public Property<bool> HaveRedBag1Property
    {
        get
        {
            return this._privateHaveRedBag1Property;
        }
    }
    public bool HaveRedBag1
    {
        get
        {
            return this.HaveRedBag1Property.GetValue();
        }
        set
        {
            this.HaveRedBag1Property.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateHaveRedBag2Property = new Property<bool>();
    public Property<bool> HaveRedBag2Property
    {
        get
        {
            return this._privateHaveRedBag2Property;
        }
    }
    public bool HaveRedBag2
    {
        get
        {
            return this.HaveRedBag2Property.GetValue();
        }
        set
        {
            this.HaveRedBag2Property.SetValue(value);
        }
    }

    /// <summary>
    /// The fields from here through Tip2 mirror GuildRedBagItem and are filled by Copy, not set by
    /// the page directly.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }
    }
    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateNumProperty = new Property<string>();
    public Property<string> NumProperty
    {
        get
        {
            return this._privateNumProperty;
        }
    }
    public string Num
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

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateGetIconProperty = new Property<string>();
    public Property<string> GetIconProperty
    {
        get
        {
            return this._privateGetIconProperty;
        }
    }
    public string GetIcon
    {
        get
        {
            return this.GetIconProperty.GetValue();
        }
        set
        {
            this.GetIconProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateGetTimeProperty = new Property<string>();
    public Property<string> GetTimeProperty
    {
        get
        {
            return this._privateGetTimeProperty;
        }
    }
    public string GetTime
    {
        get
        {
            return this.GetTimeProperty.GetValue();
        }
        set
        {
            this.GetTimeProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
    public Property<string> SummonerIconProperty
    {
        get
        {
            return this._privateSummonerIconProperty;
        }
    }
    public string SummonerIcon
    {
        get
        {
            return this.SummonerIconProperty.GetValue();
        }
        set
        {
            this.SummonerIconProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }
    }
    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty
    {
        get
        {
            return this._privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get
        {
            return this.HeroBoxProperty.GetValue();
        }
        set
        {
            this.HeroBoxProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty
    {
        get
        {
            return this._privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get
        {
            return this.HeroBgProperty.GetValue();
        }
        set
        {
            this.HeroBgProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateGetNumProperty = new Property<string>();
    public Property<string> GetNumProperty
    {
        get
        {
            return this._privateGetNumProperty;
        }
    }
    public string GetNum
    {
        get
        {
            return this.GetNumProperty.GetValue();
        }
        set
        {
            this.GetNumProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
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

    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();
    public Property<bool> IsOpenProperty
    {
        get
        {
            return this._privateIsOpenProperty;
        }
    }
    public bool IsOpen
    {
        get
        {
            return this.IsOpenProperty.GetValue();
        }
        set
        {
            this.IsOpenProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty
    {
        get
        {
            return this._privateStateProperty;
        }
    }
    public int State
    {
        get
        {
            return this.StateProperty.GetValue();
        }
        set
        {
            this.StateProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateIsMeProperty = new Property<bool>();
    public Property<bool> IsMeProperty
    {
        get
        {
            return this._privateIsMeProperty;
        }
    }
    public bool IsMe
    {
        get
        {
            return this.IsMeProperty.GetValue();
        }
        set
        {
            this.IsMeProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateNumStrProperty = new Property<string>();
    public Property<string> NumStrProperty
    {
        get
        {
            return this._privateNumStrProperty;
        }
    }
    public string NumStr
    {
        get
        {
            return this.NumStrProperty.GetValue();
        }
        set
        {
            this.NumStrProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateRedBagNameProperty = new Property<string>();
    public Property<string> RedBagNameProperty
    {
        get
        {
            return this._privateRedBagNameProperty;
        }
    }
    public string RedBagName
    {
        get
        {
            return this.RedBagNameProperty.GetValue();
        }
        set
        {
            this.RedBagNameProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Collection<GuildRedBagRecordItem> _privateRecords = new Collection<GuildRedBagRecordItem>(false);
    public Collection<GuildRedBagRecordItem> Records
    {
        get
        {
            return this._privateRecords;
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTip1Property = new Property<string>();
    public Property<string> Tip1Property
    {
        get
        {
            return this._privateTip1Property;
        }
    }
    public string Tip1
    {
        get
        {
            return this.Tip1Property.GetValue();
        }
        set
        {
            this.Tip1Property.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTip2Property = new Property<string>();
    public Property<string> Tip2Property
    {
        get
        {
            return this._privateTip2Property;
        }
    }
    public string Tip2
    {
        get
        {
            return this.Tip2Property.GetValue();
        }
        set
        {
            this.Tip2Property.SetValue(value);
        }
    }

    /// <summary>
    /// Rule text, loaded in OnAwake from the guildRedBag.txt config with each '|' turned into a
    /// line break.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateInfoContentProperty = new Property<string>();
    public Property<string> InfoContentProperty
    {
        get
        {
            return this._privateInfoContentProperty;
        }
    }
    public string InfoContent
    {
        get
        {
            return this.InfoContentProperty.GetValue();
        }
        set
        {
            this.InfoContentProperty.SetValue(value);
        }
    }

    /// <summary>
    /// These four summary strings are rebuilt on every data response from sendDiam, sendGold,
    /// obtainDiam and obtainGold.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTotalSendDiamNumProperty = new Property<string>();
    public Property<string> TotalSendDiamNumProperty
    {
        get
        {
            return this._privateTotalSendDiamNumProperty;
        }
    }
    public string TotalSendDiamNum
    {
        get
        {
            return this.TotalSendDiamNumProperty.GetValue();
        }
        set
        {
            this.TotalSendDiamNumProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTotalSendGoldNumProperty = new Property<string>();
    public Property<string> TotalSendGoldNumProperty
    {
        get
        {
            return this._privateTotalSendGoldNumProperty;
        }
    }
    public string TotalSendGoldNum
    {
        get
        {
            return this.TotalSendGoldNumProperty.GetValue();
        }
        set
        {
            this.TotalSendGoldNumProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTotalGetDiamNumProperty = new Property<string>();
    public Property<string> TotalGetDiamNumProperty
    {
        get
        {
            return this._privateTotalGetDiamNumProperty;
        }
    }
    public string TotalGetDiamNum
    {
        get
        {
            return this.TotalGetDiamNumProperty.GetValue();
        }
        set
        {
            this.TotalGetDiamNumProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTotalGetGoldNumProperty = new Property<string>();
    public Property<string> TotalGetGoldNumProperty
    {
        get
        {
            return this._privateTotalGetGoldNumProperty;
        }
    }
    public string TotalGetGoldNum
    {
        get
        {
            return this.TotalGetGoldNumProperty.GetValue();
        }
        set
        {
            this.TotalGetGoldNumProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The source must be a GuildRedBagItem because of the cast. Its own values, the values it
    /// inherits from the record type, and its receive records are copied into the detail fields.
    /// CanSend, Progress and ProgressDis are not carried over.
    /// </summary>
    public void Copy(BaseUnitContext source)
    {
        GuildRedBagItem grbic = (GuildRedBagItem)source;
        this.id = grbic.id;
        this.IsMe = grbic.IsMe;
        this.State = grbic.State;
        this.Title = grbic.Title;
        this.IsOpen = grbic.IsOpen;
        this.NumStr = grbic.NumStr;
        this.RedBagName = grbic.RedBagName;

        this.gcTime = grbic.gcTime;
        this.taskId = grbic.taskId;
        this.totalTime = grbic.totalTime;
        this.GetNum = grbic.GetNum;
        this.getRedBagNum = grbic.getRedBagNum;
        this.Tip1 = grbic.Tip1;
        this.Tip2 = grbic.Tip2;

        this.Name = grbic.Name;
        this.Num = grbic.Num;
        this.GetIcon = grbic.GetIcon;
        this.GetTime = grbic.GetTime;
        this.HeroBg = grbic.HeroBg;
        this.HeroBox = grbic.HeroBox;
        this.SummonerIcon = grbic.SummonerIcon;
        this.Level = grbic.Level;
        this.GetTime = grbic.GetTime;

        Tools.CopyContextList<GuildRedBagRecordItem>(grbic.Records, this.Records);
    }

    /// <summary>
    /// These handlers forward to the page currently shown by ChildPageMgr, which must be
    /// PageGuildRedBag.
    /// </summary>
    public void OnClickRule()
    {
        PageGuildRedBag gcp = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGuildRedBag;
        gcp.OnClickRule();
    }

    public void OnClickCloseInfo()
    {
        PageGuildRedBag gcp = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGuildRedBag;
        gcp.OnClickCloseInfo();
    }

    public void OnClickHide()
    {
        PageGuildRedBag gcp = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGuildRedBag;
        gcp.OnClickHide();
    }
}


/// <summary>
/// Controller for the page. It owns the context and the scroll views, and keeps the state needed
/// between a request and its response.
/// </summary>
public class PageGuildRedBag : ChildTweenPage
{
    PageGuildRedBagContext context;
    public UIPlayTween infoTween;
    public UIPlayTween ruleTween;
    public UIAnchor textAnchor;
    /// <summary>
    /// lastRefreshTime paces the one-second countdown refresh and lastSendPacketTime the ten-second
    /// data request. Both restart whenever a data response arrives.
    /// </summary>
    float lastRefreshTime;
    float lastSendPacketTime;
    /// <summary>
    /// List sizes from the previous response, used to reset a scroll view when its list gets
    /// shorter.
    /// </summary>
    int myItemNum;
    int otherItemNum;

    public UIScrollView myScroll;
    public UIScrollView otherScroll;
    public UIScrollView infoScroll;

    /// <summary>
    /// Id of the bag last opened with OnClickOpen. ShowNewRedBagItem uses it and clears it after
    /// the next guild list rebuild.
    /// </summary>
    string curId;
    /// <summary>
    /// Time the detail panel was last opened, so OnClickCloseInfo can ignore taps in the first half
    /// second.
    /// </summary>
    float curClickTime;

    /// <summary>
    /// Whether any guild bag in the last response has State 1. It decides whether red point 61
    /// stays in the user's list.
    /// </summary>
    bool haveRedPoint;

    /// <summary>
    /// The context is built before it is bound to itemData. The four Messenger listeners registered
    /// here are the ones OnDestroy removes. The rule text is read from preloaded config data, so
    /// that entry must already exist.
    /// </summary>
    public override void OnAwake ()
    {
        context = new PageGuildRedBagContext();

        context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["guildRedBag.txt"].ToString().Replace('|', '\n');

        itemData.SetContext(context);
        Messenger<Dictionary<string, object>>.AddListener("SendGuildRedBag", SendGuildRedBag);
        Messenger<Dictionary<string, object>>.AddListener("GetGuildRedBagData", GetGuildRedBagData);
        Messenger<Dictionary<string, object>>.AddListener("GetGuildRedBagReward", GetGuildRedBagReward);
        Messenger.AddListener("OnCloseHigherPage", OnCloseHigherPage);
    }

    void OnDestroy ()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("SendGuildRedBag", SendGuildRedBag);
        Messenger<Dictionary<string, object>>.RemoveListener("GetGuildRedBagData", GetGuildRedBagData);
        Messenger<Dictionary<string, object>>.RemoveListener("GetGuildRedBagReward", GetGuildRedBagReward);
        Messenger.RemoveListener("OnCloseHigherPage", OnCloseHigherPage);
    }

    /// <summary>
    /// Refreshes only while this page is visible, so closing a page shown above it reloads the
    /// lists.
    /// </summary>
    void OnCloseHigherPage ()
    {
        if (!isShow)
            return;
        SendRefresh();
    }

    /// <summary>
    /// A send response triggers a full reload rather than an update of a single row.
    /// </summary>
    void SendGuildRedBag(Dictionary<string, object> datas)
    {
        SendRefresh ();
    }

    /// <summary>
    /// Sends request 7244 with the guild id and the bag id. The rows change only after a later data
    /// response rebuilds them.
    /// </summary>
    public void OnClickSend(GuildRedBagItem grbi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gid", DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id));
        data.Add("id", grbi.id);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7244", data, true);
    }

    /// <summary>
    /// The bag id is remembered before request 7243 goes out, so the next guild list rebuild can
    /// open that bag's detail through ShowNewRedBagItem.
    /// </summary>
    public void OnClickOpen(GuildRedBagItem grbi)
    {
        curId = grbi.id;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gid", DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id));
        data.Add("id", grbi.id);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7243", data, true);
    }

    /// <summary>
    /// Looks for a shown guild bag with the remembered id and opens its detail. The id is cleared
    /// whether or not a match was found, so this fires at most once per open.
    /// </summary>
    void ShowNewRedBagItem()
    {
        if (string.IsNullOrEmpty(curId))
            return;
        for (int count = 0; count < context.Items2.Count; count++)
        {
            GuildRedBagItem grbi = context.Items2.GetItem(count);
            if (!grbi.IsShow)
                continue;
            
            if (grbi.id == curId)
            {
                OnClickBg(grbi);
                break;
            }
        }

        curId = string.Empty;
    }

    void GetGuildRedBagData(Dictionary<string, object> datas)
    {
        // Both timers restart here, so the ten-second request interval counts from the latest
        // response.
        lastRefreshTime = Time.realtimeSinceStartup;
        lastSendPacketTime = Time.realtimeSinceStartup;

        List<object> myRedBags = datas["myRedBags"] as List<object>;
        List<object> guildRedBags = datas["guildRedBags"] as List<object>;

        // When the guild page sets its reset flag, both scroll views jump back once and the flag
        // is cleared. Otherwise a view resets only if its list got shorter, for example 5 bags
        // before and 4 now.
        PageGuild pg = MonoSingleton<MainPageMgr>.instance.pageGuild as PageGuild;
        if (pg.isResetRedBagScroll)
        {
            myScroll.ResetPosition();
            otherScroll.ResetPosition();
            pg.isResetRedBagScroll = false;
        }
        else
        {
            if (myRedBags.Count < myItemNum)
            {
                myScroll.ResetPosition();
            }
            if (guildRedBags.Count < otherItemNum)
            {
                otherScroll.ResetPosition();
            }
            myItemNum = myRedBags.Count;
            otherItemNum = guildRedBags.Count;
        }

        context.HaveRedBag1 = myRedBags.Count > 0;
        context.HaveRedBag2 = guildRedBags.Count > 0;

        // Each total uses a localized format with the server value as its only argument.
        context.TotalSendDiamNum = DataSingleton<LocalizationMgr>.instance.GetValue("累计发送：{0}", datas["sendDiam"].ToString());
        context.TotalSendGoldNum = DataSingleton<LocalizationMgr>.instance.GetValue("累计发送：{0}", datas["sendGold"].ToString());
        context.TotalGetDiamNum = DataSingleton<LocalizationMgr>.instance.GetValue("累计获得：{0}", datas["obtainDiam"].ToString());
        context.TotalGetGoldNum = DataSingleton<LocalizationMgr>.instance.GetValue("累计获得：{0}", datas["obtainGold"].ToString());

        // Order matters here. SetDatas resets haveRedPoint on every call, and only the call with
        // isMe false can set it, so after both calls it reflects the guild list alone.
        SetDatas(myRedBags, context.Items1, true);
        SetDatas(guildRedBags, context.Items2, false);

        // Keeps id 61 in the user's red point list exactly when haveRedPoint is set, without
        // adding duplicates. It then broadcasts RefreshRedPoints.
        if (haveRedPoint)
        {
            if (!DataSingleton<UserMgr>.instance.redPointIDs.Contains(61))
            {
                DataSingleton<UserMgr>.instance.redPointIDs.Add(61);
            }
        }
        else
        {
            if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(61))
            {
                DataSingleton<UserMgr>.instance.redPointIDs.Remove(61);
            }
        }

        Messenger.Broadcast("RefreshRedPoints");
    }

    /// <summary>
    /// Requests both lists with request 7242 and the guild id.
    /// </summary>
    void SendRefresh()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gid", DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id));
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7242", data, true);
    }

    void GetGuildRedBagReward(Dictionary<string, object> datas)
    {
        // The returned user values are applied first, then the lists are reloaded.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(datas);
        SendRefresh();
    }

    /// <summary>
    /// New items are built from a server list into a temporary list, then copied into the bound
    /// collection in one step after the loop. One BaseItemContext is reused to turn each reward's
    /// item id into its icon.
    /// </summary>
    void SetDatas(List<object> list, Collection<GuildRedBagItem> collection, bool isMe)
    {
        haveRedPoint = false;
        List<GuildRedBagItem> templist = new List<GuildRedBagItem>();
        BaseItemContext bic = new BaseItemContext();

        for (int count = 0; count < list.Count; count++)
        {
            Dictionary<string, object> data = list[count] as Dictionary<string, object>;
            GuildRedBagItem grbi = new GuildRedBagItem();

            grbi.IsShow = true;
            grbi.id = data["id"].ToString();
            // int.Parse throws if state is missing or not numeric. The same holds for the other
            // parsed fields below.
            grbi.State = int.Parse(data["state"].ToString());

            // Any other player's bag in State 1 raises the red point.
            if (grbi.State == 1 && !isMe)
            {
                haveRedPoint = true;
            }

            grbi.taskId = data["taskId"].ToString();
            grbi.Title = DataSingleton<GuildRedBagMgr>.instance._GetValueByPropertyName(grbi.taskId, GuildRedBagKey.taskDesc);

            // The task's reward config is split on '&', and it needs at least two parts. The first
            // part is the item id used for the icon and the second is the amount, so a value
            // ending in "&500" gives Num "500".
            var numList = DataSingleton<GuildRedBagMgr>.instance._GetValueByPropertyName(grbi.taskId, GuildRedBagKey.taskReward).Split('&');
            grbi.Num = numList[1];
            bic.CID = numList[0];
            grbi.GetIcon = bic.Icon;

            // Without createTime, gcTime stays 0 and UpdateMeItem shows no countdown for this bag.
            if (data.ContainsKey("createTime"))
            {
                grbi.gcTime = long.Parse(data["createTime"].ToString());
            }
            grbi.NumStr = DataSingleton<LocalizationMgr>.instance.GetValue("价值{0}", grbi.Num);

            grbi.IsMe = isMe;

            // For own bags, a non-zero State shows the sent label. State 0 compares taskNum with
            // the configured goal: if the goal is not reached, it shows progress and a guide link,
            // otherwise UpdateMeItem shows the countdown.
            if (isMe)
            {
                if (grbi.State != 0)
                {
                    grbi.Name = DataSingleton<LocalizationMgr>.instance.GetValue("红包已发出");
                }
                else
                {
                    int taskNum = int.Parse(data["taskNum"].ToString());
                    int neeNum = int.Parse(DataSingleton<GuildRedBagMgr>.instance._GetValueByPropertyName(grbi.taskId, GuildRedBagKey.param));
                    grbi.CanSend = taskNum >= neeNum;
                    if (!grbi.CanSend)
                    {
                        // The cast to float makes 3 of 5 give 0.6 instead of the integer result 0.
                        grbi.Progress = taskNum / (float)neeNum;
                        grbi.ProgressDis = string.Format("{0}/{1}", taskNum, neeNum);
                        grbi.Name = DataSingleton<LocalizationMgr>.instance.GetValue("条件未达成！");
                        grbi.guideName = DataSingleton<GuildRedBagMgr>.instance._GetValueByPropertyName(grbi.taskId, GuildRedBagKey.guide);
                    }
                    else
                    {
                        UpdateMeItem(grbi);
                    }
                }

                // Own bags count as open once State leaves 0, while other players' bags need State
                // above 1.
                grbi.IsOpen = (grbi.State == 0) ? false : true;
            }
            else
            {
                grbi.Name = data["sendName"].ToString();
                grbi.IsOpen = (grbi.State > 1) ? true : false;
            }
                
            // The sender's icon key is looked up three times, once each for HeroIcon, HeroBg and
            // HeroBox.
            string icon = data["sendIcon"].ToString();
            grbi.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroIcon);
            grbi.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBg);
            grbi.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBox);

            grbi.Level = string.Format("lv{0}", data["sendLv"].ToString());

            // Only bags with a non-zero State get a title, a claim summary and receive records.
            if (grbi.State != 0)
            {
                grbi.RedBagName = DataSingleton<LocalizationMgr>.instance.GetValue("{0}的红包", grbi.Name);

                string totalValue = data["hasReceiveAmount"].ToString();
                grbi.getRedBagNum = int.Parse(data["hasReceiveNum"].ToString());
                grbi.GetNum = data["ownReceiveAmount"].ToString();
                int redBagNum = int.Parse(DataSingleton<GuildRedBagMgr>.instance._GetValueByPropertyName(grbi.taskId, GuildRedBagKey.redBagNum));
                // The bag counts as fully claimed when the claimed count equals the configured
                // share count, for example 10 of 10. Then Tip1 gives the count and the total, and
                // Tip2 gives the totalTime value. Otherwise Tip1 shows claimed/total shares and
                // claimed/total amount, and Tip2 stays unset.
                if (grbi.getRedBagNum == redBagNum)
                {
                    grbi.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}个红包共{1}", redBagNum, grbi.Num);
                    grbi.Tip2 = DataSingleton<LocalizationMgr>.instance.GetValue("，{0}被抢光。", data["totalTime"].ToString());
                }
                else
                {
                    grbi.Tip1 = DataSingleton<LocalizationMgr>.instance.GetValue("当前已领取{0}/{1}个，共{2}/{3}", grbi.getRedBagNum, redBagNum, totalValue, grbi.Num);
                }

                List<object> receiveRecords = data["receiveRecords"] as List<object>;

                // Tracks the largest receiveAmount for the best-claim mark below. Each amount must
                // parse as an int.
                int maxValue = 0;
                for (int count2 = 0; count2 < receiveRecords.Count; count2++)
                {
                    GuildRedBagRecordItem grr = new GuildRedBagRecordItem();
                    Dictionary<string, object> data2 = receiveRecords[count2] as Dictionary<string, object>;

                    grr.IsShow = true;

                    grr.Name = data2["receiveName"].ToString();

                    icon = data2["receiveIcon"].ToString();
                    grr.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroIcon);
                    grr.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBg);
                    grr.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBox);

                    grr.Level = string.Format("lv{0}", data2["receiveLv"].ToString());

                    // Each record reuses the bag's reward icon.
                    grr.GetIcon = grbi.GetIcon;
                    grr.Num = data2["receiveAmount"].ToString();
                    maxValue = Mathf.Max(int.Parse(grr.Num), maxValue);

                    grr.GetTime = data2["receiveTime"].ToString();

                    grbi.Records.Add(grr);
                }

                // Only on a fully claimed bag, the first record whose amount text equals the
                // maximum is marked best, and later ties stay unmarked. With amounts 5, 12 and 12,
                // only the first 12 is marked.
                if (grbi.getRedBagNum == redBagNum)
                {
                    bool haveBest = false;
                    for (int count3 = 0; count3 < grbi.Records.Count; count3++)
                    {
                        GuildRedBagRecordItem grr = grbi.Records.GetItem(count3);
                        if (grr.Num == maxValue.ToString() && !haveBest)
                        {
                            grr.IsBest = true;
                            haveBest = true;
                        }
                        else
                        {
                            grr.IsBest = false;
                        }
                    }
                }
            }
                
            templist.Add(grbi);
        }
        Tools.CopyContextList<GuildRedBagItem>(templist, collection);

        // Only a rebuild of the guild list checks for the bag remembered by OnClickOpen.
        if (!isMe)
        {
            ShowNewRedBagItem();
        }
    }

    void Update ()
    {
        // Does nothing while hidden or while the player has no own bags, which also pauses the
        // ten-second request.
        if (!isShow)
            return;
        if (context.Items1.Count == 0)
            return;
        
        // Once per second, every own bag's countdown label is recomputed.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            for (int count = 0; count < context.Items1.Count; count++)
            {
                UpdateMeItem(context.Items1.GetItem(count));
            }
        }
        // Every ten seconds, both lists are requested again.
        if (Time.realtimeSinceStartup - lastSendPacketTime > 10f)
        {
            lastSendPacketTime = Time.realtimeSinceStartup;
            SendRefresh();
        }
    }

    /// <summary>
    /// Only own bags in State 0 that can be sent and have a createTime get a countdown. gcTime and
    /// the server time are both milliseconds added to the same local epoch, so their difference is
    /// unaffected by the zone. TimeSpan.Hours leaves out whole days: 90 minutes left shows 1:30:0.
    /// Once that time has passed, a reload is requested instead.
    /// </summary>
    void UpdateMeItem(GuildRedBagItem grbi)
    {
        if (grbi.State != 0)
            return;
        if (!grbi.CanSend)
            return;
        if (grbi.gcTime == 0)
            return;
        System.DateTime starttime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        System.DateTime nowttt = starttime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);

        System.DateTime chuaTTT = starttime.AddMilliseconds(grbi.gcTime);
        if (chuaTTT > nowttt)
        {
            System.TimeSpan time = chuaTTT - nowttt;
            grbi.Name = DataSingleton<LocalizationMgr>.instance.GetValue("{0}:{1}:{2}系统将自动发送", time.Hours, time.Minutes, time.Seconds);
        }
        else
        {
            SendRefresh();
        }
    }

    public void OnClickCloseInfo()
    {
        // Taps within 0.5 seconds of OnClickBg are ignored, so the panel does not close right
        // after it opens.
        if ((Time.realtimeSinceStartup - curClickTime) < 0.5f)
            return;
        infoTween.Play(false);
    }

    /// <summary>
    /// Plays the rule tween forward, and OnClickHide plays it back.
    /// </summary>
    public void OnClickRule()
    {
        ruleTween.Play(true);
    }

    public void OnClickBg(GuildRedBagItem grbi)
    {
        // Stores the open time for OnClickCloseInfo, resets the info scroll, plays the opening
        // tween and copies the item into the context. The anchor is updated after the copy so it
        // lays out the new text.
        curClickTime = Time.realtimeSinceStartup;
        infoScroll.ResetPosition();
        infoTween.Play(true);
        context.Copy(grbi);
        textAnchor.Update();
    }

    public void OnClickHide()
    {
        ruleTween.Play(false);
    }
}
