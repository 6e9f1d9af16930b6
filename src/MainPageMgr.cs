/*
 * Manages the lobby's stack of TweenPage screens. It preloads the page prefabs listed in a JSON
 * text asset and the mission map pieces, reporting progress in loadingProgress. It then reopens
 * the pages that the game mode the player came back from leads to. Most Bring methods follow one
 * path: CreatePage resolves a page by name from pageNameDic or creates it, the arguments are
 * copied onto the concrete page type, and the overridden BringPage opens or closes it, restacks z
 * depth, updates the top bar and mask, and notifies the page beneath. Some pages are created by
 * DelayCreatePage coroutines, so their Bring methods return before the page is open. The shared
 * isWaitPacket flag holds Start and CustomAutoReturnPage back until a page that waits on a server
 * reply clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Singleton page manager for the lobby; pageList, base.BringPage and base.CreatePage come from
/// NewPageMgrSingleton and hold the open-page stack that every method here reads.
/// </summary>
public class MainPageMgr : NewPageMgrSingleton<MainPageMgr>
{
    public UIRoot root;

    public NguiRootContext View;

    public MainView Context;

    /// <summary>
    /// Load progress between 0 and 1. LoadPageResource raises it step by step and Start pins it to
    /// 1 once all pages are loaded; while async page loads are waited on it can briefly climb past
    /// 1.
    /// </summary>
    public float loadingProgress = 0;

    public int runPlayerNumber = 5;

    /// <summary>
    /// False for the whole of Start and set true only on its last steps, after pages are loaded,
    /// reopened, hidden and all pending requests have drained.
    /// </summary>
    public bool isLoadOver = false;

    /// <summary>
    /// Blocks clicks behind pages. Update enables it only while some registered page is in its
    /// BringIn transition.
    /// </summary>
    public BoxCollider ClickMaskCollider;

    public Camera guiCamera;

    public GameObject missionMap;

    public GameObject battleMap;

    public GameObject worldNew;

    [HideInInspector]
    public string ActivitySate = string.Empty;

    /// <summary>
    /// List of run player objects kept on the manager; none of the methods shown here read or fill
    /// it.
    /// </summary>
    public List<GameObject> RunPlayers = new List<GameObject>();

    /// <summary>
    /// Each TweenPage field from here on caches one page instance. CreatePage fills it from
    /// pageNameDic or by creating the page, so a field stays null until its Bring method has run,
    /// unless it is assigned in the scene.
    /// </summary>
    public TweenPage pageHero;

    public TweenPage pageOtherHero;

    public TweenPage pageHeroDetail;

    public TweenPage pageEquip;

    public TweenPage pageFetersAttri;

    public TweenPage pageLobby;

    public TweenPage pageHeroPreview;

    public TweenPage pageMission;

    public TweenPage pageLevelShortage;

    public TweenPage pageHeroChange;

    public TweenPage pageBag;

    public TweenPage pageQuality;

    public PageTeamBuy pageTeamBuy;

    public TweenPage pageBottom;

    public TweenPage pageUpLevel;

    public TweenPage pagePveTeam;

    public TweenPage pagePvp;

    public TweenPage pageSummonerInformation;

    public TweenPage pageSummonweDetail;

    public TweenPage pageDiamondExchange;

    public TweenPage pageCorrectSummonerIcon;

    public TweenPage pageCorrectSummonerName;

    public TweenPage pageEmail;

    public TweenPage pageEamilContent;

    public TweenPage pageExchangeCode;

    public TweenPage pageSettingSystem;

    public TweenPage pagePurchaseGoldCoin;
    
    public TweenPage pageProtossRule;

    public TweenPage pageBuyEquip;

    public TweenPage pageNodeBreakSuccess;

    public TweenPage pageshowWishReward;

    public TweenPage pageSelectHeroStone;

    public TweenPage pvpTeamPage;

    public TweenPage pvpFightPage;

    public TweenPage leaderboardPage;

    public TweenPage missionInfoPage;

    public TweenPage itemInfoPage;

    public TweenPage itemSellPage;

    public TweenPage starUpSuccessPage;

    public TweenPage pageQualityUpSuccess;

    public TweenPage pageBlacksmith;

    public TweenPage pageEquipAdvanceSuccess;

    public TweenPage pageFriendInvite;

    public TweenPage pageLightBattle;

    public TweenPage pageStore;

    public TweenPage pageStoreItemInfo;

    public TweenPage pageTalent;

    public TweenPage pageUpStarInfo;

    public TweenPage pageActivity;

    public TweenPage pageActivityInfo;

    public TweenPage pageDailyTask;

    public TweenPage pagePicture;

    public TweenPage pageMopUp;

    public TweenPage pageMidas;

    public TweenPage pageLucky;

    public TweenPage pageLuckyPreview;

    public TweenPage pageGetHero;

    public TweenPage pageMidasRoom;

    public TweenPage pageBuyPower;

    public TweenPage pageHunt;

    public TweenPage pageFriends;

    public TweenPage pageStarTrek;

    public TweenPage pageWishRecord;

    public TweenPage pageCreateGuild;

    public TweenPage pageCorrectGuildIcon;

    public TweenPage pageFindGuild;

    public TweenPage pageGuildHall;

    public TweenPage pageHugemoneySendHero;

    public TweenPage pageHugemoneyShowHero;

    public TweenPage pageCorrectSumIcon;

    public TweenPage pageGuildInformation;

    public TweenPage pageCorrectBuildName;

    public TweenPage pageManageMember;

    public TweenPage pageGuildPray;

    public TweenPage pageGetInfo;

    public TweenPage pageFightBoss;

    public TweenPage pageGuildProtossFightRecord;

    public TweenPage pageHeroFeters;

    public TweenPage pageEamilShowGood;

    public TweenPage pageAllStore;

    public TweenPage pageAllActivity;

    public TweenPage pageGetReward;

    public TweenPage pageRewardTitle;

    public TweenPage pageGuildBossReWard;

    public TweenPage pageGuildBossFightPanel;


    public TweenPage pageGuildLog;

    public TweenPage pageGuildRule;

    public TweenPage pageGuildFights;

    public TweenPage pageGuildNHall;

    public TweenPage pageInduigeLogin;

    public TweenPage pageRanking;

    public TweenPage pageGuild;

    public TweenPage pageSmashGoldEgg;

    public TweenPage pageHugemony;

    public TweenPage pageGetGoldEggReward;

    public TweenPage pageHuntRule;

    public TweenPage pageGuildRanking;

    public TweenPage pageGuildProtoss;

    public TweenPage pageHugemoneyFightState;

    public TweenPage pageHugemoenyReward;

    public TweenPage pageHugemoneyTeamResult;

    public TweenPage pageGuildForcastReward;

    public TweenPage pageHugemoneySelect;

    public TweenPage pageHugemoneyOperationTeam;

    public TweenPage pageTuntableReward;

    public TweenPage pageGetRedBag;

    public TweenPage page30GetHero;

    public TweenPage pagePayActivity;

    public TweenPage pageLookInfo;

    public TweenPage pageChat;

    public TweenPage pageStaffLevelUp;

    public TweenPage pageSevenGoodManners;

    public TweenPage pageRedBagManage;

    public TweenPage pageSendRedBag;

    public TweenPage pageBaccarat;

    public TweenPage pageBaccaratRule;

    public TweenPage pageBaccaratRank;

    public TweenPage pageQuickSell;

    public TweenPage page30SignIn;

    public TweenPage pageShowEquipList;

    public TweenPage pageShowBountyInfo;

    public TweenPage pageBountyReward;

    public TweenPage pageMeiZuReward;

    public TweenPage pageIAP;

    public TweenPage pageAllPvp;

    public TweenPage pageGodPvp;

    public TweenPage pageGodPvpFight;

    public TweenPage pageRule;

    public TweenPage pageRob;

    /// <summary>
    /// Set once in Awake from Tools, so later changes to the underlying condition are not picked up
    /// until the manager is created again.
    /// </summary>
    public bool isOpenUpQuality = false;
    public bool isOpenSkillUpLevel = false;

    public TweenPage pageWorldFight;

    public TweenPage pageWorldFightRank;

    public TweenPage pageWorldFightPoint;

    public TweenPage pageWorldFightField;

    public TweenPage pageWorldFightEnd;

    public TweenPage pageWorldBoss;

    public TweenPage pageAuction;

    public TweenPage pageNewFirstPay;

    public TweenPage pageNewGetInfo;

    public TweenPage pageOnlineGift;

    public TweenPage pageModuleOpenReward;

    public TweenPage pageLuckyTurntable;

    public TweenPage pageIntegralLucky;

    public TweenPage pageIntegralStore;

    public TweenPage pageTimeLucky;

    public TweenPage pageLHJ;

    public TweenPage pageResFind;

    public TweenPage pageXuYuanChi;

    public TweenPage pageBaccaratBigReward;

    public TweenPage pageStarDetail;

    public TweenPage pageServerWelfare;

    public TweenPage pageIntegralGift;

    public TweenPage pageConvertStone;

    public TweenPage pageHeroReset;

    public TweenPage pageWorldFightLog;

    public TweenPage pageWash;

    public TweenPage pageClimbTower;

    public TweenPage pageCombineActivity;

    public TweenPage pageTitle;

    public TweenPage pageCombineExchange;

    public bool OpenSeven = false;

    public TweenPage PageSerachTeam;

    public TweenPage pageInvitedTeam;


    /// <summary>
    /// Names of the pages preloaded by LoadPageResource, in load order. HideAllPage walks this
    /// list, and each name in it was added to pageNameDic in the same step, so lookups by these
    /// names cannot miss.
    /// </summary>
    private List<string> pageNameList = new List<string>();

    /// <summary>
    /// Name-to-instance cache shared by LoadPageResource, CreatePage and DelayCreatePage. A name is
    /// created at most once; later Bring calls with the same name reuse the same instance.
    /// </summary>
    private Dictionary<string, TweenPage> pageNameDic = new Dictionary<string, TweenPage>();

    /// <summary>
    /// Set true right before sending a request whose reply opens a page. Start and
    /// CustomAutoReturnPage spin on it, and it is cleared by DelayBringPagePVP, BringPageRob,
    /// BringPageGodPvp and the world-fight-field coroutines.
    /// </summary>
    public bool isWaitPacket = false;


    void Awake()
    {
        // Width over height, cast to float so integer division does not truncate; both branches
        // below set the same 768 manual height.
        float screenAspect = Screen.width / (float)Screen.height;
        if(screenAspect>1.4f)
        {
            root.manualHeight = root.manualHeight = 768;
        }
        else
        {
            root.manualHeight = root.manualHeight = 768;
        }


        // A fresh MainView is created for each manager instance and bound to the NGUI root so
        // pages can read shared sub-contexts such as guildBossReWardContext from it.
        Context = new MainView();
        View.SetContext(Context);
        // These two listeners are removed in OnRelease, so any listener added here needs a
        // matching removal there to avoid calls into a released manager.
        Messenger.AddListener("OnClickBack", OnClickBack);
        Messenger<TweenPage>.AddListener("ClickMask", ClickMask);
        // Must run before anything reads the audio or music preference so those keys exist.
        InitPlayerPrefs();
        isOpenUpQuality = Tools.IsOpenUpQuality();
        isOpenSkillUpLevel = Tools.IsOpenSkillUpLevel();
    }

    /// <summary>
    /// Rebinds the existing Context to the view, for callers that need the binding refreshed
    /// without a new MainView.
    /// </summary>
    public void SetContext()
    {
        View.SetContext(Context);
    }

    /// <summary>
    /// Unregisters exactly the two listeners Awake added after the base release runs.
    /// </summary>
    protected override void OnRelease()
    {
        base.OnRelease();
        Messenger<TweenPage>.RemoveListener("ClickMask", ClickMask);
        Messenger.RemoveListener("OnClickBack", OnClickBack);
    }

    void InitPlayerPrefs()
    {
        //音乐
        if (!PlayerPrefs.HasKey(UserPrefsKey.SystemAudio.ToString()))
        {
            // Writes the default "1" only when the key is missing, so a value the player already
            // chose is never overwritten; Save persists it right away.
            PlayerPrefs.SetString(UserPrefsKey.SystemAudio.ToString(), "1");
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey(UserPrefsKey.SystemMusic.ToString()))
        {
            PlayerPrefs.SetString(UserPrefsKey.SystemMusic.ToString(), "1");
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Lobby start-up sequence run as a coroutine; each step depends on the one before, so the
    /// order of the waits and calls must be kept.
    /// </summary>
    IEnumerator Start()
    {
        isLoadOver = false;
        // Waits one frame at a time until no request with command "1020" is pending, so page
        // loading starts only after that reply is handled.
        while (MonoSingleton<HttpRequestControl>.instance.HasRequestInCmd("1020"))
        {
            yield return null;
        }
        // Loads every listed page and the mission map; returns only when all of them are
        // instantiated and registered.
        yield return StartCoroutine(LoadPageResource());
        loadingProgress = 1;
        // Every preloaded page was deactivated while loading; turning them all back on lets their
        // components run Unity's activation callbacks before any of them is brought in.
        foreach (TweenPage page in pageNameDic.Values)
        {
            page.gameObject.SetActive(true);
        }
        // The teaching system is told the main GUI is open before pages are auto-opened, and the
        // frame yield lets activation finish first.
        MonoSingleton<TeachManager>.instance.MainGUIOpenEvent();
        yield return null;
        // Opens the lobby plus whatever the returning game mode asks for; this may set
        // isWaitPacket and start CustomAutoReturnPage.
        AutoOpenPage();
        MonoSingleton<GameControl>.instance.ResetGameControl();
        yield return null;
        // After one more frame, every preloaded page that is not showing is deactivated again,
        // leaving only the pages AutoOpenPage opened active.
        HideAllPage();
        // Holds here until the page that AutoOpenPage is waiting on clears isWaitPacket.
        while (isWaitPacket)
        {
            yield return null;
        }
        // The argument is true whenever the player came back from some game mode (gameType not
        // None); the loop ends only when HttpRequestControl reports no queued request for that
        // case.
        while (MonoSingleton<HttpRequestControl>.instance.HasRequestInQueue(!(MonoSingleton<GameControl>.instance.gameType == GameType.None)))
        {
            yield return null;
        }
        // Marks loading complete and then broadcasts, so listeners of "LobbyTaskAndSceneEffect"
        // see isLoadOver already true.
        isLoadOver = true;
        Messenger.Broadcast("LobbyTaskAndSceneEffect");
    }
    /// <summary>
    /// Sends request "8011" with isGet 0 only when fetchDays is set and parses below 30; int.Parse
    /// throws if the stored value is not a whole number.
    /// </summary>
    void Open30GetHero()
    {
        // Example: fetchDays "12" gives 12 < 30 and the request is sent; "30" or an empty value
        // sends nothing.
        if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
        {
            Dictionary<string, object> _SendPacket = new Dictionary<string, object>();
            _SendPacket.Add("isGet", 0);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8011", _SendPacket);
        }
    }

    /// <summary>
    /// Chooses which pages to reopen from GameControl.gameType and mainPageKey. Branches that need
    /// server data send a request instead of opening a page directly, and some set isWaitPacket so
    /// Start waits for the reply.
    /// </summary>
    private void AutoOpenPage() //回城需要开启的界面
    {
        // The lobby page is always brought in first so it sits at the bottom of the page stack
        // before any other page opens.
        BringLobbyPage(true);

        // gameType None is a plain entry, not a return from a mode; login pop-ups are handled only
        // here.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.None)
        {
            // The flag is cleared before anything opens, so these pop-ups are shown at most once
            // per FirstInitData lifetime.
            if (MonoSingleton<FirstInitData>.instance.firstEnterGame)
            {
                MonoSingleton<FirstInitData>.instance.firstEnterGame = false;
                Debuger.Log("IsTeach:" + MonoSingleton<TeachManager>.instance.IsInTeach());
                // No login pop-ups are opened while the teaching flow is active.
                if (!MonoSingleton<TeachManager>.instance.IsInTeach())
                {
                    //签到
                    if (DataSingleton<SignIn30DayMgr>.instance.CanGet())
                    {
                        // The 30-day sign-in page opens whenever there is something to claim,
                        // independent of loginPopId below.
                        BringPage30SignIn(true, true);
                    }

                    // loginPopId picks at most one further pop-up; an empty id or any value other
                    // than "1" to "4" opens nothing more.
                    if (!string.IsNullOrEmpty(MonoSingleton<FirstInitData>.instance.loginPopId))
                    {
                        Dictionary<string, object> ht = new Dictionary<string, object>();
                        //先弹出的是30天， 然后是每日回礼， 然后是7/12天， 然后是进战队， 然后是进10级战队
                        switch (MonoSingleton<FirstInitData>.instance.loginPopId)
                        {
                            //30日
                            case "1":
                                // Passes the stored fetchDays string to the page as Dates.
                                BringPage30GetHero(true,DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays));
                                break;
                            //回礼
                            case "2":
                                // The same ht dictionary is filled per case; only the case taken
                                // adds keys, so no key is added twice.
                                ht.Add("isGet", 0);
                                MonoSingleton<HttpRequestControl>.instance.SendRequest("8889", ht);
                                break;
                            //atcivity
                            case "3":
                                // 先弹出那个装备礼包
                                MonoSingleton<MainPageMgr>.instance.BringPageBuyEquip(true);
                                break;
                            // Sends activityId from FirstInitData along with isGet 0.
                            case "4":
                                ht.Add("activityId", MonoSingleton<FirstInitData>.instance.activityId);
                                ht.Add("isGet", 0);
                                MonoSingleton<HttpRequestControl>.instance.SendRequest("8936", ht);
                                Debuger.Log("---------------------------8936-------------------------");
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
        {
            Debug.Log("Page :  " + MonoSingleton<TeachManager>.instance.lastStepId);
            // Only when the last teaching step is "guideCastellan_8" and a teaching step is active
            // is the world fight end page opened directly, without the battle map path.
            if (MonoSingleton<TeachManager>.instance.lastStepId == "guideCastellan_8" && MonoSingleton<TeachManager>.instance.isTeachStep)//结算界面
            {
                MonoSingleton<MainPageMgr>.instance.BringPageWorldFightEndIndependent(true);
            }
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
        {
            // The returning LightFight mode only sends "12301"; no page is opened here.
            MonoSingleton<HttpRequestControl>.instance.SendRequest("12301");
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP)
        {
            // For PVP, mainPageKey is compared by exact equality; any other value, including
            // combined flags, goes to CustomAutoReturnPage instead.
            if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Pvp)
            {
                BringPageAllPvp(true);
                isWaitPacket = true;
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2014");
            }
            else
            {
                // Started by name, so the string must match the coroutine's method name exactly or
                // nothing starts.
                StartCoroutine("CustomAutoReturnPage");
            }
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)
        {
            // Same pattern as PVP with its own key and request "2154"; isWaitPacket stays true
            // until a handler clears it.
            if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.New_Pvp)
            {
                BringPageAllPvp(true);
                isWaitPacket = true;
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2154");
            }
            else
            {
                StartCoroutine("CustomAutoReturnPage");
            }
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.RobShip)//抢伯爵
        {
            // Same pattern again for RobShip, with the activity page as the base and request
            // "2103".
            if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.RobShip)
            {
                BringPageAllActivity(true);
                isWaitPacket = true;
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2103");
            }
            else
            {
                StartCoroutine("CustomAutoReturnPage");
            }

        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Run || MonoSingleton<GameControl>.instance.gameType == GameType.Guard || MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)
        {
            // Activity modes open the activity hub, then the activity page for module type 1 or
            // the star trek page for any other type.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)
            {
                BringPageAllActivity(true);
                if(MonoSingleton<GameControl>.instance.activtyModuleType==1)
                {
                    BringPageActivity(true,MonoSingleton<GameControl>.instance.activtyModuleType);
                }
                else
                {
                    BringPageStarTrek(true);
                }

                // mainPageKey is tested here as bit flags: if the Mission bit is set, or the key
                // is 0, nothing else opens and CustomAutoReturnPage is not started.
                if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Mission) != 0 || MonoSingleton<GameControl>.instance.mainPageKey == 0)
                {
                    return;
                }
            }
            else
            {
                // Non-activity modes reopen the mission page on the mission just played, without
                // the hand hint.
                BringPageMission(true, MonoSingleton<GameControl>.instance.missionId, false);
                if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Mission) != 0 || MonoSingleton<GameControl>.instance.mainPageKey == 0)
                {
                    return;
                }
            }
            //打开精英副本界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.EliteMission) != 0)
            {
                // The flag checks below are independent ifs, so several pages can open in one
                // return when several bits are set.
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageMissionElite");
            }
            //打开噩梦副本界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.NightmareMission) != 0)
            {
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageMissionNightmare");
            }
            //打开活动1界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Activity1) != 0)
            {
                BringPageAllActivity(true);
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageActivity&1");
            }
            //打开活动2界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Activity2) != 0)
            {
                BringPageAllActivity(true);
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageStarTrek");
            }
            //打开pvp界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Pvp) != 0)
            {
                // With the Pvp bit set, the request is sent and isWaitPacket is raised, so
                // CustomAutoReturnPage below waits for the reply's page.
                isWaitPacket = true;
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2014");
            }
            //打开覆盖战界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Hunting) != 0)
            {
                BringPageAllActivity(true);
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageHunt");
            }
            //打开点金战界面
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Midas) != 0)
            {
                BringPageAllActivity(true);
                MonoSingleton<ModuleGuide>.instance.GotoPage("PageMidas");
            }
            //战队招募
            if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Guild) != 0)
            {
                // If guild creation is not yet open, the method returns silently (no tip),
                // skipping both request "7202" and CustomAutoReturnPage.
                if (!IsPageInLevel("PageCreateGuild", false))
                {
                    return;
                }
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7202");
            }
            // Example: returning from Level with mainPageKey = Hero opens the mission page,
            // matches none of the bits above, and CustomAutoReturnPage then brings the hero page
            // on tab 0.
            StartCoroutine("CustomAutoReturnPage");
        }

        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)
        {
            // Midas modes open the activity hub and then route by exact key through
            // BackMidasAndHunting.
            BringPageAllActivity(true);
            BackMidasAndHunting();
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve)
        {
            // Both Lord modes open the PVP hub, set isWaitPacket and send "7305".
            BringPageAllPvp(true);
            isWaitPacket = true;
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7305");
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)
        {
            // Climb tower is reopened through ModuleGuide by page name rather than by a Bring
            // method here.
            MonoSingleton<ModuleGuide>.instance.GotoPage("PageClimbTower");
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp)
        {
            BringPageAllPvp(true);
            isWaitPacket = true;
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7305");
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting)
        {
            BringPageAllActivity(true);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7020");
		}
		else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildBoss)
        {
            // Requests go out only when mainPageKey is exactly GuildBoss.
            if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.GuildBoss)
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7202");
                // The extra requests are sent only while GameControl.GuildOver is empty.
                if (string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.GuildOver))
                {
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("7220");
                    string str = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(MonoSingleton<GameControl>.instance.Fb, DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id), Guild_fbKey.status);
                    // "7222" is sent with the fb id only when the scene status read for this guild
                    // and fb is not "2".
                    if (str != "2")
                    {
                        Dictionary<string, object> _Sendback = new Dictionary<string, object>();
                        _Sendback.Add("fb", MonoSingleton<GameControl>.instance.Fb);
                        MonoSingleton<HttpRequestControl>.instance.SendRequest("7222", _Sendback);
                    }
                }
            }
        }          
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss)
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7202");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7225");
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("11001");
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach)//新手教学
        {
            // Teaching returns open the mission page with no mission id and with the hand hint
            // shown.
            BringPageMission(true, null, true);
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Hero)
        {
            BringHeroPage(true, 0);
        }
    }
    /// <summary>
    /// Opens the pages flagged in mainPageKey once any awaited page has cleared isWaitPacket. Each
    /// flag is a separate if, so several pages can open in the order written.
    /// </summary>
    IEnumerator CustomAutoReturnPage()
    {
        // Without this wait, these pages could open before a page that a pending reply is about to
        // bring in.
        while (isWaitPacket)
        {
            yield return null;
        }
        //打开淬灵界面
        if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Equipment) != 0)
        {
            // Opens on its own default equipment, because BringPageBlacksmith is called with no
            // eid.
            BringPageBlacksmith(true);
        }
        //打开英雄界面
        if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Hero) != 0)
        {
            BringHeroPage(true, 0);
        }
        //打开召唤界面
        if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.BuyPower) != 0)
        {
            BringBuyPower(true);
        }
        //打开技能界面
        if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Skill) != 0)
        {
            BringHeroPage(true, 1);
        }
        //打开天赋界面
        if ((MonoSingleton<GameControl>.instance.mainPageKey & MainPageKey.Talent) != 0)
        {
            // If talents are not open, the coroutine ends without a tip; flags listed after this
            // one would not be checked.
            if (!IsPageInLevel("PageTalent", false))
            {
                yield break;
            }
            BringPageTalent(true, 0);
        }
    }
    /// <summary>
    /// Unlike CustomAutoReturnPage, this compares mainPageKey by exact equality and opens at most
    /// the first match; Hunting only sends "7020".
    /// </summary>
    void BackMidasAndHunting()
    {
        if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Equipment)
        {
            BringPageBlacksmith(true);
        }
        else if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Skill)
        {
            BringHeroPage(true, 1);
        }
        else if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Talent)
        {
            BringPageTalent(true, 0);
        }
        else if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Hero)
        {
            BringHeroPage(true, 0);
        }
        else if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Midas)
        {
            BringPageMidas(true);
        }
        else if (MonoSingleton<GameControl>.instance.mainPageKey == MainPageKey.Hunting)
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7020");
        }
    }

    /// <summary>
    /// 加载页面资源
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadPageResource()
    {
        // The yield defers the work by one frame after Start calls it.
        yield return null;
        loadingProgress = 0;
        // Share of the bar given to the mission map loops: each step adds 0.9 / 80 = 0.01125, so
        // 20 steps cover 0.225.
        float totelProg = 0.9f;

        // The text asset must hold a JSON array of page names; the cast gives null for any other
        // shape.
        TextAsset pageListTextAsset = ResourceManager.instance.Load("JsonTxt/AutoOpenLobbyPageList", typeof(TextAsset), true, true) as TextAsset;
        var pageNames = Json.Deserialize(pageListTextAsset.text) as List<object>;

        yield return null;

        float curProgress = 0;

        // The mission map is built only when no instance is assigned yet; otherwise every map loop
        // is skipped.
        if (!missionMap)
        {
            Debug.Log("111111aaaaaa------------------------GetComponentsInChildren<MissionPoint3D>().lenght=");
            missionMap = Instantiate(MonoSingleton<FirstInitData>.instance.missionMap) as GameObject;
            missionMap.transform.localScale = Vector3.one;
            MissionMapControl mmc = missionMap.GetComponent<MissionMapControl>();
            missionMap.SetActive(false);

            loadingProgress = 0.11125f;
            // 19 slots, filled by the smoke loop below with i from 2 to 20 written to index i - 2,
            // which is 0 to 18.
            mmc.mapFogs = new GameObject[19];
            // Progress example: i = 20 gives 0.11125 + 20 × 0.01125 = 0.33625, which is where the
            // next loop's i = 1 step also lands.
            for (int i = 1; i <= 20; i++)
            {
                GameObject tempMap = ResourceManager.instance.Load("UI/MissionMaps/map_" + i, typeof(GameObject)) as GameObject;
                // The prefab's local position is read before instantiating and reapplied after
                // reparenting, because assigning transform.parent keeps world position, not the
                // authored local offset.
                Vector3 tempPos = tempMap.transform.localPosition;
                tempMap = Instantiate(tempMap) as GameObject;
                // Base map pieces go under the "other" child; FindChild returns null if that child
                // is missing.
                tempMap.transform.parent = missionMap.transform.FindChild("other").transform;
                loadingProgress = 0.11125f + i * totelProg / 80;
                tempMap.transform.localPosition = tempPos;
                yield return null;
            }
            // Loads map_1a to map_19a, then "map_0" + 20 = "map_020" on the last step; progress
            // ends at 0.325 + 0.225 = 0.55.
            for (int i = 1; i <= 20; i++)
            {
                if (i < 20)
                {
                    GameObject tempMapa = ResourceManager.instance.Load("UI/MissionMaps/map_" + i + "a", typeof(GameObject)) as GameObject;
                    Vector3 tempPos = tempMapa.transform.localPosition;
                    tempMapa = Instantiate(tempMapa) as GameObject;
                    tempMapa.transform.parent = missionMap.transform;
                    tempMapa.transform.localPosition = tempPos;
                    loadingProgress = 0.325f + i * totelProg / 80;

                }
                else
                {
                    GameObject tempMapa = ResourceManager.instance.Load("UI/MissionMaps/map_0" + i, typeof(GameObject)) as GameObject;
                    Vector3 tempPos = tempMapa.transform.localPosition;
                    tempMapa = Instantiate(tempMapa) as GameObject;
                    tempMapa.transform.parent = missionMap.transform;
                    tempMapa.transform.localPosition = tempPos;
                    loadingProgress = 0.325f + i * totelProg / 80;

                }
                yield return null;
            }
            // Smoke names get a leading zero below 10: i = 2 loads "smoke02", i = 10 loads
            // "smoke10". Progress runs from 0.5725 up to 0.775.
            for (int i = 2; i <= 20; i++)
            {
                if (i < 10)
                {
                    GameObject tempMapa = ResourceManager.instance.Load("UI/MissionMaps/smoke0" + i, typeof(GameObject)) as GameObject;
                    Vector3 tempPos = tempMapa.transform.localPosition;
                    tempMapa = Instantiate(tempMapa) as GameObject;
                    tempMapa.transform.parent = missionMap.transform;
                    tempMapa.transform.localPosition = tempPos;
                    loadingProgress = 0.55f + i * totelProg / 80;
                    // Example: i = 2 fills mapFogs[0] and i = 20 fills mapFogs[18], so all 19
                    // slots are set.
                    mmc.mapFogs[i - 2] = tempMapa;
                }
                else
                {
                    GameObject tempMapa = ResourceManager.instance.Load("UI/MissionMaps/smoke" + i, typeof(GameObject)) as GameObject;
                    Vector3 tempPos = tempMapa.transform.localPosition;
                    tempMapa = Instantiate(tempMapa) as GameObject;
                    tempMapa.transform.parent = missionMap.transform;
                    tempMapa.transform.localPosition = tempPos;
                    loadingProgress = 0.55f + i * totelProg / 80;
                    mmc.mapFogs[i - 2] = tempMapa;
                }
                yield return null;
            }
            // Star prefabs 1 to 19 are loaded; the i = 20 pass only yields a frame. Progress peaks
            // at 0.775 + 19 × 0.01125 = 0.98875.
            for (int i = 1; i <= 20; i++)
            {
                if (i < 20)
                {
                    GameObject tempMapa = ResourceManager.instance.Load("UI/MissionMaps/missionStars_" + i, typeof(GameObject)) as GameObject;
                    Vector3 tempPos = tempMapa.transform.localPosition;
                    tempMapa = Instantiate(tempMapa) as GameObject;
                    tempMapa.transform.parent = missionMap.transform;
                    tempMapa.transform.localPosition = tempPos;
                    loadingProgress = 0.77500004f + i * totelProg / 80;
                }
                yield return null;
            }

        }
        Debug.Log("111111bbbbbb------------------------GetComponentsInChildren<MissionPoint3D>().lenght=");

        Debuger.Log("begin - DelayNew " + Time.realtimeSinceStartup);
        // Each listed name is loaded, instantiated, its bundle unloaded, placed by name, and
        // registered if it has a TweenPage.
        for (int i = 0; i < pageNames.Count; i++)
        {
            // Appending string.Empty turns the deserialized object into its string form.
            string pageName = pageNames[i] + string.Empty;
            float beginTIme = Time.realtimeSinceStartup;
            GameObject pageObjPrefab = null;
            // "WorldNew" is not loaded asynchronously: FirstInitData's prefab is used when set,
            // otherwise it is loaded synchronously.
            if (pageName != "WorldNew")
            {
                AysnResource aysnResource = ResourceManager.instance.LoadAysnc("UI/" + pageName, typeof(GameObject));
                Debuger.Log(string.Format("begin - load {0} - {1}", pageName, Time.realtimeSinceStartup));
                // Yields until the async load finishes, adding 0.01 to progress per frame waited,
                // so a long load can push the value past 1 until Start resets it.
                while (!aysnResource.isDone)
                {
                    yield return null;
                    loadingProgress += .01f;
                }
                Debuger.Log(string.Format("end - load {0} - {1}", pageName, Time.realtimeSinceStartup));
                pageObjPrefab = aysnResource.asset as GameObject;
            }
            else if (MonoSingleton<FirstInitData>.instance.worldNew)
            {
                pageObjPrefab = MonoSingleton<FirstInitData>.instance.worldNew;
            }
            else
            {
                pageObjPrefab = ResourceManager.instance.Load("UI/" + pageName, typeof(GameObject)) as GameObject;
            }
            if (pageObjPrefab == null)
            {
                Debuger.LogError("Page isn't in UI/Page, page name:" + pageName);
            }
            GameObject pageObj = Instantiate(pageObjPrefab) as GameObject;

            // The bundle is unloaded right after instantiating, so later instances of this page
            // must come from the cached object, not a fresh load.
            AssetBundleLoadMgr.instance.Unload("UI/" + pageName);
            
            // The instance takes the prefab's name, so the checks below match the prefab name
            // while the dictionary key stays the listed name.
            pageObj.name = pageObjPrefab.name;
            // The mission and battle maps found in the list replace the fields and stay inactive
            // until a page turns them on.
            if (pageObj.name == "missionMap")
            {
                missionMap = pageObj;
                pageObj.SetActive(false);
            }
            else if (pageObj.name == "BattleMap")
            {
                battleMap = pageObj;
                pageObj.SetActive(false);
            }
            else if (pageObj.name == "WorldNew")
            {
                worldNew = pageObj;
            }
            else
            {
                // Ordinary pages are parented under this manager at unit scale, parked at y = 5000
                // and deactivated until Start turns them on again.
                pageObj.transform.parent = transform;
                pageObj.transform.localScale = Vector3.one;
                pageObj.transform.localPosition = new Vector3(0, 5000, 0);
                pageObj.SetActive(false);
            }
            // Objects without a TweenPage, such as the maps, are not registered; Dictionary.Add
            // throws if the list repeats a name.
            TweenPage tweenPage = pageObj.GetComponent<TweenPage>();
            if (tweenPage != null)
            {
                pageNameList.Add(pageName);
                pageNameDic.Add(pageName, tweenPage);
            }
        }

        Debuger.Log("-------load over-------");
    }


    #region "打开页面"

    /// <summary>
    /// Bring methods follow one shape: CreatePage resolves the instance into the ref field, values
    /// are set on the concrete page type so it can read them when shown, then BringPage opens for
    /// true or closes for false. The cast needs the prefab's TweenPage to be a PageMopUp.
    /// </summary>
    public void BringMopUpPage(bool isIn, int mopUpMissionID = 0, int maxMopUpAmount = 0)
    {
        CreatePage(ref pageMopUp, "PageMopUp");
        PageMopUp _PageMopUp = pageMopUp as PageMopUp;
        _PageMopUp.mopUpMissionID = mopUpMissionID;
        _PageMopUp.maxMopUpAmount = maxMopUpAmount;
        BringPage(pageMopUp, isIn);
    }

    public void BringPageStarTrek(bool isIn)
    {
        CreatePage(ref pageStarTrek, "PageStarTrek");
        BringPage(pageStarTrek, isIn);
    }

    public void BringPageWishRecord(bool isIn)
    {
        CreatePage(ref pageWishRecord, "PageWishRecord");
        BringPage(pageWishRecord, isIn);
    }

    public void BringPageGuildFight(bool isIn)
    {
        // The lookup key is "pageGuildFight", so this page is cached separately from any entry
        // named "PageGuildFight".
        CreatePage(ref pageGuildFights, "pageGuildFight");
        BringPage(pageGuildFights, isIn);
    }

    /// <summary>
    /// activityId defaults to "90100" when the caller gives none.
    /// </summary>
    public void BringPageStarDetail(bool isIn, string activityId = "90100")//星级关卡
    {
        CreatePage(ref pageStarDetail, "PageStarDetail");
        PageStarDetail _PageStarDetail = pageStarDetail as PageStarDetail;
        _PageStarDetail.activityId = activityId;
        BringPage(pageStarDetail, isIn);
    }

    public void BringPageBuyEquip(bool isIn)
    {
        CreatePage(ref pageBuyEquip, "PageBuyEquip");
        BringPage(pageBuyEquip, isIn);
    }

    public void BringPageNodeBreakSuccess(bool isIn)
    {
        CreatePage(ref pageNodeBreakSuccess, "PageNodeBreakSuccess");
        BringPage(pageNodeBreakSuccess, isIn);
    }

    public void BringPageMeiZuReward(bool isIn)
    {
        CreatePage(ref pageMeiZuReward, "PageMeiZuReward");
        BringPage(pageMeiZuReward, isIn);
    }

    public void BringPageBaccaratRule(bool isIn, string RuleTitle, string RuleContent)
    {
        CreatePage(ref pageBaccaratRule, "PageBaccaratRule");
        PageBaccaratRule _PageBaccaratRule = pageBaccaratRule as PageBaccaratRule;
        _PageBaccaratRule.RuleTitle = RuleTitle;
        _PageBaccaratRule.RuleContent = RuleContent;
        BringPage(pageBaccaratRule, isIn);
    }

    public void BringPageBaccaratRank(bool isIn)
    {
        CreatePage(ref pageBaccaratRank, "PageBaccaratRank");
        BringPage(pageBaccaratRank, isIn);
    }

    public void BringPageSendRedBag(bool isIn, string RedBagType = "0")
    {
        CreatePage(ref pageSendRedBag, "PageSendRedBag");
        PageSendRedBag _PageSendRedBag = pageSendRedBag as PageSendRedBag;
        _PageSendRedBag.RedBagType = RedBagType;
        BringPage(pageSendRedBag, isIn);
    }

    /// <summary>
    /// bagIndex defaults to "14" and is handed to the page unchanged.
    /// </summary>
    public void BringPageTuntableReward(bool isIn, string bagIndex = "14")
    {
        CreatePage(ref pageTuntableReward, "PageTuntableReward");
        PageTuntableReward _TuntableReward = pageTuntableReward as PageTuntableReward;
        _TuntableReward.bagIndex = bagIndex;
        BringPage(pageTuntableReward, isIn);
    }

    public void BringPageBaccaratBigReward(bool isIn, string prenct)
    {
        CreatePage(ref pageBaccaratBigReward, "PageBaccaratBigReward");
        PageBaccaratBigReward _BaccaratBigReward = pageBaccaratBigReward as PageBaccaratBigReward;
        _BaccaratBigReward.prencet = prenct;
        BringPage(pageBaccaratBigReward, isIn);
    }

    public void BringPageSelectHeroStone(bool isIn)
    {
        CreatePage(ref pageSelectHeroStone, "PageSelectHeroStone");
        BringPage(pageSelectHeroStone, isIn);
    }

    public void BringPageSevenGoodManners(bool isIn, string FunctionId = "1", string ReachDay = "1")
    {
        CreatePage(ref pageSevenGoodManners, "PageSevenGoodManners");
        PageSevenGoodManners _PageSevenGoodManners = pageSevenGoodManners as PageSevenGoodManners;
        _PageSevenGoodManners.FunctionID = FunctionId;
        _PageSevenGoodManners.ReachDay = ReachDay;
        BringPage(pageSevenGoodManners, isIn);
    }

    public void BringPageRedBagManage(bool isIn)
    {
        CreatePage(ref pageRedBagManage, "PageRedBagManage");
        BringPage(pageRedBagManage, isIn);
    }

    public void BringPageGetGoldEggReward(bool isIn)
    {
        CreatePage(ref pageGetGoldEggReward, "PageGetGoldEggReward");
        BringPage(pageGetGoldEggReward, isIn);
    }

    public void BringPageStaffLevelUp(bool isIn)
    {
        CreatePage(ref pageStaffLevelUp, "PageStaffLevelUp");
        BringPage(pageStaffLevelUp, isIn);
    }

    public void BringPageGetRedBag(bool isIn)
    {
        CreatePage(ref pageGetRedBag, "PageGetRedBag");
        BringPage(pageGetRedBag, isIn);
    }

    public void BringPageSmashGoldEgg(bool isIn)
    {
        CreatePage(ref pageSmashGoldEgg, "PageSmashGoldEgg");
        BringPage(pageSmashGoldEgg, isIn);
    }

    public void BringPageLuckyTurntable(bool isIn)
    {
        CreatePage(ref pageLuckyTurntable, "PageLuckyTurntable");
        BringPage(pageLuckyTurntable, isIn);
    }

    public void BringPageGuildProtoss(bool isIn)
    {
        CreatePage(ref pageGuildProtoss, "PageGuildProtoss");
        BringPage(pageGuildProtoss, isIn);
    }

    public void BringPageCorrectSumIcon(bool isIn)
    {
        CreatePage(ref pageCorrectSumIcon, "PageCorrectSumIcon");
        BringPage(pageCorrectSumIcon, isIn);
    }

    public void BringPageGuildProtossFightRecord(bool isIn)
    {
        CreatePage(ref pageGuildProtossFightRecord, "pageGuildProtossFightRecord");
        BringPage(pageGuildProtossFightRecord, isIn);
    }

    public void BringLuckyPage(bool isIn)
    {
        CreatePage(ref pageLucky, "PageLucky");
        BringPage(pageLucky, isIn);
    }

    public void BringPageGuildRanking(bool isIn)
    {
        CreatePage(ref pageGuildRanking, "PageGuildRanking");
        BringPage(pageGuildRanking, isIn);
    }

    public void BringPageHugemoneyFightState(bool isIn)
    {
        CreatePage(ref pageHugemoneyFightState, "PageHugemoneyFightState");
        BringPage(pageHugemoneyFightState, isIn);
    }
    public void BringPageInduigeLogin(bool isIn)
    {
        CreatePage(ref pageInduigeLogin, "PageInduigeLogin");
        BringPage(pageInduigeLogin, isIn);
    }

    /// <summary>
    /// The HeroID is set before bringing, so it is also written when the page is being closed.
    /// </summary>
    public void BringPageHeroFeters(bool isIn, string HeroID)
    {
        CreatePage(ref pageHeroFeters, "pageHeroFeters");
        ((PageHeroFeters)pageHeroFeters).HeroID = HeroID;
        BringPage(pageHeroFeters, isIn);
    }

    public void BringPageHugemoenyReward(bool isIn)
    {
        CreatePage(ref pageHugemoenyReward, "PageHugemoenyReward");
        BringPage(pageHugemoenyReward, isIn);
    }

    public void BringPageGuildForcastReward(bool isIn)
    {
        CreatePage(ref pageGuildForcastReward, "PageGuildForcastReward");
        BringPage(pageGuildForcastReward, isIn);
    }

    public void BringPageHugemoneySelect(bool isIn, string RankingID)
    {
        CreatePage(ref pageHugemoneySelect, "PageHugemoneySelect");
        ((PageHugemoneySelect)pageHugemoneySelect).RangkingID = RankingID;
        BringPage(pageHugemoneySelect, isIn);
    }

    public void BringPageHugemoneySendHero(bool isIn)
    {
        CreatePage(ref pageHugemoneySendHero, "PageHugemoneySendHero");
        BringPage(pageHugemoneySendHero, isIn);
    }

    public void BringPageHugemoneyShowHero(bool isIn)
    {
        CreatePage(ref pageHugemoneyShowHero, "PageHugemoneyShowHero");
        BringPage(pageHugemoneyShowHero, isIn);
    }

    public void BringPageHugemoneyOperationTeam(bool isIn, string RankingID)
    {
        CreatePage(ref pageHugemoneyOperationTeam, "PageHugemoneyOperationTeam");
        ((PageHugemoneyOperationTeam)pageHugemoneyOperationTeam).RankingID = RankingID;
        Debuger.Log("RankingID=" + RankingID);
        BringPage(pageHugemoneyOperationTeam, isIn);
    }

    public void BringPageHugemoneyTeamResult(bool isIn, string Fid = "")
    {
        CreatePage(ref pageHugemoneyTeamResult, "PageHugemoneyTeamResult");
        ((PageHugemoneyTeamResult)pageHugemoneyTeamResult).Fid = Fid;
        BringPage(pageHugemoneyTeamResult, isIn);
    }

    /// <summary>
    /// Opening a shown page refreshes it instead of bringing it again, which avoids replaying its
    /// open transition and restacking.
    /// </summary>
    public void BringPageRanking(bool isIn, string Types = "")
    {
        CreatePage(ref pageRanking, "PageRanking");
        // IsShow is read before Types is changed, so the three checks below see the state from
        // before this call.
        bool islgoin = ((PageRanking)pageRanking).IsShow;
        ((PageRanking)pageRanking).Types = Types;
        // Example: isIn true and not shown opens the page; isIn true and shown calls
        // Refresh(Types); isIn false always goes to BringPage.
        if (isIn && !islgoin)
        {
            BringPage(pageRanking, isIn);
        }
        if (!isIn)
        {
            BringPage(pageRanking, isIn);
        }
        if (isIn && islgoin)//如果已经是打开的情况下
        {
            ((PageRanking)pageRanking).Refresh(Types);
        }
    }

    /// <summary>
    /// Shares the PageGetHero instance with BringGetSkinPage; getRoleType tells the page which set
    /// of fields to use.
    /// </summary>
    public void BringGetHeroPage(bool isIn, string heroID = "", int state = 0, string starLv = "", string soulNum = "")
    {
        CreatePage(ref pageGetHero, "PageGetHero");
        PageGetHero _PageGetHero = pageGetHero as PageGetHero;
        _PageGetHero.heroID = heroID;
        _PageGetHero.state = state;
        _PageGetHero.starLv = starLv;
        _PageGetHero.soulNum = soulNum;
        _PageGetHero.getRoleType = GetRoleType.Hero;
        BringPage(pageGetHero, isIn);
    }

    /// <summary>
    /// Sets the skin fields and role type Skin on the same instance; heroID and state overwrite
    /// whatever a hero call left.
    /// </summary>
    public void BringGetSkinPage(bool isIn, string heroID = "", string SkinCid = "", int state = 0, string diamond = "")
    {
        CreatePage(ref pageGetHero, "PageGetHero");
        PageGetHero _PageGetHero = pageGetHero as PageGetHero;
        _PageGetHero.getRoleType = GetRoleType.Skin;
        _PageGetHero.heroID = heroID;
        _PageGetHero.skinCid = SkinCid;
        _PageGetHero.state = state;
        _PageGetHero.skinToDiamand = diamond;
        BringPage(pageGetHero, isIn);
    }

    public void BringPage30GetHero(bool isIn, string Dates = "")
    {
        CreatePage(ref page30GetHero, "Page30GetHero");
        ((Page30GetHero)page30GetHero).Dates = Dates;
        BringPage(page30GetHero, isIn);
    }

    public void BringLuckyPreviewPage(bool isIn, string previewTex = "")
    {
        CreatePage(ref pageLuckyPreview, "PageLuckyPreview");
        PageLuckyPreview _PageLuckyPreview = pageLuckyPreview as PageLuckyPreview;
        _PageLuckyPreview.previewTex = previewTex;
        BringPage(pageLuckyPreview, isIn);
    }
    public void BringPageHuntRule(bool isIn)
    {
        CreatePage(ref pageHuntRule, "PageHuntRule");
        BringPage(pageHuntRule, isIn);
    }

    public void BringBuyPower(bool isIn)
    {
        CreatePage(ref pageBuyPower, "PageBuyPower");
        BringPage(pageBuyPower, isIn);
    }

    /// <summary>
    /// Opens asynchronously, so the page is not yet in pageList when this returns.
    /// </summary>
    public void BringHeroPage(bool isIn, int selectCtn = 0, string hid = "")
    {
        StartCoroutine(DelayBringHeroPage(isIn, selectCtn, hid));
    }

    /// <summary>
    /// Waits for DelayCreatePage, which may load the prefab behind a loading page, and then reads
    /// the instance it registered.
    /// </summary>
    IEnumerator DelayBringHeroPage(bool isIn, int selectCtn, string hid)
    {
        yield return StartCoroutine(DelayCreatePage("PageHero"));
        // The direct indexer relies on DelayCreatePage having added "PageHero"; a missing key
        // would throw here.
        pageHero = pageNameDic["PageHero"];
        PageHero ph = pageHero as PageHero;
        ph.selectShow = selectCtn;
        ph.defaultHid = hid;
        BringPage(pageHero, isIn);
    }

    public void BringPageOtherHero(bool isIn, string hid)
    {
        CreatePage(ref pageOtherHero, "PageOtherHero");
        PageOtherHero _PageOtherHero = pageOtherHero as PageOtherHero;
        // The other player's uid is looked up from PvpUserRolesMgr by the hero id and passed on
        // with that id.
        _PageOtherHero.PvpUid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.uid.ToString());
        _PageOtherHero.CurHid = hid;
        BringPage(pageOtherHero, isIn);
    }

    public void BringHeroDetailPage(bool isIn)
    {
        CreatePage(ref pageHeroDetail, "PageHeroDetail");
        BringPage(pageHeroDetail, isIn);
    }

    public void BringEquipPage(bool isIn, bool isPvp = false)
    {
        CreatePage(ref pageEquip, "PageEquip");
        ((PageEquip)pageEquip).isPvp = isPvp;
        BringPage(pageEquip, isIn);
    }

    public void BringFetersAttriPage(bool isIn, string CurHeroId, bool isShowLockUi)//羁绊为解锁情况下的属性加成说明
    {
        CreatePage(ref pageFetersAttri, "PageFetersAttri");
        ((PageFetersAttri)pageFetersAttri).CurHeroId = CurHeroId;
        ((PageFetersAttri)pageFetersAttri).isShowLockUi = isShowLockUi;
        BringPage(pageFetersAttri, isIn);
    }

    /// <summary>
    /// Private so that only the start-up flow in AutoOpenPage opens the lobby through this path.
    /// </summary>
    void BringLobbyPage(bool isIn)
    {
        CreatePage(ref pageLobby, "PageLobby");

        BringPage(pageLobby, isIn);
    }

    public void BringpageProtossRule(bool isIn)
    {
        CreatePage(ref pageProtossRule, "PageProtossRule");
        BringPage(pageProtossRule, isIn);
    }

    public void BringPageGuildRule(bool isIn)
    {
        CreatePage(ref pageGuildRule, "PageGuildRule");
        BringPage(pageGuildRule, isIn);
    }

    public void BringPageGuildNHall(bool isIn)
    {
        CreatePage(ref pageGuildNHall, "PageGuildNHall");
        BringPage(pageGuildNHall, isIn);
    }

    public void BringPageGuild(bool isIn)
    {
        CreatePage(ref pageGuild, "PageGuild");
        BringPage(pageGuild, isIn);
    }
    public void BringpageHugemony(bool isIn)
    {
        CreatePage(ref pageHugemony, "PageHugemony");
        BringPage(pageHugemony, isIn);
    }

    /// <summary>
    /// Toggles the lobby panel's rendering without any bring transition; pageLobby must already
    /// exist, which AutoOpenPage ensures.
    /// </summary>
    public void ShowLobbyPage(bool isShow)
    {
        pageLobby.Panel.enabled = isShow;
    }

    public void BringHeroPreviewPage(bool isIn)
    {
        CreatePage(ref pageHeroPreview, "PageLobby");

        BringPage(pageHeroPreview, isIn);
    }


    public void BringDailyTaskPage(bool isIn, int isTask = 1)
    {
        CreatePage(ref pageDailyTask, "PageDailyTask");
        ((PageDailyTask)pageDailyTask).isTask = isTask;
        BringPage(pageDailyTask, isIn);
    }

    /// <summary>
    /// Store tab defaults to Diamond when the caller passes none.
    /// </summary>
    public void BringStorePage(bool isIn, StoreType curType = StoreType.Diamond)
    {
        CreatePage(ref pageStore, "PageStore");
        PageStore _PageStore = pageStore as PageStore;
        _PageStore.curType = curType;
        BringPage(pageStore, isIn);
    }

    public void BringPageSettingSystem(bool isIn)
    {
        CreatePage(ref pageSettingSystem, "PageSettingSystem");
        BringPage(pageSettingSystem, isIn);
    }

    /// <summary>
    /// Every option is copied onto the page, including a null context when none is given.
    /// </summary>
    public void BringStoreItemInfoPage(bool isIn, StoreItemCtx StoreItemCtx = null, StoreType curType = StoreType.Diamond, bool isIntegral = false, bool showBuy = true)
    {
        CreatePage(ref pageStoreItemInfo, "PageStoreItemInfo");
        PageStoreItemInfo _PageStoreItemInfo = pageStoreItemInfo as PageStoreItemInfo;
        _PageStoreItemInfo.StoreItemContext = StoreItemCtx;
        _PageStoreItemInfo.curType = curType;
        _PageStoreItemInfo.isIntegral = isIntegral;
        _PageStoreItemInfo.showBuy = showBuy;
        BringPage(pageStoreItemInfo, isIn);
    }
    public void BringUpStarInfoPage(bool isIn, PageHeroContext hero)
    {
        CreatePage(ref pageUpStarInfo, "PageUpStarInfo");
        ((PageUpStarInfo)pageUpStarInfo).heroContext = hero;
        BringPage(pageUpStarInfo, isIn);
    }

    public void BringPageGuildPray(bool isIn)
    {
        CreatePage(ref pageGuildPray, "PageGuildPray");
        BringPage(pageGuildPray, isIn);
    }

    public void BringPageFightBoss(bool isIn)
    {
        CreatePage(ref pageFightBoss, "PageFightBoss");
        BringPage(pageFightBoss, isIn);
    }

    public void BringPageGuildLog(bool isIn)
    {
        CreatePage(ref pageGuildLog, "PageGuildLog");
        BringPage(pageGuildLog, isIn);
    }

    public void BringPageGuildBossReWard(bool isIn)
    {
        CreatePage(ref pageGuildBossReWard, "PageGuildBossReWard");
        BringPage(pageGuildBossReWard, isIn);
        // SceneID is written into the shared context after BringPage, taken from the Guild_fbMgr
        // cid value.
        Context.guildBossReWardContext.SceneID = DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid);
    }

    public void BringPageGuildBossFightPanel(bool isIn)
    {
        CreatePage(ref pageGuildBossFightPanel, "PageGuildBossFightPanel");
        BringPage(pageGuildBossFightPanel, isIn);
    }


    public void BringHeroChangePage(bool isIn, PosType posType = PosType.None)
    {
        CreatePage(ref pageHeroChange, "PageHeroChange");

        // posType is set only when opening; a close leaves the previous value on the page.
        if (isIn)
        {
            PageHeroChange p = pageHeroChange.GetComponent<PageHeroChange>();
            p.posType = posType;
        }
        BringPage(pageHeroChange, isIn);
    }

    public void BringBagPage(bool isIn)
    {
        CreatePage(ref pageBag, "PageBag");
        BringPage(pageBag, isIn);
    }

    public void BringPicturePage(bool isIn)
    {
        CreatePage(ref pagePicture, "PagePicture");
        ((PagePicture)pagePicture).state = pagePictureType;
        BringPage(pagePicture, isIn);
    }

    /// <summary>
    /// Holds the state requested by RequestBringPicturePage until BringPicturePage copies it onto
    /// the page; not serialized by Unity.
    /// </summary>
    [System.NonSerialized]
    public int pagePictureType = 0;

    /// <summary>
    /// Stores the wanted state first and then sends "2033", so BringPicturePage has the state to
    /// read when it runs.
    /// </summary>
    public void RequestBringPicturePage(int state)
    {
        pagePictureType = state;
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2033");
    }

    public void BringQualityPage(bool isIn, int level = 1)
    {
        CreatePage(ref pageQuality, "PageQuality");
        BringPage(pageQuality, isIn);
    }

    public void BringPageWash(bool isIn)
    {
        CreatePage(ref pageWash, "PageWash");
        BringPage(pageWash, isIn);
    }

    /// <summary>
    /// posType and targetPage are set only when opening.
    /// </summary>
    public void BringBottomPage(bool isIn, TweenPage targetPage, PosType posType = PosType.None)
    {
        CreatePage(ref pageBottom, "PageBottom");

        if (isIn)
        {
            PageBottom p = pageBottom as PageBottom;
            p.posType = posType;
            p.targetPage = targetPage;
        }
        // Calls the page's own Bring, not this class's BringPage, so no z restacking, top bar,
        // mask or lower-page notices happen for the bottom bar.
        pageBottom.Bring(isIn);
    }

    public void BringUpLevelPage(bool isIn)
    {
        CreatePage(ref pageUpLevel, "PageUpLevel");
        BringPage(pageUpLevel, isIn);
    }

    /// <summary>
    /// LevelId and ActivityId are assigned only when opening, so a close keeps the last values.
    /// </summary>
    public void BringPagePveTeam(bool isIn, string LevelId = "", string ActivityId = "")
    {
        CreatePage(ref pagePveTeam, "PagePveTeam");
        if (isIn)
        {
            PagePveTeam p = pagePveTeam as PagePveTeam;
            p.LevelId = LevelId;
            p.ActivityId = ActivityId;
        }

        BringPage(pagePveTeam, isIn);
    }

    public void BringPageSummonerInformation(bool isIn)
    {
        CreatePage(ref pageSummonerInformation, "PageSummonerInformation");
        // Also goes straight to the page's Bring, bypassing the BringPage override, so reopening
        // it from BringPage does not loop.
        pageSummonerInformation.Bring(isIn);
    }

    public void BringPagePurchaseGoldCoin(bool isIn)
    {
        CreatePage(ref pagePurchaseGoldCoin, "PagePurchaseGoldCoin");
        BringPage(pagePurchaseGoldCoin, isIn);
    }


    public void BringPageSummonweDetail(bool isIn)
    {
        CreatePage(ref pageSummonweDetail, "PageSummonerDetail");
        BringPage(pageSummonweDetail, isIn);
    }

    public void BringPageDiamondExchange(bool isIn)
    {
        CreatePage(ref pageDiamondExchange, "PageDiamondExchange");
        BringPage(pageDiamondExchange, isIn);
    }

    public void BringPageCorrectSummonerIcon(bool isIn)
    {
        CreatePage(ref pageCorrectSummonerIcon, "PageCorrectSummonerIcon");
        BringPage(pageCorrectSummonerIcon, isIn);
    }

    public void BringPageCorrectSummonerName(bool isIn)
    {
        CreatePage(ref pageCorrectSummonerName, "PageCorrectSummonerName");
        BringPage(pageCorrectSummonerName, isIn);
    }

    public void BringPageEamilShowGood(bool isIn)
    {
        CreatePage(ref pageEamilShowGood, "PageEamilShowGood");
        BringPage(pageEamilShowGood, isIn);
    }

    public void BringPageEmail(bool isIn)
    {
        CreatePage(ref pageEmail, "PageEmail");
        BringPage(pageEmail, isIn);
    }

    public void BringPageCombineActivity(bool isIn)
    {
        CreatePage(ref pageCombineActivity, "PageCombineActivity");
        BringPage(pageCombineActivity, isIn);
    }

    public void BringPageCombineExchange(bool isIn)
    {
        CreatePage(ref pageCombineExchange, "PageCombineExchange");
        BringPage(pageCombineExchange, isIn);
    }

    public void BringPageEmailContent(bool isIn)
    {
        CreatePage(ref pageEamilContent, "PageEamilContent");
        BringPage(pageEamilContent, isIn);
    }

    public void BringpageExchangeCode(bool isIn)
    {
        CreatePage(ref pageExchangeCode, "PageExchangeCode");
        BringPage(pageExchangeCode, isIn);
    }

    public void BringPvpTeamPage(bool isIn, PosType posType, bool isAttack = false)
    {
        CreatePage(ref pvpTeamPage, "PagePvpTeam");
        PagePvpTeam ppt = pvpTeamPage as PagePvpTeam;
        ppt.posType = posType;
        BringPage(pvpTeamPage, isIn);
    }

    /// <summary>
    /// Creates the PVP page asynchronously, opens it, then clears isWaitPacket so Start or
    /// CustomAutoReturnPage waiting on it can continue.
    /// </summary>
    IEnumerator DelayBringPagePVP(bool isIn)
    {
        yield return StartCoroutine(DelayCreatePage("PagePvp"));
        pagePvp = pageNameDic["PagePvp"];
        PagePvp page = pageNameDic["PagePvp"] as PagePvp;
        BringPage(page, isIn);
        isWaitPacket = false;
    }

    /// <summary>
    /// The module-level gate (with tip) runs only for opening; closing always reaches the
    /// coroutine.
    /// </summary>
    public void BringPvpPage(bool isIn)
    {
        if (isIn)
        {
            string s = "PagePvp";
            if (!PreBringPage(s))
            {
                return;
            }
        }
        StartCoroutine(DelayBringPagePVP(isIn));
    }

    /// <summary>
    /// gameType, enemyUid, posType and ProtossType are all stored before bringing, whether opening
    /// or closing.
    /// </summary>
    public void BringPvpFightPage(bool isIn, PosType posType, GameType gameType, string enemyUid, string ProtossType = "0")
    {
        CreatePage(ref pvpFightPage, "PagePvpFight");
        PagePvpFight ppf = pvpFightPage as PagePvpFight;
        ppf.gameType = gameType;
        ppf.enemyUid = enemyUid;
        ppf.posType = posType;
        ppf.ProtossType = ProtossType;
        BringPage(pvpFightPage, isIn);
    }

    public void BringLeaderboardPage(bool isIn)
    {
        CreatePage(ref leaderboardPage, "PageLeaderboard");
        BringPage(leaderboardPage, isIn);
    }

    public void BringMissionInfoPage(bool isIn, string missionId)
    {
        CreatePage(ref missionInfoPage, "PageMissionInfo");
        ((PageMissionInfo)missionInfoPage).missionId = missionId;
        BringPage(missionInfoPage, isIn);
    }

    public void BringItemInfoPage(bool isIn, BagItemContext bagItemCtx)
    {
        CreatePage(ref itemInfoPage, "PageItemInfo");
        ((PageItemInfo)itemInfoPage).bagItemCtx = bagItemCtx;
        BringPage(itemInfoPage, isIn);
    }

    public void BringItemSellPage(bool isIn, BagItemContext bagItemCtx)
    {
        CreatePage(ref itemSellPage, "PageItemSell");
        ((PageItemSell)itemSellPage).bagItemCtx = bagItemCtx;
        BringPage(itemSellPage, isIn);
    }

    public void BringPageStarUpSuccess(bool isIn)
    {
        CreatePage(ref starUpSuccessPage, "PageStarUpSuccess");
        BringPage(starUpSuccessPage, isIn);
    }

    public void BringPageQualityUpSuccess(bool isIn, string typeUpPoint = "0")
    {
        CreatePage(ref pageQualityUpSuccess, "PageQualityUpSuccess");
        PageQualityUpSuccess _PageQualityUpSuccess = pageQualityUpSuccess as PageQualityUpSuccess;
        _PageQualityUpSuccess.typeUpPoint = typeUpPoint;
        BringPage(pageQualityUpSuccess, isIn);
    }

    /// <summary>
    /// Datas is replaced by the given list, null included.
    /// </summary>
    public void BringPageshowWishReward(bool isIn, List<object> dics = null)
    {
        CreatePage(ref pageshowWishReward, "PageshowWishReward");
        PageshowWishReward _PageshowWishReward = pageshowWishReward as PageshowWishReward;
        _PageshowWishReward.Datas = dics;
        BringPage(pageshowWishReward, isIn);
    }

    /// <summary>
    /// Clears isWaitPacket after bringing, releasing any coroutine waiting for this page.
    /// </summary>
    public void BringPageRob(bool isIn)
    {
        CreatePage(ref pageRob, "PageRob");
        BringPage(pageRob, isIn);
        isWaitPacket = false;
    }
    public void BringPageNewGetInfo(bool isIn, string cid = "", bool onlyGet = false)
    {
        // The gate uses the "PageGetInfo" module config and applies for closing as well, so a
        // closed module blocks both directions.
        if (!IsPageInLevel("PageGetInfo"))
        {
            return;
        }
        CreatePage(ref pageNewGetInfo, "PageNewGetInfo");
        PageNewGetInfo _PageNewGetInfo = pageNewGetInfo as PageNewGetInfo;
        _PageNewGetInfo.cid = cid;
        _PageNewGetInfo.onlyGet = onlyGet;
        BringPage(pageNewGetInfo, isIn);
    }


    /// <summary>
    /// Opening is asynchronous; the mission page is set up inside DelayBringPageMission.
    /// </summary>
    public void BringPageMission(bool isIn, string missionId = null, bool isShowHand = true)
    {
        StartCoroutine(DelayBringPageMission(isIn, missionId, isShowHand));
    }

    /// <summary>
    /// Opens or closes the mission page, activates and sets up the mission map on first use, and
    /// hides every other page while the mission page is open.
    /// </summary>
    IEnumerator DelayBringPageMission(bool isIn, string missionId, bool isShowHand)
    {
        // The mission type is worked out even for a null id and stored on the page below.
        MissionType mt = Tools.GetMissionType(missionId);
        if (isIn && !string.IsNullOrEmpty(missionId))
        {
            bool isElite = Tools.IsMissionElite(missionId);
            string pageName = "PageMission";
            // The page name picked by mission type is only used for the gate; the page actually
            // created is always "PageMission".
            if (mt == MissionType.Elite)
            {
                pageName = "PageMissionElite";
            }
            else if (mt == MissionType.Nightmare)
            {
                pageName = "PageMissionNightmare";
            }

            // A failed gate ends the coroutine before anything is hidden or shown.
            if (!PreBringPage(pageName))
            {
                yield break;
            }
        }
        // Map setup runs once, on first activation; later calls find the map active and skip it.
        if (!missionMap.activeSelf)
        {
            missionMap.SetActive(true);
            MissionMapControl mmc = missionMap.GetComponent<MissionMapControl>();
            mmc.InitAwakes();
            // Each mission point gets the full set of star components found under the map.
            MissionPoint3D[] mps = NguiUtils.GetComponentsInChildrenAs<MissionPoint3D>(missionMap);
            for (int i = 0; i < mps.Length; i++)
            {
                mps[i].SetStars(NguiUtils.GetComponentsInChildrenAs<MissionStars3D>(missionMap));
            }
        }

        CreatePage(ref pageMission, "PageMission");
        PageMission pm = pageMission as PageMission;
        pm.defaultId = missionId;
        pm.isShowHand = isShowHand;
        pm.missionType = mt;
        // On open, every page in this stack and in CommonPageMgr's stack is hidden and the bottom
        // bar disabled, so only the mission page is visible.
        if (isIn)
        {
            foreach (TweenPage page in pageList)
            {
                page.Hide(true);
            }
            foreach (TweenPage page in MonoSingleton<CommonPageMgr>.instance.pageList)
            {
                page.Hide(true);
            }
            if (pageBottom)
            {
                pageBottom.gameObject.SetActive(false);
            }
        }
        // The lobby world is hidden right after the mission page is brought in.
        BringPage(pageMission, isIn);
        if (isIn)
        {
            Messenger<bool>.Broadcast("ShowLobbyWorld", false);
        }
        // On close, the same pages are unhidden and the bottom bar re-enabled, mirroring the open
        // branch.
        if (!isIn)
        {
            foreach (TweenPage page in pageList)
            {
                page.Hide(false);
            }
            foreach (TweenPage page in MonoSingleton<CommonPageMgr>.instance.pageList)
            {
                page.Hide(false);
            }
            if (pageBottom)
            {
                pageBottom.gameObject.SetActive(true);
            }
        }
    }

    public void BringPageIntegralLucky(bool isIn)
    {
        CreatePage(ref pageIntegralLucky, "PageIntegralLucky");
        BringPage(pageIntegralLucky, isIn);
    }
    public void BringPageIntegralStore(bool isIn)
    {
        CreatePage(ref pageIntegralStore, "PageIntegralStore");
        BringPage(pageIntegralStore, isIn);
    }

    /// <summary>
    /// An open request is ignored while the page is already shown.
    /// </summary>
    public void BringPageTimeLucky(bool isIn)
    {
        CreatePage(ref pageTimeLucky, "PageTimeLucky");
        if (pageTimeLucky.IsShow && isIn)
            return;
        BringPage(pageTimeLucky, isIn);
    }

    public void BringPageLHJ(bool isIn)
    {
        CreatePage(ref pageLHJ, "PageLHJ");
        BringPage(pageLHJ, isIn);
    }


    public void BringPageLevelShortage(bool isIn, string mId)
    {
        CreatePage(ref pageLevelShortage, "PageLevelShortage");
        PageLevelShortage ppf = pageLevelShortage as PageLevelShortage;
        ppf.mID = mId;
        // RoundNumber is the reqlv value of the given mission id in SceneTypeMgr.
        Context.pageLevelShortageCtx.RoundNumber = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(mId, SceneTypeKey.reqlv.ToString());
        BringPage(pageLevelShortage, isIn);
    }

    /// <summary>
    /// When no eid is given, a default piece of equipment is picked and canRefeshEquip is set
    /// false, then the gate runs and the page opens on that eid.
    /// </summary>
    public void BringPageBlacksmith(bool isIn, string eid = null, BlacksmithTabState tabState = BlacksmithTabState.Strength, int level = 1)
    {
        bool canRefeshEquip = true;
        if (eid == null)
        {
            ICollection<Dictionary<string, string>> useEquipDatas = DataSingleton<UserEquipMgr>.instance.IdDataDic.Values;
            // With no equipment at all, a tip is shown and nothing opens or closes.
            if (useEquipDatas.Count == 0)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip("没有装备");
                return;
            }
            // Picks the first entry, in dictionary order, whose component value parses below 7.
            // Example: components 7 then 3 selects the second; if none is below 7, eid stays null.
            foreach (Dictionary<string, string> dic in useEquipDatas)
            {
                // Once an eid is found, the break stops the scan at the next entry.
                if (eid != null)
                {
                    break;
                }
                string equipId = dic[UserEquipKey.id.ToString()];
                string cid = dic[UserEquipKey.cid.ToString()];
                string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component);
                if (int.Parse(component) < 7)
                {
                    eid = equipId;
                }
            }
            // Only a caller-supplied eid leaves canRefeshEquip true.
            canRefeshEquip = false;
        }

        if (isIn)
        {
            string pageName = "PageBlacksmith";
            if (!PreBringPage(pageName))
            {
                return;
            }
        }

        CreatePage(ref pageBlacksmith, "PageBlacksmith");
        PageBlacksmith _PageBlacksmith = pageBlacksmith as PageBlacksmith;
        _PageBlacksmith.defaultEid = eid;
        _PageBlacksmith.tabState = tabState;
        _PageBlacksmith.canRefeshEquip = canRefeshEquip;
        BringPage(pageBlacksmith, isIn);
    }

    public void BringPageEquipAdvanceSuccess(bool isIn, string eid)
    {
        CreatePage(ref pageEquipAdvanceSuccess, "PageEquipAdvanceSuccess");
        PageEquipAdvanceSuccess pmd = pageEquipAdvanceSuccess as PageEquipAdvanceSuccess;
        pmd.eid = eid;
        BringPage(pageEquipAdvanceSuccess, isIn);
    }

    public void BringPageFriendInvite(bool isIn)
    {
        CreatePage(ref pageFriendInvite, "PageFriendInvite");
        PageFriendInvite pmd = pageFriendInvite as PageFriendInvite;
        BringPage(pageFriendInvite, isIn);
    }
    public void BringPageLightBattle(bool isIn)
    {
        CreatePage(ref pageLightBattle, "PageLightBattle");
        PageLightBattle pmd = pageLightBattle as PageLightBattle;
        BringPage(pageLightBattle, isIn);
    }

    /// <summary>
    /// Gate for opening only, then asynchronous creation like the hero and PVP pages.
    /// </summary>
    public void BringPageTalent(bool isIn, int branchState = 0)
    {
        if (isIn)
        {
            string pageName = "PageTalent";
            if (!PreBringPage(pageName))
            {
                return;
            }
        }

        StartCoroutine(DelayBringPageTalent(isIn, branchState));

    }

    /// <summary>
    /// The default branch tab is set on the page after DelayCreatePage has registered it.
    /// </summary>
    IEnumerator DelayBringPageTalent(bool isIn, int branchState = 0)
    {
        yield return StartCoroutine(DelayCreatePage("PageTalent"));
        pageTalent = pageNameDic["PageTalent"];
        PageTalent pageTalentScript = pageNameDic["PageTalent"] as PageTalent;
        pageTalentScript.defaultBranchState = branchState;
        BringPage(pageTalentScript, isIn);
    }

    public void BringPageActivity(bool isIn, int type)
    {
        if (isIn)
        {
            // The gate name carries the module type. Example: type 1 checks "PageActivity&1", the
            // same name ModuleGuide is given for activity 1.
            string pageName = "PageActivity&" + type;
            if (!PreBringPage(pageName))
            {
                return;
            }
        }

        CreatePage(ref pageActivity, "PageActivity");
        ((PageActivity)pageActivity).moduleType = type;
        BringPage(pageActivity, isIn);
    }

    public void BringPageMidas(bool isIn)
    {
        if (isIn)
        {
            string pageName = "PageMidas";
            if (!PreBringPage(pageName))
            {
                return;
            }
        }

        CreatePage(ref pageMidas, "PageMidas");
        BringPage(pageMidas, isIn);
    }

    public void BringPageMidasRoom(bool isIn)
    {
        CreatePage(ref pageMidasRoom, "PageMidasRoom");
        BringPage(pageMidasRoom, isIn);
    }

    public void BringPageHunt(bool isIn)
    {
        if (isIn)
        {
            string pageName = "PageHunt";
            if (!PreBringPage(pageName))
            {
                return;
            }
        }

        CreatePage(ref pageHunt, "PageHunt");
        BringPage(pageHunt, isIn);
    }

    public void BringPageFriends(bool isIn, int tabState = 1)
    {
        CreatePage(ref pageFriends, "PageFriends");
        ((PageFriends)pageFriends).curTabState = tabState;
        BringPage(pageFriends, isIn);
    }
    public void BringPageGetInfo(bool isIn, string cid = "", string id = "", int itemType = -1, bool isOnlyShow = false)
    {
        CreatePage(ref pageGetInfo, "PageGetInfo");
        ((PageGetInfo)pageGetInfo).Init(cid, id, itemType, isOnlyShow);
        BringPage(pageGetInfo, isIn);
    }

    public void BringPageCreateGuild(bool isIn)
    {
        if (isIn)
        {
            string str = "PageCreateGuild";
            if (!PreBringPage(str))
            {
                return;
            }
        }
        CreatePage(ref pageCreateGuild, "PageCreateGuild");
        BringPage(pageCreateGuild, isIn);
        // The guild list refresh is broadcast on every call, including closes.
        Messenger.Broadcast("BrushGuildList");
    }

    public void BringPageCorrectGuildIcon(bool isIn, int Type, string CurrentIcon = "")
    {
        CreatePage(ref pageCorrectGuildIcon, "PageCorrectGuildIcon");
        BringPage(pageCorrectGuildIcon, isIn);
        // CurrentIcons is written only when opening, while Type is written on every call.
        if (isIn)
        {
            MonoSingleton<MainPageMgr>.instance.Context.correctGuildIconContext.CurrentIcons = CurrentIcon;
        }

        MonoSingleton<MainPageMgr>.instance.Context.correctGuildIconContext.Type = Type;
    }

    public void BringPageFindGuild(bool isIn)
    {
        CreatePage(ref pageFindGuild, "PageFindGuild");
        BringPage(pageFindGuild, isIn);
    }

    public void BringPageGuildHall(bool isIn)
    {
        CreatePage(ref pageGuildHall, "PageGuildHall");
        BringPage(pageGuildHall, isIn);
    }

    public void BringPageGuildInformation(bool isIn)
    {
        CreatePage(ref pageGuildInformation, "PageGuildInformation");
        BringPage(pageGuildInformation, isIn);
    }

    public void BringPageCorrectBuildName(bool isIn, string GuildName = "")
    {
        CreatePage(ref pageCorrectBuildName, "PageCorrectBuildName");
        BringPage(pageCorrectBuildName, isIn);
        Context.correctBuildNameContext.BuildName = GuildName;
    }

    public void BringPageManageMember(bool isIn)
    {
        CreatePage(ref pageManageMember, "PageManageMember");
        BringPage(pageManageMember, isIn);
    }

    public void BringPageAllStore(bool isIn, StoreType sType = StoreType.Diamond)
    {
    }

    public void BringPageAllActivity(bool isIn)
    {
        CreatePage(ref pageAllActivity, "PageAllActivity");
        BringPage(pageAllActivity, isIn);
    }


    /// <summary>
    /// The reward sound is played only when opening.
    /// </summary>
    public void BringPageGetReward(bool isIn, List<BaseItemContext> rewards = null)
    {
        if (isIn)
        {
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.GetReward, true);
        }
        CreatePage(ref pageGetReward, "PageGetReward");
        PageGetReward _PageGetReward = pageGetReward as PageGetReward;
        // Init runs only when a list is given, so a null call shows the rewards from the last
        // Init.
        if (rewards != null)
        {
            _PageGetReward.Init(rewards);
        }
        BringPage(pageGetReward, isIn);
    }

    public void BringRewardTitle(bool isIn, string title = "", string resource = "1")
    {
        if (isIn)
        {
            Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.GetReward, true);
        }
        CreatePage(ref pageRewardTitle, "PageRewardTitle");
        PageRewardTitle _PageRewardTitle = pageRewardTitle as PageRewardTitle;
        _PageRewardTitle.Init(title, resource);
        BringPage(pageRewardTitle, isIn);
    }

    /// <summary>
    /// Does nothing when the page is already in the requested state, for both opening and closing.
    /// </summary>
    public void BringPagePayActivity(bool isIn)
    {
        CreatePage(ref pagePayActivity, "PagePayActivity");
        if (pagePayActivity.IsShow == isIn)
        {
            return;
        }
        BringPage(pagePayActivity, isIn);
    }
    public void BringPageLookInfo(bool isIn)
    {
        CreatePage(ref pageLookInfo, "PageLookInfo");
        BringPage(pageLookInfo, isIn);
    }

    /// <summary>
    /// Chat bypasses the page stack: it shows the chat view kept by UserChatMgr for the lobby and
    /// returns whether it opened.
    /// </summary>
    public bool BringPageChat(bool isIn, string clickIndex = "2", string privateUserName = "", string privateUserId = "", string privateIcon = "", string privateLevel = "")
    {
        int level = DataSingleton<UserMgr>.instance.GetLevel();

        // Only a level below 1 is refused; the tip is the localized text for the given key.
        if (level < 1)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("战队等级到达15级开启"));
            return false;
        }

        // The private-chat target fields are overwritten on every call, with empty strings when
        // none are given.
        PageChat pageChat = MonoSingleton<UserChatMgr>.instance.getChatView(ChatPostion.PageLobby);
        pageChat.clickIndex = clickIndex;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserName = privateUserName;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserId = privateUserId;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserIcon = privateIcon;
        MonoSingleton<UserChatMgr>.instance.privateData.privateUserLevel = privateLevel;
        pageChat.context.IsShowChatView = true;
        pageChat.BringIn();
        return true;
    }

    /// <summary>
    /// init is written before the shown check, so it updates even when an open request is ignored.
    /// </summary>
    public void BringPage30SignIn(bool isIn, bool init = true)
    {
        CreatePage(ref page30SignIn, "Page30DaySignIn");
        Page30DaySignIn _Page30DaySignIn = page30SignIn as Page30DaySignIn;
        _Page30DaySignIn.init = init;
        if (isIn && page30SignIn.IsShow)
        {
            return;
        }
        BringPage(page30SignIn, isIn);
    }

    public void BringPageQuickSell(bool isIn)
    {
        CreatePage(ref pageQuickSell, "PageQuickSell");
        BringPage(pageQuickSell, isIn);
    }

    public void BringPageShowEquipList(bool isIn, int equipType = 0, int pos = 0, string IsHero = "0")
    {
        CreatePage(ref pageShowEquipList, "PageShowEquipList");
        PageShowEquipList pmd = pageShowEquipList as PageShowEquipList;
        pmd.equipType = equipType;
        pmd.IsHero = IsHero;
        pmd.pos = pos;
        BringPage(pageShowEquipList, isIn);
    }

    /// <summary>
    /// rewards is kept as an untyped object and handed to the page as given.
    /// </summary>
    public void BringPageBountyReward(bool isIn, object data = null)
    {
        CreatePage(ref pageBountyReward, "PageBountyReward");
        PageBountyReward p = pageBountyReward as PageBountyReward;
        p.rewards = data;
        BringPage(pageBountyReward, isIn);
    }

    public void BringPageShowBountyInfo(bool isIn, BountyTaskItem bti = null)
    {
        CreatePage(ref pageShowBountyInfo, "PageShowBountyInfo");
        PageShowBountyInfo p = pageShowBountyInfo as PageShowBountyInfo;
        p.task = bti;
        BringPage(pageShowBountyInfo, isIn);
    }

    public void BringPageIAP(bool isIn, int tabState = 0)
    {
        CreatePage(ref pageIAP, "PageIAP");
        PageIAP p = (pageIAP as PageIAP);
        p.tabState = tabState;
        BringPage(pageIAP, isIn);
    }

    public void BringPageBaccarat(bool isIn)
    {
        CreatePage(ref pageBaccarat, "PageBaccarat");
        BringPage(pageBaccarat, isIn);
    }

    public void BringPageAllPvp(bool isIn)
    {
        CreatePage(ref pageAllPvp, "PageAllPvp");
        BringPage(pageAllPvp, isIn);
    }

    public void BringPageGodPvp(bool isIn)
    {
        CreatePage(ref pageGodPvp, "PageGodPvp");
        BringPage(pageGodPvp, isIn);
        isWaitPacket = false;
    }

    public void BringPageGodPvpFight(bool isIn, List<string> selectHeros = null)
    {
        CreatePage(ref pageGodPvpFight, "PageGodPvpGo");
        PageGodPvpFight PageGodPvpFightScript = pageGodPvpFight as PageGodPvpFight;
        PageGodPvpFightScript.selectHeros = selectHeros;
        BringPage(pageGodPvpFight, isIn);
    }

    public void BringPageRule(bool isIn, string title = "", string text = "")
    {
        CreatePage(ref pageRule, "PageRule");
        PageRule PageRuleScript = pageRule as PageRule;
        PageRuleScript.title = title;
        PageRuleScript.text = text;
        BringPage(pageRule, isIn);
    }

    public void BringPageWorldFight(bool isIn, Dictionary<string, object> dic = null)
    {
        CreatePage(ref pageWorldFight, "PageWorldFight");
        PageWorldFight ppf = pageWorldFight as PageWorldFight;
        ppf.curFightData = dic;
        BringPage(pageWorldFight, isIn);
    }

    public void BringPageWorldFightRank(bool isIn)
    {
        CreatePage(ref pageWorldFightRank, "PageWorldFightRank");
        BringPage(pageWorldFightRank, isIn);
    }

    public void BringPageWorldFightLog(bool isIn)
    {
        CreatePage(ref pageWorldFightLog, "PageWorldFightLog");
        if (isIn && pageWorldFightLog.IsShow)
        {
            return;
        }
        BringPage(pageWorldFightLog, isIn);
    }

    /// <summary>
    /// Opening goes through the battle-map coroutine, which opens the field first and then this end
    /// page; closing closes only the end page.
    /// </summary>
    public void BringPageWorldFightEnd(bool isIn)
    {
        if (isIn)
        {
            Debug.Log("BringPageWorldFightEnd");
            StartCoroutine(DelayBringWorldFightFieldCopy(true));
        }
        else
        {
            CreatePage(ref pageWorldFightEnd, "PageWorldFightEnd");
            if (isIn && pageWorldFightEnd.IsShow)
            {
                return;
            }
            BringPage(pageWorldFightEnd, isIn);
        }
    }

    public void BringPageWorldBoss(bool isIn)
    {
        CreatePage(ref pageWorldBoss, "PageWorldBoss");
        if (isIn && pageWorldBoss.IsShow)
        {
            return;
        }
        BringPage(pageWorldBoss, isIn);
    }


    /// <summary>
    /// CurTab is updated even when the page is already shown and the open is skipped.
    /// </summary>
    public void BringPageAuction(bool isIn, int i = 2)
    {
        CreatePage(ref pageAuction, "PageAuction");
        PageAuction ppf = pageAuction as PageAuction;
        ppf.CurTab = i;
        if (isIn && pageAuction.IsShow)
        {
            return;
        }
        BringPage(pageAuction, isIn);
    }

    public void BringPageTitle(bool isIn)
    {
        CreatePage(ref pageTitle, "PageTitle");
        if (isIn && pageTitle.IsShow)
        {
            return;
        }
        BringPage(pageTitle, isIn);
    }

    /// <summary>
    /// TabBtnID is set before the shown check, so an already open page still gets the new tab id.
    /// </summary>
    public void BringPageSerachTeam(bool isIn, string TabBtnID1 = "1")
    {
        CreatePage(ref PageSerachTeam, "PageSerachTeam");
        PageSerachTeam ppf = PageSerachTeam as PageSerachTeam;
        ppf.TabBtnID = TabBtnID1;
        if (isIn && PageSerachTeam.IsShow)
        {
            return;
        }
        BringPage(PageSerachTeam, isIn);
    }

    public void BringPageInvitedTeam(bool isIn)
    {
        CreatePage(ref pageInvitedTeam, "PageInvitedTeam");
        if (isIn && pageInvitedTeam.IsShow)
        {
            return;
        }
        BringPage(pageInvitedTeam, isIn);
    }

    /// <summary>
    /// Opens the end page directly, with no battle map or field page; used by the teaching return
    /// path.
    /// </summary>
    public void BringPageWorldFightEndIndependent(bool isIn)
    {
        CreatePage(ref pageWorldFightEnd, "PageWorldFightEnd");
        if (isIn && pageWorldFightEnd.IsShow)
        {
            return;
        }
        BringPage(pageWorldFightEnd, isIn);
    }

    public void BringPageResFind(bool isIn)
    {
        CreatePage(ref pageResFind, "PageResFind");
        BringPage(pageResFind, isIn);
    }

    public void BringPageXuYuanChi(bool isIn)
    {
        CreatePage(ref pageXuYuanChi, "PageXuYuanChi");
        BringPage(pageXuYuanChi, isIn);
    }

    public void BringPageServerWelfare(bool isIn)
    {
        CreatePage(ref pageServerWelfare, "PageServerWelfare");
        BringPage(pageServerWelfare, isIn);
    }

    public void BringPageIntegralGift(bool isIn)
    {
        CreatePage(ref pageIntegralGift, "PageIntegralGift");
        BringPage(pageIntegralGift, isIn);
    }

    /// <summary>
    /// Loads the battle map on first use, then opens or closes the world fight field while hiding
    /// or restoring every other page and the bottom bar.
    /// </summary>
    IEnumerator DelayBringWorldFightField(bool isIn)
    {
        // The battle map is loaded only once; later calls reuse the instance in battleMap.
        if (!battleMap)
        {
            MonoSingleton<CommonPageMgr>.instance.BringLoadingPage(true);
            // Waits 0.1 s after showing the loading page before the async load starts.
            yield return new WaitForSeconds(.1f);
            AysnResource aysnResource = ResourceManager.instance.LoadAysnc("UI/BattleMap", typeof(GameObject));
            while (!aysnResource.isDone)
            {
                yield return null;
            }
            GameObject pagePrefab = aysnResource.asset as GameObject;

            GameObject pageObj = Instantiate(pagePrefab) as GameObject;
            pageObj.name = "BattleMap";
            pageObj.transform.localScale = Vector3.one;
            MonoSingleton<CommonPageMgr>.instance.BringLoadingPage(false);

            battleMap = pageObj;
        }
        // Field page instance is resolved after the map exists.
        CreatePage(ref pageWorldFightField, "PageWorldFightField");
        // Opening an already shown field ends here, before isWaitPacket is cleared at the end.
        if (pageWorldFightField.IsShow && isIn)
        {
            yield break;
        }
        // Hides everything else on open and restores it on close, the same as the mission page
        // does.
        if (isIn)
        {
            foreach (TweenPage page in pageList)
            {
                page.Hide(true);
            }
            foreach (TweenPage page in MonoSingleton<CommonPageMgr>.instance.pageList)
            {
                page.Hide(true);
            }
            if (pageBottom)
            {
                pageBottom.gameObject.SetActive(false);
            }
        }
        BringPage(pageWorldFightField, isIn);
        if (!isIn)
        {
            foreach (TweenPage page in pageList)
            {
                page.Hide(false);
            }
            foreach (TweenPage page in MonoSingleton<CommonPageMgr>.instance.pageList)
            {
                page.Hide(false);
            }
            if (pageBottom)
            {
                pageBottom.gameObject.SetActive(true);
            }
        }
        // Clears the wait flag once the field page has been brought in or out.
        isWaitPacket = false;
    }

    /// <summary>
    /// Runs the same steps as DelayBringWorldFightField, then brings in the world fight end page on
    /// top and clears isFirstInLobby.
    /// </summary>
    IEnumerator DelayBringWorldFightFieldCopy(bool isIn)
    {
        if (!battleMap)
        {
            MonoSingleton<CommonPageMgr>.instance.BringLoadingPage(true);
            yield return new WaitForSeconds(.1f);
            AysnResource aysnResource = ResourceManager.instance.LoadAysnc("UI/BattleMap", typeof(GameObject));
            while (!aysnResource.isDone)
            {
                yield return null;
            }
            GameObject pagePrefab = aysnResource.asset as GameObject;

            GameObject pageObj = Instantiate(pagePrefab) as GameObject;
            pageObj.name = "BattleMap";
            pageObj.transform.localScale = Vector3.one;
            MonoSingleton<CommonPageMgr>.instance.BringLoadingPage(false);

            battleMap = pageObj;
        }
        CreatePage(ref pageWorldFightField, "PageWorldFightField");
        if (pageWorldFightField.IsShow && isIn)
        {
            yield break;
        }
        if (isIn)
        {
            foreach (TweenPage page in pageList)
            {
                page.Hide(true);
            }
            foreach (TweenPage page in MonoSingleton<CommonPageMgr>.instance.pageList)
            {
                page.Hide(true);
            }
            if (pageBottom)
            {
                pageBottom.gameObject.SetActive(false);
            }
        }
        BringPage(pageWorldFightField, isIn);
        if (!isIn)
        {
            foreach (TweenPage page in pageList)
            {
                page.Hide(false);
            }
            foreach (TweenPage page in MonoSingleton<CommonPageMgr>.instance.pageList)
            {
                page.Hide(false);
            }
            if (pageBottom)
            {
                pageBottom.gameObject.SetActive(true);
            }
        }
        isWaitPacket = false;

        // The end page is reached only if the field page was not already shown.
        CreatePage(ref pageWorldFightEnd, "PageWorldFightEnd");
        if (isIn && pageWorldFightEnd.IsShow)
        {
            yield break;
        }
        BringPage(pageWorldFightEnd, isIn);
        // Cleared only when the end page was actually brought in.
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightEndCtx.isFirstInLobby = false;
    }

    public void BringPageClimbTower(bool isIn)
    {
        CreatePage(ref pageClimbTower, "PageClimbTower");
        BringPage(pageClimbTower, isIn);
    }

    public void BringPageWorldFightField(bool isIn)
    {
        StartCoroutine(DelayBringWorldFightField(isIn));
    }

    public void BringPageWorldFightPoint(bool isIn)
    {
        CreatePage(ref pageWorldFightPoint, "PageWorldFightPoint");
        BringPage(pageWorldFightPoint, isIn);
    }
    
    public void BringPageNewFirstPay(bool isIn)
    {
        CreatePage(ref pageNewFirstPay, "PageNewFirstPay");
        BringPage(pageNewFirstPay, isIn);
    }

    public void BringPageOnlineGift(bool isIn)
    {
        CreatePage(ref pageOnlineGift, "PageOnlineGift");
        BringPage(pageOnlineGift, isIn);
    }

    public void BringPageModuleOpenReward(bool isIn)
    {
        CreatePage(ref pageModuleOpenReward, "PageModuleOpenReward");
        BringPage(pageModuleOpenReward, isIn);
    }


    public void BringPageConvertStone(bool isIn)
    {
        CreatePage(ref pageConvertStone, "PageConvertStone");
        BringPage(pageConvertStone, isIn);
    }

    /// <summary>
    /// The shown check comes before CreatePage, guarded against a field that has not been created
    /// yet.
    /// </summary>
    public void BringPageHeroReset(bool isIn)
    {
        if (isIn && pageHeroReset != null && pageHeroReset.IsShow)
        {
            return;
        }
        CreatePage(ref pageHeroReset, "PageHeroReset");
        BringPage(pageHeroReset, isIn);
    }

    #endregion

    /// <summary>
    /// Mask click handler: acts only on the top page of the stack; the page argument is not read.
    /// </summary>
    void ClickMask(TweenPage page)
    {
        if (pageList.Count > 0)
        {
            TweenPage tp = pageList[pageList.Count - 1];
            // While the top page is mid-transition, mask clicks are ignored.
            if (tp.tweenPageBringState != TweenPageBringState.None)
            {
                return;
            }
            // The top page decides, through OnClickMask, whether a mask click closes it.
            if (tp.OnClickMask())
            {
                BringPage(tp, false);
            }
        }
    }

    /// <summary>
    /// Opens the right info page for an item id. GetDataIdType decides the kind, and onlyGet
    /// switches from PageGetInfo to PageNewGetInfo.
    /// </summary>
    public void GotoGetInfo(string cid, string id = "", bool onlyGet = false)
    {
        // Equipment is detected with the one-argument GetDataIdType; the remaining kinds pass true
        // as the second argument.
        if (Tools.GetDataIdType(cid) == DataIdType.Equip)//装备
        {
            if (!onlyGet)
            {
                BringPageGetInfo(true, cid, id, 1, false);
            }
            else
            {
                BringPageNewGetInfo(true, cid);
            }
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.Prop || Tools.GetDataIdType(cid, true) == DataIdType.Money)//道具和货币
        {
            if (!onlyGet)
            {
                BringPageGetInfo(true, cid, id, 2, false);
            }
            else
            {
                BringPageNewGetInfo(true, cid);
            }
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.Stone)//魂石
        {
            // This one stone id always goes to PageNewGetInfo, whatever onlyGet is.
            if (cid == "122999")
            {
                BringPageNewGetInfo(true, cid);
                return;
            }
            if (!onlyGet)
            {
                BringPageGetInfo(true, cid, id, 3, false);
            }
            else
            {
                BringPageNewGetInfo(true, cid);
            }
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.Hero)//英雄
        {
            // A hero id is turned into an item id by prefixing "122" to its heroId value. Example:
            // heroId "045" gives "122045".
            string newcid = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
            BringPageGetInfo(true, newcid, id, 3, false);
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.HeroSkin)//皮肤
        {
            BringPageNewGetInfo(true, cid);
            return;
        }
    }

    /// <summary>
    /// Same routing as GotoGetInfo but with isOnlyShow true; stones here use item type 2 rather
    /// than 3.
    /// </summary>
    public void GotoShowInfo(string cid, string id = "")
    {
        if (Tools.GetDataIdType(cid) == DataIdType.Equip)//装备
        {
            BringPageGetInfo(true, cid, id, 1, true);
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.Prop || Tools.GetDataIdType(cid, true) == DataIdType.Money)//道具和货币
        {
            BringPageGetInfo(true, cid, id, 2, true);
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.Stone)//魂石
        {
            BringPageGetInfo(true, cid, id, 2, true);
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.Hero)//英雄
        {
            string newcid = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId + string.Empty);
            BringPageGetInfo(true, newcid, id, 3, true);
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.HeroSkin)//皮肤
        {
            BringPageNewGetInfo(true, cid);
            return;
        }
        else if (Tools.GetDataIdType(cid, true) == DataIdType.HeroSpecify)
        {
            // Builds a role id from characters 2 to 4 of the cid. Example: "1234567" gives "10" +
            // "345" + "1" = "103451". Substring throws if the cid is shorter than five characters.
            string roleCid = string.Format("10{0}1", cid.Substring(2, 3));
            string newcid = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleCid, RoleKey.heroId + string.Empty);
            BringPageGetInfo(true, newcid, id, 3, true);
            return;
        }
    }

    /// <summary>
    /// Back button handler: forwards the click only to the top page of the stack; with an empty
    /// stack it does nothing.
    /// </summary>
    void OnClickBack()
    {
        if (pageList.Count > 0)
        {
            pageList[pageList.Count - 1].OnClickBack();
        }
    }

    //设置mainpage的z值 让tweenpage 有层次感
    void SetTweenPageZ(float offsetZ)
    {
        // Restacking is deferred to a coroutine so it runs after the stack change from the current
        // frame.
        StartCoroutine(YieldSetTwenPageZ(offsetZ));
    }
    /// <summary>
    /// Waits for the end of the frame, then sets z for every page in the stack.
    /// </summary>
    IEnumerator YieldSetTwenPageZ(float offsetZ)
    {
        yield return new WaitForEndOfFrame();
        int count = pageList.Count;
        for (int i = 0; i < pageList.Count; i++)
        {
            // z = offsetZ + (count - i) × 1500, so earlier entries sit farther along z. Example:
            // with 3 pages and offset 0, the pages get 4500, 3000 and 1500.
            SetZ(pageList[i].transform, offsetZ + (count - i) * 1500);//ui间距
            // The panel's cached transform gets the same z as the page root.
            SetZ(pageList[i].Panel.cachedTransform, offsetZ + (count - i) * 1500);
        }
    }

    /// <summary>
    /// Changes only the local z, keeping x and y.
    /// </summary>
    void SetZ(Transform trans, float z)
    {
        Vector3 pos = trans.localPosition;
        pos.z = z;
        trans.localPosition = pos;
    }

    /// <summary>
    /// Wraps the base open/close with z restacking, top-bar broadcasts, mask handling and notices
    /// to the page beneath.
    /// </summary>
    protected override void BringPage(TweenPage page, bool isIn)
    {
        // The page beneath is captured before the base call, so it is still known on close even if
        // the base call changes pageList.
        TweenPage lowLayerPageBefore = GetLowLayerPage(page);

        // Closing a page that is not shown returns early, so stray closes do not fire notices or
        // touch the mask.
        if (!isIn && !page.IsShow)//串关问题
        {
            return;
        }
        base.BringPage(page, isIn);

        // Every open or close re-lays out the z depth of the whole stack.
        SetTweenPageZ(0);
        if (page != null)
        {
            if (isIn)
            {
                // On open, the top bar is shown only for pages that use it, and the page beneath
                // is told a higher page opened.
                if (page.ShowTopInfo)
                {
                    Messenger<bool, TweenPage>.Broadcast("ShowTop", true, page);
                }
                TweenPage lowLayerPage = GetLowLayerPage(page);

                if (lowLayerPage != null)
                {
                    lowLayerPage.OnOpenHigherPageInner(page);
                }
            }
            else
            {
                // On close, the page that was beneath is told and the teaching system gets its
                // name.
                if (lowLayerPageBefore != null)
                {
                    lowLayerPageBefore.OnCloseHigherPage(page);
                    Messenger<string>.Broadcast("AddTeachPageOpenEvent", lowLayerPageBefore.name);
                }
                // Walks down from the page that was beneath until one shows top info. Example:
                // stack Lobby(shows), A(hides), B closing: A gets ShowTop false, then Lobby gets
                // ShowTop true and the loop stops.
                while (lowLayerPageBefore != null)
                {
                    if (lowLayerPageBefore.ShowTopInfo)
                    {
                        Messenger<bool, TweenPage>.Broadcast("ShowTop", true, lowLayerPageBefore);
                        break;
                    }
                    else
                    {
                        Messenger<bool, TweenPage>.Broadcast("ShowTop", false, lowLayerPageBefore);
                        lowLayerPageBefore = GetLowLayerPage(lowLayerPageBefore);
                        continue;
                    }
                }
            }

            // On open, the mask is brought in only if the page is in this stack and uses a mask.
            if (isIn)
            {
                if (pageList.IndexOf(page) > -1 && !page.IsNoNeedMask)
                {
                    MonoSingleton<CommonPageMgr>.instance.BringMask(isIn, page);
                }
            }
            else
            {
                // On close, the mask is updated only while CommonPageMgr still has pages open.
                if (MonoSingleton<CommonPageMgr>.instance.pageList.Count > 0 && !page.IsNoNeedMask)
                {
                    MonoSingleton<CommonPageMgr>.instance.BringMask(isIn, page);
                }
                // When only one page is left after a close, the summoner information page is
                // brought in, unless it is the page being closed.
                if (page != pageSummonerInformation && pageList.Count == 1)
                {
                    BringPageSummonerInformation(true);
                }

            }
        }
    }

    //获取下一个
    public TweenPage GetLowLayerPage(TweenPage tweenPage)
    {
        // Returns the page just below the given one in the stack.
        if (tweenPage != null && pageList.Count > 0)
        {
            int pageIndex = pageList.IndexOf(tweenPage);
            // Index 0 (the bottom page) and -1 (not in the stack) both give null.
            if (pageIndex > 0)
            {
                return pageList[pageIndex - 1];
            }
        }
        return null;
    }

    // 获取当前层的  tweenpage 
    public TweenPage GetCurLayerPage()
    {
        // Top of the stack, or null when the stack is empty.
        if (pageList.Count > 0)
        {
            return pageList[pageList.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Returns the registered instance when the name is known; otherwise base.CreatePage builds it
    /// and it is registered under this name.
    /// </summary>
    protected override void CreatePage(ref TweenPage targetPage, string pageName)
    {
        // Because the cache is keyed by name, two fields created with the same name share one
        // instance.
        if (pageNameDic.ContainsKey(pageName))
        {
            targetPage = pageNameDic[pageName];
            return;
        }

        // The ContainsKey check keeps Dictionary.Add from throwing on a duplicate name.
        base.CreatePage(ref targetPage, pageName);
        if (!pageNameDic.ContainsKey(pageName))
        {
            pageNameDic.Add(pageName, targetPage);
        }
    }

    /// <summary>
    /// Async twin of CreatePage: it only registers the page in pageNameDic, and callers read the
    /// instance from there after awaiting it.
    /// </summary>
    IEnumerator DelayCreatePage(string pageName)
    {
        if (pageNameDic.ContainsKey(pageName))
        {
            yield break;
        }

        TweenPage page = null;
        GameObject pageObj = null;
        // A scene object that already has this name is reused instead of loading the prefab.
        pageObj = GameObject.Find(pageName);
        if (pageObj != null)
        {
            page = pageObj.GetComponent<TweenPage>();
        }
        else
        {
            // The loading page covers the async load; the 0.1 s wait comes before the load starts.
            MonoSingleton<CommonPageMgr>.instance.BringLoadingPage(true);
            yield return new WaitForSeconds(.1f);
            AysnResource aysnResource = ResourceManager.instance.LoadAysnc("UI/" + pageName, typeof(GameObject));
            while (!aysnResource.isDone)
            {
                yield return null;
            }
            GameObject pagePrefab = aysnResource.asset as GameObject;
            pageObj = Instantiate(pagePrefab) as GameObject;
            pageObj.name = pageName;
            page = pageObj.GetComponent<TweenPage>();
            page.transform.parent = transform;
            page.transform.localScale = Vector3.one;
            // New instances are parked at x = 3000 under this manager at unit scale until brought
            // in.
            page.transform.localPosition = new Vector3(3000, 0, 0);
            MonoSingleton<CommonPageMgr>.instance.BringLoadingPage(false);
            yield return null;
        }
        // If the found object has no TweenPage, null is registered under the name.
        if (!pageNameDic.ContainsKey(pageName))
        {
            pageNameDic.Add(pageName, page);
        }
    }

    /// <summary>
    /// Deactivates every preloaded page that is not showing; the lobby, bottom bar, summoner
    /// information and hero pages are never touched.
    /// </summary>
    private void HideAllPage()
    {
        foreach (string pageName in pageNameList)
        {
            HidePageByName(pageName);
        }
    }

    /// <summary>
    /// The indexer relies on every name in pageNameList also being in pageNameDic, which
    /// LoadPageResource ensures.
    /// </summary>
    private void HidePageByName(string pageName)
    {
        TweenPage page = pageNameDic[pageName];
        if (page == pageSummonerInformation)
        {
            return;
        }
        if (page == pageBottom)
        {
            return;
        }
        if (page == pageLobby)
        {
            return;
        }
        if (page == pageHero)
        {
            return;
        }
        HidePage(page);
    }

    /// <summary>
    /// A page is deactivated only if it exists and is not showing; shown pages stay active.
    /// </summary>
    private void HidePage(TweenPage page)
    {
        if (page && !page.IsShow)
        {
            NGUITools.SetActive(page.gameObject, false);
        }
    }

    /// <summary>
    /// True only when the lobby is the sole page in the stack.
    /// </summary>
    public bool IsInLobby()
    {
        if (pageList.Count == 1 && pageList[0] == pageLobby)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs every frame over all registered pages and enables the click-blocking collider while any
    /// of them is in BringIn.
    /// </summary>
    void Update()//界面显示的时候 商店背景不可点击
    {
        Dictionary<string, TweenPage>.ValueCollection pages = pageNameDic.Values;
        foreach (TweenPage page in pages)
        {
            // The first match ends the check; with none, the collider is disabled below.
            if (page.tweenPageBringState == TweenPageBringState.BringIn)
            {
                ClickMaskCollider.enabled = true;
                return;
            }
        }
        ClickMaskCollider.enabled = false;
    }

    /// <summary>
    /// Wraps ModuleIsOpen and shows the limit text as a tip when the module is closed and needMsg
    /// is true.
    /// </summary>
    public bool IsPageInLevel(string pageName, bool needMsg = true)
    {
        string limitDes = string.Empty;
        bool isOpen = ModuleIsOpen(pageName, ref limitDes);
        if (!isOpen && needMsg)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(limitDes);
        }
        return isOpen;
    }

    /// <summary>
    /// Decides whether a module named by page name is open, from player level, then mission
    /// progress, writing the reason into limitDes when closed.
    /// </summary>
    public bool ModuleIsOpen(string pageName, ref string limitDes)
    {
        // The guild store tab ("PageStore&3") is closed while the player's guildName is empty.
        if (pageName == "PageStore&3" && string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
        {
            limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("还未加入战队");
            return false;
        }

        int level = DataSingleton<UserMgr>.instance.GetLevel();
        // The config values must parse as integers; int.Parse throws otherwise.
        int ModuleLevel = int.Parse(DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.levelLimit.ToString()));
        string ModuleChapter = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimit.ToString());

        // Level check first: below levelLimit returns false with the localized level message.
        if (level >= ModuleLevel)
        {
            // A missionLimit of "0" means no mission requirement, so reaching the level is enough.
            if (ModuleChapter != "0")
            {
                int currentChapter = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(DataSingleton<UserMgr>.instance.CurrentMission, SceneTypeKey.chapter1));
                int moduleChapter = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(ModuleChapter, SceneTypeKey.chapter1));
                if (currentChapter < moduleChapter)
                {
                    limitDes = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimitDes.ToString());
                    return false;
                }
                else if (currentChapter > moduleChapter)
                {
                    return true;
                }
                else if (currentChapter == moduleChapter)
                {
                    // Same chapter: the current mission id must be strictly greater than the
                    // required one. Example: current "10105" against required "10103" is open;
                    // equal ids are still closed.
                    if (int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) > int.Parse(ModuleChapter))
                    {
                        return true;
                    }
                    else
                    {
                        limitDes = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimitDes.ToString());
                        return false;
                    }
                }
            }
        }
        else
        {
            // The required level is formatted into the localized message.
            limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("需要召唤师等级达到{0}", ModuleLevel);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same rules as ModuleIsOpen, but the config row is found by module cid and there is no guild
    /// store check.
    /// </summary>
    public bool ModuleIsOpenById(string cid, ref string limitDes)
    {
        int level = DataSingleton<UserMgr>.instance.GetLevel();
        int ModuleLevel = int.Parse(DataSingleton<ModuleMgr>.instance._GetValueByPropertyName(cid, ModuleKey.levelLimit.ToString()));
        string ModuleChapter = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName(cid, ModuleKey.missionLimit.ToString());

        if (level >= ModuleLevel)
        {
            if (ModuleChapter != "0")
            {
                int currentChapter = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(DataSingleton<UserMgr>.instance.CurrentMission, SceneTypeKey.chapter1));
                int moduleChapter = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(ModuleChapter, SceneTypeKey.chapter1));
                if (currentChapter < moduleChapter)
                {
                    limitDes = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName(cid, ModuleKey.missionLimitDes.ToString());
                    return false;
                }
                else if (currentChapter > moduleChapter)
                {
                    return true;
                }
                else if (currentChapter == moduleChapter)
                {
                    if (int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) > int.Parse(ModuleChapter))
                    {
                        return true;
                    }
                    else
                    {
                        limitDes = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName(cid, ModuleKey.missionLimitDes.ToString());
                        return false;
                    }
                }
            }
        }
        else
        {
            limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("需要召唤师等级达到{0}", ModuleLevel);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Null-safe check for the bottom bar being shown.
    /// </summary>
    public bool IsShowPageBottom()
    {
        if (pageBottom != null && pageBottom.IsShow)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Null-safe shown check for any page.
    /// </summary>
    public bool IsPageShow(TweenPage page)
    {
        if (page != null && page.IsShow)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 打开界面前 提示
    /// </summary>
    /// <returns></returns>
    bool PreBringPage(string pageName)
    {
        // Gate used before opening gated pages: a closed module shows its tip and returns false.
        if (!IsPageInLevel(pageName))
        {
            return false;
        }
        // Runs the teaching system's first-open hook only when the module is open.
        MonoSingleton<TeachManager>.instance.FirstOpenPage(pageName);
        return true;
    }

    /// <summary>
    /// Closes a page by name through the BringPage override; names never registered are ignored.
    /// </summary>
    public void HidePage(string pageName)
    {
        if (pageNameDic.ContainsKey(pageName))
        {
            BringPage(pageNameDic[pageName], false);
        }
    }
}
