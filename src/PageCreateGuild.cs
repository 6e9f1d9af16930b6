/*
 * Drives the guild create-and-join page. It shares one GuildBasicInforContext from MainPageMgr,
 * switches between the create tab and the join tab, and rebuilds the joinable guild list whenever
 * a BrushGuildList message arrives. Awake subscribes four Messenger handlers and OnDestroy removes
 * the same four, so each handler lives as long as the page object. The list refresh also works out
 * when joining is allowed again, and Update turns that time into a countdown each frame. Creation
 * success and join notifications close or reload pages and request guild data with code 7202.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageCreateGuild : TweenPage
{
    private GuildBasicInforContext guildBasicInforContext;

    /// <summary>
    /// Millisecond timestamp after which joining is allowed again, set in BrushGuildList. A value
    /// of 0 means no wait is known.
    /// </summary>
    private long exitTime = 0;

    public UIScrollView usv;
    [HideInInspector]
    public string GuildIcon = string.Empty;
    public PageCreateGuild()
    {
        

    }

    protected override void Awake()
    {
        base.Awake(); ;
        Messenger.AddListener("BrushGuildList", BrushGuildList);
        Messenger.AddListener("UpdateGuildInformation", UpdateGuildInformation);
        Messenger<string, int>.AddListener("CorrectGuildIcon", CorrectGuildIcon);
        Messenger.AddListener("NJoinGuild", NJoinGuild);

        guildBasicInforContext = MainPageMgr.instance.Context.guildBasicInforContext;

        guildBasicInforContext.IsShowJionTime = true;

        guildBasicInforContext.JoinTimeCountDown = string.Empty;

        Debug.Log("hh");
    }
    /// <summary>
    /// 选择加入公会刷新公会列表
    /// </summary>
    public void TagJoinGuild()
    {
        guildBasicInforContext.IsShowJionTime = true;
        guildBasicInforContext.IsCreateGuildPlane = false;

        Messenger.Broadcast("BrushGuildList");
    }
    /// <summary>
    /// 选择创建公会
    /// </summary>
    public void TagCreateGuild()
    {
        // The refresh is broadcast before the create-panel flag is set. The name, icon and cost
        // are then set explicitly for the create panel.
        Messenger.Broadcast("BrushGuildList");
        guildBasicInforContext.IsCreateGuildPlane = true;

        guildBasicInforContext.GuildName = LocalizationMgr.instance.GetValue("请输入战队名称");

        guildBasicInforContext.GuildIcon = GetHeadIcon();

        guildBasicInforContext.IsShowJionTime = false;

        guildBasicInforContext.CostDiames = Constant.create_guild_cost;
    }

    /// <summary>
    /// Handles the CorrectGuildIcon message. Only type 1, the type
    /// GuildBasicInforContext.CorrectGuildIcon opens the picker with, changes the guild icon.
    /// </summary>
    void CorrectGuildIcon(string GuildIcon, int Type)
    {
        if (Type == 1)
        {
            guildBasicInforContext.GuildIcon = GuildIcon;
        }
    }

    /// <summary>
    /// Handles UpdateGuildInformation: plays the success sound, shows a tip, then swaps this page
    /// for the guild page.
    /// </summary>
    private void UpdateGuildInformation()
    {
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskSuccess, true);
        CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("恭喜你，创建战队成功。"));

        JoinCreateBuildPlane();
    }

    string GetHeadIcon()
    {
        string GuildIcon = string.Empty;
        int Totalcount = DataSingleton<TypeGuildHeadMgr>.instance.IdDataDic.Count;
        // Unity's int Random.Range excludes its upper bound, so with 10 entries in IdDataDic the
        // id is one of "1" to "9". The chosen id is then looked up for its image column.
        string GuildIndex = UnityEngine.Random.Range(1, Totalcount).ToString();
        GuildIcon = DataSingleton<TypeGuildHeadMgr>.instance._GetValueByPropertyName(GuildIndex, TypeGuildHeadKey.image.ToString());
        return GuildIcon;
    }

    void JoinCreateBuildPlane()
    {
        MainPageMgr.instance.BringPageCreateGuild(false);

        MainPageMgr.instance.BringPageGuild(true);
    }

    /// <summary>
    /// 这个函数包含两个功能,页面要显示的时候判断是有创建还是加入
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // The flag is read and then reset to false, so it selects the tab for this one showing
        // only.
        bool isCreateGuildPlane = MainPageMgr.instance.Context.guildBasicInforContext.IsCreateGuildPlane;
        guildBasicInforContext.IsCreateGuildPlane = false;
        //创建模块
        if (isCreateGuildPlane)
        {
            tabButtons[1].tabButton.OnClick();
            guildBasicInforContext.GuildName = LocalizationMgr.instance.GetValue("请输入战队名称");

            guildBasicInforContext.GuildIcon = GetHeadIcon();

            guildBasicInforContext.CostDiames = Constant.create_guild_cost;
        }
        else//加入模块
        {
            tabButtons[0].tabButton.OnClick();
        }
    }

    public override void OnClickBack ()
    {
        base.OnClickBack ();
        MainPageMgr.instance.BringPageCreateGuild (false);
    }

    void BrushGuildList()
    {
        Dictionary<string, Dictionary<string, string>> infoDic = DataSingleton<GuildMgr>.instance.IdDataDic;

        // Adds the interval constant, taken as seconds, to the last exit time in milliseconds. For
        // an interval of "60" and an exitTime of "5000", the result is 65000. An empty exit time
        // yields 0, meaning no wait.
        exitTime = string.IsNullOrEmpty(DataSingleton<GuildMgr>.instance.exitTime) ? 0 : long.Parse(Constant.guild_into_interval) * 1000 + long.Parse(DataSingleton<GuildMgr>.instance.exitTime);

        List<GuildStuffInfor> dataList = new List<GuildStuffInfor>();

        foreach (KeyValuePair<string, Dictionary<string, string>> pair in infoDic)
        {
            GuildStuffInfor guildInfor = new GuildStuffInfor();

            guildInfor.GName = pair.Value[GuildKey.name.ToString()];

            guildInfor.GIcon = pair.Value[GuildKey.icon.ToString()];

            guildInfor.GStuffNumber = pair.Value[GuildKey.curMembers.ToString()] + "/" + DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(int.Parse(pair.Value[GuildKey.contribution.ToString()]), TypeGuildKey.maxmember);

            guildInfor.GuildID = pair.Value[GuildKey.id.ToString()];

            guildInfor.BasicLevel = pair.Value[GuildKey.requireLv.ToString()];

            guildInfor.canJoinGuild = true;

            guildInfor.GLevel = "Lv." + DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(pair.Value[GuildKey.contribution.ToString()])).ToString();


            // True only while a known exit time still lies after the current server time.
            guildInfor.HasExitTime = exitTime != 0 && exitTime - MonoSingleton<ServerTimeMgr>.instance.ServerTime > 0 ? true : false;

            Debug.Log("推出时间:" + (exitTime - MonoSingleton<ServerTimeMgr>.instance.ServerTime) + guildInfor.HasExitTime);

            // A limitType of "0", "1" or "2" selects the immediate-join, apply or already-applied
            // button. Any other value leaves the label and background unset and joining enabled.
            if (pair.Value[GuildKey.limitType.ToString()] == "0")
            {
                guildInfor.BtnName = LocalizationMgr.instance.GetValue("立即加入");
                guildInfor.joinBtnBg = "button_01";
                guildInfor.canJoinGuild = true;
            }
            else if (pair.Value[GuildKey.limitType.ToString()].Equals("1"))
            {
                guildInfor.BtnName = LocalizationMgr.instance.GetValue("申请加入");
                guildInfor.joinBtnBg = "button_05";
                guildInfor.canJoinGuild = true;
            }
            else if (pair.Value[GuildKey.limitType.ToString()].Equals("2"))
            {
                guildInfor.BtnName = LocalizationMgr.instance.GetValue("已申请");
                guildInfor.joinBtnBg = "button_02";
                guildInfor.canJoinGuild = false;
                Debug.Log("已经申请的工会");
            }

            // Manifestos longer than 12 characters are cut to their first 12 followed by "...". A
            // 15-character text therefore shows 12 characters plus the ellipsis.
            if (pair.Value[GuildKey.manifesto.ToString()].ToString().Length > 12)
            {
                guildInfor.GVows = pair.Value[GuildKey.manifesto.ToString()].ToString().Substring(0, 12) + "...";
            }
            else
            {
                guildInfor.GVows = pair.Value[GuildKey.manifesto.ToString()];
            }


            guildInfor.GuildID = pair.Value[GuildKey.id.ToString()];


            dataList.Add(guildInfor);
        }

        // Reconciles the bound list with the new rows instead of replacing it. Surplus items are
        // removed from the end, existing items copy the new values by index, and missing ones are
        // appended. With 5 shown and 3 new, items 4 and 3 are removed and items 0 to 2 are copied.
        // With 2 shown and 4 new, items 0 and 1 are copied and items 2 and 3 are added.
        int newItem = dataList.Count;
        if (guildBasicInforContext.GuildList.Count > newItem)
        {
            int currentItemCount = guildBasicInforContext.GuildList.Count;
            int removeNumbers = currentItemCount - newItem;
            for (int i = currentItemCount - 1; i > newItem - 1; i--)
            {
                guildBasicInforContext.GuildList.Remove(guildBasicInforContext.GuildList.GetItem(i));
            }
        }

        if (guildBasicInforContext.GuildList.Count == 0)
        {
            for (int j = 0; j < dataList.Count; j++)
            {               
                    guildBasicInforContext.GuildList.AddItem(dataList[j]);                
            }
        }
        else
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (guildBasicInforContext.GuildList.Count <= i)
                {                
                        guildBasicInforContext.GuildList.AddItem(dataList[i]);
                    
                }
                else
                {
                    guildBasicInforContext.GuildList.GetItem(i).Copy(dataList[i]);
                }            
            }
        }
        
        // On the create panel, the name prompt and a random icon are reset on every refresh.
        if (MainPageMgr.instance.Context.guildBasicInforContext.IsCreateGuildPlane)
        {
            guildBasicInforContext.GuildName = LocalizationMgr.instance.GetValue("请输入战队名称"); ;

            guildBasicInforContext.GuildIcon = GetHeadIcon();
        }

        guildBasicInforContext.HaveGuild = guildBasicInforContext.GuildList.Count > 0 ? true : false;

        // usv is optional. When it is assigned, the scroll view's position is reset after the list
        // changes.
        if (usv != null)
        {
            usv.ResetPosition();
        }

    }


    void OnDestroy()
    {
        Messenger.RemoveListener("BrushGuildList", BrushGuildList);

        Messenger.RemoveListener("UpdateGuildInformation", UpdateGuildInformation);

        Messenger<string, int>.RemoveListener("CorrectGuildIcon", CorrectGuildIcon);

        Messenger.RemoveListener("NJoinGuild", NJoinGuild);
    }

    /// <summary>
    /// Handles NJoinGuild: shows a tip and sends request 7202 with no payload.
    /// </summary>
    void NJoinGuild()
    {
        CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("恭喜你，加入战队。"));
        HttpRequestControl.instance.SendRequest("7202", null, true);
    }

    void JoinGuild()
    {
        MainPageMgr.instance.BringPageCreateGuild(false);
        HttpRequestControl.instance.SendRequest("7202", null, true);
    }

    void Update()
    {
        // While the wait is still running and the join panel shows its timer, the text is
        // refreshed every frame. Once the time has passed, or exitTime is 0, the text is cleared.
        if (exitTime - MonoSingleton<ServerTimeMgr>.instance.ServerTime > 0)
        {
            if (guildBasicInforContext.IsShowJionTime && exitTime != 0)
            {
                guildBasicInforContext.JoinTimeCountDown = GetTime01(ToDateTime(MonoSingleton<ServerTimeMgr>.instance.ServerTime), ToDateTime(exitTime));
            }
        }
        else
        {
            guildBasicInforContext.JoinTimeCountDown = string.Empty;
        }
    }

    /// <summary>
    /// Treats time as milliseconds since the Unix epoch, converted to local time. Both ends of the
    /// countdown go through here, so the local offset cancels out in their difference.
    /// </summary>
    DateTime ToDateTime(long time)
    {

        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        DateTime dt = startTime.AddMilliseconds(time);
        return dt;
    }
    /// <summary>
    /// Formats the span as two-digit hours, minutes and seconds followed by a fixed suffix. For
    /// example, 3725 seconds give 01:02:05.
    /// </summary>
    string GetTime01(DateTime start, DateTime end)
    {
        TimeSpan ts = (end - start);
        return ts.Hours.ToString("D2") + ":" + ts.Minutes.ToString("D2") + ":" + ts.Seconds.ToString("D2") + "后可加入战队";
    }
}
