using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The draw (with its hero reveal) and the normal store from the lobby, as the player drives the pages; one lobby for both.
public sealed class DrawJobFixture : LobbyFixture
{
    public DrawJobFixture() { }
}

[Collection("PlayerLoop")]
public class DrawJobTests : IClassFixture<DrawJobFixture>
{
    const string Pages = "UI Root/Camera/MainPageMgr/";
    readonly DrawJobFixture f;

    public DrawJobTests(DrawJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static int Gold { get { return int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")); } }
    static int Diam { get { return int.Parse(DataSingleton<UserMgr>.instance.GetValue("diam")); } }

    static HashSet<string> RoleCids()
    {
        var cids = new HashSet<string>();
        foreach (var role in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values) cids.Add(role["cid"]);
        return cids;
    }

    [Fact]
    public void FreeDrawGivesANewHeroThenADrawIsPaid()
    {
        Run("click pageLobbyCtx.OnClickLucky", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("PageLucky", show.Substring(show.IndexOf("pages shown:")));
        Assert.Contains("label PageLucky/Boxes/Grid/000/Tip2: 可免费开启：5/5", show);
        HashSet<string> before = RoleCids();
        int gold = Gold;

        Run("click " + Pages + "PageLucky/Boxes/Grid/000/OnClickOpenDetail", "click " + Pages + "PageLucky/Detail/OnClickOpenOne", "wait 5");
        HashSet<string> after = RoleCids();
        after.ExceptWith(before);
        Assert.Single(after);
        string cid = new List<string>(after)[0];
        show = f.Player.Show();
        Assert.Contains("label PageGetHero/Name: " + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "name"), show);
        Assert.Contains("后免费", show);
        Assert.Equal(gold, Gold);
        Run("click pageGetHeroCtx.OnClickMask", "wait 2");
        Assert.Contains("list PageLucky/Detail/OneRewards/Grid (OneRewards): 1 items", f.Player.Show());

        // The server holds the hero: its role list (2001) replaces the client's.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2001", null, true);
        Run("wait 1");
        Assert.Contains(cid, RoleCids());

        // The next draw of the box waits for its free time, so it is paid (type_raffle price of box 1 in gold).
        int roles = RoleCids().Count, stones = DataSingleton<UserMgr>.instance.GetItemCtn("122131") + DataSingleton<UserMgr>.instance.GetItemCtn("122132");
        string tips = PaidDrawReveal();
        Assert.Equal(gold - 500, Gold);
        int stonesNow = DataSingleton<UserMgr>.instance.GetItemCtn("122131") + DataSingleton<UserMgr>.instance.GetItemCtn("122132");
        Assert.True(RoleCids().Count == roles + 1 || stonesNow > stones, f.Player.Show());
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold - 500), f.Player.Show());

        // Ten draws cost 4500 gold: the page's message box says so; its OK closes it and opens the gold purchase.
        Run("click " + Pages + "PageLucky/Detail/OnClickOpenTen", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label center/Msg: 您的金币不足，是否使用点金？", show);
        Assert.Contains("pages shown: PageMsgBox", show);
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 1");
        show = f.Player.Show();
        Assert.DoesNotContain("pages shown: PageMsgBox", show);
        Assert.Contains("PagePurchaseGoldCoin", show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]);
        Assert.Equal(gold - 500, Gold);

        // The welcome mail's gold pays one more: two paid draws from a box of two heroes, after a free one, give an
        // owned hero at least once, whose reveal names the soul stones it turns into (their type_item row).
        Run("click pageLobbyCtx.OnClikEmail", "wait 2", "click emailContext.EmailList.0.ReadEmail", "wait 2",
            "click simEmailContext.OnClickToRecevice", "wait 3", "click getRewardCtx.OnClickOK", "wait 1",
            "click pageLobbyCtx.OnClickLucky", "wait 2", "click " + Pages + "PageLucky/Boxes/Grid/000/OnClickOpenDetail");
        tips += PaidDrawReveal();
        Assert.Contains("已拥有此英雄，将自动转换为10个hero13", tips);
        Assert.Equal(gold - 500, Gold);

        // The diamond box: its first draw is free, the next paid (50 diamonds); the reveal is a hero or an item.
        int diam = Diam;
        Run("click " + Pages + "PageLucky/Boxes/Grid/001/OnClickOpenDetail", "click " + Pages + "PageLucky/Detail/OnClickOpenOne", "wait 5");
        Reveal();
        Assert.Equal(diam, Diam);
        Run("click " + Pages + "PageLucky/Detail/OnClickOpenOne", "wait 5");
        Reveal();
        Assert.Equal(diam - 50, Diam);
        Assert.DoesNotContain("error:", f.Log.ToString());
    }

    // A paid single draw of the open box: a hero reveal (PageGetHero) with its tip, closed by its mask.
    string PaidDrawReveal()
    {
        Run("click " + Pages + "PageLucky/Detail/OnClickOpenOne", "wait 5");
        string show = f.Player.Show();
        Assert.Contains("PageGetHero", show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]);
        string tip = show.Substring(show.IndexOf("label PageGetHero/Tip: ")).Split('\n')[0];
        Run("click pageGetHeroCtx.OnClickMask", "wait 2");
        return tip;
    }

    // The reveal of a single draw: the hero page (closed by its mask) or the box's reward row.
    void Reveal()
    {
        string show = f.Player.Show();
        if (show.Substring(show.IndexOf("pages shown:")).Split('\n')[0].Contains("PageGetHero"))
            Run("click pageGetHeroCtx.OnClickMask", "wait 2");
        else
            Assert.Contains("list PageLucky/Detail/OneRewards/Grid (OneRewards): 1 items", show);
    }

    [Fact]
    public void StoreSellsForGoldAndRefusesWhenShort()
    {
        Run("click pageLobbyCtx.OnClickStore", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("list PageStore/ScrollView/Grid (pageStoreCtx.StoreItemCollection): 3 items", show);
        StoreItemCtx first = MonoSingleton<MainPageMgr>.instance.Context.pageStoreCtx.StoreItemCollection.GetItem(0);
        Assert.Equal(1, first.PriceType);
        int gold = Gold, have = DataSingleton<UserMgr>.instance.GetItemCtn(first.CID);

        const string Button = Pages + "PageStore/ScrollView/Grid/000/IsShow/NotVipLimit/btnBg";
        Run("click " + Button, "wait 1", "click pageStoreItemInfoCtx.Buy", "wait 2");
        Assert.Equal(gold - first.price, Gold);
        Assert.True(DataSingleton<UserMgr>.instance.GetItemCtn(first.CID) > have);
        show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold - first.price), show);
        // The open store's row is bought (StoreItemState 1): its buy button hides.
        Assert.Contains("label PageStore/ScrollView/Grid/000/State: 1", show);
        Assert.False(UICamera.IsTouchable(UnityEngine.GameObject.Find(Button)));

        // The server holds the sale: the shelf it sends again marks the row bought.
        Run("click pageLobbyCtx.OnClickStore", "wait 2");
        first = MonoSingleton<MainPageMgr>.instance.Context.pageStoreCtx.StoreItemCollection.GetItem(0);
        Assert.Equal(1, first.StoreItemState);

        // The third slot costs 500 diamonds: the page refuses it, and so does the server when asked anyway.
        StoreItemCtx dear = MonoSingleton<MainPageMgr>.instance.Context.pageStoreCtx.StoreItemCollection.GetItem(2);
        int diam = Diam;
        Assert.True(dear.price > diam);
        Run("click " + Pages + "PageStore/ScrollView/Grid/002/ClickBuy", "wait 1", "click pageStoreItemInfoCtx.Buy", "wait 1");
        string box = f.Player.Show();
        Assert.Contains("label center/Msg: 您的钻石不足，是否马上充值？", box);
        Run("click CommonPageMgr Temp/PageMsgBox/center/btn_cancel", "wait 1");
        Assert.DoesNotContain("pages shown: PageMsgBox", f.Player.Show());
        TextWriter stdout = Console.Out;
        var replies = new StringWriter();
        Console.SetOut(replies);
        try
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("3002", new Dictionary<string, object> { { "item", dear.id } }, true);
            Run("wait 2");
        }
        finally { Console.SetOut(stdout); }
        Assert.Contains("\"infocode\":\"diam_not_enough\"", replies.ToString());
        Assert.Equal(diam, Diam);
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn(dear.CID));

        // The second slot, ten sweep tickets (121998) for 20 diamonds; the bag, opened here for the first time, lists them.
        Run("click pageLobbyCtx.OnClickStore", "wait 2", "click " + Pages + "PageStore/ScrollView/Grid/001/ClickBuy", "wait 1",
            "click pageStoreItemInfoCtx.Buy", "wait 2");
        Assert.Equal(diam - 20, Diam);
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click pageLobbyCtx.OnClickBag", "wait 2", "click pageBagCtx.OnClickProp", "wait 1");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        var props = MonoSingleton<MainPageMgr>.instance.Context.pageBagCtx.PropItems;
        int tickets = -1;
        for (int i = 0; i < props.Count; i++) if (props.GetItem(i).cid == "121998") tickets = i;
        Assert.True(tickets >= 0, f.Player.Show());
        Assert.Equal(10, props.GetItem(tickets).Amount);
        Assert.True(props.GetItem(tickets).CanSell);
    }
}
