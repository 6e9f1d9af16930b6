using System;
using System.Collections.Generic;
using GamePlayer;
using Xunit;

// The guild boss: the lobby player leads a guild made through its pages; its second member (the fixture's Other, B below) sends its requests over HTTP as its
// client would. The jobs build on each other (one guild, one login) and run in the order written.
[Collection("PlayerLoop")]
[TestCaseOrderer("DeclarationOrder", "Game.Tests")]
public class GuildFightJobTests : IClassFixture<GuildJobFixture>
{
    const string Tab = "PageGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)", Boss = "PageGuildBossReWard/";
    readonly GuildJobFixture f;

    public GuildFightJobTests(GuildJobFixture f) { this.f = f; }

    void Run(params string[] lines)
    {
        int from = f.Log.ToString().Length;
        foreach (string l in lines) Assert.True(f.Player.Execute(l), l);
        Assert.DoesNotContain("error:", f.Log.ToString().Substring(from));
    }

    static Dictionary<string, object> D(object o) { return (Dictionary<string, object>)o; }

    // The guild's boss page, from the lobby: the hall's boss button, then the boss's card.
    string OpenBoss()
    {
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab, "wait 1", "click PageGuild/PageGuildNHall/Boss", "wait 2",
            "click PageFightBoss/Grid/000/Btn/ComeIn", "wait 2");
        return f.Player.Show();
    }

    [Fact]
    public void GuildBossIsWokenFoughtByEveryMemberAndItsChestTaken()
    {
        // The player makes the guild, B joins; B's prayer gives the guild 5 material (type_guildqf 1), the boss's resetCost.
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]",
            "wait 1", "type PageCreateGuild/Create/Name Bears", "click PageCreateGuild/Create/Confirm", "wait 2");
        f.As("7203", "gid", D(((List<object>)f.As("7204", "param", "Bears"))[0])["id"]);
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab + "[4]", "wait 1", "click PageGuild/PageNManageAplication/Scroll/Grid/000/Allow", "wait 2");
        f.As("7215", "type", 1);

        // type_guildfb 10100: the leader wakes it for 5 material; one try a day.
        string show = OpenBoss();
        Assert.Contains("label PageGuildBossReWard/Material: 5", show);
        Run("click " + Boss + "Open", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageGuildBossReWard/Material: 0", show);
        Assert.Contains("label PageGuildBossReWard/Tries: 今日剩余挑战次数：1", show);

        // The first hero of the bottom bar fights it (boss2.1) until the time runs out; the hurt comes off the guild's boss.
        Run("click " + Boss + "Challenge", "wait 1", "click PageBottom/Scroll/Grid/000", "wait 1", "click " + Boss + "Team/Fight");
        show = BattleJobTests.WaitFor(f.Player, "page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        // The fight button steps manual, auto, half auto: the heroes go for the boss in half auto.
        for (int i = 0; i < 3 && !show.Contains("IsHalfAutoFight = True"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        if (!f.Player.Show().Contains("AddRate = button_speed_open")) Run("click OnClickAddRate");
        show = BattleJobTests.WaitFor(f.Player, "PageGuildBossOver(Clone) (GuildBossOverContext)\n  HurtValue = ", 90);
        string hurt = show.Split(new[] { "HurtValue = " }, StringSplitOptions.None)[1].Split('\n')[0];
        Assert.True(int.Parse(hurt) > 0);

        // Back on the boss's page: its hurt for every member (B reads it too); no try is left, so the page offers no challenge.
        Run("click UI Root (2D)/Camera/PageGuildBossOver(Clone)/GoBack");
        show = BattleJobTests.WaitFor(f.Player, "label PageGuildBossReWard/TotalHurt: " + hurt, 30);
        Assert.Contains("label PageGuildBossReWard/Tries: 今日剩余挑战次数：0/1", show);
        Assert.Contains("IsCanChallenge = False", show);
        int from = f.Log.ToString().Length;
        f.Player.Execute("click " + Boss + "Challenge");
        Assert.Contains("error: " + Boss + "Challenge is not touchable", f.Log.ToString().Substring(from));
        Assert.Equal(hurt, D(D(f.As("7222", "fb", "10100"))["fbInfo"])["bossTotalHurt"].ToString());

        // B fights it too and kills it (type_guildfb target4 hit points); each member who hurt it opens one chest of its KillRewards.
        f.As("7223", "fb", "10100");
        Assert.Equal("3", D(((List<object>)D(f.As("7224", "fb", "10100", "bossHurt", "100000"))["fbInfoList"])[0])["status"].ToString());
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold"));
        show = OpenBoss();
        Assert.Contains("label PageGuildBossReWard/TotalHurt: 100000", show);
        Run("click PageGuildBossReWard/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1", "click " + Boss + "Chests/Grid/000/Open", "wait 2");
        Assert.Equal(gold + 1000, int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        Assert.Equal("reward_received", f.Send("7250", "fb", "10100", "index", "0")["infocode"]);
        show = f.Player.Show();
        Assert.Contains("label PageGetReward/ScrollView/Grid/000/Amount: 1000", show);
        Assert.Contains("label PageGuildBossReWard/Chests/Grid/000/State: 3", show);
    }

    [Fact]
    public void ProtossOfAnotherGuildIsLootedInARaidAndAvenged()
    {
        // C leads another guild; its member's protoss (init_loot_protoss) is there to loot.
        var c = ChatJobFixture.Register();
        Assert.False(ChatJobFixture.As(c, "7201", "name", "Foxes").ContainsKey("infocode"));
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab, "wait 1", "click PageGuild/PageGuildNHall/Protoss", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageGuildProtoss/Grid/000/Name: " + c["nickname"], show);
        Assert.Contains("label PageGuildProtoss/Grid/000/Protoss: " + f.Server.Constant("init_loot_protoss"), show);
        Assert.Contains("label PageGuildProtoss/Raids: " + f.Server.Constant("init_loot_count"), show);

        // The player raids C with the defence team and wins 5% of C's protoss to be looted.
        Run("click PageGuildProtoss/Grid/000/Fight", "wait 1", "click PagePvpFight/Fight");
        show = BattleJobTests.WaitFor(f.Player, "page UI Root (2D)/PvpCamera/UI_fight (UIFightContext)", 20);
        for (int i = 0; i < 3 && !show.Contains("IsHalfAutoFight = True"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        show = BattleJobTests.WaitFor(f.Player, "PageProtossSuccess(Clone) (ProtossSuccessConText)", 120);
        int looted = int.Parse(f.Server.Constant("init_loot_protoss")) * 5 / 100;
        Assert.Contains("label Protoss: " + f.Server.Constant("protoss_fight_base"), show);
        Assert.Contains("label Looted: " + looted, show);

        // The loot moved from C's record to the player's; C's log shows it, to be avenged (its type is the looter's uid).
        Run("click UI Root (2D)/PvpCamera/PageProtossSuccess(Clone)/Back");
        show = BattleJobTests.WaitFor(f.Player, "label PageGuildProtoss/LootProtoss: " + (int.Parse(f.Server.Constant("init_loot_protoss")) + looted), 30);
        Assert.Contains("label PageGuildProtoss/Raids: " + (int.Parse(f.Server.Constant("init_loot_count")) - 1), show);
        var log = D(((List<object>)D(ChatJobFixture.As(c, "7229")["data"])["list"])[0]);
        Assert.Equal(DataSingleton<UserMgr>.instance.GetValue("uid"), log["rtype"].ToString());
        Assert.Equal(int.Parse(f.Server.Constant("init_loot_protoss")) - looted, Convert.ToInt32(D(ChatJobFixture.As(c, "7229")["data"])["lootProtoss"]));

        // C avenges it and takes back 5% of the player's protoss; the player's log shows the defence lost, with its revenge button.
        var revenge = ChatJobFixture.As(c, "7232", "tuid", log["rtype"], "logId", log["id"]);
        Assert.False(revenge.ContainsKey("infocode"));
        Assert.False(ChatJobFixture.As(c, "7227", "tuid", log["rtype"], "type", "1", "logId", log["id"]).ContainsKey("infocode"));
        ChatJobFixture.As(c, "7228", "tuid", log["rtype"], "type", "1", "result", "1");
        Assert.Equal("protoss_log_not_exist", ChatJobFixture.As(c, "7232", "tuid", log["rtype"], "logId", log["id"])["infocode"]);
        Run("click PageGuildProtoss/Log", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label pageGuildProtossFightRecord/Grid/000/Title: [bf3030]防守失败[-]", show);
        Assert.Contains("label pageGuildProtossFightRecord/Grid/000/Text: " + c["nickname"] + " " + (int.Parse(f.Server.Constant("init_loot_protoss")) + looted) * 5 / 100, show);

        // A revenge and a raid are bought for type_buyPower's first row (5 diamonds each), once each at VIP 0 (type_vip
        // buyRevengeCount, buyLootCount); a second buy meets the game's message.
        int diam = DataSingleton<UserMgr>.instance.GetDiam(), revenges = int.Parse(DataSingleton<UserMgr>.instance.GetValue("lootRevengeCount"));
        Run("click pageGuildProtossFightRecord/BuyRevenges", "wait 1", "click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Contains("label pageGuildProtossFightRecord/Revenges: " + (revenges + 1), f.Player.Show());
        Assert.Equal(diam - 5, DataSingleton<UserMgr>.instance.GetDiam());
        Run("click pageGuildProtossFightRecord/BuyRevenges", "wait 1");
        Assert.Contains("label center/Msg: 复仇次数的购买今日已达到上限1次,请提升VIP等级增加购买次数", f.Player.Show());
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 1");
        Run("click PageGuildProtoss/BuyRaids", "wait 1", "click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Contains("label PageGuildProtoss/Raids: " + int.Parse(f.Server.Constant("init_loot_count")), f.Player.Show());
        Assert.Equal(diam - 10, DataSingleton<UserMgr>.instance.GetDiam());

        // The ranking: the guilds' members by their protoss, the player first, whose row is its own.
        int protoss = int.Parse(DataSingleton<UserMgr>.instance.GetValue("baseProtoss")) + int.Parse(DataSingleton<UserMgr>.instance.GetValue("lootProtoss"));
        Run("click PageGuildProtoss/Ranking", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageGuildRanking/Persons/000/Name: " + DataSingleton<UserMgr>.instance.GetValue("nickname"), show);
        Assert.Contains("label PageGuildRanking/Persons/000/Protoss: " + protoss, show);
        Assert.Contains("list PageGuildRanking/Persons (guildRankingContext.PersonRankingList): 3 items", show);
        Assert.Equal(c["nickname"], MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.PersonRankingList.GetItem(1).SummonerName);
        Assert.Contains("label PageGuildRanking/My/Protoss: " + protoss, show);

        // The protoss reaches type_guildProtossReach 500 and 1000: their rewards are taken in turn (gold, then gold and diamonds),
        // then the button goes, 2000 not reached.
        Assert.True(protoss >= 1000 && protoss < 2000);
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold"));
        Run("click PageGuild/PageGuildNHall/Protoss", "wait 2");
        Assert.Contains("label PageGuildProtoss/RewardProgress: " + protoss + "/500", f.Player.Show());
        Run("click PageGuildProtoss/Reward", "wait 2");
        Assert.Equal(gold + 500, int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        Assert.Contains("PageGetReward", f.Player.Show());
        Run("click PageGuildProtoss/Reward", "wait 2");
        Assert.Equal(gold + 1500, int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        Assert.Equal(diam, DataSingleton<UserMgr>.instance.GetDiam());
        Assert.Contains("ShowRewardBtn = False", f.Player.Show());
        var me = new Dictionary<string, object> { { "uid", DataSingleton<UserMgr>.instance.GetValue("uid") }, { "token", DataSingleton<UserMgr>.instance.token } };
        Assert.Equal("protoss_not_reach", ChatJobFixture.As(me, "7235", "protoss", "2000")["infocode"]);
        Assert.Equal("protoss_reward_taken", ChatJobFixture.As(me, "7235", "protoss", "1000")["infocode"]);
    }
}
