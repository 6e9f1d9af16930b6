using System;
using System.IO;
using GamePlayer;
using Xunit;

// Mail and daily tasks from the lobby, as the player drives the pages; one lobby for both.
public sealed class MailJobFixture : LobbyFixture
{
    public MailJobFixture() { }
}

[Collection("PlayerLoop")]
public class MailJobTests : IClassFixture<MailJobFixture>
{
    readonly MailJobFixture f;

    public MailJobTests(MailJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    [Fact]
    public void WelcomeMailIsReadAndItsAttachmentTaken()
    {
        // The heartbeat (999) carries the unread count: the unread welcome mail lights the lobby's mail dot.
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat();
        Run("wait 2");
        Assert.True(MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx.EmailRedPoint);

        Run("click pageLobbyCtx.OnClikEmail", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("list PageEmail/ScrollView/Grid (emailContext.EmailList): 1 items", show);
        Assert.Contains("label PageEmail/ScrollView/Grid/000/Name: " + f.Server.Constant("welcome_mail_title"), show);

        Run("click emailContext.EmailList.0.ReadEmail", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageEamilContent/Title: " + f.Server.Constant("welcome_mail_title"), show);
        Assert.Contains("list PageEamilContent/Goods (simEmailContext.EmailGoodList): 3 items", show);

        // welcome_mail_annex: 1&500|2&50|121001&2 (gold, diamonds, an item)
        int gold = User("gold"), diam = User("diam"), items = DataSingleton<UserMgr>.instance.GetItemCtn("121001");
        Run("click simEmailContext.OnClickToRecevice", "wait 3");
        Assert.Equal(gold + 500, User("gold"));
        Assert.Equal(diam + 50, User("diam"));
        Assert.Equal(items + 2, DataSingleton<UserMgr>.instance.GetItemCtn("121001"));
        show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 500), show);
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + (diam + 50), show);
        Assert.Contains("list PageGetReward/ScrollView/Grid (getRewardCtx.Rewards): 3 items", show);

        // The server no longer holds the mail.
        Run("click pageLobbyCtx.OnClikEmail", "wait 2");
        Assert.Contains("list PageEmail/ScrollView/Grid (emailContext.EmailList): 0 items", f.Player.Show());
    }

    [Fact]
    public void FinishedDailyTaskIsClaimed()
    {
        Run("click pageLobbyCtx.OnClickDailyTask", "wait 3");
        string show = f.Player.Show();
        Assert.Contains("list PageDailyTask/Task/ScrollView/Grid (pageDailyTaskCtx.TaskCollection): 2 items", show);
        // Task 1 (functionId login) is finished by logging in; state 3 sorts it first.
        Assert.Contains("label PageDailyTask/Task/ScrollView/Grid/000/Name: 每日登录", show);
        Assert.Contains("label PageDailyTask/Task/ScrollView/Grid/000/Progress: 1/1", show);
        Assert.Contains("label PageDailyTask/Task/ScrollView/Grid/000/State: 3", show);

        int gold = User("gold");
        Run("click pageDailyTaskCtx.TaskCollection.0.OnClickGetReward", "wait 3");
        Assert.Equal(gold + 200, User("gold"));
        show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 200), show);
        Assert.Contains("label PageGetReward/ScrollView/Grid/000/Amount: 200", show);
        Assert.Equal("1", DataSingleton<UserDailyTaskMgr>.instance.IdDataDic["1"]["state"]);

        // The server holds the claim: the task list it sends again has task 1 claimed, and a second claim pays nothing: the reward
        // was taken.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4013", null, true);
        Run("wait 2");
        Assert.Equal("1", DataSingleton<UserDailyTaskMgr>.instance.IdDataDic["1"]["state"]);
        Run("click pageDailyTaskCtx.TaskCollection.1.OnClickGetReward", "wait 1");
        Assert.Equal(gold + 200, User("gold"));
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 奖励已领取", f.Player.Show());
    }
}
