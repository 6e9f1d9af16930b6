/*
 * Turns a page target string of the form "Key" or "Key&Value" into navigation: BringPage splits
 * the string, then for each known key either opens a page through MainPageMgr or sends a request
 * through HttpRequestControl, often only when MainPageMgr.IsPageInLevel allows it. GotoPage is the
 * public entry and always passes isBring as true. Keys it does not know do nothing. Update lets
 * the M key open the store on tab 3.
 */
using UnityEngine;

public class ModuleGuide :MonoSingleton<ModuleGuide>
{
    void Awake()
    {

    }

    protected override void OnRelease()
    {
    }
    /// <summary>
    /// Discards the key that BringPage returns; callers get no sign of whether a branch ran.
    /// </summary>
    public void GotoPage( string targetPageInfo )
    {
        string result = this.BringPage(targetPageInfo, true);

    }

    /// <summary>
    /// Returns the parsed key k whatever happens, including when no branch matches.
    /// </summary>
    private string BringPage(string pageNameStr ,bool isBring )
    {
        string k = string.Empty;
        string v = string.Empty;

        // Only the first two parts are used: "PageStore&3&x" gives k "PageStore" and v "3".
        if (pageNameStr.Contains("&"))
        {
            k = pageNameStr.Split('&')[0];
            v = pageNameStr.Split('&')[1];
        }
        else
        {
            k = pageNameStr;
        }

        // An empty value opens the hero page with id 0; otherwise v must parse as an integer or
        // int.Parse throws.
        if (k == "PageHero")//跳转到英雄详细 和升星
        {
            if (string.IsNullOrEmpty(v))
            {
                MainPageMgr.instance.BringHeroPage(isBring, 0, string.Empty);
            }
            else
            {
                int hiroId = int.Parse(v);
                MainPageMgr.instance.BringHeroPage(isBring, hiroId, string.Empty);
            }

        }
        else if (k == "PageMission")
        {
            // An empty or missing value is passed on as an empty string.
            string missionApctor = null;
            if (string.IsNullOrEmpty(v))
            {
                missionApctor = string.Empty;
            }else
            {
                missionApctor = v;
            }
            MainPageMgr.instance.BringPageMission(isBring, missionApctor, true);
        } else if (k == "PageMissionElite")
        {
            // The elite and nightmare keys ignore v and open the user's current mission of that
            // type.
            string missionApctor = DataSingleton<UserMgr>.instance.GetCurrentMission(MissionType.Elite);
            MainPageMgr.instance.BringPageMission(isBring, missionApctor, true);
        }
        else if (k == "PageMissionNightmare")
        {
            string missionApctor = DataSingleton<UserMgr>.instance.GetCurrentMission(MissionType.Nightmare);
            MainPageMgr.instance.BringPageMission(isBring, missionApctor, true);
        }
        else if (k == "PageActivity")
        {
            // int.TryParse sets type to 0 when it fails, so with no value the error is logged and
            // type 0 is still used below.
            int type = 1;
            if(!int.TryParse(v,out type))
            {
                Debuger.LogError("ModuleGuide: PageActivity Type Error!");
            }
            // The level check key carries the parsed type: "PageActivity&2" is checked as
            // "PageActivity&2".
            if (MainPageMgr.instance.IsPageInLevel(k + "&" + type, true))
            {
                MainPageMgr.instance.BringPageActivity(isBring, type);
            }
        }
        else if (k == "PageClimbTower")
		{
			// Opens the mission page through a nested GotoPage("PageMission"), which takes the
			// empty-value mission branch, and then sends the climb-tower request.
			if(MainPageMgr.instance.IsPageInLevel(k,true))
			{
				ModuleGuide.instance.GotoPage("PageMission");
				DataSingleton<climbTowerMgr>.instance.SendClimbTower();
			}
        }
        else if (k == "PageDailyTask")
        {
            // Values map one above: "0" opens tab 1 with "ShowDailyTask", "1" tab 2 with
            // "ShowAchieve", "2" tab 3 with "ShowBountyTask"; any other value opens nothing.
            if (string.IsNullOrEmpty(v))
            {
                MainPageMgr.instance.BringDailyTaskPage(isBring, 1);
            }
            else
            {
                if (v == "0") //活跃任务
                {
                    MainPageMgr.instance.BringDailyTaskPage(isBring, 1);
                    Messenger.Broadcast("ShowDailyTask");
                }
                else if (v == "1") //成就
                {
                    MainPageMgr.instance.BringDailyTaskPage(isBring, 2);
                    Messenger.Broadcast("ShowAchieve");
                }
                else if (v == "2") //悬赏任务
                {
                    MainPageMgr.instance.BringDailyTaskPage(isBring, 3);
                    Messenger.Broadcast("ShowBountyTask");
                }
            }
        }
        else if (k == "PagePicture")
        {
            // Needs an integer value; an empty v makes int.Parse throw.
            MainPageMgr.instance.RequestBringPicturePage(int.Parse(v));
        }
        else if (k == "PageBag")//背包界面
        {
            MainPageMgr.instance.BringBagPage(isBring);
        }else if (k=="PageStarTrek")
        { 
            if(MainPageMgr.instance.IsPageInLevel(k, true))
            {
                MainPageMgr.instance.BringPageStarTrek(true);
            }
        }else if (k == "PageStore")
        {
            // v must be an integer here or int.Parse throws; "PageStore&03" passes the check as
            // "PageStore&3" but matches none of the string tests below.
            if (MainPageMgr.instance.IsPageInLevel(k + "&" + int.Parse(v), true))
            {
                // Values from "0" to "4" each send one request; any other value passes the level
                // check and sends nothing.
                if (v == "0")
                {
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("3001", null,
                                                                           true);
                }
                else if (v == "1")
                {
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("7023", null,
                                                                           true);
                }
                else if (v == "2")
                {
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("2040", null,
                                                                           true);
                }
                else if (v == "3")
                {
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("7216", null,
                                                                           true);
                }
                else if (v == "4")
                {
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("2062", null,
                                                                           true);
                }
            }
        }
        else if (k == "PageGodPvp")
        {
            if (MainPageMgr.instance.IsPageInLevel(k, true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2154", null, true);
            }
        }
        else if (k == "PageHunt")
        {
            if (MainPageMgr.instance.IsPageInLevel(k, true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7020", null,
                                                                       true);
            }
        }
        else if (k == "PageMidas")
        {
            if (MainPageMgr.instance.IsPageInLevel(k, true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7002", null,
                                                                       true);
            }
        }
        else if (k == "PageLucky")
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7000", null, true);
        }
        else if (k == "PageBlacksmith")
		{
			if(string.IsNullOrEmpty(v))
			{
        		// With no value the Strength tab opens with no level check; with a value the whole
        		// pageNameStr is checked first.
        		MainPageMgr.instance.BringPageBlacksmith (isBring, null, BlacksmithTabState.Strength, 1);
			}else if (MainPageMgr.instance.IsPageInLevel(pageNameStr, true ))
			{
				int index = int.Parse(v);
				// The tab enum is one above the value: "PageBlacksmith&2" opens
				// (BlacksmithTabState)3.
				MainPageMgr.instance.BringPageBlacksmith (isBring, null, (BlacksmithTabState)(index +1), 1);
			}
        }
        else if (k == "PagePurchaseGoldCoin")
        {
            // This and several branches below pass true instead of isBring.
            MainPageMgr.instance.BringPagePurchaseGoldCoin(true);
        }
        else if (k == "PageBuyPower")
        {
            MainPageMgr.instance.BringBuyPower(true);
        }
        else if (k == "PagePvp")
        {
            if (MainPageMgr.instance.IsPageInLevel(k, true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2014", null, true);
            }
        }
        else if (k == "PageTalent")
        {
            MainPageMgr.instance.BringPageTalent(true, 0);
        }
        else if (k == "PageFriends")
        {
            MainPageMgr.instance.BringPageFriends(true, 1);
        }
        else if (k == "PageIAP")
        {
            MainPageMgr.instance.BringPageIAP(true, 0);
        }
        else if (k == "PageCreateGuild")
        {
            if(MainPageMgr.instance.IsPageInLevel(k,true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7202", null,
                                                                       true);
            }
        }
        else if (k == "PageRob")
        {
            if (MainPageMgr.instance.IsPageInLevel("PageRob", true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2103", null, true);
            }
        }
        else if (k == "PageWorldFight")
        {
            if(MainPageMgr.instance.IsPageInLevel("PageWorldFight",true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7305", null, true);
            }
        }
        else if (k == "PageVipGift")
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8000", null, true);
            // The activity state is set after the request is sent.
            MainPageMgr.instance.ActivitySate = "type_vip";
        }
        else if (k == "PageWorldBoss")
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("11001", null, true);
        }else if (k == "PageAuction")
        {
            MainPageMgr.instance.BringPageAuction(true, 2);
        }else if (k=="PageAllPvp")
        {
            MainPageMgr.instance.BringPageAllPvp(true);
        }
        else if (k == "PageGuild")
        {
            // Uses the "PageCreateGuild" level check and sends the same request as the
            // PageCreateGuild branch.
            if (MainPageMgr.instance.IsPageInLevel("PageCreateGuild", true))
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7202", null, true);
            }
        }


        return k;
    }
    void Update()
    {
        // Pressing M in any frame opens tab 3 of the store through the normal GotoPage path.
        if (Input.GetKeyDown(KeyCode.M))
        {
            GotoPage("PageStore&3");
        }
    }
}
