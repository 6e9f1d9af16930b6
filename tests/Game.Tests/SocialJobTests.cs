using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// Friends and invite codes, rankings, bounty tasks, achievements and titles: a lobby player drives the pages; a
// second account (Other) lives on the server and sends its requests as its client would.
public sealed class SocialJobFixture : LobbyFixture
{
    public SocialJobFixture() : base("", true) { }

    // A request the other account sends to the game server: its "data", or the reply itself when it is a refusal.
    public object As(string cmd, params string[] kv)
    {
        var reply = ChatJobFixture.As(Other, cmd, kv);
        return reply.ContainsKey("data") ? reply["data"] : reply;
    }
}

[Collection("PlayerLoop")]
public class SocialJobTests : IClassFixture<SocialJobFixture>
{
    readonly SocialJobFixture f;

    public SocialJobTests(SocialJobFixture f) { this.f = f; }

    void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.True(f.Player.Execute(line), line);
        Assert.DoesNotContain("error:", f.Log.ToString());
    }

    static string User(string key) { return DataSingleton<UserMgr>.instance.GetValue(key); }

    // What the other players did reaches the player with the heartbeat.
    void HeartBeat()
    {
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat();
        Do("wait 2");
    }

    // A touch on one of the friends page's tabs.
    void FriendsTab(int tab)
    {
        PageFriends page = (PageFriends)MonoSingleton<MainPageMgr>.instance.pageFriends;
        Assert.True(UICamera.Click(page.tabButtons[tab - 1].tabButton.gameObject));
        Do("wait 1");
    }

    [Fact]
    public void FriendIsAcceptedGivenStaminaLookedAtBlacklistedAndDeleted()
    {
        string other = f.Other["nickname"].ToString();
        f.As("7102", "searchText", User("uid"));
        HeartBeat();
        Do("click PageLobby/Bottom/Friend", "wait 1");
        FriendsTab(3);
        Assert.Contains("label PageFriends/Requests/Scroll/Grid/000/Name: " + other, f.Player.Show());
        Do("click PageFriends/Requests/Scroll/Grid/000/Agree", "wait 2");
        FriendsTab(1);
        string show = f.Player.Show();
        Assert.Contains("list PageFriends/Friends/Scroll/Grid (pageFriendsCtx.Friends): 1 items", show);
        Assert.Contains("label PageFriends/Friends/Scroll/Grid/000/Name: " + other, show);

        // Stamina each way (type_constant friend_power 5): given by the player, collected by the other, and back.
        Do("click PageFriends/Friends/Scroll/Grid/000/SendPower", "wait 2");
        Assert.Contains("label PageFriends/Friends/Scroll/Grid/000/SendPowerState: 1", f.Player.Show());
        long otherPower = Convert.ToInt64(f.Other["power"]);
        Assert.Equal(otherPower + 5, Convert.ToInt64(((Dictionary<string, object>)f.As("7106", "type", "3", "targetUid", User("uid")))["power"]));
        f.As("7106", "type", "1", "targetUid", User("uid"));
        HeartBeat();
        Assert.Contains("label PageFriends/Friends/Scroll/Grid/000/GetPowerState: 1", f.Player.Show());
        int power = int.Parse(User("power"));
        Do("click PageFriends/Friends/Scroll/Grid/000/GetPower", "wait 2");
        Assert.Equal(power + 5, int.Parse(User("power")));
        show = f.Player.Show();
        Assert.Contains("label PageFriends/Friends/Scroll/Grid/000/GetPowerState: 2", show);
        Assert.Contains("label PageFriends/TodayGetPower: 9/10", show);

        // A second gift the same day is refused, and nothing more reaches the other.
        Do("click PageFriends/Friends/Scroll/Grid/000/SendPower", "wait 1");
        Assert.Contains("TextTip/Label: 今天已赠送过体力", f.Player.Show());
        Assert.Equal("no_power_to_get", ((Dictionary<string, object>)f.As("7106", "type", "3", "targetUid", User("uid")))["infocode"]);

        // The other's information and one of its heroes.
        Do("click PageFriends/Friends/Scroll/Grid/000/LookInfo", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageLookInfo/Name: " + other, show);
        Assert.Contains("list PageLookInfo/Heros/Grid (lookInfoCtx.Heros): " + ((List<object>)f.Other["roles"]).Count + " items", show);
        Assert.Contains("label PageLookInfo/Heros/Grid/000/Level: LV1", show);
        Do("click PageLookInfo/Heros/Grid/000", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label PageOtherHero/HeroName: ", show);
        Assert.Contains("label PageOtherHero/Level: 1", show);

        // Into the blacklist (no longer friends on either side), then deleted.
        Do("click PageLookInfo/ToBlackList", "wait 2");
        FriendsTab(2);
        show = f.Player.Show();
        Assert.Contains("label PageFriends/Blacks/Scroll/Grid/000/Name: " + other, show);
        Assert.Empty((List<object>)((Dictionary<string, object>)f.As("7100"))["friendList"]);
        Do("click PageFriends/Blacks/Scroll/Grid/000/Delete", "wait 2");
        Assert.DoesNotContain("label PageFriends/Blacks/Scroll/Grid/000/Name", f.Player.Show());
        Assert.Equal(3, DataSingleton<UserFriendMgr>.instance.GetFriendState(f.Other["uid"].ToString()));
    }

    // The boards list the players of the server; the other reports a higher fight value, as its client does after a battle.
    [Fact]
    public void LevelAndPowerRankingsListBothPlayersInOrder()
    {
        string other = f.Other["nickname"].ToString(), me = User("nickname");
        f.As("1016", "sword", "999999", "psword", "0");
        Do("click pageLobbyCtx.OnClickRanking", "wait 2");
        Assert.Contains("label PageRanking/MaxPower/Scroll/Grid/000/Name: " + other, f.Player.Show());
        RankingContext ranking = MonoSingleton<MainPageMgr>.instance.Context.rankingContext;
        PageRanking page = (PageRanking)MonoSingleton<MainPageMgr>.instance.pageRanking;

        Assert.True(UICamera.Click(page.tabButtons[1].tabButton.gameObject));
        Do("wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageRanking/Name: 战力排行", show);
        Assert.Contains("label PageRanking/Board/Scroll/Grid/000/FightVal: 999999", show);
        Assert.Equal(new[] { other, me }, new[] { ranking.PowerList.GetItem(0).Name, ranking.PowerList.GetItem(1).Name });

        // Both at level 1: the earlier player first.
        Assert.True(UICamera.Click(page.tabButtons[2].tabButton.gameObject));
        Do("wait 2");
        Assert.Contains("label PageRanking/Name: 等级排行", f.Player.Show());
        Assert.Equal(new[] { other, me }, new[] { ranking.PowerList.GetItem(0).Name, ranking.PowerList.GetItem(1).Name });
        Assert.Equal("1", ranking.PowerList.GetItem(1).Level);

        // The arena's tab (2016): the ladder, whose robots hold its first places. God PvP's tab is closed below level 22
        // (type_module 21): a tip, and no board.
        Assert.True(UICamera.Click(page.tabButtons[3].tabButton.gameObject));
        Do("wait 2");
        Assert.Contains("label PageRanking/Name: 荣耀排行", f.Player.Show());
        Assert.Equal("天下第一", ranking.PowerList.GetItem(0).Name);
        Assert.True(UICamera.Click(page.tabButtons[4].tabButton.gameObject));
        Do("wait 0.5");
        string shown = f.Player.Show();
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 需要召唤师等级达到22", shown);
        Assert.Contains("label PageRanking/Name: 荣耀排行", shown);
    }

    // A touch on one of the daily task page's tabs (1 tasks, 2 achievements, 3 bounty, 4 titles).
    void TaskTab(int tab)
    {
        Assert.True(UICamera.Click(MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.tabButtons[tab - 1].tabButton.gameObject));
        Do("wait 2");
    }

    // A bounty task (type_bountyTask 1: one hero, no hours) is started with a hero of the bottom bar and its reward taken; that
    // finishes the achievement of the first bounty and reaches the title of the first bounty, which is obtained and worn.
    [Fact]
    public void BountyTaskRewardAchievementAndTitle()
    {
        Do("click pageLobbyCtx.OnClickDailyTask", "wait 3");
        TaskTab(3);
        string show = f.Player.Show();
        Assert.Contains("label PageDailyTask/Bounty/RemainTimes: 3/3", show);
        Assert.Contains("label PageDailyTask/Bounty/ScrollView/Grid/000/Name: 商队护卫", show);
        Do("click PageDailyTask/Bounty/ScrollView/Grid/000/LookTask", "wait 1", "click PageBottom/Scroll/Grid/000", "wait 1");
        Assert.Contains("label PageShowBountyInfo/Task/Name: 商队护卫", f.Player.Show());
        Do("click PageShowBountyInfo/Task/Go", "wait 3");
        show = f.Player.Show();
        Assert.Contains("label PageDailyTask/Bounty/RemainTimes: 2/3", show);
        Assert.Contains("label PageDailyTask/Bounty/ScrollView/Grid/000/State: 3", show);
        int gold = int.Parse(User("gold"));
        Do("click PageDailyTask/Bounty/ScrollView/Grid/000/Get", "wait 2");
        Assert.Equal(gold + 500, int.Parse(User("gold")));
        show = f.Player.Show();
        Assert.Contains("label PageBountyReward/Rewards/000/Amount: 500", show);
        Assert.Contains("label PageDailyTask/Bounty/ScrollView/Grid/000/State: 0", show);

        // The achievement (type_task 101, 2&30) is taken; the next one (102) takes its place.
        TaskTab(2);
        show = f.Player.Show();
        Assert.Contains("label PageDailyTask/Achieve/ScrollView/Grid/000/Name: 初出茅庐", show);
        Assert.Contains("label PageDailyTask/Achieve/ScrollView/Grid/000/State: 3", show);
        int diam = int.Parse(User("diam"));
        Do("click PageDailyTask/Achieve/ScrollView/Grid/000/GetReward", "wait 2");
        Assert.Equal(diam + 30, int.Parse(User("diam")));
        show = f.Player.Show();
        Assert.Contains("label PageDailyTask/Achieve/ScrollView/Grid/000/Name: 赏金猎人", show);
        Assert.Contains("label PageDailyTask/Achieve/ScrollView/Grid/000/Progress: 1/5", show);
        // A second tap on it (its request sent again before the list changed) is refused: the reward was taken.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4000", new Dictionary<string, object> { { "task", "101" } }, true);
        Do("wait 1");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 奖励已领取", f.Player.Show());
        Assert.Equal(diam + 30, int.Parse(User("diam")));

        // The title (type_title 1), reached by the bounty, is obtained: the lobby's button asks for the title tab again.
        Do("click pageLobbyCtx.OnClickDailyTask", "wait 2");
        Assert.Equal("2/3", MonoSingleton<MainPageMgr>.instance.Context.pageDailyTaskCtx.BountyCtx.RemainTimes);
        TaskTab(4);
        show = f.Player.Show();
        Assert.Contains("label PageDailyTask/Title/ScrollView/Grid/000/Name: 见习猎手", show);
        Assert.Contains("label PageDailyTask/Title/ScrollView/Grid/000/State: 3", show);
        Do("click PageDailyTask/Title/ScrollView/Grid/000/GetReward", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageRewardTitle/Title: 见习猎手", show);
        Assert.Contains("label PageDailyTask/Title/ScrollView/Grid/000/Name: 资深猎手", show);

        // Worn from the player's profile: the title page lists the titles obtained.
        Do("click summonerInforContext.ShowSummonerDetail", "wait 1", "click PageSummonerDetail/Title", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageTitle/Scroll/Grid/000/Name: 见习猎手", show);
        Assert.Contains("label PageTitle/State: 1", show);
        Do("click PageTitle/Wear", "wait 2");
        Assert.Equal("1", User("titleId"));
        Assert.Contains("label PageTitle/State: 2", f.Player.Show());
    }

    // The other enters the player's code (12203, as its client sends it): the player's co-op reward for one friend
    // (type_friendprize 301: 1&1000;2&50) is earned and taken. The player enters the other's code on its page.
    [Fact]
    public void InviteCodeEnteredByAnotherPaysItsOwner()
    {
        Do("click pageLobbyCtx.OnClickFriendInvite", "wait 2");
        PageFriendInviteContext invite = MonoSingleton<MainPageMgr>.instance.Context.pageFriendInviteContext;
        string code = invite.PageInputCDKCtx.CDK;
        Assert.Contains("label PageFriendInvite/Code/CDK: " + code, f.Player.Show());
        Assert.Equal(code, ((Dictionary<string, object>)f.As("12203", "code", code))["usedInvitedCode"]);

        PageFriendInvite page = (PageFriendInvite)MonoSingleton<MainPageMgr>.instance.pageFriendInvite;
        Assert.True(UICamera.Click(page.tabButtons[1].tabButton.gameObject));
        Do("wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageFriendInvite/Code/UserCount: 已有[cf3535]1[-]位好友使用~", show);
        Assert.Contains("label PageFriendInvite/Together/Scroll/Grid/000/Amount: 1位好友使用你的邀请码", show);
        Assert.Contains("label PageFriendInvite/Together/Scroll/Grid/000/State: 0", show);
        int gold = int.Parse(User("gold")), diam = int.Parse(User("diam"));
        Do("click PageFriendInvite/Together/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(gold + 1000, int.Parse(User("gold")));
        Assert.Equal(diam + 50, int.Parse(User("diam")));
        Assert.Equal(RebateItemState.Received, invite.PageFriendTogetherCtx.InviteRebateItems.GetItem(1).State);
        Assert.Contains("label PageFriendInvite/Code/UserCount: 已有[cf3535]1[-]位好友使用~", f.Player.Show());

        string otherCode = ((Dictionary<string, object>)f.As("12201", "functionId", "3"))["invitedCode"].ToString();
        Assert.True(UICamera.Click(page.tabButtons[0].tabButton.gameObject));
        Do("type PageFriendInvite/Code/Input " + otherCode, "click PageFriendInvite/Code/OK", "wait 2");
        Assert.Contains("已使用邀请码:[cf3535]" + otherCode, invite.PageInputCDKCtx.GetCdkWanted);
    }
}
