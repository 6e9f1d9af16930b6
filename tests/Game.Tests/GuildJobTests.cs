using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GamePlayer;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// Guild core, red bags and wish, auction: the lobby player drives the guild pages; a second account (Other, B below) sends its
// requests over HTTP as its client would. The guild pages open at level 15 (type_module), so new players start there.
public sealed class GuildJobFixture : LobbyFixture
{
    public GuildJobFixture() : base("--init-level 15", true) { }

    // The other account's request to the game server: the reply's data (As, which must not be refused) or the reply (Send).
    public object As(string cmd, params object[] kv)
    {
        var reply = Send(cmd, kv);
        Assert.False(reply.ContainsKey("infocode"), cmd + ": " + MiniJSON.Json.Serialize(reply));
        return reply["data"];
    }

    public Dictionary<string, object> Send(string cmd, params object[] kv) { return ChatJobFixture.As(Other, cmd, kv); }
}

// The jobs build on each other (one guild, one login): they run in the order written.
public class DeclarationOrder : ITestCaseOrderer
{
    public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
    {
        return cases.OrderBy(c => ((IReflectionMethodInfo)c.TestMethod.Method).MethodInfo.MetadataToken);
    }
}

[Collection("PlayerLoop")]
[TestCaseOrderer("DeclarationOrder", "Game.Tests")]
public class GuildJobTests : IClassFixture<GuildJobFixture>
{
    const string Tab = "PageGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)";
    readonly GuildJobFixture f;

    public GuildJobTests(GuildJobFixture f) { this.f = f; }

    void Run(params string[] lines)
    {
        int from = f.Log.ToString().Length;
        foreach (string l in lines) Assert.True(f.Player.Execute(l), l);
        Assert.DoesNotContain("error:", f.Log.ToString().Substring(from));
    }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    static Dictionary<string, object> D(object o) { return (Dictionary<string, object>)o; }

    [Fact]
    public void GuildIsCreatedJoinedAndPrayedFor()
    {
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1");
        int diam = User("diam");
        Assert.Contains("label PageCreateGuild/Create/Cost: " + f.Server.Constant("create_guild_cost"), f.Player.Show());

        // No name typed (the field still holds its prompt): the page's alert refuses it before any request.
        Run("click PageCreateGuild/Create/Confirm", "wait 1");
        Assert.Contains("label center/Msg: 请输入战队名称", f.Player.Show());
        Run("click PageAlert/center/oneBtn/btn_ok", "wait 1");
        Assert.Equal(diam, User("diam"));
        Assert.Empty((List<object>)f.As("7204", "param", "Wolves"));

        Run("type PageCreateGuild/Create/Name Wolves", "click PageCreateGuild/Create/Confirm", "wait 2");
        diam -= int.Parse(f.Server.Constant("create_guild_cost"));
        string show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + diam, show);
        Assert.Contains("label PageGuild/PageGuildNHall/Name: Wolves", show);
        Assert.Contains("label PageGuild/PageGuildNHall/Members: 1/20", show);

        // B finds the guild and applies; the leader sees the application on reopening the guild and accepts it.
        var found = D(((List<object>)f.As("7204", "param", "Wol"))[0]);
        Assert.True(D(f.As("7203", "gid", found["id"])).ContainsKey("memberInfo"));
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab + "[4]", "wait 1");
        Assert.Contains("label PageGuild/PageNManageAplication/Scroll/Grid/000/Name: " + f.Other["nickname"], f.Player.Show());
        Run("click PageGuild/PageNManageAplication/Scroll/Grid/000/Allow", "wait 2");
        Assert.Equal("Wolves", D(D(f.As("7202"))["guildInfo"])["name"]);

        // Both pray (10 progress each with gold, type_guildqf 1): the first chest (stage 20) pays its 200 gold once.
        Assert.Equal(10, Convert.ToInt32(D(f.As("7215", "type", 1))["progress"]));
        int gold = User("gold");
        Run("click " + Tab, "wait 1", "click PageGuild/PageGuildNHall/Pray", "wait 1", "click PageGuildPray/Gold/Pray", "wait 2");
        Assert.Equal(gold - 100, User("gold"));
        show = f.Player.Show();
        Assert.Contains("label PageGuildPray/Tip: 今日全员签到进度:20", show);
        Assert.Contains("label PageGuildPray/Chests/Grid/000/Effect: 1", show);
        Run("click PageGuildPray/Chests/Grid/000/Open", "wait 2");
        Assert.Equal(gold + 100, User("gold"));
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 100), f.Player.Show());
        // Each member takes a chest once.
        Assert.Equal(Convert.ToInt32(f.Other["gold"]) + 200 - 100, Convert.ToInt32(D(D(f.As("7200", "stage", 1))["reward"])["gold"]));
        Assert.Equal("reward_received", f.Send("7200", "stage", 1)["infocode"]);
    }

    [Fact]
    public void RedBagIsSentAndTakenAndAStoneDonatedToAWish()
    {
        // Praying once (the core job) finished red bag task 1 (type_guildRedBag: 60 diamonds in 3 parts): sent to the guild, B takes a part.
        const string Bags = "PageGuild/PageGuildRedBag/Mine/Scroll/Grid/000/";
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab + "[2]", "wait 2");
        Assert.Contains("label " + Bags + "Title: 战队祈福1次", f.Player.Show());
        Run("click " + Bags + "Send", "wait 2");
        Assert.Contains("label " + Bags + "Name: 红包已发出", f.Player.Show());
        var bag = D(((List<object>)D(f.As("7242"))["guildRedBags"])[0]);
        int diam = Convert.ToInt32(D(f.As("7243", "id", bag["id"]))["diam"]), got = diam - Convert.ToInt32(f.Other["diam"]);
        Assert.InRange(got, 1, 58);
        Assert.Equal("red_bag_received", f.Send("7243", "id", bag["id"])["infocode"]);
        Run("click " + Tab + "[2]", "wait 2");
        Assert.Contains("label " + Bags + "Tip: 当前已领取1/3个，共" + got + "/60", f.Player.Show());

        // B wishes for a hero01 stone; the player gives one (and gets soul_pray_donate_reward's 5 guild coins), then wishes too.
        f.As("7261", "ssid", "122001");
        int stones = DataSingleton<UserMgr>.instance.GetItemCtn("122001"), coins = User("guildCoin");
        Run("click " + Tab + "[3]", "wait 2", "click PageGuild/PageGuildWish/Scroll/Grid/000/Donate", "wait 2");
        Assert.Equal(stones - 1, DataSingleton<UserMgr>.instance.GetItemCtn("122001"));
        Assert.Equal(coins + 5, User("guildCoin"));
        Assert.Equal(1, Convert.ToInt32(D(((List<object>)D(f.As("7260"))["prayInfo"])[0])["progress"]));
        Run("click PageGuild/PageGuildWish/PutOut", "wait 1", "click PageSelectHeroStone/Scroll/Grid/000/Wish", "wait 1", "click PageAlert/center/oneBtn/btn_ok", "wait 2");
        Assert.Contains("list PageGuild/PageGuildWish/Scroll/Grid (WishLists): 2 items", f.Player.Show());
        Run("click PageGuild/PageGuildWish/Record", "wait 2");
        Assert.Contains("label PageWishRecord/Scroll/Grid/000/Text: 您向[ffc720]" + f.Other["nickname"] + "[-]捐赠1颗[cf36da]hero01魂石[-]", f.Player.Show());
    }

    [Fact]
    public void AuctionGoodsAreBidOnAndBoughtAndShowInTheRecord()
    {
        // The world house (auction.txt, status 2), dearest first: a bid at the other goods' sale price, then the first bought at its fixed
        // price; the bid-on row is then the list's only item, with its labels.
        const string Goods = "PageAuction/Scroll/Grid/";
        Run("click pageLobbyCtx.OnClickAuction", "wait 2");
        Assert.Contains("label " + Goods + "000/BidPrice: 20", f.Player.Show());
        int diam = User("diam");
        Run("click " + Goods + "001/Bid", "wait 2");
        Assert.Equal(diam - 10, User("diam"));
        Run("click " + Goods + "000/Buy", "wait 1", "click PageAlert/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(diam - 50, User("diam"));
        string show = f.Player.Show();
        Assert.Contains("list PageAuction/Scroll/Grid (pageAuctionCtx.AuctionProductList): 1 items", show);
        Assert.Contains("label " + Goods + "001/BidPrice: 11", show);
        Run("click PageAuction/RecordButton", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageAuction/Record/Scroll/Grid/000/Name: 经验药水", show);
        Assert.Contains("label PageAuction/Record/Scroll/Grid/000/Type: 一口价成交", show);
        Assert.Contains("label PageAuction/Record/Scroll/Grid/000/Buyer: " + DataSingleton<UserMgr>.instance.GetValue("nickname"), show);

        // The guild's house has its own goods (status 1).
        Run("click PageAuction/Tabs/000", "wait 2");
        Assert.Contains("label " + Goods + "000/Name: [289eff]hero131魂石[-]", f.Player.Show());
    }

    [Fact]
    public void GuildIsManagedAndDissolved()
    {
        const string Member = "PageGuild/PageNManageMember/Scroll/Grid/001/", Ok = "click PageAlert/center/oneBtn/btn_ok";
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab, "wait 1", "type PageGuild/PageGuildNHall/VowsInput Hunt together",
            "click PageGuild/PageGuildNHall/SaveVows", "wait 2");
        Assert.Equal("Hunt together", D(D(f.As("7202"))["guildInfo"])["manifesto"]);

        // B (the second row, after the leader) is made vice, member again, then sent away; he must wait guild_into_interval to join again.
        Func<object> bJob = () => D(((List<object>)D(f.As("7202"))["memberList"]).Find(m => D(m)["uid"].ToString() == f.Other["uid"].ToString()))["job"];
        Run("click " + Tab + "[1]", "wait 1", "click " + Member + "Promote", "wait 1", Ok, "wait 2", Ok, "wait 1");
        Assert.Equal(2, Convert.ToInt32(bJob()));
        Run("click " + Member + "Relieve", "wait 1", Ok, "wait 2", Ok, "wait 1");
        Assert.Equal(1, Convert.ToInt32(bJob()));
        Run("click " + Member + "Relieve", "wait 1", Ok, "wait 2", Ok, "wait 1");
        Assert.True(D(f.As("7202")).ContainsKey("guildPage"));
        string gid = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
        Assert.Equal("guild_join_cd", f.Send("7203", "gid", gid)["infocode"]);
        Run("click " + Tab, "wait 1", "click PageGuild/PageGuildNHall/Log", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageGuildLog/Scroll/Grid/000/Title: 离开战队", show);
        Assert.Contains("label PageGuildLog/Scroll/Grid/000/Text: " + f.Other["nickname"], show);

        // The leader dissolves it: the guild is gone and the lobby's guild button opens the create page again.
        Run("click PageGuild/PageGuildNHall/Leave", "wait 1", Ok, "wait 3");
        Assert.Equal("", DataSingleton<UserMgr>.instance.GetValue("guildName"));
        Assert.Empty((List<object>)f.As("7204", "param", "Wolves"));
        Assert.Contains("PageCreateGuild", f.Player.Show().Split('\n').First(l => l.Contains("pages shown")));
    }
}
