using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The mini-events from the lobby, as the player drives the event pages; one lobby for the class. A second
// account (Other) sends its requests over HTTP as its client would.
public sealed class EventsJobFixture : LobbyFixture
{
    public EventsJobFixture() : base("", true) { }

    // The other account's request: the reply's data, which must not be a refusal.
    public Dictionary<string, object> As(string cmd, params object[] kv)
    {
        var reply = ChatJobFixture.As(Other, cmd, kv);
        Assert.False(reply.ContainsKey("infocode"), cmd + ": " + MiniJSON.Json.Serialize(reply));
        return (Dictionary<string, object>)reply["data"];
    }
}

// The tests share the player's diamonds (one login): they run in the order written.
[Collection("PlayerLoop")]
[TestCaseOrderer("DeclarationOrder", "Game.Tests")]
public class EventsJobTests : IClassFixture<EventsJobFixture>
{
    const string Pages = "UI Root/Camera/MainPageMgr/";
    static readonly string[] Held = { "gold", "diam", "121001", "121002", "121003" };
    readonly EventsJobFixture f;

    public EventsJobTests(EventsJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int Diam { get { return int.Parse(DataSingleton<UserMgr>.instance.GetValue("diam")); } }
    static MainView Ctx { get { return MonoSingleton<MainPageMgr>.instance.Context; } }

    static Dictionary<string, int> Holdings()
    {
        var h = new Dictionary<string, int>();
        foreach (string k in Held) h[k] = k.StartsWith("12") ? DataSingleton<UserMgr>.instance.GetItemCtn(k) : int.Parse(DataSingleton<UserMgr>.instance.GetValue(k));
        return h;
    }

    // The one holding that rose since before, as "cid&amount" (gold is resource 1); diamonds spent are left out.
    string Gain(Dictionary<string, int> before, string what)
    {
        var gains = new List<string>();
        foreach (var kv in Holdings())
            if (kv.Value > before[kv.Key]) gains.Add((kv.Key == "gold" ? "1" : kv.Key == "diam" ? "2" : kv.Key) + "&" + (kv.Value - before[kv.Key]));
        Assert.True(gains.Count == 1, what + " gave " + string.Join(",", gains) + "\n" + f.Player.Show());
        return gains[0];
    }

    static string Shown()
    {
        var rewards = new List<string>();
        for (int i = 0; i < Ctx.getRewardCtx.Rewards.Count; i++) rewards.Add(Ctx.getRewardCtx.Rewards.GetItem(i).CID + "&" + Ctx.getRewardCtx.Rewards.GetItem(i).Amount);
        return string.Join(",", rewards);
    }

    [Fact]
    public void ChannelMascotGivesEachGradeOnce()
    {
        // The sign-in's channel (the settings' ios_ChannelId) is type_constant MeiZuChannelId, so the lobby shows the mascot;
        // a touch (the lobby on top: this test runs first) walks the hero to it and opens type_meizu_reward's grades, both to take.
        Run("click page30SignInCtx.OnClickBack", "click WorldNew/Panda/panda");
        string show = BattleJobTests.WaitFor(f.Player, "pages shown: PageLobby, PageSummonerInformation, PageMeiZuReward", 20);
        Assert.Contains("label PageMeiZuReward/Scroll/Grid/000/Title: 上线礼包", show);
        Assert.Contains("label PageMeiZuReward/Scroll/Grid/000/State: 0", show);
        Assert.Equal(2, Ctx.meiZuRewardContent.RewardList.Count);

        // The first grade pays its rewards (2000 gold and two exp potions) and goes last, taken.
        var before = Holdings();
        Run("click PageMeiZuReward/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal("121001&2,1&2000", Shown());
        Assert.Equal(before["gold"] + 2000, Holdings()["gold"]);
        Assert.Equal(before["121001"] + 2, Holdings()["121001"]);
        Run("click getRewardCtx.OnClickOK");
        Assert.Equal(new[] { "2", "1" }, new[] { Ctx.meiZuRewardContent.RewardList.GetItem(0).RewardId, Ctx.meiZuRewardContent.RewardList.GetItem(1).RewardId });
        Assert.Equal(1, Ctx.meiZuRewardContent.RewardList.GetItem(1).ReState);

        // Taken again, the server refuses it and nothing is paid.
        before = Holdings();
        Run("click PageMeiZuReward/Scroll/Grid/001/Get", "wait 1");
        Assert.Contains("TextTip/Label: 奖励已领取", f.Player.Show());
        Assert.Equal(before["gold"], Holdings()["gold"]);
        Run("wait 2", "click CommonPageMgr Temp/Mask");
    }

    [Fact]
    public void DrawsPayTheirPrizesAndRefuseWhenShort()
    {
        // Golden eggs: the free opening shows four eggs; the first smash is free, the second costs poundsEgg_cost_diam.
        Run("click pageLobbyCtx.OnClickOpenSmashGoldEgg", "wait 2");
        Assert.Contains("label PageSmashGoldEgg/LeftNumber: 今日剩余开启次数:" + f.Server.Constant("poundsEgg_max_count"), f.Player.Show());
        Run("click smashGoldEggContext.GotoSmashGoldEgg", "wait 7");
        Assert.Equal(4, Ctx.getGoldEggRewardContext.EggList.Count);
        int diam = Diam;
        for (int egg = 0; egg < 2; egg++)
        {
            var before = Holdings();
            Run("click getGoldEggRewardContext.EggList." + egg + ".OnClickSmashEgg", "wait 3");
            Assert.Equal(Gain(before, "egg " + egg), Shown());
            Run("click getRewardCtx.OnClickOK");
        }
        Assert.Equal(diam - int.Parse(f.Server.Constant("poundsEgg_cost_diam")), Diam);
        Run("wait 3", "click getGoldEggRewardContext.OnClickBackOrOver", "click smashGoldEggContext.OnClickClosePlane");

        // Turntable: the pointer's prize is one of the wheel's six; the first turn of the day is free, the next paid.
        Run("click pageLobbyCtx.OnClickOpenXYJP", "wait 2");
        diam = Diam;
        for (int turn = 0; turn < 2; turn++)
        {
            var wheel = new List<string>();
            for (int i = 0; i < Ctx.luckyTurntableContext.RewardList.Count; i++)
                wheel.Add(Ctx.luckyTurntableContext.RewardList.GetItem(i).CID + "&" + Ctx.luckyTurntableContext.RewardList.GetItem(i).Amount);
            Assert.Equal(6, wheel.Count);
            var before = Holdings();
            Run("click luckyTurntableContext.OnClickTurnRound", "wait 6");
            Assert.Contains(Gain(before, "turn " + turn), wheel);
            Run("click getRewardCtx.OnClickOK", "wait 2");
        }
        Assert.Equal(diam - int.Parse(f.Server.Constant("luckyturning_expend_diam")), Diam);
        Run("click luckyTurntableContext.ClosePlane");

        // Dice: two single throws at goldDiam_extract_cost_diam, each paying its square; fifty throws cost more
        // than is held, and the page refuses them itself.
        Run("click pageLobbyCtx.OnClickBaccarat", "wait 2");
        diam = Diam;
        for (int i = 0; i < 2; i++)
        {
            var before = Holdings();
            Run("click baccaratContent.OnClickDrawReward", "wait 7");
            string[] gain = Gain(before, "throw " + i).Split('&');
            Assert.Contains("GoodName: " + Tools.GetNameByDataId(gain[0]) + "  X " + gain[1], f.Player.Show());
        }
        Assert.Equal(diam - 2 * int.Parse(f.Server.Constant("goldDiam_extract_cost_diam")), Diam);
        Run("click baccaratContent.OnclickHistory", "wait 2", "click baccaratRankContext.tagList.1.OnClickBaccaraRank", "wait 2");
        Assert.Equal(2, Ctx.baccaratRankContext.MyRecord.Count);
        Run("click baccaratContent.SelectList.2.OnClickWhite", "click baccaratContent.OnClickDrawReward", "wait 2");
        Assert.Contains("label center/Msg: 当前钻石不足，是否充值？", f.Player.Show());
        Assert.Equal(diam - 2 * int.Parse(f.Server.Constant("goldDiam_extract_cost_diam")), Diam);
        Run("click PageAlert/center/btn_cancel", "click baccaratContent.ClosePlane");
        // Opened again: the day's round (the activity's first) and its pool, the diamonds paid for its two throws.
        Run("click pageLobbyCtx.OnClickBaccarat", "wait 2");
        Assert.Contains("label PageBaccarat/PeriodNumber: 1", f.Player.Show());
        Assert.Contains("label PageBaccarat/GoldDiamous: " + 2 * int.Parse(f.Server.Constant("goldDiam_extract_cost_diam")), f.Player.Show());
        Run("click baccaratContent.ClosePlane");

        // Slot machine: the day's pulls (lhj_pull_count) each pay the diamonds shown; with none left the page refuses.
        Run("click pageLobbyCtx.OnClickLHJ", "wait 2");
        Assert.Equal(f.Server.Constant("lhj_pull_count"), Ctx.pageLHJCtx.GetNum);
        for (int pull = 0; pull < 2; pull++)
        {
            diam = Diam;
            Run("click pageLHJCtx.OnClickLa", "wait 10");
            Assert.Equal("2&" + (Diam - diam), Shown());
            Assert.True(Diam > diam);
            Run("click getRewardCtx.OnClickOK");
        }
        Assert.Equal("0", Ctx.pageLHJCtx.GetNum);
        Assert.Equal(2, Ctx.pageLHJCtx.Log.Count);
        Run("click pageLHJCtx.OnClickLa", "wait 2");
        Assert.Contains("您的拉杆次数已用完，请充值", f.Player.Show());

        // Time lucky: a pick of the diamond box (its first draw is free) is a point; with it the player ranks first and
        // takes the stage of one point (type_rafflePoint_terRewards 1: 2000 gold), once.
        Run("click pageLobbyCtx.OnClickTimeLucky", "wait 2");
        Assert.Contains("label PageTimeLucky/MyPoints: 0", f.Player.Show());
        Run("click pageTimeLuckyCtx.OnClickLucky", "wait 2", "click " + Pages + "PageLucky/Boxes/Grid/001/OnClickOpenDetail",
            "click " + Pages + "PageLucky/Detail/OnClickOpenOne", "wait 5", "click pageGetHeroCtx.OnClickMask", "wait 2");
        Run("click pageLobbyCtx.OnClickTimeLucky", "wait 2", "click PageTimeLucky/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageTimeLucky/MyPoints: 1", show);
        Assert.Contains("label PageTimeLucky/MyRank: 1", show);
        int stage = 0;
        while (Ctx.pageTimeLuckyCtx.Rewards.GetItem(stage).Id != 1) stage++;
        Assert.Equal(1, Ctx.pageTimeLuckyCtx.Rewards.GetItem(stage).State);
        var held = Holdings();
        string press = "click pageTimeLuckyCtx.Rewards." + stage + ".Rewards.0.OnPressItem";
        Run(press + "Down", press + "Up", "wait 2", "click getRewardCtx.OnClickOK", "wait 2");
        Assert.Equal("1&2000", Gain(held, "time lucky stage"));
        stage = 0;
        while (Ctx.pageTimeLuckyCtx.Rewards.GetItem(stage).Id != 1) stage++;
        Assert.Equal(2, Ctx.pageTimeLuckyCtx.Rewards.GetItem(stage).State);
        Assert.Contains("\"infocode\":\"reward_already_got\"", Reply("8911", new Dictionary<string, object> { { "isGet", 1 }, { "index", 1 } }));
        Run("click pageTimeLuckyCtx.OnClickBack");
    }

    // The server's answer to a request sent past the page, as the player's log prints it.
    string Reply(string cmd, Dictionary<string, object> body)
    {
        TextWriter stdout = Console.Out;
        var replies = new StringWriter();
        Console.SetOut(replies);
        try
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest(cmd, body, true);
            Run("wait 2");
        }
        finally { Console.SetOut(stdout); }
        return replies.ToString();
    }

    [Fact]
    public void SignInsAndGiftsAreTakenOnce()
    {
        // 30-day sign-in: day 1's type_thirtydailySign reward (1000 gold); day 2 waits for tomorrow, on the page
        // and on the server.
        Run("click pageLobbyCtx.OnClick30DaySignIn", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label Page30DaySignIn/Total: 0天", show);
        var before = Holdings();
        foreach (string day in new[] { "0", "1" })
            Run("click page30SignInCtx.SignInItems." + day + ".OnPressItemDown", "click page30SignInCtx.SignInItems." + day + ".OnPressItemUp",
                "click page30SignInCtx.SignInItems." + day + ".OnClickItem", "wait 2");
        Assert.Equal("1&1000", Gain(before, "sign-in"));
        Run("click getRewardCtx.OnClickOK");
        Assert.Contains("label Page30DaySignIn/Total: 1天", f.Player.Show());
        Assert.Contains("\"infocode\":\"sign_already\"", Reply("8002", new Dictionary<string, object> { { "isGet", 1 } }));

        // Online gift: the one of 0 minutes is taken, once; the others wait for their time online.
        Run("click pageLobbyCtx.OnClickOnlineReward", "wait 2");
        Assert.Equal(new[] { 0, 2, 2 }, new[] { Ctx.pageOnlineGiftCtx.Items.GetItem(0).State, Ctx.pageOnlineGiftCtx.Items.GetItem(1).State, Ctx.pageOnlineGiftCtx.Items.GetItem(2).State });
        before = Holdings();
        Run("click pageOnlineGiftCtx.Items.0.OnClickGet", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("1&500", Gain(before, "online gift"));
        Assert.Equal(1, Ctx.pageOnlineGiftCtx.Items.GetItem(0).State);
        Assert.Contains("\"infocode\":\"gift_already_got\"", Reply("8012", new Dictionary<string, object> { { "id", "1" }, { "isGet", 1 } }));
        Assert.Contains("\"infocode\":\"online_time_not_enough\"", Reply("8012", new Dictionary<string, object> { { "id", "3" }, { "isGet", 1 } }));
        Run("click pageOnlineGiftCtx.OnClickBack");

        // Module-open reward: PageLucky's (open from level 1) is taken once; PagePvp's waits for level 10.
        Run("click pageLobbyCtx.OnClickModuleOpen", "wait 2");
        Assert.Equal("1", Ctx.pageModuleOpenRewardCtx.id);
        show = f.Player.Show();
        Assert.Contains("label PageModuleOpenReward/ScrollView/Grid/000/Name: 抽奖", show);
        Assert.Contains("label PageModuleOpenReward/Descript: 等级1开启抽奖：", show);
        before = Holdings();
        Run("click pageModuleOpenRewardCtx.OnClickGet", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("2&50", Gain(before, "module reward"));
        Assert.Contains("\"infocode\":\"reward_already_got\"", Reply("8013", new Dictionary<string, object> { { "id", "1" }, { "isGet", 1 } }));
        Assert.Contains("\"infocode\":\"module_not_open\"", Reply("8013", new Dictionary<string, object> { { "id", "2" }, { "isGet", 1 } }));

        // Level-up rewards (type_lv_up): level 1's is taken once; level 5's waits.
        Run("click pageLobbyCtx.OnClickStaffLevelUp", "wait 2");
        before = Holdings();
        Run("click staffLevelUpContext.RewardList.0.OnClickGetStaffLevelUp", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("1&1000", Gain(before, "level-up reward"));
        Assert.True(Ctx.staffLevelUpContext.RewardList.GetItem(0).GotReward);
        Assert.True(Ctx.staffLevelUpContext.RewardList.GetItem(1).NoGetReward);
        Assert.Contains("\"infocode\":\"level_not_enough\"", Reply("8909", new Dictionary<string, object> { { "id", "2" }, { "isGet", 1 } }));
        Run("click staffLevelUpContext.OnClickClosePlane");

        // Red envelope: day 1 of 8 keeps RedBagPercent of the day's diamonds spent, to be taken on the eighth day.
        Run("click pageLobbyCtx.OnClickGetRedBag", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageGetRedBag/DistanceDay: 距离领取还有：[ffdf13]7天[-]", show);
        Assert.Contains("label PageGetRedBag/Get/Label: 时间未到", show);
        Assert.Contains("\"infocode\":\"red_bag_not_open\"", Reply("8910", new Dictionary<string, object> { { "isGet", 1 } }));
    }

    [Fact]
    public void RetrievalStoresAndExchangesSellAtTheirPrices()
    {
        // Each type_resourcerecover row can be bought back maxnumber times a day, at its cost each time.
        Run("click pageLobbyCtx.OnClickResFind", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageResFind/ScrollView/Grid/000/RemainTimes: 剩余次数：3/3", show);
        Assert.Contains("label PageResFind/AllCost: 25", show);
        var before = Holdings();
        Run("click pageResFindCtx.Items.0.OnClickOneFind", "wait 1", "click PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal("1&2000", Gain(before, "one time back"));
        Assert.Equal(before["diam"] - 5, Diam);
        Assert.Contains("label PageResFind/ScrollView/Grid/000/RemainTimes: 剩余次数：2/3", f.Player.Show());
        Run("click getRewardCtx.OnClickOK");

        // Everything left at once: two more gold times and two potion times, 20 diamonds.
        before = Holdings();
        Run("click pageResFindCtx.OnClickGetAll", "wait 1", "click PageMsgBox/center/oneBtn/btn_ok", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal(before["gold"] + 4000, Holdings()["gold"]);
        Assert.Equal(before["121001"] + 4, Holdings()["121001"]);
        Assert.Equal(before["diam"] - 20, Diam);
        Assert.Equal("0", Ctx.pageResFindCtx.GetAllCostAmount);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8921", new Dictionary<string, object> { { "id", "1" }, { "batch", 0 } }, true);
        Run("wait 1");
        Assert.Contains("TextTip/Label: 没有可找回的资源了！", f.Player.Show());
        Run("click pageResFindCtx.OnClickBack");

        // The points store shows its type_store rows (dataTable 20) at their points (a point for each type_integraldraw 1
        // number of diamonds spent: fewer than 10 so far); with too few points a row is refused.
        Run("click pageLobbyCtx.OnClickIntegralStore", "wait 2");
        show = f.Player.Show();
        int storePoints = int.Parse(Ctx.pageIntegralStoreCtx.IntegralNum);
        Assert.InRange(storePoints, 0, 9);
        Assert.Contains("label PageIntegralStore/ScrollView/Grid/000/Price: 10积分", show);
        Assert.Equal(2, Ctx.pageIntegralStoreCtx.Items.Count);
        Run("click pageIntegralStoreCtx.Items.0.ClickBuy", "wait 1");
        before = Holdings();
        Assert.Contains("\"infocode\":\"integral_not_enough\"", Reply("8908", new Dictionary<string, object> { { "item", Ctx.pageIntegralStoreCtx.Items.GetItem(0).id } }));
        Assert.Equal(before["121001"], Holdings()["121001"]);

        // The gift code WELCOME2026 (200 diamonds) pays two stamina buys (type_buyPower powerCost, 50 diamonds each), ten points
        // more: the row is bought for its 10 points (the page shows the points left), and refused once sold.
        Run("click pageIntegralStoreCtx.OnClickBack", "wait 1", "click summonerInforContext.ShowSummonerDetail", "wait 1",
            "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1", "type \"UI Root/Camera/MainPageMgr/PageExchangeCode/Input\" WELCOME2026",
            "click exchangeCodeContext.SendExchangeCode", "wait 2", "click getRewardCtx.OnClickOK", "click summonerInforContext.OnClickBack", "wait 1");
        for (int i = 0; i < 2; i++) Run("click summonerInforContext.OnClickAddPower", "wait 1", "click pageBuyPowerCtx.PurchaseGoldCoin", "wait 2");
        Run("click summonerInforContext.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickIntegralStore", "wait 2");
        Assert.Equal((storePoints + 10).ToString(), Ctx.pageIntegralStoreCtx.IntegralNum);
        before = Holdings();
        Run("click pageIntegralStoreCtx.Items.0.ClickBuy", "wait 1", "click pageStoreItemInfoCtx.Buy", "wait 2");
        Assert.Equal("121001&5", Gain(before, "points store"));
        Assert.Contains("label PageIntegralStore/IntegralNum: " + storePoints, f.Player.Show());
        Assert.Contains("\"infocode\":\"store_item_sold\"", Reply("8908", new Dictionary<string, object> { { "item", Ctx.pageIntegralStoreCtx.Items.GetItem(0).id } }));
        Run("click pageIntegralStoreCtx.OnClickBack", "wait 1");

        // The wishing pool: the first grade of type_wishwell (VIP 0) is wished for its diamonds; its chests, each opened,
        // hold more diamonds than it cost, taken with the take button; the page then lists the wish.
        Run("click pageLobbyCtx.OnClickXuYuanChi", "wait 2");
        Assert.Contains("label PageXuYuanChi/LastTime: 活动倒计时：", f.Player.Show());
        Assert.True(Ctx.pageXuYuanChiCtx.CanXuYuan);
        Assert.Equal(0, Ctx.pageXuYuanChiCtx.Logs.Count);
        int had = Diam, wishCost = int.Parse(Ctx.pageXuYuanChiCtx.CostDiam);
        Run("click PageXuYuanChi/Wish", "wait 4");
        for (int i = 0; i < Ctx.pageXuYuanChiCtx.Items.Count; i++)
            if (Ctx.pageXuYuanChiCtx.Items.GetItem(i).IsShow) Run("click pageXuYuanChiCtx.Items." + i + ".OnClickItem");
        Run("click PageXuYuanChi/Get", "wait 1");
        Assert.InRange(Diam, had + 1, had + wishCost);
        Assert.Contains("label PageXuYuanChi/Logs/Grid/000/Amount: 花费" + wishCost + "钻石许愿获得" + (Diam - had + wishCost) + "钻石", f.Player.Show());
        Run("click getRewardCtx.OnClickOK", "wait 1", "click pageXuYuanChiCtx.OnClickBack");

        // Seven good manners (type_SevenPrize, day 1 of the player's seven): the day's gift is taken once; the pack
        // (tab 4) is bought for its price in diamonds; the VIP shop (tab 5) asks for VIP 1 first.
        Run("click pageLobbyCtx.OnClickSevenMall", "wait 2");
        var seven = Ctx.sevenGoodMannersContext;
        Assert.Equal(0, seven.BtnState);
        before = Holdings();
        Run("click sevenGoodMannersContext.GetDailyReward", "wait 2");
        Assert.Equal("121001&2,1&5000", Shown());
        Assert.Equal(before["gold"] + 5000, Holdings()["gold"]);
        Assert.Equal(before["121001"] + 2, Holdings()["121001"]);
        Run("click getRewardCtx.OnClickOK");
        Assert.Equal(1, seven.BtnState);
        Assert.Contains("\"infocode\":\"reward_already_got\"", Reply("8913", new Dictionary<string, object> { { "isGet", 1 }, { "id", "1" }, { "day", "1" } }));
        Run("click sevenGoodMannersContext.FucntionTagList.3.OnclickFunction", "wait 1");
        Assert.Equal("20", seven.CurrentPrice);
        before = Holdings();
        Run("click sevenGoodMannersContext.GetSelfMallReward", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("121002&5", Gain(before, "seven-day pack"));
        Assert.Equal(before["diam"] - 20, Diam);
        Run("click sevenGoodMannersContext.FucntionTagList.4.OnclickFunction", "wait 1", "click sevenGoodMannersContext.VipMallList.0.OnClickGet", "wait 1");
        Assert.Contains("label center/Msg: VIP1即可购买，是否前往充值？", f.Player.Show());
        Run("click PageAlert/center/btn_cancel");
        // The task (tab 2: read a mail, functionId mail) is under way until a mail is read, then taken once.
        Run("click sevenGoodMannersContext.FucntionTagList.1.OnclickFunction", "wait 1");
        Assert.Equal("0/1", seven.EMYJ.GetItem(0).ProgressDis);
        before = Holdings();
        Run("click sevenGoodMannersContext.EMYJ.0.OnClickTeamGetReward", "wait 1");
        Assert.Equal(before["gold"], Holdings()["gold"]);
        Run("click sevenGoodMannersContext.ClosePlane", "click pageLobbyCtx.OnClikEmail", "wait 2", "click emailContext.EmailList.0.ReadEmail", "wait 2",
            "click pageLobbyCtx.OnClickSevenMall", "wait 2", "click sevenGoodMannersContext.FucntionTagList.1.OnclickFunction", "wait 1");
        Assert.Equal("1/1", seven.EMYJ.GetItem(0).ProgressDis);
        Run("click sevenGoodMannersContext.EMYJ.0.OnClickTeamGetReward", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal(before["gold"] + 1000, Holdings()["gold"]);
        Run("click sevenGoodMannersContext.ClosePlane");

        // Server welfare: points are the diamonds spent while it runs; a buy is pointBenifit_buy_cost_diam more (one of
        // pointBenifit_buy_num). With the server's and the player's points at tier 1's (type_pointGift_gradeReward), its
        // prize is taken and tier 2 shows.
        Run("click pageLobbyCtx.OnClickServerWelfare", "wait 2");
        var welfare = Ctx.pageServerWelfareCtx;
        int points = int.Parse(welfare.MyIntegralNum), cost = int.Parse(f.Server.Constant("pointBenifit_buy_cost_diam"));
        Assert.Equal("5/5", welfare.RemainTimes);
        int diam = Diam;
        Run("click pageServerWelfareCtx.OnClickBuy", "wait 1", "click PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(diam - cost, Diam);
        Assert.Equal((points + cost).ToString(), welfare.MyIntegralNum);
        Assert.Equal("4/5", welfare.RemainTimes);
        Assert.True(welfare.CanGet);
        before = Holdings();
        Run("click pageServerWelfareCtx.OnClickGet", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("1&3000", Gain(before, "server welfare tier 1"));
        Assert.Equal("2档全服积分达到", welfare.AllIntegralTex);
        Run("click pageServerWelfareCtx.OnClickBack");

        // Integral gift: the same points rank the players; the player is the only one who spent diamonds.
        Run("click pageLobbyCtx.OnClickIntegralGift", "wait 2");
        Assert.Equal("1", Ctx.pageIntegralGiftCtx.Me.Rank);
        Assert.Equal((points + cost).ToString(), Ctx.pageIntegralGiftCtx.Ranks.GetItem(0).IntegralNum);
        Run("click pageIntegralGiftCtx.OnClickBack");

        // Combine-server gifts (type_giftPackage of the one type_giftPackage activity): the first waits for a recharge of 60
        // (its button opens the diamond shop); the second is bought for 30 diamonds, once.
        Run("click pageLobbyCtx.OnClickCombineActivity", "wait 2");
        Assert.Equal("充值礼包", Ctx.pageCombineActivityCtx.ButtonName);
        Run("click PageCombineActivity/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1");
        Assert.Equal(2, Ctx.pageCombineActivityCtx.State);
        before = Holdings();
        Run("click pageCombineActivityCtx.OnClickButton", "wait 2", "click getRewardCtx.OnClickOK", "wait 2");
        Assert.Equal("121003&5", Gain(before, "combine-server gift"));
        Assert.Equal(before["diam"] - 30, Diam);
        Assert.Equal(1, Ctx.pageCombineActivityCtx.State);
        Assert.Equal("已购买", Ctx.pageCombineActivityCtx.ButtonName);
        Run("click pageCombineActivityCtx.OnClickBack");

        // Combine-server exchange (type_exchange_activity): the task of 10 diamonds spent pays 20 exchange coins, which buy
        // the store's first good (limited to 2); with the coins gone the next buy is refused.
        Run("click pageLobbyCtx.OnClickCExchange", "wait 2");
        var exchange = Ctx.pageCombineExchangeCtx;
        int task = 0;
        while (exchange.Tasks.GetItem(task).CID != "1") task++;
        Run("click pageCombineExchangeCtx.Tasks." + task + ".OnClickGetReward", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("20", exchange.ResNum);
        Run("click PageCombineExchange/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1");
        Assert.Equal("限购2次", exchange.Items.GetItem(0).BuyLimit);
        before = Holdings();
        Run("click pageCombineExchangeCtx.Items.0.ClickBuy", "wait 2", "click getRewardCtx.OnClickOK");
        Assert.Equal("121002&5", Gain(before, "exchange"));
        Assert.Equal("0", exchange.ResNum);
        Assert.Equal("限购1次", exchange.Items.GetItem(0).BuyLimit);
        Assert.Contains("\"infocode\":\"exchangeCoin_not_enough\"", Reply("7330", new Dictionary<string, object> { { "numId", "1" } }));

        // The points draw: with the diamonds spent above the player holds accumulationLottery_expend points or more; the card
        // tapped turns up the prize paid, one of type_raffleitem bag 19's nine; with too few points left the draw is refused.
        Run("click pageLobbyCtx.OnClickIntegralLucky", "wait 2");
        int held = int.Parse(Ctx.pageIntegralLuckyCtx.IntegralNum), price = int.Parse(f.Server.Constant("accumulationLottery_expend"));
        Assert.InRange(held, price, 2 * price - 1);
        before = Holdings();
        Run("click pageIntegralLuckyCtx.OnClickLucky", "click pageIntegralLuckyCtx.Items.4.OnClickShow", "wait 10");
        var card = Ctx.pageIntegralLuckyCtx.Items.GetItem(4);
        Assert.Equal(card.CID + "&" + card.Amount, Gain(before, "points draw"));
        Assert.Equal((held - price).ToString(), Ctx.pageIntegralLuckyCtx.IntegralNum);
        Assert.Contains("\"infocode\":\"integral_not_enough\"", Reply("8905", new Dictionary<string, object> { { "isGet", 1 }, { "index", 0 } }));
        Run("click pageIntegralLuckyCtx.OnClickBack1", "click pageIntegralLuckyCtx.OnClickBack");
    }

    [Fact]
    public void RedBagIsSentByOneAccountAndGrabbedByAnother()
    {
        // Without a guild the lobby's button only tells the player to join one.
        Run("click pageLobbyCtx.OnClickRedShare", "wait 1");
        Assert.Contains("TextTip/Label: 您加入战队，才可以进入红包分享！", f.Player.Show());

        // The gift codes give the exp of level 15 (where the guild pages open; this test runs last) and 50000 gold (the least
        // gold bag); the diamonds of a guild (create_guild_cost) are left from WELCOME2026 (the points store); the player makes one.
        foreach (string code in new[] { "STORE2026", "REDBAG2026" })
            Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
                "type \"UI Root/Camera/MainPageMgr/PageExchangeCode/Input\" " + code, "click exchangeCodeContext.SendExchangeCode", "wait 2", "click getRewardCtx.OnClickOK");
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1",
            "type PageCreateGuild/Create/Name RedBags", "click PageCreateGuild/Create/Confirm", "wait 2");
        Assert.Equal("RedBags", DataSingleton<UserMgr>.instance.GetValue("guildName"));

        // The page opens on the send tab: the gold held, no diamonds to send (only diamonds bought while the activity
        // runs may be sent, and none were), so the diamond bag asks to recharge.
        Run("click pageLobbyCtx.OnClickRedShare", "wait 2");
        var ctx = Ctx.redBagManageContext;
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold"));
        Assert.Equal(Tools.ExchangeNumberWWW(gold), ctx.CGoldCoin);
        Assert.Equal("0", ctx.CDiamous);
        Run("click redBagManageContext.SendDiamousRedBag", "wait 1");
        Assert.Contains("label center/Msg: 活动期间充值钻石将额外获得等量钻石红包发放资格，您当前可发送钻石红包不足，是否充值？", f.Player.Show());
        Run("click PageAlert/center/btn_cancel");

        // A gold bag of 50000 in five random parts; the other account takes one.
        Run("click redBagManageContext.SendGoldCoinRedBag", "wait 1");
        Assert.Equal("5", Ctx.sendRedBagContext.RedBagNumber);
        Run("click sendRedBagContext.SendRandomRedBag", "wait 2");
        Assert.Equal(gold - 50000, int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        var bags = (List<object>)f.As("8928", "index", 0, "length", 4)["redBags"];
        var bag = (Dictionary<string, object>)bags[0];
        Assert.Equal("1", bag["canReceive"].ToString());
        long otherGold = Convert.ToInt64(f.As("8927", "isGet", 0)["redGold"]);
        long got = Convert.ToInt64(((Dictionary<string, object>)f.As("8929", "redBagId", bag["redBagId"])["rewards"])["gold"]) - otherGold;
        Assert.InRange(got, 1, 50000 - 4);

        // The player's bags (tab 3, "sent"): one of five parts taken, by the other, for what it got.
        Run("click redBagManageContext.MTags.2.OnClickRedFunction", "wait 1", "click redBagManageContext.MyRBTags.1.OnClickGetRedBag", "wait 2");
        Assert.Equal("1/5", ctx.MySendRBList[0].LeftNumber);
        Assert.Equal(f.Other["nickname"].ToString(), ctx.MySendDetail[0].UserName);
        Assert.Equal(got.ToString(), ctx.MySendDetail[0].ItemNumber);

        // The other sends 50000 gold in five equal parts; the player grabs one (tab 2) and is paid 10000, once.
        f.As("2030", "code", "REDBAG2026");
        f.As("8927", "isGet", 1, "type", "0", "sendAmount", 50000, "sendNum", 5, "receiveType", "0");
        Run("click redBagManageContext.MTags.1.OnClickRedFunction", "wait 2");
        Assert.Equal(2, ctx.QHBTotalList.Count);
        Assert.True(ctx.QHBTotalList[0].canReceive);
        Assert.False(ctx.QHBTotalList[1].canReceive);
        var before = Holdings();
        Run("click redBagManageContext.QHBTotalList.0.GeReward", "wait 2");
        Assert.Equal("1&10000", Gain(before, "red bag"));
        Assert.Equal("1&10000", Shown());
        Run("click getRewardCtx.OnClickOK");
        Assert.Contains("label PageRedBagManage/Bags/000/Taken: 1/5", f.Player.Show());
        Assert.Contains("\"infocode\":\"red_bag_received\"", Reply("8929", new Dictionary<string, object> { { "redBagId", ctx.QHBTotalList[0].RecordId } }));
        // A tap on the player's own bag is refused as its own.
        Run("click redBagManageContext.QHBTotalList.1.GeReward", "wait 1");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 不能抢自己的红包", f.Player.Show());

        // The ranks (tab 4): no diamond bags; in gold both sent 50000.
        Run("click redBagManageContext.MTags.3.OnClickRedFunction", "wait 2");
        Assert.True(ctx.NoRankData);
        Run("click redBagManageContext.RankTags.1.OnClickRBRank", "wait 2");
        Assert.Equal(2, ctx.RankList.Count);
        Assert.Equal("50000", ctx.myRank.ItemNumber);
        Run("click redBagManageContext.ClosePlane");
    }
}
