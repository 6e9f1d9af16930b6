using System;
using System.IO;
using GamePlayer;
using Xunit;

// The pay-activity container's further tabs from the lobby: what the days logged, the diamonds spent and a team buy paid in diamonds reach is taken
// once; what a recharge gives waits for a paid order, which no run makes. One lobby for all.
public sealed class PayActivityTierJobFixture : LobbyFixture
{
    // The server's clock in a free-stamina hour (12-14).
    public PayActivityTierJobFixture() : base("--clock Tue-12:30") { }
}

[Collection("PlayerLoop")]
public class PayActivityTierJobTests : IClassFixture<PayActivityTierJobFixture>
{
    const string Activity = "UI Root/Camera/MainPageMgr/PagePayActivity/";
    const string Tab = Activity + "MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)";
    readonly PayActivityTierJobFixture f;

    public PayActivityTierJobTests(PayActivityTierJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    string Logged(params string[] lines) { return PayJobTests.Logged(f.Player, lines); }

    [Fact]
    public void TiersReachedByPlayAreTakenOnceAndRechargeWaitsForAPaidOrder()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click pageLobbyCtx.OnClickPayActivity", "wait 3");
        string show = f.Player.Show();
        Assert.Contains("MainPageTabButton(Clone)[4]/vObj/NoSelectIcon/Label: 累计登录", show);
        Assert.Contains("MainPageTabButton(Clone)[8]/vObj/NoSelectIcon/Label: 每日充值", show);

        // Cumulative login: the first day is logged, so its tier (1&1000;2&10) is taken; the day after is not reached.
        Run("click " + Tab + "[4]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageCumulativeLanding/Scroll/Grid/000/Number: 第1天", show);
        Assert.Contains("label PagePayActivity/PageCumulativeLanding/Scroll/Grid/000/CanGet: True", show);
        int gold = User("gold"), diam = User("diam");
        Run("click " + Activity + "PageCumulativeLanding/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(gold + 1000, User("gold"));
        Assert.Equal(diam + 10, User("diam"));
        // The taken tier goes last; the next is day 2's.
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageCumulativeLanding/Scroll/Grid/000/Number: 第2天", show);
        Assert.Contains("\"infocode\":\"reward_not_reach\"", Logged("click " + Activity + "PageCumulativeLanding/Scroll/Grid/000/Get", "wait 2"));
        Assert.Contains("\"infocode\":\"reward_already_got\"", Logged("click " + Activity + "PageCumulativeLanding/Scroll/Grid/002/Get", "wait 2"));
        Assert.Equal(gold + 1000, User("gold"));

        // Diamonds spent: two gold buys (type_buyPower goldHandCost 10, then 20) reach the single-day tier of 10 and the
        // cumulative tier of 20.
        Run("click summonerInforContext.OnClickAddGold", "wait 2", "click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 2",
            "click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 2");
        Assert.Equal(diam + 10 - 30, User("diam"));
        Run("click " + Tab + "[5]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageSingleDayConsumption/Spent: 30", show);
        Assert.Contains("label PagePayActivity/PageSingleDayConsumption/Scroll/Grid/000/CanGet: True", show);
        gold = User("gold");
        Run("click " + Activity + "PageSingleDayConsumption/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(gold + 500, User("gold"));
        Assert.Contains("\"infocode\":\"reward_already_got\"", Logged("click " + Activity + "PageSingleDayConsumption/Scroll/Grid/001/Get", "wait 2"));
        Run("click " + Tab + "[6]", "wait 2");
        Assert.Contains("label PagePayActivity/PageCumulativeConsumption/Scroll/Grid/000/CanGet: True", f.Player.Show());
        diam = User("diam");
        Run("click " + Activity + "PageCumulativeConsumption/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(gold + 1500, User("gold"));
        Assert.Equal(diam + 5, User("diam"));
        Assert.Contains("\"infocode\":\"reward_already_got\"", Logged("click " + Activity + "PageCumulativeConsumption/Scroll/Grid/001/Get", "wait 2"));

        // The team buy: the first tier is bought for its 20 diamonds (type_teamBuy 1: 1&5000,121001&2); one buyer reaches its
        // first prize (1&1&1000), taken once; the tier is not bought twice.
        Run("click " + Tab + "[15]", "wait 2");
        Assert.Contains("label PagePayActivity/PageTeamBuy/Price: 20", f.Player.Show());
        gold = User("gold");
        diam = User("diam");
        Run("click " + Activity + "PageTeamBuy/Buy", "wait 2");
        Assert.Equal(diam - 20, User("diam"));
        Assert.Equal(gold + 5000, User("gold"));
        Assert.Contains("label PagePayActivity/PageTeamBuy/Prizes/000/State: 0", f.Player.Show());
        Run("click " + Activity + "PageTeamBuy/Prizes/000/Get", "wait 2");
        Assert.Equal(gold + 6000, User("gold"));
        Assert.Contains("label PagePayActivity/PageTeamBuy/Prizes/000/State: 1", f.Player.Show());
        Assert.DoesNotContain("Client Data=8902", Logged("click " + Activity + "PageTeamBuy/Prizes/000/Get", "wait 2"));
        Assert.Contains("\"infocode\":\"reward_already_got\"", Logged("click " + Activity + "PageTeamBuy/Buy", "wait 2"));
        Run("click CommonPageMgr Temp/PageMsgBox/center/btn_cancel", "wait 1");
        Assert.Equal(diam - 20, User("diam"));
        diam = User("diam");

        // Recharge: nothing is paid, so the tier of 6 is refused, as is the daily one.
        Run("click " + Tab + "[7]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageCumulativeCharge/Recharge: 0元", show);
        Assert.Contains("label PagePayActivity/PageCumulativeCharge/Scroll/Grid/000/Number: 6元", show);
        Assert.Contains("\"infocode\":\"recharge_not_enough\"", Logged("click " + Activity + "PageCumulativeCharge/Scroll/Grid/000/Get", "wait 2"));
        Run("click " + Tab + "[8]", "wait 2");
        Assert.Contains("label PagePayActivity/PageDailyRecharge/Scroll/Grid/000/CanGet: False", f.Player.Show());
        Assert.Contains("\"infocode\":\"recharge_not_enough\"", Logged("click " + Activity + "PageDailyRecharge/Scroll/Grid/000/Get", "wait 2"));
        Run("click " + Tab + "[9]", "wait 2");
        Assert.Contains("label PagePayActivity/PageContinuousRecharge/Days: 0/3天", f.Player.Show());
        Assert.Contains("\"infocode\":\"recharge_not_enough\"", Logged("click " + Activity + "PageContinuousRecharge/Scroll/Grid/000/Get", "wait 2"));
        // The recharge draw: its bag's ten items, no draw earned while no order is paid; the page sends none.
        Run("click " + Tab + "[10]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("list PagePayActivity/PageLuckDraw/Items (RewardList): 10 items", show);
        Assert.Contains("label PagePayActivity/PageLuckDraw/Left: 0", show);
        Assert.DoesNotContain("Client Data=8894", Logged("click " + Activity + "PageLuckDraw/Draw", "wait 2"));
        // The cornucopia: its chests are for sale once the recharge reaches comucopiaRMB; until then the page says so.
        Run("click " + Tab + "[11]", "wait 2");
        Assert.Contains("label PagePayActivity/PageComucopia/Scroll/Grid/000/Price: 需要100钻石", f.Player.Show());
        Assert.DoesNotContain("Client Data=8901", Logged("click " + Activity + "PageComucopia/Scroll/Grid/000/Get", "wait 0.5"));
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 累计充值达198即可获得购买权限!", f.Player.Show());
        // The dimension chests wait for the keys (the cornucopia's chests): the page says so and sends nothing.
        Run("click " + Tab + "[16]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("list PagePayActivity/PageBoxDimension/Chests (ChestList): 3 items", show);
        Assert.Contains("label PagePayActivity/PageBoxDimension/Keys: 0/3", show);
        Assert.DoesNotContain("Client Data=8918", Logged("click " + Activity + "PageBoxDimension/Open", "wait 0.5"));
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 您的次元钥匙不足！", f.Player.Show());

        // The free stamina: 60 in each of the hours 12-14, 17-19 and 21-22 (the server's), once.
        Run("click " + Tab + "[17]", "wait 2");
        int power = User("power");
        Assert.Contains("label PagePayActivity/PageGetPower/State: 1", f.Player.Show());
        Run("click " + Activity + "PageGetPower/Get", "wait 2");
        Assert.Equal(power + 60, User("power"));
        Assert.Contains("\"infocode\":\"reward_already_got\"", Logged("click " + Activity + "PageGetPower/Get", "wait 2"));

        // The growth fund: its level rewards wait for VIP 1, which only a paid order gives.
        Run("click " + Tab + "[18]", "wait 2");
        Assert.Contains("label PagePayActivity/PageGowupFund/Scroll/Grid/000/Level: 001级", f.Player.Show());
        Assert.Contains("\"infocode\":\"请先提升VIP等级\"", Logged("click " + Activity + "PageGowupFund/Scroll/Grid/000/Get", "wait 2"));

        // The recharge given back: nothing recharged, nothing to take back; the page sends nothing.
        Run("click " + Tab + "[13]", "wait 2");
        Assert.Contains("label PagePayActivity/PageRechargeBenefits/Left: 0", f.Player.Show());
        Assert.DoesNotContain("Client Data=8912", Logged("click " + Activity + "PageRechargeBenefits/GetBack", "wait 1"));

        // The happy purchase: its packs (type_iap 16, 17) are the shop's orders, which end unpaid.
        Run("click " + Tab + "[14]", "wait 2");
        Assert.Contains("label PagePayActivity/PageHappyPurchase/HS/CanBuy: True", f.Player.Show());
        Assert.Contains("Server Data:8899\t\t{\"infocode\":\"购买失败\"", Logged("click " + Activity + "PageHappyPurchase/HS/Buy", "wait 3"));

        // The first recharge's gift (type_firstPunch 1), here and from the lobby's button with the other two: none while unpaid.
        Run("click " + Tab + "[12]", "wait 2");
        Assert.Contains("label PagePayActivity/PageFirstPay/State: 0", f.Player.Show());
        Assert.Contains("\"infocode\":\"recharge_not_enough\"", Logged("click " + Activity + "PageFirstPay/Get", "wait 2"));
        Run("click " + Activity + "Back", "wait 1", "click pageLobbyCtx.OnClickFirstPay", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageNewFirstPay/Gift1/State: 2", show);
        Assert.Contains("list PageNewFirstPay/Gift3/Rewards (pageNewFirstPayCtx.Rewards3): 3 items", show);
        Assert.Contains("\"infocode\":\"recharge_not_enough\"", Logged("click UI Root/Camera/MainPageMgr/PageNewFirstPay/Gift1/Get", "wait 2"));
        Run("click UI Root/Camera/MainPageMgr/PageNewFirstPay/Back", "wait 1");
        Assert.Equal(diam, User("diam"));
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }
}
