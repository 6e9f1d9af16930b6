using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The diamond shop and VIP from the lobby, as the player drives the pages; one lobby for all.
public sealed class PayJobFixture : LobbyFixture
{
    public PayJobFixture() { }
}

[Collection("PlayerLoop")]
public class PayJobTests : IClassFixture<PayJobFixture>
{
    const string Pages = "UI Root/Camera/MainPageMgr/";
    readonly PayJobFixture f;

    public PayJobTests(PayJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int Diam { get { return int.Parse(DataSingleton<UserMgr>.instance.GetValue("diam")); } }

    string Logged(params string[] lines) { return Logged(f.Player, lines); }

    // The lines the client logs while the commands run (its requests and the server's replies).
    internal static string Logged(Player player, params string[] lines)
    {
        TextWriter stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { foreach (string l in lines) Assert.True(player.Execute(l), l); }
        finally { Console.SetOut(stdout); }
        return log.ToString();
    }

    [Fact]
    public void DiamondPackGoesThroughTheSdkAndEndsUnpaid()
    {
        Run("click pageLobbyCtx.OnClickOpenIap", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("pages shown: PageLobby, PageSummonerInformation, Page30DaySignIn, PageIAP", show);
        // type_iap's rows 1-3; row 1 is a first-buy pack (tagType 2) with its bonus (firstGet).
        Assert.Contains("list PageIAP/Shop/ScrollView/Grid (pageIAPCtx.IAPItemCollection): 3 items", show);
        Assert.Contains("label PageIAP/Shop/ScrollView/Grid/000/Name: 60钻石", show);
        Assert.Contains("label PageIAP/Shop/ScrollView/Grid/000/Price: 6元", show);
        Assert.Contains("label PageIAP/Shop/ScrollView/Grid/000/Tag: 推荐", show);
        Assert.Contains("label PageIAP/Top/CurrentVIP: 0", show);
        Assert.Contains("label PageIAP/Top/ExpStr: 0/59", show);

        int diam = Diam;
        string log = Logged("click " + Pages + "PageIAP/Shop/ScrollView/Grid/000/Buy", "wait 1");
        show = f.Player.Show();
        // Order id (8898), the SDK's pay dialog, which closes unpaid, the server asked for open orders (8998) and for
        // the order's result (8899), which it refuses: nothing was paid.
        Assert.Contains("Server Data:8898\t\t{\"data\":{\"orderId\":", log);
        Assert.Contains("Vellatro SDK: purchase not paid", log);
        Assert.Contains("Server Data:8998\t\t{\"data\":{\"havOld\":\"1\"", log);
        Assert.Contains("Server Data:8899\t\t{\"infocode\":\"购买失败\"", log);
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 购买失败", show);
        Assert.Equal(diam, Diam);
        Assert.Equal(0, DataSingleton<VipMgr>.instance.VipLevel());
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + diam, show);

        // The order is closed: the next check finds none open, and the pack is still a first buy.
        log = Logged("wait 4");
        Assert.DoesNotContain("Client Data=8899", log);
        Assert.True(DataSingleton<UserIAPMgr>.instance.IsFirstBuy("1"));
    }

    [Fact]
    public void StoreRowAboveTheDiamondsOffersTheShop()
    {
        if (f.Player.Show().Contains("PageIAP")) Run("click " + Pages + "PageIAP/Back", "wait 1");
        Assert.DoesNotContain(", PageIAP", f.Player.Show());
        // The store's third slot costs 500 diamonds: the page's message box offers a recharge, whose OK opens the shop.
        Run("click pageLobbyCtx.OnClickStore", "wait 2", "click " + Pages + "PageStore/ScrollView/Grid/002/ClickBuy", "wait 1",
            "click pageStoreItemInfoCtx.Buy", "wait 1");
        Assert.Contains("label center/Msg: 您的钻石不足，是否马上充值？", f.Player.Show());
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 1");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        string show = f.Player.Show();
        Assert.Contains(", PageIAP", show);
        Assert.Contains("list PageIAP/Shop/ScrollView/Grid (pageIAPCtx.IAPItemCollection): 3 items", show);
    }

    [Fact]
    public void VipPackageIsRefusedBelowItsLevel()
    {
        Run("click pageLobbyCtx.OnClickOpenIap", "wait 2", "click pageIAPCtx.OnClickVIP", "wait 1");
        string show = f.Player.Show();
        // VIP 0 shows level 1's page: its helpVIP text and its package (type_vip 1: 50 diamonds).
        Assert.Contains("label PageIAP/Vip/Level: 1", show);
        Assert.Contains("label PageIAP/Vip/Descript: 每日可购买体力3次", show);
        Assert.Contains("label PageIAP/Vip/Price: 50", show);
        Assert.Contains("list PageIAP/Vip/ScrollView/Grid (pageIAPCtx.RewardItems): 2 items", show);
        Run("click pageIAPCtx.OnClickRight", "wait 0.5");
        Assert.Contains("label PageIAP/Vip/Level: 2", f.Player.Show());
        Run("click pageIAPCtx.OnClickLeft", "wait 0.5");

        int diam = Diam;
        Assert.True(diam >= 50);
        string log = Logged("click pageIAPCtx.OnClickBuyPackage", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 请先提升VIP等级", f.Player.Show());
        Assert.DoesNotContain("Client Data=8008", log);
        // The server refuses it too when asked anyway.
        Run("wait 2");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8008", new Dictionary<string, object> { { "vipLv", 1 } });
        Assert.Contains("Server Data:8008\t\t{\"infocode\":\"请先提升VIP等级\"", Logged("wait 2"));
        Assert.Equal(diam, Diam);
        Assert.DoesNotContain(1, DataSingleton<UserMgr>.instance.GetBuyVipPackageState());
    }
}

// The diamond shop's VIP package bought at the level a paid pack gives, with a login of its own: the paid pack changes the VIP level and
// the first-buy state that PayJobTests reads at VIP 0.
public sealed class PaidVipJobFixture : LobbyFixture
{
    public PaidVipJobFixture() { }
}

[Collection("PlayerLoop")]
public class PaidVipJobTests : IClassFixture<PaidVipJobFixture>
{
    const string Pages = "UI Root/Camera/MainPageMgr/";
    readonly PaidVipJobFixture f;

    public PaidVipJobTests(PaidVipJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int Diam { get { return int.Parse(DataSingleton<UserMgr>.instance.GetValue("diam")); } }

    [Fact]
    public void VipPackageIsBoughtOnceAPaidPackRaisesTheVipLevel()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click pageLobbyCtx.OnClickOpenIap", "wait 2");
        int diam = Diam;
        // This test's own call has the SDK stand-in pay: the payment service's notice reaches the server, whose 8899 gives
        // the 60 diamonds pack with its first-buy bonus (type_iap 1: 60 + 60) and its vipExp 60 to the recharge: VIP 1.
        Vellatro.VellatroSdk.paid = true;
        try
        {
            Run("click " + Pages + "PageIAP/Shop/ScrollView/Grid/000/Buy", "wait 1");
        }
        finally { Vellatro.VellatroSdk.paid = false; }
        string show = f.Player.Show();
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 购买成功", show);
        Assert.Equal(diam + 120, Diam);
        Assert.Equal(1, DataSingleton<VipMgr>.instance.VipLevel());
        Assert.False(DataSingleton<UserIAPMgr>.instance.IsFirstBuy("1"));

        // Level 1's package now: its 50 diamonds paid, its rewards (1&10000;2&100) given, once.
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold"));
        Run("wait 2", "click pageIAPCtx.OnClickVIP", "wait 0.5");
        Assert.Contains("label PageIAP/Vip/Level: 1", f.Player.Show());
        Run("click pageIAPCtx.OnClickBuyPackage", "wait 2", "click getRewardCtx.OnClickOK", "wait 1");
        Assert.Equal(diam + 170, Diam);
        Assert.Equal(gold + 10000, int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        Assert.Contains(1, DataSingleton<UserMgr>.instance.GetBuyVipPackageState());
        // A second buy is the server's to refuse.
        Run("click pageIAPCtx.OnClickBuyPackage", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 已经购买过了", f.Player.Show());
        Run("wait 2");
        Assert.Equal(diam + 170, Diam);
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }
}

// The pay-activity pages from the lobby: the container with a tab per activity; the sign-in and level gifts pay once;
// the VIP packages wait for the VIP level, the fight-value rewards for the fight value.
public sealed class PayActivityJobFixture : LobbyFixture
{
    public PayActivityJobFixture() { }
}

[Collection("PlayerLoop")]
public class PayActivityJobTests : IClassFixture<PayActivityJobFixture>
{
    const string Activity = "UI Root/Camera/MainPageMgr/PagePayActivity/";
    readonly PayActivityJobFixture f;

    public PayActivityJobTests(PayActivityJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    [Fact]
    public void SignInAndLevelGiftPayOnce()
    {
        Run("click pageLobbyCtx.OnClickPayActivity", "wait 3");
        string show = f.Player.Show();
        Assert.Contains(", PagePayActivity", show);
        // type_amazingActivity's activities, each a tab; the level gifts (type_lvgifts) open first.
        Assert.Contains("/MainPageTabButton(Clone)[1]/vObj/NoSelectIcon/Label: 七日签到", show);
        Assert.Contains("label PagePayActivity/Name: 等级礼包", show);
        Assert.Contains("label PagePayActivity/PageLevelReward/Scroll/Grid/000/Level: 1级", show);
        Assert.Contains("label PagePayActivity/PageLevelReward/Scroll/Grid/000/State: 1", show);

        // Level 1's gift (1&1000;2&20) is taken; level 5's, not reached, is marked so (state 2) and refused.
        int gold = User("gold"), diam = User("diam");
        Run("click " + Activity + "PageLevelReward/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(gold + 1000, User("gold"));
        Assert.Equal(diam + 20, User("diam"));
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageLevelReward/Scroll/Grid/000/Level: 5级", show);
        Assert.Contains("label PagePayActivity/PageLevelReward/Scroll/Grid/000/State: 2", show);
        Run("click " + Activity + "PageLevelReward/Scroll/Grid/000/Get", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 等级不足", f.Player.Show());
        Run("wait 2", "click " + Activity + "PageLevelReward/Scroll/Grid/001/Get", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 已领取", f.Player.Show());
        Assert.Equal(gold + 1000, User("gold"));

        // The sign-in tab: day 1 (0;1&500,2&10) is taken once; the next take the same day is refused.
        Run("wait 2", "click " + Activity + "MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageSignIn/Scroll/Grid/000/Title: 第1天", show);
        Assert.Contains("label PagePayActivity/PageSignIn/Scroll/Grid/000/State: 1", show);
        diam = User("diam");
        Run("click " + Activity + "PageSignIn/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(diam + 10, User("diam"));
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageSignIn/Scroll/Grid/000/Tip: 已经累积登录1天", show);
        Assert.Contains("label PagePayActivity/PageSignIn/Scroll/Grid/000/State: 2", show);
        Run("click " + Activity + "PageSignIn/Scroll/Grid/000/Get", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 今日已领取", f.Player.Show());
        Assert.Equal(diam + 10, User("diam"));

        // The VIP packages tab: at VIP 0 each level's package (type_vip) is marked not reached (1), and its buy refused.
        Run("wait 2", "click " + Activity + "MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[2]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageVipGift/Scroll/Grid/000/Price: 50", show);
        Assert.Contains("label PagePayActivity/PageVipGift/Scroll/Grid/000/State: 1", show);
        Run("click " + Activity + "PageVipGift/Scroll/Grid/000/Buy", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 请先提升VIP等级", f.Player.Show());
        Assert.Equal(diam + 10, User("diam"));

        // The fight-value tab (type_sword_rewards): the tier of 100, reached at the start, is taken; 1000 is refused.
        Run("wait 2", "click " + Activity + "MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[3]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageFightValReward/Scroll/Grid/000/FightVal: 100", show);
        Assert.Contains("label PagePayActivity/PageFightValReward/Scroll/Grid/000/State: 1", show);
        Run("click " + Activity + "PageFightValReward/Scroll/Grid/000/Get", "wait 2");
        Assert.Equal(diam + 25, User("diam"));
        show = f.Player.Show();
        Assert.Contains("label PagePayActivity/PageFightValReward/Scroll/Grid/000/FightVal: 1000", show);
        Assert.Contains("label PagePayActivity/PageFightValReward/Scroll/Grid/000/State: 2", show);
        Run("click " + Activity + "PageFightValReward/Scroll/Grid/000/Get", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 战力不足", f.Player.Show());
        Assert.Equal(diam + 25, User("diam"));
    }
}
