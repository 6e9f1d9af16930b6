using System;
using System.IO;
using GamePlayer;
using Xunit;

// A hero's level-up with an exp potion and the sale of a bag item from the lobby, as the player drives the pages.
public sealed class HeroJobFixture : LobbyFixture
{
    public HeroJobFixture() { }
}

[Collection("PlayerLoop")]
public class HeroJobTests : IClassFixture<HeroJobFixture>
{
    readonly HeroJobFixture f;

    public HeroJobTests(HeroJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static string Shown(string show) { return show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]; }

    static int Items(string id) { return DataSingleton<UserMgr>.instance.GetItemCtn(id); }

    [Fact]
    public void ExpPotionLevelsTheHeroUp()
    {
        Run("click pageLobbyCtx.OnClickHero", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("PageHero", Shown(show));
        Assert.Contains("label PageHero/Info/Level: 1", show);
        Assert.Contains("label PageHero/Info/Exp: 0/49", show);
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        int potions = Items("121001");

        // Holding the potion (type_expadd 121001: 100 exp) feeds one; releasing it sends 2013.
        Run("click pageHeroCtx.pageUpLevelCtx.ExpItemCollection.0.OnPress", "wait 0.5",
            "click pageHeroCtx.pageUpLevelCtx.ExpItemCollection.0.OnPressUp", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageHero/Info/Level: 2", show);
        Assert.Contains("label PageHero/Info/Exp: 50/99", show);
        Assert.Contains("label PageHero/PageUpLevel/Grid/000/Count: " + (potions - 1), show);
        // The pop-ups of the values gained and the career name their type_localization rows, not their keys.
        Assert.Contains("[3cdc3c]生命+100[-]", show);
        Assert.Contains("[3cdc3c]攻击+10[-]", show);
        Assert.Equal("职业：坦克", MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CareerTxt);
        Assert.Equal(potions - 1, Items("121001"));

        // The server holds it: the roles it sends again carry the new exp.
        DataSingleton<UserRolesMgr>.instance.IdDataDic[hid]["exp"] = "0";
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2001", null, true);
        Run("wait 2");
        Assert.Equal("100", DataSingleton<UserRolesMgr>.instance.IdDataDic[hid]["exp"]);
    }

    [Fact]
    public void BagItemIsSoldForGold()
    {
        // The hero page (with its own bag panel) made before the lobby's bag: the bag shown is the one that fills.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click summonerInforContext.OnClickBack", "wait 1");
        Run("click pageLobbyCtx.OnClickBag", "wait 2", "click pageBagCtx.OnClickSoulstone", "wait 1");
        var stones = MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.SoulstoneItems;
        Assert.True(stones.Count > 0, "soul stones (init_items) in the lobby bag");
        Assert.Contains("list PageBag/Stones/Grid (pageBagCtx.SoulstoneItems): " + stones.Count + " items", f.Player.Show());
        Run("click pageBagCtx.OnClickProp", "wait 1");
        var props = MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.PropItems;
        int bag = -1;
        for (int i = 0; i < props.Count; i++) if (props.GetItem(i).cid == "121003") bag = i;
        Assert.True(bag >= 0, "gold bag 121003 (init_items) in the material list");
        Assert.Equal("[ffffff]金币袋[-]", props.GetItem(bag).Name);
        Assert.Contains("list PageBag/Props/Grid (pageBagCtx.PropItems): " + props.Count + " items", f.Player.Show());

        // type_item 121003 price 1&50: five of them sell for 250 gold.
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold"));
        Run("click pageBagCtx.PropItems." + bag + ".OnClickSell", "wait 1", "click pageItemSellCtx.OnClickMax");
        string show = f.Player.Show();
        Assert.Contains("label PageItemSell/Amount: 5", show);
        Assert.Contains("label PageItemSell/AllPrice: 250", show);

        Run("click pageItemSellCtx.OnClickSell", "wait 1");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 出售成功！", f.Player.Show());
        Run("wait 1");
        show = f.Player.Show();
        Assert.Equal(gold + 250, int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        Assert.Equal(0, Items("121003"));
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 250), show);
        Assert.DoesNotContain("PageItemSell", Shown(show));

        // None left: no shown row holds it (the list is filled again without it), so it can no longer be sold again.
        for (int i = 0; i < props.Count; i++) Assert.False(props.GetItem(i).IsShow && props.GetItem(i).cid == "121003");

        // Back to the hero page: its bag panel lists the pieces the hero can wear.
        Run("click summonerInforContext.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickBag", "wait 1");
        var equips = MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.EquipItems;
        Assert.True(equips.Count > 0, "init_equips in the hero's bag");
        Assert.Contains("list PageHero/Bag/Equips/Grid (pageBagCtx.EquipItems): " + equips.Count + " items", f.Player.Show());
        Run("click summonerInforContext.OnClickBack", "wait 1");
    }

    [Fact]
    public void CrystalsOfEachHoldReachTheServer()
    {
        // Five frames of a hold inject 100 crystals (HeroGrowthJobTests.HoldInject); each release sends that hold's gain (2008).
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickTabAddAttr", "wait 1");
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        for (int hold = 0; hold < 2; hold++)
        {
            for (int i = 0; i < 5; i++) Run("click pageHeroCtx.OnPressInject");
            Run("click pageHeroCtx.OnPressInjectUp", "wait 2");
        }
        // The second hold gains as much as the first had stored; the roles the server sends again carry both.
        string local = DataSingleton<UserRolesMgr>.instance.IdDataDic[hid]["proexp"];
        Assert.Equal("200", local);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2001", null, true);
        Run("wait 2");
        Assert.Equal(local, DataSingleton<UserRolesMgr>.instance.IdDataDic[hid]["proexp"]);
        Run("click pageHeroCtx.OnClickTabBaseAttr", "wait 1", "click summonerInforContext.OnClickBack", "wait 1");
    }
}
