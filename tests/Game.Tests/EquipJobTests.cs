using System;
using System.IO;
using GamePlayer;
using Xunit;

// Team formation, equipment and the blacksmith from the lobby, as the player drives the pages.
public sealed class EquipJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess();
    public readonly StringWriter Log = new StringWriter();
    public readonly string Account = "equip" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public Player Player;

    public EquipJobFixture() { Login(); }

    // The start and the login lines, for this fixture's account; a second call is a new login (the game's objects go first).
    public void Login()
    {
        foreach (UnityEngine.GameObject go in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>())
            if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
        Player = new Player(Log);
        Player.Start(Account);
        ServerProcess.Login(Player);
    }

    public void Dispose() { Server.Dispose(); }
}

[Collection("PlayerLoop")]
public class EquipJobTests : IClassFixture<EquipJobFixture>
{
    readonly EquipJobFixture f;

    public EquipJobTests(EquipJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static string Shown(string show) { return show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]; }

    static string Pos(string hid) { return DataSingleton<UserRolesMgr>.instance.IdDataDic[hid]["pos"]; }

    // The bottom bar's slot of a hero.
    static int Bottom(string hid)
    {
        var heroes = MonoSingleton<MainPageMgr>.instance.Context.pageBottomCtx.HeroCollection;
        for (int i = 0; i < heroes.Count; i++) if (heroes.GetItem(i).hid == hid) return i;
        return -1;
    }

    [Fact]
    public void TwoHeroesSwapPlacesAndTheTeamHoldsAfterANewLogin()
    {
        Run("click pageLobbyCtx.OnClickTeam", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("PageHeroChange", Shown(show));
        var team = MonoSingleton<MainPageMgr>.instance.Context.pageHeroChangeCtx;
        string first = team.Item1.hid, second = team.Item2.hid;
        Assert.Contains("label PageHeroChange/Item1/HeroName: [ffffff]hero01[-]", show);
        Assert.Contains("label PageHeroChange/Item2/HeroName: [ffffff]hero02[-]", show);

        // Both go down; the second put up first takes slot 1, the first slot 2.
        Run("click pageHeroChangeCtx.Item1.OnClickDown", "click pageHeroChangeCtx.Item2.OnClickDown");
        Assert.Contains("label PageHeroChange/TeamFightVal: 队伍战斗力：0", f.Player.Show());
        // Leaving with no hero in the main slots is refused.
        Run("click summonerInforContext.OnClickBack", "wait 1");
        string refused = f.Player.Show();
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 主力队伍至少需要一个英雄在队伍中", refused);
        Assert.Contains("PageHeroChange", Shown(refused));
        Run("click pageBottomCtx.HeroCollection." + Bottom(second) + ".OnClick", "click pageBottomCtx.HeroCollection." + Bottom(first) + ".OnClick");
        show = f.Player.Show();
        Assert.Contains("label PageHeroChange/Item1/HeroName: [ffffff]hero02[-]", show);
        Assert.Contains("label PageHeroChange/Item2/HeroName: [ffffff]hero01[-]", show);

        // Leaving the page saves the team (2005); a new login reads it back from the server.
        Run("click summonerInforContext.OnClickBack", "wait 2");
        Assert.DoesNotContain("PageHeroChange", Shown(f.Player.Show()));
        f.Login();
        Assert.Equal("1", Pos(second));
        Assert.Equal("2", Pos(first));
        Run("click pageLobbyCtx.OnClickTeam", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label PageHeroChange/Item1/HeroName: [ffffff]hero02[-]", show);
        Assert.Contains("label PageHeroChange/Item2/HeroName: [ffffff]hero01[-]", show);
        Run("click summonerInforContext.OnClickBack", "wait 2");
    }

    static UserEquipMgr Equips { get { return DataSingleton<UserEquipMgr>.instance; } }

    // The first piece of equipment of a type_equipment row (init_equips seeds them).
    static string Eid(string cid, int skip = 0)
    {
        foreach (var e in Equips.IdDataDic.Values) if (e["cid"] == cid && skip-- == 0) return e["id"];
        return null;
    }

    static int Index<T>(EZData.Collection<T> list, Func<T, bool> match) where T : EZData.Context
    {
        for (int i = 0; i < list.Count; i++) if (match(list.GetItem(i))) return i;
        return -1;
    }

    [Fact]
    public void APieceFromTheBagIsPutOnAndTheHerosValuesRise()
    {
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickBag", "wait 1");
        string hid = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        int fight = DataSingleton<RoleMgr>.instance.GetFightVal(hid);
        Assert.Contains("label PageHero/Info/FightVal: " + fight, f.Player.Show());
        string eid = Eid("114024");
        int item = Index(MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.EquipItems, b => b.eid == eid);
        Assert.True(item >= 0, "紫甲 (init_equips) in the hero's bag");

        // 紫甲: hpBase 200 (type_equipment) goes to the hero; it sits in slot 2 (component 2).
        Run("click pageBagCtx.EquipItems." + item + ".OnClickItem", "wait 1");
        Assert.Contains("label PageHero/Bag/SelEquip/Name: [c850ff]紫甲[-]", f.Player.Show());
        Run("click pageBagCtx.SelectEquipInfo.EquipUp", "wait 2");
        string show = f.Player.Show();
        Assert.Equal(hid, Equips.IdDataDic[eid]["rid"]);
        Assert.True(DataSingleton<RoleMgr>.instance.GetFightVal(hid) > fight);
        Assert.Contains("label PageHero/Info/FightVal: " + DataSingleton<RoleMgr>.instance.GetFightVal(hid), show);
        Assert.Contains("[3cdc3c]生命+200[-]", show);
        // Its upAtt1 hit 40 is a rating as the hero's hit 100 (type_property buffType 1), not 4000%.
        Assert.Contains("[3cdc3c]命中+40[-]", show);
        Assert.Equal(eid, MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.EquipBoxCollection.GetItem(1).eid);

        // 橙刃 (color 5) needs a 2-star hero (type_equipConsume wearNeedStar): the server refuses, nothing changes.
        string orange = Eid("115015");
        fight = DataSingleton<RoleMgr>.instance.GetFightVal(hid);
        Run("click pageBagCtx.EquipItems." + Index(MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.EquipItems, b => b.eid == orange) + ".OnClickItem", "wait 1",
            "click pageBagCtx.SelectEquipInfo.EquipUp", "wait 1");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 英雄星级不足", f.Player.Show());
        Assert.Equal("0", Equips.IdDataDic[orange]["rid"]);
        Assert.Equal(fight, DataSingleton<RoleMgr>.instance.GetFightVal(hid));

        // The server holds it: the equipment it sends again is worn by the hero.
        Equips.IdDataDic[eid]["rid"] = "0";
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2003", null, true);
        Run("wait 2", "click summonerInforContext.OnClickBack", "wait 1");
        Assert.Equal(hid, Equips.IdDataDic[eid]["rid"]);
    }

    static int Gold { get { return int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")); } }

    // The blacksmith's list slot of a piece.
    static string Slot(string eid)
    {
        var list = MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmithCtx.EquipsCollection;
        return "click pageBlacksmithCtx.EquipsCollection." + Index(list, b => b.Eid == eid && b.ItemIsShow) + ".OnClickSelect";
    }

    [Fact]
    public void TheBlacksmithStrengthensAdvancesAndStarsAPieceForItsCosts()
    {
        // The lobby's blacksmith opens on the first piece, 紫刃 (eid 1, init_equips), on the strengthen tab.
        string eid = Equips.IdDataDic.ContainsKey("1") ? "1" : null;
        Assert.NotNull(eid);
        Run("click pageLobbyCtx.OnClickBlacksmith", "wait 1");
        var ctx = MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmithCtx;
        Assert.Contains("PageBlacksmith", Shown(f.Player.Show()));
        Assert.Equal(eid, ctx.StrengthenCtx.MainItem.Eid);

        // Two 强化石 (type_constant 119999: 40 exp each) at type_equipConsume strengthen 40 gold each (color 4).
        string stone1 = Eid("119999"), stone2 = Eid("119999", 1);
        int gold = Gold;
        Run(Slot(stone1));
        Run(Slot(stone2));
        Assert.Contains("label PageBlacksmith/Strengthen/Gold: 80", f.Player.Show());
        Run("click pageBlacksmithCtx.LevelUpInfoCtx.OnClickStrengthen", "wait 2");
        Assert.Equal(gold - 80, Gold);
        Assert.Equal("80", Equips.IdDataDic[eid]["exp"]);
        Assert.False(Equips.IdDataDic.ContainsKey(stone1) || Equips.IdDataDic.ContainsKey(stone2));
        Assert.Contains("label PageBlacksmith/Strengthen/Main/Level: Lv2", f.Player.Show());

        // Advance with the 紫晶进阶石 for 400 gold: the alert warns that the orange piece needs a 2-star hero; OK sends it.
        string advanceStone = Eid("118004");
        Run("click pageBlacksmithCtx.LevelUpInfoCtx.ToAdvance", "wait 1");
        Run(Slot(advanceStone));
        string show = f.Player.Show();
        Assert.Contains("label PageBlacksmith/Advance/Gold: 400", show);
        Assert.Contains("label PageBlacksmith/Advance/Rate: 成功率：100% [00ff00]+[-] 0%", show);
        Run("click pageBlacksmithCtx.AdvanceCtx.OnClickAdvance", "wait 1");
        Assert.Contains("label center/Msg: 橙阶装备，需要英雄达到2星才可穿戴！", f.Player.Show());
        Run("click CommonPageMgr Temp/PageAlert/center/oneBtn/btn_ok", "wait 4");
        Assert.Equal(gold - 480, Gold);
        Assert.Equal("115015", Equips.IdDataDic[eid]["cid"]);
        Assert.False(Equips.IdDataDic.ContainsKey(advanceStone));
        Assert.Contains("label PageEquipAdvanceSuccess/Name: [ff8c1a]橙刃[-]", f.Player.Show());
        Run("click pageEquipAdvanceSuccessCtx.OnClickOK", "wait 1");

        // Stars 1 and 2 take 1 and 2 星辰石 (type_equipStar, upRate 1); the third needs 3 and the server refuses.
        int stones = DataSingleton<UserMgr>.instance.GetItemCtn("121201");
        Run("click PageBlacksmith/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[2]", "wait 1");
        Assert.Contains("label PageBlacksmith/UpStar/Main/Name: [ff8c1a]橙刃[-]", f.Player.Show());
        Run("click pageBlacksmithCtx.upStarCtx.OnClickUpStar", "wait 2", "click pageBlacksmithCtx.upStarCtx.OnClickUpStar", "wait 2");
        Assert.Equal("2", Equips.IdDataDic[eid]["star"]);
        Assert.Equal(stones - 3, DataSingleton<UserMgr>.instance.GetItemCtn("121201"));
        Assert.Contains("label PageBlacksmith/UpStar/Items/000/Amount: [ff0000]0[-]/3", f.Player.Show());
        Run("click pageBlacksmithCtx.upStarCtx.OnClickUpStar", "wait 1");
        // The refusal (infocode props_not_enough) shows as the game's tip; the star and the stones stay.
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 道具不足", f.Player.Show());
        Assert.Equal("2", Equips.IdDataDic[eid]["star"]);
        Assert.Equal(gold - 480, Gold);
        Run("click summonerInforContext.OnClickBack", "wait 1");
    }

    [Fact]
    public void QuickSellSellsSeveralPiecesAtOnce()
    {
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickBag", "wait 1", "click pageBagCtx.EquipItems.0.OnClickSell", "wait 1");
        Assert.Contains("PageQuickSell", Shown(f.Player.Show()));
        Run("click pageQuickSellContext.OnClickSell");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 请选择装备", f.Player.Show());

        // Two 铁剑 (price 100) and a 布甲 (price 80), ticked one by one: 3 pieces for 280 gold.
        var sold = new[] { Eid("111011"), Eid("111011", 1), Eid("111021") };
        var list = MonoSingleton<MainPageMgr>.instance.Context.pageQuickSellContext.BagSellItemCollection;
        foreach (string eid in sold) Run("click pageQuickSellContext.BagSellItemCollection." + Index(list, b => b.eid == eid && b.IsShow) + ".OnClickCheck");
        string show = f.Player.Show();
        Assert.Contains("label PageQuickSell/SellGold: 280", show);
        Assert.Contains("label PageQuickSell/SellCountStr: 3/", show);
        int gold = Gold, pieces = Equips.IdDataDic.Count;
        Run("click pageQuickSellContext.OnClickSell", "wait 2");
        show = f.Player.Show();
        Assert.Equal(gold + 280, Gold);
        Assert.Equal(pieces - 3, Equips.IdDataDic.Count);
        foreach (string eid in sold) Assert.False(Equips.IdDataDic.ContainsKey(eid));
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 280), show);
        Assert.DoesNotContain("PageQuickSell", Shown(show));
        Run("click summonerInforContext.OnClickBack", "wait 1");
    }

    [Fact]
    public void ASuitTicketEnchantsAPieceForItsCost()
    {
        // 蓝靴 (color 3, slot 3) from the hero's bag to the blacksmith's suit tab; the 百战 ticket for its slot (124102).
        string eid = Eid("113031");
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickBag", "wait 1");
        Run("click pageBagCtx.EquipItems." + Index(MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.EquipItems, b => b.eid == eid) + ".OnClickItem", "wait 1",
            "click pageBagCtx.SelectEquipInfo.OnClickSuit", "wait 1");
        Assert.Contains("label PageBlacksmith/Suit/EquipName: [289eff]蓝靴[-]", f.Player.Show());
        var suit = MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmithCtx.suitCtx;
        Run("click pageBlacksmithCtx.suitCtx.SuitTickets." + Index(suit.SuitTickets, t => t.CID == "124102") + ".OnClickSelect", "wait 1");
        Assert.Contains("label PageBlacksmith/Suit/Gold: 100", f.Player.Show());

        int gold = Gold;
        Run("click pageBlacksmithCtx.suitCtx.OnClickSuit", "wait 1", "click CommonPageMgr Temp/PageAlert/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal("1", Equips.IdDataDic[eid]["suit"]);
        Assert.Equal(gold - 100, Gold);
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn("124102"));
        Run("click summonerInforContext.OnClickBack", "wait 1");
    }

    [Fact]
    public void ASoulTicketGivesAWeaponAHerosSoul()
    {
        // 蓝锋 (color 3 weapon for career 1) to the soul tab; one 铸魂券 is type_equipConsume soulNeed 1: a sure cast, and
        // hero01 is the only career-1 hero of type_equipSoul.
        string eid = Eid("113011");
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickBag", "wait 1");
        Run("click pageBagCtx.EquipItems." + Index(MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.EquipItems, b => b.eid == eid) + ".OnClickItem", "wait 1",
            "click pageBagCtx.SelectEquipInfo.OnClickSoul", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageBlacksmith/Soul/Tickets: 1/1", show);
        Assert.Contains("label PageBlacksmith/Soul/Ratio: 100%", show);
        Assert.Contains("label PageBlacksmith/Soul/Grid/000/Title: hero01", show);

        Run("click pageBlacksmithCtx.soulCtx.OnClickAddSoul", "wait 1", "click CommonPageMgr Temp/PageAlert/center/oneBtn/btn_ok", "wait 4");
        Assert.Equal("001", Equips.IdDataDic[eid]["soul"]);
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn("121996"));
        Assert.Contains("label PageEquipAdvanceSuccess/Name: [289eff]蓝锋·hero01[-]", f.Player.Show());
        Run("click pageEquipAdvanceSuccessCtx.OnClickOK", "wait 1", "click summonerInforContext.OnClickBack", "wait 1");
    }
}
