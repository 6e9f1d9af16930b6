/*
 * Shows the leaderboard page. On Awake it registers itself with MainPageMgr and shares that
 * manager's PageLeaderboardContext. Each bring-in restarts the coroutine that sizes the row list
 * from the LeaderboardMgr data, bring-out stops it, and Back asks MainPageMgr to hide the page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PageLeaderboard : TweenPage
{
    public PageLeaderboardContext Context;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageLeaderboard = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageLeaderboardCtx;
    }

    // Use this for initialization
    void Start()
    {
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Stopping by name first keeps only one run active. The string overload matters because
        // stopping by name only affects coroutines that were started by name.
        StopCoroutine("YieldLoadRankItems");
        StartCoroutine("YieldLoadRankItems");
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        StopCoroutine("YieldLoadRankItems");
    }

    IEnumerator YieldLoadRankItems()
    {
        // At most 15 rows are kept: with 40 entries maxCtn is 15, and with 8 entries it is 8.
        int maxCtn = MonoSingleton<LeaderboardMgr>.instance.Datas.Count;
        if (maxCtn > 15)
        {
            maxCtn = 15;
        }
        Dictionary<string, object> leaderboardData;
        string uid;
        for (int i = 0; i < MonoSingleton<LeaderboardMgr>.instance.Datas.Count; i++)
        {
            leaderboardData = MonoSingleton<LeaderboardMgr>.instance.Datas[i];
            uid = leaderboardData[LeaderboardKey.uid + string.Empty] + string.Empty;
            if (uid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty))
            {

                break;
            }
        }
        for (int i = 0; i < maxCtn; i++)
        {
            leaderboardData = MonoSingleton<LeaderboardMgr>.instance.Datas[i];
            uid = leaderboardData[LeaderboardKey.uid + string.Empty] + string.Empty;
            if (uid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty))
            {

            }
            LeaderBoardItemContext lbic;
            // The collection grows only while it holds fewer than maxCtn items. Once it has that
            // many, row i is fetched and reused instead of being created.
            if (Context.LeaderBoardCollection.Count < maxCtn)
            {
                lbic = new LeaderBoardItemContext();
                Context.LeaderBoardCollection.Add(lbic);
            }
            else
            {
                lbic = Context.LeaderBoardCollection.GetItem(i);
            }
        }
        // All the loop work runs synchronously inside StartCoroutine, before this single yield.
        yield return null;
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringLeaderboardPage(false);
    }
}
