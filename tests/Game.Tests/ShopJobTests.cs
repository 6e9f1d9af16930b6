using System;
using System.IO;
using GamePlayer;
using Xunit;

// J39 (the hunter, PvP and normal stores' refresh) and J40 (stamina, gold, profile, settings, audio) from the lobby,
// as the player drives the pages; one lobby for all.
public sealed class ShopJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess();
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;

    public ShopJobFixture() { Player = ServerProcess.ToLobby(Log); }

    public void Dispose() { Server.Dispose(); }
}

[Collection("PlayerLoop")]
public class ShopJobTests : IClassFixture<ShopJobFixture>
{
    readonly ShopJobFixture f;

    public ShopJobTests(ShopJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    static int BuyCost(int row, BuyPowerKey key) { return int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName(row.ToString(), key.ToString())); }

    [Fact]
    public void StaminaAndGoldAreBoughtAtTheTablesRisingPrice()
    {
        int power = User("power"), diam = User("diam"), gold = User("gold");
        Run("click summonerInforContext.OnClickAddPower", "wait 1");
        Assert.Contains("label PageBuyPower/Diamonds: " + BuyCost(1, BuyPowerKey.powerCost), f.Player.Show());
        Run("click pageBuyPowerCtx.PurchaseGoldCoin", "wait 2");
        int stamina = (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power");
        diam -= BuyCost(1, BuyPowerKey.powerCost);
        Assert.Equal(power + stamina, User("power"));
        Assert.Equal(diam, User("diam"));
        string show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + diam, show);
        Assert.Contains("label PageBuyPower/Count: (今日已购买次数: 1/2)", show);
        Assert.Contains("label PageBuyPower/Diamonds: " + BuyCost(2, BuyPowerKey.powerCost), show);

        // Gold: each purchase costs the next row of goldHandCost (10, then 20) and gives its gold column.
        Run("click summonerInforContext.OnClickAddGold", "wait 1", "click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 2");
        diam -= BuyCost(1, BuyPowerKey.goldHandCost);
        gold += BuyCost(1, BuyPowerKey.gold);
        Assert.Equal(diam, User("diam"));
        Assert.Equal(gold, User("gold"));
        Assert.True(BuyCost(2, BuyPowerKey.goldHandCost) > BuyCost(1, BuyPowerKey.goldHandCost));
        Assert.Contains("label PagePurchaseGoldCoin/Diamonds: " + BuyCost(2, BuyPowerKey.goldHandCost), f.Player.Show());
        Run("click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 2");
        diam -= BuyCost(2, BuyPowerKey.goldHandCost);
        gold += BuyCost(2, BuyPowerKey.gold);
        Assert.Equal(diam, User("diam"));
        Assert.Equal(2, User("buyGoldCount"));
        show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + gold, show);
        Assert.Contains("label PagePurchaseGoldCoin/Count: (今日已购买次数: 2/5)", show);
        Run("click purchaseGoldCoinContext.CancelPurchase", "click pageBuyPowerCtx.CancelPurchase", "wait 1");
    }
}
