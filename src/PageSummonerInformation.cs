/*
 * Fills the summoner header's data context from the user, experience, role, VIP and localization
 * managers, and keeps its top panel drawn above the page on screen. Awake registers this page and
 * caches two shared contexts, then subscribes to three Messenger events that OnDestroy removes.
 * UpdateSummonerInformation runs in Start, on each bring-in and on every
 * "UpdateSummonerInformation" broadcast. ShowTop, driven by other pages, restacks the panel and
 * can trigger a task refresh or a fight-power check when the visible page changes.
 */
using System;

using UnityEngine;


/// <summary>
/// 页面_召唤师信息
/// </summary>
public class PageSummonerInformation : TweenPage
{
    /// <summary>
    /// Shared through MainPageMgr's context; all display values below are written here, not to
    /// widgets.
    /// </summary>
    SummonerInforContext summonerInforContext;
    PageLobbyContext pageLobbyContext;

    public UIPlayTween bottomTween;
    public UIPlayTween TaskEffectTween;

    //召唤师
    ShowPhysicals showPhysicals;
    //上表格
    public UIPanel topPanel;

    /// <summary>
    /// Handlers use the contexts cached here, so this must run before any broadcast arrives; the
    /// red sprite starts at the value ChangeEmailRedPoint uses for no mail.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.pageSummonerInformation = this;
        summonerInforContext = MonoSingleton<MainPageMgr>.instance.Context.summonerInforContext;
        pageLobbyContext = MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx;

        summonerInforContext.RedSprite = "AAAAAA";

        //更新召唤师信息
        Messenger.AddListener("UpdateSummonerInformation", UpdateSummonerInformation);
        Messenger<bool, TweenPage>.AddListener("ShowTop", ShowTop);
        Messenger<int>.AddListener("ChangeEmailRedPoint", ChangeEmailRedPoint);
    }

    void OnDestroy()
    {
        Messenger<bool, TweenPage>.RemoveListener("ShowTop", ShowTop);
        Messenger.RemoveListener("UpdateSummonerInformation", UpdateSummonerInformation);
        Messenger<int>.RemoveListener("ChangeEmailRedPoint", ChangeEmailRedPoint);
    }

    /// <summary>
    /// Plays the tween in reverse while IsOpen is false and forward while true, then flips the
    /// flag, so clicks alternate direction.
    /// </summary>
    public void OnClickOpenOrHide()
    {
        if (!pageLobbyContext.IsOpen)
            bottomTween.Play(false);
        else
            bottomTween.Play(true);

        pageLobbyContext.IsOpen = !pageLobbyContext.IsOpen;
    }

    /// <summary>
    /// 更改邮件红点显示
    /// </summary>
    /// <param name="EmailNumber"></param>
    public void ChangeEmailRedPoint(int EmailNumber)
    {
        // Any positive count shows the red point; zero or negative restores the initial sprite
        // name.
        if (EmailNumber > 0)
            summonerInforContext.RedSprite = "point_red";
        else
            summonerInforContext.RedSprite = "AAAAAA";
    }

    void Start()
    {
        //更新召唤师信息
        UpdateSummonerInformation();
    }

    /// <summary>
    /// 更新召唤师信息
    /// </summary>
    void UpdateSummonerInformation()
    {
        // IsInLobby follows IsShow on every refresh, so this decides the final value even after
        // OnPreBringIn sets it.
        if (IsShow)
        {
            summonerInforContext.IsInLobby = true;
        }
        else
        {
            summonerInforContext.IsInLobby = false;
        }

        //名字
        summonerInforContext.SummonerName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
        //头像
        string icon = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        // One head value gives the icon, its background and its frame.
        summonerInforContext.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroIcon);
        summonerInforContext.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBg);
        summonerInforContext.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBox);
        //金币
        summonerInforContext.GoldCoins = Tools.ExchangeNumber(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.gold.ToString())));
        //钻石
        summonerInforContext.SummonerAcer = Tools.ExchangeNumber(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString())));
        //召唤师经验
        int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));

        // Fight power is refreshed only while shown; otherwise the old text stays.
        if (IsShow)
        {
            //大地图中 显示当前队伍战斗力
            summonerInforContext.FightPower = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos).ToString();
        }

        //召唤师等级
        summonerInforContext.SummonerLevel = "LV" + DataSingleton<ExpMgr>.instance.GetUserLevel(exp).ToString();
        int level = DataSingleton<UserMgr>.instance.GetLevel();
        // The cap is the experience table's manual column for UserMgr's level; int.Parse throws if
        // it is not a plain integer.
        int userWDValue = int.Parse(DataSingleton<ExpMgr>.instance._GetValueByPropertyName(level.ToString(), ExpKey.manual.ToString()));
        summonerInforContext.SummonerPower = Tools.ExchangeNumber(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()))) + "/" + userWDValue;

        summonerInforContext.SummonActivity = "126/26";

        if (DataSingleton<VipMgr>.instance.VipLevel() != 0)
        {
            // VIP 7 gives "vip07", VIP 12 gives "vip12"; one-digit levels are zero-padded.
            summonerInforContext.VipLevel = (DataSingleton<VipMgr>.instance.VipLevel() <= 9) ? "vip0" + DataSingleton<VipMgr>.instance.VipLevel().ToString() : "vip" + DataSingleton<VipMgr>.instance.VipLevel().ToString();
        }
        else
        {
            summonerInforContext.VipLevel = "VIPNo";
        }

        //经验
        int currentExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + string.Empty));
        int mCurrentExp = 0;
        int mCurrentLvExp = 0;
        DataSingleton<ExpMgr>.instance.GetExpProgressValues(currentExp, ExpKey.userExp, out mCurrentExp, out mCurrentLvExp);
        // With 30 of 120 experience the bar is 0.25 and the text "30/120"; a zero requirement
        // gives NaN or infinity instead of throwing.
        summonerInforContext.ExpVal = mCurrentExp / (float)mCurrentLvExp;
        summonerInforContext.ExpTex = string.Format("{0}/{1}", mCurrentExp, mCurrentLvExp);

        UserMissionInfo userMissionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo("10103");
        bool isStart = userMissionInfo.hasWin;
        if (isStart)
        {
            summonerInforContext.AddIsShow = true;
        }
        else
        {
            summonerInforContext.AddIsShow = false;
        }
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        summonerInforContext.IsInLobby = true;
        UpdateSummonerInformation();
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();

        summonerInforContext.IsInLobby = false;
    }

    /// <summary>
    /// PageName holds the last page passed with isShow true; localized page titles act as
    /// identifiers.
    /// </summary>
    void ShowTop(bool isShow, TweenPage page)
    {
        Debug.Log("当前页面:" + page.GetPageName());
        if (!string.IsNullOrEmpty(summonerInforContext.PageName))
        {
            // Only a change onto the daily task page sends "4013", so repeated calls for the same
            // page do not resend it.
            if (!page.GetPageName().Equals(summonerInforContext.PageName)
                && page.GetPageName().Equals(DataSingleton<LocalizationMgr>.instance.GetValue("PageDailyTask")))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("4013", null, true);
                Debug.Log("刷新任务");
            }
            else
            {
                Debug.Log("不刷新任务:" + page.GetPageName() + "\t" + summonerInforContext.PageName);
            }

            if (!page.GetPageName().Equals(summonerInforContext.PageName)
                && page.GetPageName().Equals(DataSingleton<LocalizationMgr>.instance.GetValue("PageLobby")))
            {
                Messenger.Broadcast("CanUpAttackInHero");
                Debug.Log("判断提升战斗力");
            }
        }

        // Either way the panel sits five above the page, e.g. depth 10 gives 15; only showing also
        // brings in this page and records the name.
        if (isShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageSummonerInformation(false);
            topPanel.depth = page.Panel.depth + 5;
            summonerInforContext.PageName = page.GetPageName();
        }
        else
        {
            topPanel.depth = page.Panel.depth + 5;
        }

        summonerInforContext.IsShowTop = isShow;
    }
}
