/*
 * Drives the guild page. Each bring-in rebuilds its tab strip from the player's guild job,
 * broadcasts RefreshRedPoints and restarts a timer, while Update sends a heartbeat about every ten
 * seconds. Tabs either open a child page under pageGuild through OnClickTab, with the page name
 * carried as the delegate parameter, or send a request directly. Leaving through OnClickBack hides
 * the guild page and its child pages and sends one more heartbeat.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGuild : TweenPage
{
    /// <summary>
    /// Set when the red bag tab is clicked, just before its request goes out.
    /// </summary>
    public bool isResetRedBagScroll;
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Resetting TempTime makes the heartbeat interval count from the moment the page is shown.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        RefreshTabButton();
        TempTime = 0;
        Messenger.Broadcast("RefreshRedPoints");
    }

    /// <summary>
    /// Builds the tab list in a fixed order, then creates the buttons and clicks the first entry so
    /// PageGuildNHall opens by default; that click relies on CreateTab having filled tabButton.
    /// </summary>
    void RefreshTabButton()
    {
        ClearTab();
        tabButtons = new List<TabButtonInfo>();
        Debug.Log("job:" + DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
        // Without a job value the method returns with an empty list, so no buttons are created and
        // no tab is clicked; otherwise the job string must parse as an integer.
        if (string.IsNullOrEmpty(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job)))
        {
            Debug.LogError("没有加入战队");
            return;
        }
        int job = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
        TabButtonInfo tbInfo = new TabButtonInfo();
        tbInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队总览");
        tbInfo.buttonIcon = "teb_icon017";
        // NGUI finds OnClickTab by its name string, so renaming that method breaks every tab that
        // uses it; parameters[0] becomes the obj argument, here the child page name.
        EventDelegate eventDelegate = new EventDelegate(this, "OnClickTab");
        EventDelegate.Parameter[] parameters = eventDelegate.parameters;
        parameters[0].value = "PageGuildNHall";
        tbInfo.eventDelegate = eventDelegate;

        tabButtons.Add(tbInfo);

        TabButtonInfo tbInfo1 = new TabButtonInfo();
        tbInfo1.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队成员");
        tbInfo1.buttonIcon = "teb_icon020";
        EventDelegate eventDelegate1 = new EventDelegate(this, "OnClickTab");
        EventDelegate.Parameter[] parameters1 = eventDelegate1.parameters;
        parameters1[0].value = "PageNManageMember";
        tbInfo1.eventDelegate = eventDelegate1;

        tabButtons.Add(tbInfo1);

        TabButtonInfo tbInfo2 = new TabButtonInfo();
        tbInfo2.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队红包");
        tbInfo2.buttonIcon = "teb_icon070";
        EventDelegate eventDelegate2 = new EventDelegate(this, "OnClickRedBag");
        tbInfo2.eventDelegate = eventDelegate2;

        // The red point check is named by string with ID 0; this tab needs no page-name parameter
        // because OnClickRedBag takes none.
        RedPointData redPointData2 = new RedPointData();
        redPointData2.ID = 0;
        redPointData2.methodName = "HaveGuildRedBag";
        tbInfo2.redPointData = redPointData2;

        tabButtons.Add(tbInfo2);

        TabButtonInfo tbInfo3 = new TabButtonInfo();
        tbInfo3.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("魂石援助");
        tbInfo3.buttonIcon = "teb_icon071";
        EventDelegate eventDelegate3 = new EventDelegate(this, "OnClickGuildWish");
        tbInfo3.eventDelegate = eventDelegate3;

        RedPointData redPointData3 = new RedPointData();
        redPointData3.ID = 0;
        redPointData3.methodName = "HaveGuildWish";
        tbInfo3.redPointData = redPointData3;

        tabButtons.Add(tbInfo3);



        // Only jobs 2 and 3 get the application tab, so the list holds six tabs for them and five
        // for everyone else.
        if (job == 3 || job == 2)
        {
            TabButtonInfo tbInfo4 = new TabButtonInfo();
            tbInfo4.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("入队申请");
            tbInfo4.buttonIcon = "teb_icon019";
            EventDelegate eventDelegate4 = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] parameters2 = eventDelegate4.parameters;
            parameters2[0].value = "PageNManageAplication";
            tbInfo4.eventDelegate = eventDelegate4;

            RedPointData redPointData4 = new RedPointData();
            redPointData4.ID = 0;
            redPointData4.methodName = "Guild_Apply";
            tbInfo4.redPointData = redPointData4;

            tabButtons.Add(tbInfo4);
        }

        TabButtonInfo tbInfo5 = new TabButtonInfo();
        tbInfo5.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队管理");
        tbInfo5.buttonIcon = "teb_icon018";
        EventDelegate eventDelegate5 = new EventDelegate(this, "OnClickTab");
        EventDelegate.Parameter[] parameters5 = eventDelegate5.parameters;
        parameters5[0].value = "PageGuildNInformation";
        tbInfo5.eventDelegate = eventDelegate5;

        tabButtons.Add(tbInfo5);
        CreateTab();
        if (tabButtons.Count != 0)
        {
            tabButtons[0].tabButton.OnClick();
        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.OnlyHideAllPage();
        }

    }
    /// <summary>
    /// Closes the guild page, hides every child page and then sends a heartbeat straight away.
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();

        MonoSingleton<MainPageMgr>.instance.BringPageGuild(false);
        MonoSingleton<ChildPageMgr>.instance.OnlyHideAllPage();
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
    }


    /// <summary>
    /// obj is the page name stored in the delegate parameter; the page opens as a child of the
    /// guild page held by MainPageMgr.
    /// </summary>
    public void OnClickTab(object obj)
    {
        string pageName = obj.ToString();
        MonoSingleton<ChildPageMgr>.instance.BringPage(true, pageName, MonoSingleton<MainPageMgr>.instance.pageGuild);
    }


    /// <summary>
    /// Sends request 7242 with the guild id from GuildMgr.
    /// </summary>
    public void OnClickRedBag()
    {
        isResetRedBagScroll = true;
        var param = new Dictionary<string, object>();
        param.Add("gid", DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id));
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7242", param);
    }

    public void OnClickGuildWish()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7260", null);
    }

    void Start()
    {

    }

    // Update is called once per frame
    float TempTime;
    /// <summary>
    /// TempTime gathers frame time; at 10 seconds or more a heartbeat goes out and the timer drops
    /// to 0, discarding any overshoot, so 10.03 becomes 0, not 0.03.
    /// </summary>
    void Update()
    {
       
        TempTime += Time.deltaTime;
        if (TempTime >= 10)
        {
            MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);

            TempTime = 0;

        }
    }

}
