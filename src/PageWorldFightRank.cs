/*
 * Fills the world output-ranking page from a server reply. Awake registers the page with
 * MainPageMgr, takes the shared context and subscribes to the "GetWorldFightRank" message, and
 * OnDestroy unsubscribes. Each reply carries a personal ranking and a guild ranking, each with a
 * "rank" list and an optional "my" entry, plus two point totals. GetWorldFightRank turns each
 * entry into a WorldFightRankItem through SetRankItem and copies the rows into the context lists.
 * ShowSigle and ShowSociety switch tabs: they reverse both tweens, then play one forward and reset
 * its scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 世界战斗力界面
/// </summary>
public class PageWorldFightRank : TweenPage {

    /// <summary>
    /// Shared context taken from MainPageMgr in Awake, not created here; the bound widgets read
    /// from it.
    /// </summary>
    private PageWorldFightRankContext context;

    public UIPlayTween single;
    public UIPlayTween society;

    public UIScrollView singleScroll;
    public UIScrollView societyScroll;

    protected override void Awake()
    {
        base.Awake();
        // Registers this instance so other code can reach the page through MainPageMgr's context.
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightRank = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFighRankCtx;

        // Paired with the RemoveListener in OnDestroy; without that, the messenger would keep a
        // handler on a destroyed page.
        Messenger<Dictionary<string, object>>.AddListener("GetWorldFightRank", GetWorldFightRank);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetWorldFightRank", GetWorldFightRank);
    }

    /// <summary>
    /// Expects the keys personalRank, guildRank, alliancePoint and chanllengePoint; a missing key
    /// throws KeyNotFoundException.
    /// </summary>
    void GetWorldFightRank(Dictionary<string, object> dic)
    {
        var personalDic = dic["personalRank"] as Dictionary<string, object>;
        var tarItems = new List<WorldFightRankItem>();
        var rankList = personalDic["rank"] as List<object>;
        context.CastellanGrade = DataSingleton<LocalizationMgr>.instance.GetValue("领主同盟累计积分:{0}", new object[]{
            dic["alliancePoint"].ToString()
        });
        context.UnitedGrade = DataSingleton<LocalizationMgr>.instance.GetValue("挑战联军累计积分:{0}", new object[]{
            dic["chanllengePoint"].ToString()
        });
        for (int i = 0; i < rankList.Count; i++)
        {
            var rankDic = rankList[i] as Dictionary<string, object>;
            var rankItem = new WorldFightRankItem();
            SetRankItem(rankDic, rankItem, true);
            tarItems.Add(rankItem);
        }
        // Rows are built in a fresh list and then copied into the bound SingleRanks collection by
        // Tools.CopyContextList.
        Tools.CopyContextList(tarItems, context.SingleRanks);
        // When "my" is not a dictionary, the player has no entry, and the user row is only marked
        // as having no data; its other fields keep their earlier values.
        if (personalDic["my"] is Dictionary<string, object>)
        {
            var myDic = personalDic["my"] as Dictionary<string, object>;
            SetRankItem(myDic, context.UserItem, true);
        }
        else
        {
            context.UserItem.HaveData = false;
        }

        var societyDic = dic["guildRank"] as Dictionary<string, object>;
        tarItems = new List<WorldFightRankItem>();
        rankList = societyDic["rank"] as List<object>;
        for (int i = 0; i < rankList.Count; i++)
        {
            var rankDic = rankList[i] as Dictionary<string, object>;
            var rankItem = new WorldFightRankItem();
            SetRankItem(rankDic, rankItem, false);
            tarItems.Add(rankItem);
        }
        Tools.CopyContextList(tarItems, context.SocietyRanks);
        if (societyDic["my"] is Dictionary<string, object>)
        {
            var myDic = societyDic["my"] as Dictionary<string, object>;
            SetRankItem(myDic, context.UserSocietyItem, false);
        }
        else
        {
            context.UserSocietyItem.HaveData = false;
        }
    }

    /// <summary>
    /// Ranks 1 to 3 are shown through the IsRank flags, so their number text is cleared. For
    /// example, rank "2" sets IsRank2 and leaves Rank empty, while rank "4" keeps "4". Personal
    /// rows take their icon, background and frame from the head id, plus a name and a fight value.
    /// Guild rows take icon and name straight from the reply, blank the hero images and leave
    /// FightVal untouched.
    /// </summary>
    void SetRankItem(Dictionary<string, object> dic, WorldFightRankItem item, bool isSingle)
    {
        item.HaveData = true;
        item.IsShow = true;
        item.Rank = dic["rank"].ToString();
        item.IsRank1 = item.Rank == "1";
        item.IsRank2 = item.Rank == "2";
        item.IsRank3 = item.Rank == "3";
        if (item.IsRank1 || item.IsRank2 || item.IsRank3)
        {
            item.Rank = string.Empty;
        }
        item.IsSingle = isSingle;
        // Only camp "2" marks a row as the challenger side; any other value leaves IsChallenge
        // false.
        item.IsChallenge = dic["camp"].ToString() == "2";
        item.HuntVal = DataSingleton<LocalizationMgr>.instance.GetValue("输出水晶：{0}", new object[] { (dic["totalHurt"].ToString()) });
        if (isSingle)
        {
            var headId = dic["head"].ToString();
            item.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroIcon);
            item.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroBg);
            item.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroBox);

            item.Name = dic["nickname"].ToString();
            item.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", new object[]{
                dic["curSword"].ToString()
            });
        }
        else
        {
            item.SummonerIcon = dic["icon"].ToString();
            item.HeroBg = string.Empty;
            item.HeroBox = string.Empty;
            item.Name = dic["name"].ToString();
        }
    }

    /// <summary>
    /// Simulates a click on the first tab button each time the page is brought in, so the page
    /// always opens on that tab.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        tabButtons[0].tabButton.OnClick();
    }

    /// <summary>
    /// Plays both tweens in reverse so that only the one played next stays shown.
    /// </summary>
    void ResetState()
    {
        single.Play(false);
        society.Play(false);
    }

    public void ShowSigle()
    {
        ResetState();
        single.Play(true);
        // Resetting the scroll makes the list start from its initial position after each tab
        // switch.
        singleScroll.ResetPosition();
    }

    public void ShowSociety()
    {
        ResetState();
        society.Play(true);
        societyScroll.ResetPosition();
    }

    public override string GetPageName()
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue("输出排行");
    }

    /// <summary>
    /// Closing goes through MainPageMgr rather than hiding the page directly.
    /// </summary>
    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageWorldFightRank(false);
    }
}
