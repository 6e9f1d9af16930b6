using System;
using System.IO;
using GamePlayer;
using Xunit;

// J8 (team formation), J13 (equipment) and J14 (blacksmith) from the lobby, as the player drives the pages.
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
        string eid = Eid("140014");
        int item = Index(MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.EquipItems, b => b.eid == eid);
        Assert.True(item >= 0, "紫刃 (init_equips) in the hero's bag");

        // 紫刃: attBase 40 (type_equipment) goes to the hero; it sits in slot 1 (component 1).
        Run("click pageBagCtx.EquipItems." + item + ".OnClickItem", "wait 1");
        Assert.Contains("label PageHero/Bag/SelEquip/Name: [c850ff]紫刃[-]", f.Player.Show());
        Run("click pageBagCtx.SelectEquipInfo.EquipUp", "wait 2");
        string show = f.Player.Show();
        Assert.Equal(hid, Equips.IdDataDic[eid]["rid"]);
        Assert.True(DataSingleton<RoleMgr>.instance.GetFightVal(hid) > fight);
        Assert.Contains("label PageHero/Info/FightVal: " + DataSingleton<RoleMgr>.instance.GetFightVal(hid), show);
        Assert.Contains("[3cdc3c]attBase+40[-]", show);
        Assert.Contains("label PageHero/EquipPanel/Boxes/000/Level: Lv1", show);

        // The server holds it: the equipment it sends again is worn by the hero.
        Equips.IdDataDic[eid]["rid"] = "0";
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2003", null, true);
        Run("wait 2", "click summonerInforContext.OnClickBack", "wait 1");
        Assert.Equal(hid, Equips.IdDataDic[eid]["rid"]);
    }
}
