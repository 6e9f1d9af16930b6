/*
 * Drives a timed boss-event screen whose boss health comes from elapsed seconds, not from a server
 * value. Each time the page is brought in, InitData reads the stage lengths and the event start
 * timestamp, works out how many seconds have already passed and seeds the cooldowns. Update then
 * ticks those values once per second and redraws the HP bar every five seconds. Ranking,
 * rob-target, notice and settlement data arrive through Messenger events and are copied into the
 * shared page context from MainPageMgr. Numbered HTTP requests go out on timers and button clicks,
 * and the boss model's Animation switches between three idle poses to match the event state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageWorldBoss : TweenPage
{
    /// <summary>
    /// Shared view-model held by MainPageMgr. Every value this page displays is written into it.
    /// </summary>
    PageWorldBossContext Context;
    public UIPlayTween robIntegralTween;
    public UIPlayTween ruleInfoTween;
    public UIPlayTween bossSettlement;
    public UIScrollView rankScrollView;
    /// <summary>
    /// Source of animController. InitData and OnBringIn both look up the Animation component among
    /// its children.
    /// </summary>
    public GameObject bossModel;
    public Animation animController;
    public WorldBossNoticesController noticesController;

    //Boss阶段性
    private int hpNum = 3;
    private float hpPercent = 1f;
    /// <summary>
    /// Stage lengths in seconds. InitData replaces these defaults with configuration values, and
    /// their sum becomes RealMax_Time, the boss's lifespan.
    /// </summary>
    private int FirstStage = 7 * 60;
    private int SecStage = 5 * 60;
    private int ThirdStage = 180;
    /// <summary>
    /// Whole activity length in seconds, also overwritten in InitData. It can be longer than
    /// RealMax_Time, which leaves a period where the boss is dead but the activity is still
    /// running.
    /// </summary>
    private int Max_Time = 30 * 60;   //最长boss 存在时间

    /// <summary>
    /// Seconds since the event start. InitData seeds it from server time and Update adds one on
    /// each one-second tick. Every stage, death and end check reads it.
    /// </summary>
    int gPassTime;
    /// <summary>
    /// Remaining activity seconds for the countdown. It starts as Max_Time minus gPassTime and is
    /// decremented each tick until it reaches zero.
    /// </summary>
    int curCountDown;
    float RealMax_Time;
    /// <summary>
    /// Health fraction across all three stages together, passed to the fight scene as the boss's
    /// starting HP.
    /// </summary>
    float gHpPercent;

    /// <summary>
    /// 1 selects the personal ranking and 2 the guild ranking. Both the ten-second refresh and the
    /// drag paging branch on this value.
    /// </summary>
    public int CurTab = 1;
    /// <summary>
    /// Page counts that stop OnDragFinshed from paging past the last page. The initial -1 matches
    /// no page.
    /// </summary>
    public int UserTotalPageCount = -1;
    public int GuildTotalPageCount = -1;
    public int CurPage;

    #region 通知相关
    /// <summary>
    /// Seconds until the next event start, shown once the activity is over. 86400 is one full day,
    /// the upper bound the search in InitData starts from.
    /// </summary>
    public int RecentlyStartTime = 86400;  //boss 最近的一次开始时间 秒
    /// <summary>
    /// Timers in seconds, reduced by frame time in Update. gapTime drives the one-second tick,
    /// hpGapTime the HP refresh, getNoticeGapTime the 11005 request and getRankData the ranking
    /// request.
    /// </summary>
    float gapTime = 1f;
    float hpGapTime = 5f;
    float getNoticeGapTime = 30f;
    float getRankData = 10f;
    /// <summary>
    /// Notice display window: a notice is kept as long as the event has not run more than this many
    /// seconds past the notice's own time.
    /// </summary>
    int intervalTime = 29;
    /// <summary>
    /// Start and current times as seconds since local midnight, e.g. 20:05:10 gives 72310.
    /// FillUpNoticeData and the next-start search compare against them.
    /// </summary>
    private int startTimeSec;
    private int nowTimeSec;

    /// <summary>
    /// Unix epoch converted through the device's current time zone, so adding a millisecond
    /// timestamp yields a local wall-clock DateTime.
    /// </summary>
    System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
    #endregion

    /// <summary>
    /// Cooldowns in seconds, copied from WorldBossRankMgr in InitData and then counted down locally
    /// each tick. A positive value blocks the matching button.
    /// </summary>
    int bossCd;
    int userRobCd;
    /// <summary>
    /// Set once the death handling in Update has run, so that handling happens only once per
    /// InitData.
    /// </summary>
    bool isDie = false;

    #region 结算状态
    /// <summary>
    /// Limits the 11006 request to one send while the boss is dead. InitData clears it whenever the
    /// boss is still alive.
    /// </summary>
    public bool IsShowBossSettlement = false;
    #endregion

    #region 是否打开积分抢夺页面 拿到积分的npc id 
    /// <summary>
    /// True while the rob panel is open. Update ticks the rob protection timers only in that state.
    /// </summary>
    bool IsShowRobList = false;
    /// <summary>
    /// Passed to GameControl as the PVP opponent when the rob fight scene loads.
    /// </summary>
    public string robEnemyUserId = string.Empty;
    #endregion

    #region 活动没有开启状态
    public GameObject upPanel;
    /// <summary>
    /// IsActivityOver is recomputed from gPassTime on every tick. IsShowActivityOver makes the
    /// one-time setup of the over-state UI run only once.
    /// </summary>
    public bool IsActivityOver = false;
    public bool IsShowActivityOver = false;

    int cHour;
    int cMinute;
    int cSeconds;
    #endregion

    #region Boss动画状态相关
    /// <summary>
    /// Each flag makes its idle animation start only once. OnPreBringIn resets all three so the
    /// right pose plays again each time the page opens.
    /// </summary>
    public bool IsPlayIdle03 = false;
    public bool IsPlayIdle02 = false;
    public bool IsPlayIdle04 = false;
    #endregion

    /// <summary>
    /// These registrations must stay paired, by name and signature, with the removals in OnDestroy.
    /// InitContext must run before any handler or Update touches Context.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Messenger.AddListener("LoadWorldBossFightScenes", LoadWorldBossFightScenes);
        Messenger.AddListener("LoadWorldBossRobFightScenes", LoadWorldBossRobFightScenes);
        Messenger.AddListener("BringUserRobPage", BringUserRobPage);
        Messenger<int>.AddListener("LoadWorldBossUserRank", LoadWorldBossUserRank);
        Messenger<int>.AddListener("LoadWorldBossGuildRank", LoadWorldBossGuildRank);
        Messenger.AddListener("FillUpNoticeData", FillUpNoticeData);
        Messenger.AddListener("BringWorldBossTotalSettlement", BringWorldBossTotalSettlement);

        InitContext();
        rankScrollView.onDragFinished += OnDragFinshed;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("LoadWorldBossFightScenes", LoadWorldBossFightScenes);
        Messenger.RemoveListener("LoadWorldBossRobFightScenes", LoadWorldBossRobFightScenes);
        Messenger.RemoveListener("BringUserRobPage", BringUserRobPage);
        Messenger<int>.RemoveListener("LoadWorldBossUserRank", LoadWorldBossUserRank);
        Messenger<int>.RemoveListener("LoadWorldBossGuildRank", LoadWorldBossGuildRank);
        Messenger.RemoveListener("FillUpNoticeData", FillUpNoticeData);
        Messenger.RemoveListener("BringWorldBossTotalSettlement", BringWorldBossTotalSettlement);
        rankScrollView.onDragFinished -= OnDragFinshed;
    }

    /// <summary>
    /// Nothing runs while the page is hidden, so the timers pause and gPassTime stops advancing
    /// until InitData recomputes it from server time on the next bring-in.
    /// </summary>
    void Update()
    {
        if (!IsShow)
        {
            return;
        }
        gapTime -= Time.deltaTime;
        hpGapTime -= Time.deltaTime;
        getNoticeGapTime -= Time.deltaTime;
        getRankData -= Time.deltaTime;

        // Every 30 seconds, request 11005 unless the activity is over. FillUpNoticeData handles
        // the notices when its message arrives.
        if (getNoticeGapTime < 0)
        {
            getNoticeGapTime = 30f;
            if (!IsActivityOver)
            {
                HttpRequestControl.instance.SendRequest("11005");
            }
        }

        // Every 10 seconds, refresh the ranking for the visible tab. Any other CurTab value sends
        // nothing.
        if (getRankData < 0)
        {
            getRankData = 10f;
            if (CurTab == 1)
            {
                HttpRequestControl.instance.SendRequest("11001");
            }
            else if (CurTab == 2)
            {
                HttpRequestControl.instance.SendRequest("11002");
            }
        }

        // One-second tick. Subtracting one more frame before the check lets it fire a frame early.
        // Resetting to exactly 1 drops any overshoot, so ticks follow frame timing rather than
        // exact wall time.
        if (gapTime - Time.deltaTime < 0)
        {
            gapTime = 1f;
            gPassTime++;
            #region 代替update  maxtime 后的判断
            // Checked each tick so the page moves to the over branch as soon as gPassTime passes
            // Max_Time.
            IsConfirmActivityOver();
            if (!IsActivityOver)
            {
                //世界boss活动开始
                if (mainPageTab != null && !mainPageTab.gameObject.activeInHierarchy)
                {
                    mainPageTab.gameObject.SetActive(true);
                }

                #region 挑战cd
                // Example: bossCd 75 drops to 74 and shows 01:14. At 0 or below the text clears
                // and the ready sprite is used.
                bossCd--;
                if (bossCd <= 0)
                {
                    Context.mainPanelCtx.BossCd = string.Empty;
                    Context.mainPanelCtx.ChallengeSprite = "button_03";
                }
                else
                {
                    int min = bossCd / 60;
                    int sec = bossCd % 60;
                    Context.mainPanelCtx.ChallengeSprite = "button_02";
                    Context.mainPanelCtx.BossCd = DataSingleton<LocalizationMgr>.instance.GetValue("挑战冷却:{0:D2}:{1:D2}", min, sec);
                }
                #endregion

                #region 抢夺cd
                userRobCd--;
                if (userRobCd <= 0)
                {
                    Context.mainPanelCtx.UserRobCd = string.Empty;
                    Context.mainPanelCtx.RobSprite = "button_05";
                }
                else
                {
                    int min = userRobCd / 60;
                    int sec = userRobCd % 60;
                    Context.mainPanelCtx.RobSprite = "button_02";
                    Context.mainPanelCtx.UserRobCd = DataSingleton<LocalizationMgr>.instance.GetValue("积分抢夺冷却:{0:D2}:{1:D2}", min, sec);
                }
                #endregion

                #region rob 的cd
                // Protection timers count down only while the list is open. Each row's button
                // reappears once its remainTime reaches zero.
                if (IsShowRobList)
                {
                    for (int i = 0; i < Context.robIntegralCtx.WorldBossRobList.Count; i++)
                    {
                        WorldBossRobItemContext temp = Context.robIntegralCtx.WorldBossRobList[i];
                        if (temp.remainTime > 0)
                        {
                            temp.remainTime--;
                            int min = temp.remainTime / 60;
                            int sec = temp.remainTime % 60;
                            temp.ProtectTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}", min, sec);
                            temp.IsShowButton = false;
                        }
                        else
                        {
                            temp.IsShowButton = true;
                        }
                    }
                }
                #endregion

                #region boss状态
                // isDie gates this block. Inside it, the buttons are hidden, idle04 plays once and
                // 11006 is requested once. Everything sits behind the animController null check,
                // so without an Animation isDie stays false and the check repeats every tick.
                if (!isDie)
                {
                    if (IsBossDie())
                    {
                        if (animController != null)
                        {
                            Context.mainPanelCtx.ChallengeIsShow = false;
                            Context.mainPanelCtx.RobIsShow = false;

                            if (!IsPlayIdle04)
                            {
                                animController.Play("idle04");
                                IsPlayIdle04 = true;
                            }

                            //boss以及阵亡请求总的对于结算
                            if (!IsShowBossSettlement && !IsActivityOver)
                            {
                                HttpRequestControl.instance.SendRequest("11006");
                                IsShowBossSettlement = true;
                            }
                            isDie = true;
                        }
                    }
                    else
                    {
                        // Boss alive and activity running: make sure the idle03 pose is playing.
                        if (!IsPlayIdle03 && !IsActivityOver)
                        {
                            if (animController != null)
                            {
                                animController.Play("idle03");
                                IsPlayIdle03 = true;
                            }
                        }
                    }
                }
                #endregion

                #region boss活动结束倒计时
                // At zero, show 00:00 and leave Update. This return also skips the HP refresh
                // block below for this frame.
                if (curCountDown <= 0)
                {
                    Context.mainPanelCtx.CountDown = DataSingleton<LocalizationMgr>.instance.GetValue("活动倒计时:{0:D2}:{1:D2}", 0, 0);
                    return;
                }
                else
                {
                    curCountDown--;
                    int min = curCountDown / 60;
                    int sec = curCountDown % 60;
                    Context.mainPanelCtx.CountDown = DataSingleton<LocalizationMgr>.instance.GetValue("活动倒计时:{0:D2}:{1:D2}", min, sec);
                }
                #endregion
            }
            else
            {
                //世界boss活动已经结束 之后显示的是下一场boss的倒计时
                RecentlyStartTime--;

                #region 即将开始事件
                // The count keeps going below zero, which holds the arrival text in place.
                // Example: 25200 seconds gives min 420, cHour 7, cMinute 0, cSeconds 0, shown as
                // 07:00:00.
                int min = RecentlyStartTime / 60;
                cHour = min / 60;
                cMinute = min % 60;
                cSeconds = RecentlyStartTime % 60;
                if (RecentlyStartTime <= 0)
                {
                    Context.mainPanelCtx.NextBossStartCd = DataSingleton<LocalizationMgr>.instance.GetValue("暴走机甲即将来袭！准备迎敌！");
                }
                else
                {
                    Context.mainPanelCtx.NextBossStartCd = DataSingleton<LocalizationMgr>.instance.GetValue("Boss即将来袭:{0:D2}:{1:D2}:{2:D2}", cHour, cMinute, cSeconds);
                }
                #endregion

                #region 活动结束后的通知
                if (!IsPlayIdle02)
                {
                    if (animController != null)
                    {
                        animController.Play("idle02");
                        IsPlayIdle02 = true;
                    }
                }

                // One-time switch to the over state: flag the UI, build the reward list, fill the
                // HP bar and hide the tab.
                if (!IsShowActivityOver)
                {
                    Context.mainPanelCtx.ActivityIsOver = true;
                    LoadWorldBossRewardList();
                    Context.mainPanelCtx.bossHpCtx.SetHpVal(100, BossSkillIcon.CIRCLE);

                    #region 设置ui
                    if (mainPageTab != null && mainPageTab.gameObject.activeInHierarchy)
                    {
                        mainPageTab.gameObject.SetActive(false);
                    }
                    #endregion

                    IsShowActivityOver = true;
                }
                #endregion
            }
            #endregion
        }

        #region 血量改变 每5秒刷新一次
        // HP refresh every 5 seconds, only while the activity runs and the boss is alive. The dead
        // state is drawn by the death handling instead.
        if (hpGapTime - Time.deltaTime < 0)
        {
            hpGapTime = 5f;
            if (!IsActivityOver)
            {
                if (!IsBossDie())
                {
                    SetWorldBossStateByTime(gPassTime);
                    Debuger.Log("刷新boss 血量 gpass Time : " + gPassTime);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Rebuilds the notice queue from WorldBossRankMgr.Notices, keeping only recent notices, then
    /// empties that list so the same notices are not pushed twice.
    /// </summary>
    public void FillUpNoticeData()
    {
        noticesController.ClearDataQueue();
       
        List<Dictionary<string, object>> notices = DataSingleton<WorldBossRankMgr>.instance.Notices;
        for (int i = 0; i < notices.Count; i++)
        {
            Dictionary<string, object> temp = notices[i];
            long startTimeStamp = long.Parse((temp[WorldbossNoticeKey.time + string.Empty]) + string.Empty);
            DateTime startTime = dtStart.AddMilliseconds(startTimeStamp);
            int state_hour = startTime.Hour;  //系统开始时间 小时
            int state_min = startTime.Minute; //系统开始时间 分钟
            int state_sec = startTime.Second; //系统开始时间 秒
            // Notice time as seconds after the event start, both measured from local midnight.
            // Example: start 20:00:00 (72000) and notice 20:05:10 (72310) give 310. With
            // intervalTime 29, the notice shows while gPassTime is below 339.
            int state_time = (state_hour * 3600 + state_min * 60 + state_sec) - startTimeSec;
            Debuger.Log("passTime : " + state_time + "   gpassTime : " + gPassTime);
            // This local shadows the page's IsShow property.
            bool IsShow = gPassTime < state_time + intervalTime;
            if (IsShow)
            {
                NoticeItemData data = new NoticeItemData((temp[WorldbossNoticeKey.content + string.Empty]) + string.Empty, 0);
                noticesController.PushNoticeItem(data);
            }
        }
        DataSingleton<WorldBossRankMgr>.instance.Notices.Clear();
    }

    /// <summary>
    /// Order matters. Reset the pose flags, light the first tab, then let InitData recompute all
    /// timing before the first Update tick. Request 11005 goes out at once instead of after the
    /// first 30-second wait.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        IsPlayIdle03 = false;
        IsPlayIdle04 = false;
        IsPlayIdle02 = false;


        Debuger.Log("tabbuttons : " + tabButtons[0].buttonName);
        tabButtons[0].tabButton.LightTab();  //选中第一个tab

        InitData();
        CurTab = 1;
        HttpRequestControl.instance.SendRequest("11005");
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
        // Looked up again before InitBossPos, which calls Play without a null check.
        animController = bossModel.GetComponentInChildren<Animation>();

        InitBossPos();
    }

    /// <summary>
    /// Plays the pose that matches the state: idle02 when over, idle04 when dead, idle03 otherwise.
    /// It sets the flag so Update does not replay that pose.
    /// </summary>
    void InitBossPos()
    {
        if (IsActivityOver)
        {
            animController.Play("idle02");
            IsPlayIdle02 = true;
        }
        else
        {
            if (IsBossDie())
            {
                animController.Play("idle04");
                IsPlayIdle04 = true;
            }
            else
            {
                animController.Play("idle03");
                IsPlayIdle03 = true;
            }
        }
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();

        noticesController.ClearAllNoticeItem();
    }

    /// <summary>
    /// Registers this instance on MainPageMgr, which is how BringUserRobPage reaches
    /// BringRobIntegralList, and takes the shared context.
    /// </summary>
    private void InitContext()
    {
        MainPageMgr.instance.Context.pageWorldBoss = this;
        Context = MainPageMgr.instance.Context.pageWorldBossCtx;
    }

    #region 页面内部计算
    //boss是否阵亡
    bool IsBossDie()
    {
        // The boss is dead once elapsed seconds exceed the summed stage length. With 420+300+180 =
        // 900, second 900 is alive and second 901 is dead.
        return float.Parse(gPassTime + string.Empty) > RealMax_Time;
    }

    //活动是否结束
    bool IsConfirmActivityOver()
    {
        // Also sets IsActivityOver as a side effect. With Max_Time 1800, second 1800 is still
        // running and second 1801 is over.
        if (gPassTime > Max_Time)
        {
            IsActivityOver = true;
            return true;
        }
        else
        {
            IsActivityOver = false;
            return false;
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds all time-derived state from configuration and server time. RealMax_Time must be set
    /// before SetWorldBossStateByTime, which calls IsBossDie, and Max_Time before curCountDown.
    /// </summary>
    void InitData()
    {
        isDie = false;
        Max_Time = (int)DataSingleton<ConstantMgr>.instance.GetValue("auctionWorldBoss_duration");
        FirstStage = (int)DataSingleton<ConstantMgr>.instance.GetValue("worldboss_stage_time1");
        SecStage = (int)DataSingleton<ConstantMgr>.instance.GetValue("worldboss_stage_time2");
        ThirdStage = (int)DataSingleton<ConstantMgr>.instance.GetValue("worldboss_stage_time3");

        Context.mainPanelCtx.ActivityOverNotice = DataSingleton<LocalizationMgr>.instance.GetValue("worldboss_end_notice");
        Debuger.Log("boss : " + DataSingleton<MonsterMgr>.instance._GetValueByPropertyName("300010", MonsterKey.model + string.Empty));
        Context.mainPanelCtx.BossModel = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName("300010", MonsterKey.model + string.Empty);
        animController = bossModel.GetComponentInChildren<Animation>();

        SetRuleData();
        // Also published to GameControl so the fight scene uses the same lifespan.
        RealMax_Time = FirstStage + SecStage + ThirdStage;
        MonoSingleton<GameControl>.instance.WorldBoss_RealTime = RealMax_Time;
        long startStampTime = long.Parse(DataSingleton<WorldBossRankMgr>.instance.StartTimeStamp);
        DateTime startTime = dtStart.AddMilliseconds(startStampTime);
        string day = startTime.DayOfWeek + string.Empty;
        int start_hour = startTime.Hour;  //系统开始时间 小时
        int start_min = startTime.Minute; //系统开始时间 分钟
        int start_sec = startTime.Second; //系统开始时间 秒

        Debuger.Log("weekd Day : " + day + " hour : " + startTime.Hour + " minute : " + start_min);

        #region 初始化页面数据
        System.DateTime serverTime = dtStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        int now_hour = serverTime.Hour;  //当前时间 小时
        int now_min = serverTime.Minute; //当前时间 分钟
        int now_sec = serverTime.Second; //当前时间 秒

        // Seconds since local midnight, e.g. 20:00:00 gives 72000.
        startTimeSec = start_hour *3600 + start_min * 60 + start_sec;

        nowTimeSec = now_hour * 3600 + now_min * 60 + now_sec;

        TimeSpan intrvtime = serverTime - startTime;
        // Seconds already elapsed. Example: start 20:00:00 and server time 20:07:30 give 450. With
        // a 1800-second Max_Time, curCountDown becomes 1350, and with the default lengths the boss
        // is in stage 2.
        int passTime = (int)intrvtime.TotalSeconds;
        Debuger.Log("now Hour : " + now_hour + "  nowminute : " + now_min);
        Debuger.Log("startHour : " + start_hour + " strartmin :  " + start_min);
        Debuger.Log("passTime : " + passTime);
        gPassTime = passTime;
        curCountDown = Max_Time - gPassTime;
        SetWorldBossStateByTime(passTime);
        // Fixed text. The first tick replaces it with the decremented curCountDown.
        Context.mainPanelCtx.CountDown = DataSingleton<LocalizationMgr>.instance.GetValue("活动倒计时: {0}", "30:00");

        bossCd = DataSingleton<WorldBossRankMgr>.instance.bossCd;
        userRobCd = DataSingleton<WorldBossRankMgr>.instance.userRobCd;
        Debuger.Log("UserRobCd: " + userRobCd + " worldbossCd : " + bossCd);
        if (bossCd <= 0)
        {
            Context.mainPanelCtx.ChallengeSprite = "button_03";
        }
        else
        {
            Context.mainPanelCtx.ChallengeSprite = "button_02";
        }

        if (userRobCd <= 0)
        {
            Context.mainPanelCtx.RobSprite = "button_05";
        }
        else
        {
            Context.mainPanelCtx.RobSprite = "button_02";
        }


        #region 次活动结束处理
        // Boss already dead: hide the challenge and rob buttons. Otherwise show them and allow the
        // settlement request again.
        if (gPassTime > RealMax_Time)
        {
            Context.mainPanelCtx.ChallengeIsShow = false;
            Context.mainPanelCtx.RobIsShow = false;
        }
        else
        {
            Context.mainPanelCtx.ChallengeIsShow = true;
            Context.mainPanelCtx.RobIsShow = true;
            IsShowBossSettlement = false;
        }

        if (IsConfirmActivityOver())
        {
            Context.mainPanelCtx.ActivityIsOver = true;
            LoadWorldBossRewardList();
            IsShowActivityOver = true;
            #region 设置ui
            if (mainPageTab != null && mainPageTab.gameObject.activeInHierarchy)
            {
                mainPageTab.gameObject.SetActive(false);
            }
            #endregion

            #region 获取下场boss开始时间戳
            // Entries are separated by '|', and only the part before '-' is read, as h:m:s. The
            // loop keeps the smallest positive gap from now, starting from RecentlyStartTime, so
            // it can only lower that value. Example: at 13:00:00 (46800), an entry starting
            // 12:00:00 gives -3600 and is skipped; one starting 20:00:00 gives 25200 and is kept.
            string temp = DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("worldboss_starttime", ConstantKey.values);
            string[] arry = temp.Split('|');
            for (int i = 0; i < arry.Length; i++)
            {
                string[] timeRange = arry[i].Split('-');
                string[] starTimes = timeRange[0].Split(':');
                int hour = int.Parse(starTimes[0]);
                int min = int.Parse(starTimes[1]);
                int sec = int.Parse(starTimes[2]);
                Debuger.Log("hour : " + hour + " min : " + min + "   sec : " + sec);

                int passSec = (hour * 3600 + min * 60 + sec) - nowTimeSec;
                Debuger.Log("recentBossStartCd : " + passSec + "  nowTimeSec : " + nowTimeSec);
                if (passSec > 0 && passSec < RecentlyStartTime)
                {
                    RecentlyStartTime = passSec;
                }
            }
         
            int min_two = RecentlyStartTime / 60;
            cHour = min_two / 60;
            cMinute = min_two % 60;
            cSeconds = RecentlyStartTime % 60;

            Context.mainPanelCtx.NextBossStartCd = DataSingleton<LocalizationMgr>.instance.GetValue("Boss即将来袭:{0:D2}:{1:D2}:{2:D2}", cHour, cMinute, cSeconds);
            Context.mainPanelCtx.bossHpCtx.SetHpVal(100, BossSkillIcon.CIRCLE);
            #endregion

        }
        #endregion
        else
        {
            //世界boss活动开始
            #region 设置ui
            if (mainPageTab != null && !mainPageTab.gameObject.activeInHierarchy)
            {
                mainPageTab.gameObject.SetActive(true);
            }
            #endregion

            Context.mainPanelCtx.ActivityIsOver = false;
            IsShowActivityOver = false;
        }
        #endregion
    }

    /// <summary>
    /// Each '&amp;'-separated token of the package's bags becomes one reward item id with tooltip
    /// press handlers. The result is copied into the context list.
    /// </summary>
    void LoadWorldBossRewardList()
    {
        List<BaseItemContext> worldBossRewardList = new List<BaseItemContext>();
        string reward = DataSingleton<PackageMgr>.instance._GetValueByPropertyName("133998", PackageKey.bags);
        string[] arry = reward.Split('&');
        for (int i = 0; i < arry.Length; i++)
        {
            BaseItemContext item = new BaseItemContext();
            item.press += OnPressItem;
            item.pressUp += OnPressItemUp;
            item.CID = arry[i];
            worldBossRewardList.Add(item);
        }
        Tools.CopyContextList<BaseItemContext>(worldBossRewardList, Context.mainPanelCtx.WorldBossRewardList);
    }

    /// <summary>
    /// Shows the tip for the pressed item above it. OnPressItemUp hides it again.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    void OnPressItemUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    #region 设置规则 表格数据
    /// <summary>
    /// The rule text comes from the loaded config file. There is one reward row per entry in
    /// WorldBossRewardMgr, in dictionary value order.
    /// </summary>
    void SetRuleData()
    {
        Context.ruleInfo.RuleContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["WorldBossRule.txt"] + string.Empty;

        List<WorldBossRewardItem> itemRewardCollection = new List<WorldBossRewardItem>();
        foreach (Dictionary<string, string> data in DataSingleton<WorldBossRewardMgr>.instance.IdDataDic.Values)
        {
            WorldBossRewardItem context = new WorldBossRewardItem();
            context.IsShow = true;
            context.RankTitle = data[WorldBossRewardKey.rankName + string.Empty];

            string rewardStr = data[WorldBossRewardKey.reward1 + string.Empty];
            string[] rewards = rewardStr.Split(',');
            SetRewards(rewards, context);
            itemRewardCollection.Add(context);
        }
        Tools.CopyContextList<WorldBossRewardItem>(itemRewardCollection, Context.ruleInfo.RewardCollection);
    }

    //设置奖励
    void SetRewards(string[] strs, WorldBossRewardItem item)
    {
        // Each entry is "id&count". Example "A&5": CID is A, and Amount becomes the name plus "X5"
        // when IsItem, otherwise just "5". A token without '&' has no index 1 and throws.
        List<BaseItemContext> ctxs = new List<BaseItemContext>();
        for (int i = 0; i < strs.Length; i++)
        {
            string temp = strs[i];
            string[] itemui_num = temp.Split('&');
            BaseItemContext context = new BaseItemContext();
            context.CID = itemui_num[0];
            if (context.IsItem)
                context.Amount = context.Name + "X" + itemui_num[1];
            else
                context.Amount = itemui_num[1];
            ctxs.Add(context);
        }
        Tools.CopyContextList<BaseItemContext>(ctxs, item.Items);
    }
    #endregion

    #region 设置boss血量
    /// <summary>
    /// Each stage draws its own full bar that empties over that stage, with its own icon. Example
    /// with defaults: passTime 570 falls in stage 2, giving 1 - (570 - 420) / 300 = 0.5 with the
    /// triangle icon. passTime is a float, so the divisions are not truncated.
    /// </summary>
    void SetWorldBossStateByTime(float passTime)
    {
        #region 第一阶段到第三阶段
        if (passTime >= 0 && passTime < FirstStage)
        {
            hpPercent =1 - (passTime / (FirstStage));
            Context.mainPanelCtx.bossHpCtx.SetHpVal(hpPercent, BossSkillIcon.CIRCLE);
            Context.mainPanelCtx.BossStage = DataSingleton<LocalizationMgr>.instance.GetValue("woldboss_stage1");
            Debuger.Log("第一阶段 : " + hpPercent);
        }

        if (passTime > FirstStage && passTime < SecStage + FirstStage)
        {
            hpPercent = 1 - ((passTime - FirstStage) / (SecStage));
            Context.mainPanelCtx.bossHpCtx.SetHpVal(hpPercent, BossSkillIcon.TRIANGLE);
            Context.mainPanelCtx.BossStage = DataSingleton<LocalizationMgr>.instance.GetValue("woldboss_stage2");
            Debuger.Log("第二阶段 : " + hpPercent);
        }

        if (passTime > (SecStage + FirstStage) && passTime < (ThirdStage + SecStage+FirstStage))
        {
            hpPercent = 1 - ((passTime-FirstStage-SecStage) / ThirdStage);
            Context.mainPanelCtx.bossHpCtx.SetHpVal(hpPercent, BossSkillIcon.SQUARE);
            Context.mainPanelCtx.BossStage = DataSingleton<LocalizationMgr>.instance.GetValue("woldboss_stage3");
            Debuger.Log("第三阶段 :" + hpPercent);
        }
        #endregion
      
        #region 最终状态
        // gHpPercent spans the whole lifespan: 450 of 900 gives 0.5. Once the boss is dead, the
        // bar is set to zero instead.
        if (IsBossDie())
        {
            Context.mainPanelCtx.bossHpCtx.SetHpVal(0, BossSkillIcon.SQUARE);
        }
        else
        {
            float temp = passTime / RealMax_Time;
            gHpPercent = 1 - temp;
            Debuger.Log("pass time : " + passTime + " RealMax_Time : "+RealMax_Time + "gHpPercent : "+gHpPercent + "  passhp : "+ temp);
        }
        #endregion
    }

    //战斗后血量计算
    void InitBossHp()
    {
        // Sets a fixed 20% bar with the square icon.
        Context.mainPanelCtx.bossHpCtx.SetHpVal(0.2f, BossSkillIcon.SQUARE);
    }
    #endregion

    #region 积分抢夺
    /// <summary>
    /// Opens or closes the rob panel tween and records the state for the protection countdown in
    /// Update.
    /// </summary>
    public void BringRobIntegralList(bool isIn)
    {
        robIntegralTween.Play(isIn);
        if (isIn)
        {
            IsShowRobList = true;
        }
        else
        {
            IsShowRobList = false;
        }
    }

    //开始挑战
    public void OnClickChallengeBoss()
    {
        // Checks the locally ticked bossCd. When it is ready, BeginWorldBossFight sends 11003, and
        // the scene loads only when the LoadWorldBossFightScenes message is raised.
        if (bossCd > 0)
        {
            string temp = DataSingleton<LocalizationMgr>.instance.GetValue("worldboss_chanllenge_cd");
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(temp);
        }
        else
        {
            BeginWorldBossFight();
        }
    }

    /// <summary>
    /// Once the rob cooldown is over, request 11010. The list opens when the BringUserRobPage
    /// message arrives.
    /// </summary>
    public void OnClickRobIntegral()
    {
        if (userRobCd > 0)
        {
            string temp = DataSingleton<LocalizationMgr>.instance.GetValue("worldboss_rob_cd");
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(temp);
        }
        else
        {
            HttpRequestControl.instance.SendRequest("11010");
        }
    }
    #endregion

    /// <summary>
    /// Hands the current overall health, monster id and scene names to GameControl, then loads the
    /// scene asynchronously. gHpPercent is only as fresh as the last five-second refresh.
    /// </summary>
    void LoadWorldBossFightScenes()
    {
        MonoSingleton<GameControl>.instance.WorldBoss_CurrentHp = gHpPercent;
        MonoSingleton<GameControl>.instance.WorldBoss_MonsterId = "300010";
        MonoSingleton<GameControl>.instance.gameType = GameType.WorldBoss;
        MonoSingleton<GameControl>.instance.sceneName = "worldBoss1.0";
        MonoSingleton<GameControl>.instance.terrainName = "boss01_02";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("boss01_02");
    }

    /// <summary>
    /// Same pattern for the PVP rob fight, with robEnemyUserId as the opponent.
    /// </summary>
    void LoadWorldBossRobFightScenes()
    {
        MonoSingleton<GameControl>.instance.gameType = GameType.WorldBossUserRob;
        MonoSingleton<GameControl>.instance.pvpUserId = robEnemyUserId;
        MonoSingleton<GameControl>.instance.sceneName = "Level_PVP";
        MonoSingleton<GameControl>.instance.terrainName = "level_pvp1";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("level_pvp1");
    }

    public void ShowWorldBossRule()
    {
        Debuger.Log("ShowWorldBossRule");
        ruleInfoTween.Play(true);
    }

    public void CloseRuleInfo()
    {
        ruleInfoTween.Play(false);

    }

    void BeginWorldBossFight()
    {
        Debuger.Log("beginfight");
        HttpRequestControl.instance.SendRequest("11003");
    }

    /// <summary>
    /// Closes the page through MainPageMgr after the base back handling.
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();

        MainPageMgr.instance.BringPageWorldBoss(false);
    }

    //boss阵亡结算
    void BringWorldBossTotalSettlement()
    {
        // Fills the settlement lists before the panel plays in, so it opens with data.
        InitBossSettlementData();
        bossSettlement.Play(true);
    }

    /// <summary>
    /// Appends to the settlement collections rather than replacing them. myRank and myGRank are
    /// zero-based, hence the +1: a stored 0 shows as rank 1.
    /// </summary>
    void InitBossSettlementData()
    {
        List<Dictionary<string, object>> udatas = DataSingleton<WorldBossRankMgr>.instance.UserRankDatas;
        for (int i = 0; i < udatas.Count; i++)
        {
            Dictionary<string, object> wUser = udatas[i];
            OverNoticeItemData tempU = new OverNoticeItemData();
            tempU.BossNoticeName = wUser[WorldBossItemKey.nickname + string.Empty] + string.Empty;
            tempU.BossNoticePoint = wUser[WorldBossItemKey.point + string.Empty] + string.Empty;
            Context.bossOverNotice.NoticeUserRankCollection.Add(tempU);
        }

        List<Dictionary<string, object>> gdatas = DataSingleton<WorldBossRankMgr>.instance.GuildRankDatas;
        for (int i = 0; i < gdatas.Count; i++)
        {
            Dictionary<string, object> wGuild = gdatas[i];
            OverNoticeItemData tempG = new OverNoticeItemData();
            tempG.BossNoticeName = wGuild[WorldBossItemKey.guildname + string.Empty] + string.Empty;
            tempG.BossNoticePoint = wGuild[WorldBossItemKey.point + string.Empty] + string.Empty;
            Context.bossOverNotice.NoticeGuildRankCollection.Add(tempG);
        }

        #region 我杀死boss 获得的积分和排名
        int uRank = DataSingleton<WorldBossRankMgr>.instance.myRank + 1;
        Context.bossOverNotice.MyRank = DataSingleton<LocalizationMgr>.instance.GetValue("我的个人积分:{0}(第{1}名)",
            DataSingleton<WorldBossRankMgr>.instance.myRankDatas[WorldBossItemKey.point + string.Empty] + string.Empty, uRank + string.Empty);
        int gRank = DataSingleton<WorldBossRankMgr>.instance.myGRank + 1;
        Context.bossOverNotice.MyGRank = DataSingleton<LocalizationMgr>.instance.GetValue("我的战队积分:{0}(第{1}名)",
            DataSingleton<WorldBossRankMgr>.instance.myGuildRankDatas[WorldBossItemKey.point + string.Empty] + string.Empty, gRank + string.Empty);
        #endregion

    }
    #region 排行相关
    /// <summary>
    /// Switching tabs requests that tab's ranking at once and clears the current rows until the
    /// data arrives.
    /// </summary>
    public void OnClickTabUserIntegral()
    {
        Debuger.Log("OnClickTabUserIntegral");
        HttpRequestControl.instance.SendRequest("11001");
        CurTab = 1;
        Context.mainPanelCtx.WorldBossItemList.Clear();
    }

    public void OnClickTabGuildIntegral()
    {
        Debuger.Log("OnClickTabGuildIntegral");
        HttpRequestControl.instance.SendRequest("11002");
        CurTab = 2;
        Context.mainPanelCtx.WorldBossItemList.Clear();
    }

    /// <summary>
    /// The page argument is not used; the whole cached list is shown.
    /// </summary>
    void LoadWorldBossUserRank(int page)
    {
        LoadWorldBossUserRankData(DataSingleton<WorldBossRankMgr>.instance.UserRankDatas);
    }

    void LoadWorldBossGuildRank(int page)
    {
        LoadWorldBossGuildRankData(DataSingleton<WorldBossRankMgr>.instance.GuildRankDatas);
    }

    /// <summary>
    /// Empty input returns before anything changes, leaving the previous rows and the player's own
    /// row. Rank is list position plus one, and the first three rows get icons number01 to
    /// number03.
    /// </summary>
    void LoadWorldBossUserRankData(List<Dictionary<string, object>> Cdatas)
    {
        int Count = Cdatas.Count;
        if (Count == 0)
        {
            return;
        }
        Context.mainPanelCtx.DivisionTips = DataSingleton<LocalizationMgr>.instance.GetValue("worldboss_mytips");

        List<WorldBossRankItem> collection = new List<WorldBossRankItem>();
        for (int i = 0; i < Count; i++)
        {
            Dictionary<string, object> Udata = Cdatas[i];
            WorldBossRankItem tempDT = new WorldBossRankItem();
            tempDT.IsUserRank = true;
            tempDT.IsRank = false;
            int ranck = i + 1;
            tempDT.Rank = ranck + string.Empty;
            tempDT.Uid = Udata[WorldBossItemKey.uid + string.Empty] + string.Empty;
            string head = Udata[WorldBossItemKey.head + string.Empty] + string.Empty;

            // head holds '&'-separated parts. Index 1 is the skin id used for the icon and border
            // level, so a value with no '&' throws here.
            string[] strArry = head.Split('&');

            tempDT.SummonerIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(strArry[1], HeroSkinKey.icon + string.Empty);
            tempDT.HeroBg = string.Format("head_box{0}b", DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(strArry[1], HeroSkinKey.borderLv + string.Empty));
            tempDT.HeroBox = string.Format("head_box{0}a", DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(strArry[1], HeroSkinKey.borderLv + string.Empty));

            tempDT.GuildName = Udata[WorldBossItemKey.guildname + string.Empty] + string.Empty;
            tempDT.PointVal = Udata[WorldBossItemKey.point + string.Empty] + string.Empty;
            if (ranck < 4)
            {
                tempDT.IsRank = true;
                tempDT.RankIcon = "number0" + ranck;
            }
            tempDT.Name = Udata[WorldBossItemKey.nickname + string.Empty] + string.Empty;
            collection.Add(tempDT);
        }

        SetMyItemInfo();
        Tools.CopyContextList<WorldBossRankItem>(collection, Context.mainPanelCtx.WorldBossItemList);
    }

    /// <summary>
    /// Fills the player's own row from myRankDatas and myGuildRankDatas. The first must hold point,
    /// uid, head, guildname and nickname, the second point. Also publishes the personal points to
    /// GameControl as myCurPoint.
    /// </summary>
    void SetMyItemInfo()
    {
        WorldBossRankItem myDT = Context.mainPanelCtx.MyItemCtx;
        int myRank = DataSingleton<WorldBossRankMgr>.instance.myRank + 1;
        int myGrank = DataSingleton<WorldBossRankMgr>.instance.myGRank + 1;

        Dictionary<string, object> udic = DataSingleton<WorldBossRankMgr>.instance.myRankDatas;
        Dictionary<string, object> gdic = DataSingleton<WorldBossRankMgr>.instance.myGuildRankDatas;
        myDT.Rank = myRank + string.Empty;
        myDT.Uid = udic[WorldBossItemKey.uid + string.Empty] + string.Empty;
        string head = udic[WorldBossItemKey.head + string.Empty] + string.Empty;
        string[] strArry = head.Split('&');
        myDT.SummonerIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(strArry[1], HeroSkinKey.icon + string.Empty);
        myDT.HeroBg = string.Format("head_box{0}b", DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(strArry[1], HeroSkinKey.borderLv + string.Empty));
        myDT.HeroBox = string.Format("head_box{0}a", DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(strArry[1], HeroSkinKey.borderLv + string.Empty));
        myDT.GuildName = udic[WorldBossItemKey.guildname + string.Empty] + string.Empty;
        myDT.Name = udic[WorldBossItemKey.nickname + string.Empty] + "<" + myDT.GuildName + ">";
        myDT.PointVal = udic[WorldBossItemKey.point + string.Empty] + "(第" + myRank + "名)";
        myDT.GuildPointVal = gdic[WorldBossItemKey.point + string.Empty] + "(第" + myGrank + "名)";

        MonoSingleton<GameControl>.instance.myCurPoint = int.Parse(udic[WorldBossItemKey.point + string.Empty] + string.Empty);
    }

    /// <summary>
    /// Same rank and icon rules as the user list. After copying, the scroll view is reset to its
    /// start.
    /// </summary>
    public void LoadWorldBossGuildRankData(List<Dictionary<string, object>> Cdatas)
    {
        int Count = Cdatas.Count;
        if (Count == 0)
        {
            return;
        }
        List<WorldBossRankItem> collection = new List<WorldBossRankItem>();
        for (int i = 0; i < Count; i++)
        {
            Dictionary<string, object> Gdata = Cdatas[i];
            WorldBossRankItem tempDT = new WorldBossRankItem();
            tempDT.IsUserRank = false;
            tempDT.IsRank = false;

            int ranck = i + 1;
            tempDT.Rank = ranck + string.Empty;
            tempDT.Gid = Gdata[WorldBossItemKey.gid + string.Empty] + string.Empty;
            string head = Gdata[WorldBossItemKey.head + string.Empty] + string.Empty;
            tempDT.GuildIcon = head;
            tempDT.JoinCount = Gdata[WorldBossItemKey.num + string.Empty] + string.Empty;
            tempDT.GuildName = Gdata[WorldBossItemKey.guildname + string.Empty] + string.Empty;
            tempDT.PointVal = Gdata[WorldBossItemKey.point + string.Empty] + string.Empty;

            if (ranck < 4)
            {
                tempDT.IsRank = true;
                tempDT.RankIcon = "number0" + ranck;
            }
            collection.Add(tempDT);
        }

        SetMyItemInfo();
        Tools.CopyContextList<WorldBossRankItem>(collection, Context.mainPanelCtx.WorldBossItemList);
        rankScrollView.ResetPosition();
    }

    /// <summary>
    /// Fills the own row as a guild entry: rank is myGRank + 1, with an icon for the top three.
    /// IsRank is cleared otherwise because the row object is reused.
    /// </summary>
    void SetMyGuildItemInfo()
    {
        WorldBossRankItem myDT = Context.mainPanelCtx.MyItemCtx;
        int myGrank = DataSingleton<WorldBossRankMgr>.instance.myGRank + 1;
        Dictionary<string, object> gdic = DataSingleton<WorldBossRankMgr>.instance.myGuildRankDatas;

        myDT.IsUserRank = false;
        myDT.Rank = myGrank + string.Empty;
        if (myGrank < 4)
        {
            myDT.IsRank = true;
            myDT.RankIcon = "number0" + myGrank;
        }
        else
        {
            myDT.IsRank = false;
        }
        myDT.Gid = gdic[WorldBossItemKey.gid + string.Empty] + string.Empty;

        string head = gdic[WorldBossItemKey.head + string.Empty] + string.Empty;
        myDT.GuildIcon = head;

        myDT.JoinCount = gdic[WorldBossItemKey.num + string.Empty] + string.Empty;
        myDT.GuildName = gdic[WorldBossItemKey.guildname + string.Empty] + string.Empty;
        myDT.PointVal = gdic[WorldBossItemKey.point + string.Empty] + string.Empty;
    }
    #endregion

    /// <summary>
    /// Loads the rows before opening the panel so the first drawn frame already has data.
    /// </summary>
    public void BringUserRobPage()
    {
        LoadUserRobRankData(DataSingleton<WorldBossRankMgr>.instance.RobIntegralUser);
        MainPageMgr.instance.Context.pageWorldBoss.BringRobIntegralList(true);
    }

    /// <summary>
    /// Clears the list first. Every listed uid needs an entry in robProtectTime, or the lookup
    /// throws. Robbable points are 8% of the target's points, truncated, e.g. 1250 gives 100.
    /// </summary>
    public void LoadUserRobRankData(List<Dictionary<string, object>> Cdatas)
    {
        int Count = Cdatas.Count;
        Context.robIntegralCtx.WorldBossRobList.Clear();

        List<WorldBossRobItemContext> collection = new List<WorldBossRobItemContext>();
        for (int i = 0; i < Count; i++)
        {
            WorldBossRobItemContext temp = new WorldBossRobItemContext();
            Dictionary<string, object> pTime = DataSingleton<WorldBossRankMgr>.instance.robProtectTime;
            Dictionary<string, object> Udic = Cdatas[i];
            temp.Uid = Udic[WorldBossItemKey.uid + string.Empty] + string.Empty;
            int remainTime = int.Parse(pTime[temp.Uid] + string.Empty);
            temp.remainTime = remainTime;
            if (remainTime > 0)
            {
                temp.IsShowButton = false;
                int min = remainTime / 60;
                int sec = remainTime % 60;
                temp.ProtectTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}", min, sec);
            }
            else
            {
                temp.IsShowButton = true;
            }
            temp.Name = Udic[WorldBossItemKey.nickname + string.Empty] + string.Empty;
            temp.GuildName = Udic[WorldBossItemKey.guildname + string.Empty] + string.Empty;
            temp.FightVal = Udic[WorldBossItemKey.sword + string.Empty] + string.Empty;
            int point = int.Parse(Udic[WorldBossItemKey.point + string.Empty] + string.Empty);

            int robPoint = (int)(point * 0.08);
            temp.PointVal = robPoint + string.Empty;
            
            Debuger.Log("UID : " + temp.Uid);
            List<object> robUserRoleDta = DataSingleton<WorldBossRankMgr>.instance.robUserRoleData;
            
            // Scans all role records for ones with this uid and defpos 3 or below. The Count guard
            // lets roles be added while the team holds three or fewer.
            for (int j = 0; j < robUserRoleDta.Count; j++)
            {
                if (temp.Teams.Count <= 3)
                {
                    HeroBottomCtx heroBottomCtx = new HeroBottomCtx();
                    Dictionary<string, object> wUserRole = robUserRoleDta[j] as Dictionary<string, object>;
                    if (wUserRole["uid"] + string.Empty == temp.Uid
                        && int.Parse(wUserRole["defpos"] + string.Empty) <= 3)
                    {
                        string cid = wUserRole["cid"] + string.Empty;

                        int starlv = int.Parse(wUserRole["starlv"] + string.Empty);
                        // cid characters 2 to 4 build a skin id "10xxx1". The last character picks
                        // the step background and the quality used for the minimum star.
                        string Cid_s = cid.Substring(2, 3);
                        heroBottomCtx.IconName = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + Cid_s + "1");
                        heroBottomCtx.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1)+"b";
                        heroBottomCtx.StepBorder = Tools.GetHeroBoxByStarLv(starlv);
                        heroBottomCtx.IsShow = true;

                        string node = Tools.GetRealNode(cid, int.Parse(wUserRole[UserRolesKey.node.ToString()] + string.Empty), int.Parse(wUserRole[UserRolesKey.proexp.ToString()] + string.Empty));
                        string minStar = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length-1,1)), int.Parse(node));
                        heroBottomCtx.SetStarLv(minStar);

                        heroBottomCtx.SetQuality(cid);
                        temp.Teams.Add(heroBottomCtx);
                    }
                }

            }
            collection.Add(temp);
        }
        Tools.CopyContextList<WorldBossRobItemContext>(collection, Context.robIntegralCtx.WorldBossRobList);
    }

    #region 排行数据　滑动服务器和滑动客户端数据
    /// <summary>
    /// Detects the edges from the panel's constrain offset for the content bounds, with a tolerance
    /// of 1. At the bottom, CurPage advances up to the tab's page count; at the top, it goes back
    /// down to page 1. Only CurPage changes here.
    /// </summary>
    void OnDragFinshed()
    {
        Vector3 vecBottom = rankScrollView.panel.CalculateConstrainOffset((Vector2)rankScrollView.bounds.min, (Vector2)rankScrollView.bounds.min);
        Vector3 vecTop = rankScrollView.panel.CalculateConstrainOffset((Vector2)rankScrollView.bounds.max, (Vector2)rankScrollView.bounds.max);
        //顶部 y>0
        //底部 y< 0
        //实际测试发现一个偏差值1了
        if (vecBottom.y < 1f)
        {
            Debuger.Log("下滑到底部了");
            if (CurTab == 1)
            {
                if (CurPage == UserTotalPageCount)
                {
                    return;
                }
                CurPage = CurPage + 1;
            }
            else if (CurTab == 2)
            {
                if (CurPage == GuildTotalPageCount)
                {
                    return;
                }
                CurPage = CurPage + 1;
            }
        }

        if (Mathf.Abs(vecTop.y) < 1f)
        {
            Debuger.Log("上滑到顶部了");
            if (CurTab == 1)
            {
                if (CurPage == 1)
                {
                    return;
                }
                CurPage = CurPage - 1;
            }
            else if (CurTab == 2)
            {
                if (CurPage == 1)
                {
                    return;
                }
                CurPage = CurPage - 1;
            }
        }
    }
    #endregion

    /// <summary>
    /// Hides the settlement panel.
    /// </summary>
    public void OnClickCloseNotice()
    {
        bossSettlement.Play(false);
    }
}
