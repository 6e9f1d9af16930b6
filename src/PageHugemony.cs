/*
 * Top-level tabbed page that builds its tab bar from the current fight-time state, opens the first
 * tab and polls the server while active. Tabs are rebuilt on every bring-in and whenever the
 * "BrushHugemoneyData" message fires; Awake subscribes to that message and OnDestroy removes the
 * listener. Each tab's EventDelegate calls OnClickTab with a child page name, and ChildPageMgr
 * opens that page under this one. Update throttles refreshes with DoOne and TempTime, so while
 * Tools.OnNormalTimeBrushHugemoney holds, a refresh starts at most once per 30 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战队争霸
/// </summary>
public class PageHugemony : TweenPage
{
    /// <summary>
    /// Seconds of frame time summed since the last refresh started; reset to zero once it reaches
    /// 30.
    /// </summary>
    private float TempTime;
    /// <summary>
    /// True when a refresh may start; cleared when one starts and set again after the 30 second
    /// cooldown.
    /// </summary>
    private bool DoOne = true;

    protected override void Awake()
    {
        base.Awake();
        // The matching RemoveListener in OnDestroy stops the messenger from calling into a
        // destroyed page.
        Messenger.AddListener("BrushHugemoneyData",RefreshTabButton);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("BrushHugemoneyData",RefreshTabButton);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Tabs are rebuilt on each opening so they match the current time window, and then red
        // points are asked to refresh.
        RefreshTabButton();
        Messenger.Broadcast("RefreshRedPoints");
    }

    void RefreshTabButton()
    {
        // ClearTab drops the old tab widgets before a new list is built; CreateTab later makes
        // widgets from tabButtons.
        ClearTab();
        tabButtons = new List<TabButtonInfo>();

        int mJob = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));

        bool isFightTime = Tools.IsProtossFightTime();

        // Outside fight time the bar holds the ranking tab, plus a score ranking tab when
        // Tools.StartOnHGuildRanking is true.
        if (!isFightTime)//不是战斗时间
        {
            TabButtonInfo button1 = new TabButtonInfo();
            button1.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队争霸");
            button1.buttonIcon = "teb_icon015";
            EventDelegate onTabClick = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] tempParameterRank = onTabClick.parameters;
            // The delegate's first parameter value is the page name that OnClickTab receives as
            // obj when the tab is clicked.
            tempParameterRank[0].value = "PageHugemonyRanking";
            button1.eventDelegate = onTabClick;
            tabButtons.Add(button1);

            if (Tools.StartOnHGuildRanking())
            {
                TabButtonInfo button2 = new TabButtonInfo();
                button2.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("积分排行");
                button2.buttonIcon = "teb_icon012";
                EventDelegate onTabClickT = new EventDelegate(this, "OnClickTab");
                EventDelegate.Parameter[] tempParameter = onTabClickT.parameters;
                tempParameter[0].value = "PageHGuildRanking";
                button2.eventDelegate = onTabClickT;
                tabButtons.Add(button2);
            }
        }
        else                                   //是战斗时间
        {
            TabButtonInfo button1 = new TabButtonInfo();
            button1.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("战队争霸");
            button1.buttonIcon = "teb_icon015";
            EventDelegate onTabClick = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] tempParameterHall = onTabClick.parameters;
            // During fight time the first tab opens the hall page, with its own red point, while
            // IsHugemoneyBeforeReTime holds; otherwise it opens the ranking page.
            if (Tools.IsHugemoneyBeforeReTime())
            {
                tempParameterHall[0].value = "PageHugemoneyHall";
                button1.redPointData = new RedPointData();
                button1.redPointData.methodName = "SendHugemoneyHeroDataRed";
            }
            else
            {
                tempParameterHall[0].value = "PageHugemonyRanking";  
            }
            button1.eventDelegate = onTabClick;
            tabButtons.Add(button1);

            //比赛预测

            TabButtonInfo button3 = new TabButtonInfo();
            button3.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("比赛预测");
            button3.buttonIcon = "teb_icon016";
            // The forecast tab is always added during fight time and carries its own red point
            // method name.
            button3.redPointData = new RedPointData();
            button3.redPointData.methodName = "SendHugemoneyForecastRed";
            EventDelegate onTabClick3 = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] tempParameter3 = onTabClick3.parameters;
            tempParameter3[0].value = "PageHugemoneyForecast";
            button3.eventDelegate = onTabClick3;
            tabButtons.Add(button3);

            //只有长老荣誉长老才可以操作
            if (DataSingleton<GuildMemberMgr>.instance.IsComeInGuildOrder())
            {
                // Added only when IsComeInGuildOrder is true, so fight time yields either two or
                // three tabs.
                TabButtonInfo button4 = new TabButtonInfo();
                button4.redPointData = new RedPointData();
                button4.redPointData.methodName = "SendHugemoneySelectTeamRed";

                button4.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("出战排序");
                button4.buttonIcon = "teb_icon014";
                EventDelegate onTabClick4 = new EventDelegate(this, "OnClickTab");
                EventDelegate.Parameter[] tempParameter4 = onTabClick4.parameters;
                tempParameter4[0].value = "PageHugemoneySelectTeam";
                button4.eventDelegate = onTabClick4;
                tabButtons.Add(button4);

            }


        }
        // CreateTab builds the widgets and fills each entry's tabButton, which is why the first
        // tab is clicked only after this call.
        CreateTab();

        if (tabButtons.Count!= 0)
        {  
            // Clicking the first tab opens its child page at once, so the page never shows with no
            // content selected.
            tabButtons[0].tabButton.OnClick();

        }
        else
        {
            MonoSingleton<ChildPageMgr>.instance.OnlyHideAllPage();
        }
      
        
    }


    /// <summary>
    /// 返回
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();
        // Closing sequence: hide this page and its child pages, reset two GameControl values,
        // bring the guild page out and back in, then send a heartbeat.
        MonoSingleton<MainPageMgr>.instance.BringpageHugemony(false);
        MonoSingleton<ChildPageMgr>.instance.OnlyHideAllPage();

        MonoSingleton<GameControl>.instance.IsShowFightOrder = string.Empty;
        MonoSingleton<GameControl>.instance.IsSendForecase = "0";

        // Bringing the guild page out and then in again runs its bring-in logic once more.
        MonoSingleton<MainPageMgr>.instance.BringPageGuild(false);
        MonoSingleton<MainPageMgr>.instance.BringPageGuild(true);

        //请求服务器
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
    }

    public void OnClickTab(object obj)
    {
        // obj is the page name string stored in the tab delegate's parameter.
        string value = obj.ToString();
        MonoSingleton<ChildPageMgr>.instance.BringPage(true, value, MonoSingleton<MainPageMgr>.instance.pageHugemony, string.Empty);
    }

    void Start()
    {

    }

    IEnumerator GetNewData()
    {
        // Request 7236 with type "1" is sent two seconds after the coroutine starts.
        yield return new WaitForSeconds(2);

        Dictionary<string, object> SendValue = new Dictionary<string, object>();
        SendValue.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7236", SendValue, true);
    }

    void Update()
    {
        // Trace: if the condition stays true for 65 seconds, coroutines start at about 0, 30 and
        // 60 seconds, and each request goes out 2 seconds after its start.
        if (Tools.OnNormalTimeBrushHugemoney() && DoOne)
        {
            StartCoroutine(GetNewData());
            DoOne = false;
        }

        if (!DoOne)
        {
            TempTime += Time.deltaTime;

            if (TempTime >= 30)
            {
                DoOne = true;
                TempTime = 0;
            }
        }
    }
}
