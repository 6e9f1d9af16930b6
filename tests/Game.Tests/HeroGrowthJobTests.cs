/*
 * Drives the game client's hero pages through a scripted player: each command line goes to the
 * fixture's player, and Show() returns a text dump of the visible labels and open pages. Each test
 * opens the hero page from the lobby and does one growth action: star, quality, skill, one-key
 * equip, wash, limit break, rebirth or buying skill points. It then checks the dump and the
 * client's data managers for the cost and the new values. Reload asks the server for the roles
 * again, so the last checks read what the server kept, not only what the client changed. xUnit
 * creates one fixture, and so one player, for all tests of the class.
 */
using System;
using System.IO;
using GamePlayer;
using Xunit;

// A hero's quality, star and skills, one-key equip, and the wash and reset from the lobby, as the player drives the pages.
public sealed class HeroGrowthJobFixture : LobbyFixture
{
    /// <summary>
    /// Adds nothing to LobbyFixture; xUnit needs a public constructor to build the class fixture.
    /// </summary>
    public HeroGrowthJobFixture() { }
}

/// <summary>
/// Sharing the PlayerLoop collection with the other frame-running test classes makes xUnit run them
/// one after another, never in parallel.
/// </summary>
[Collection("PlayerLoop")]
public class HeroGrowthJobTests : IClassFixture<HeroGrowthJobFixture>
{
    /// <summary>
    /// The single fixture instance shared by every test in this class.
    /// </summary>
    readonly HeroGrowthJobFixture f;

    public HeroGrowthJobTests(HeroGrowthJobFixture f) { this.f = f; }

    /// <summary>
    /// A false return from Execute fails the test, and the failing command line becomes the
    /// assertion message, so the report names the step that broke.
    /// </summary>
    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    /// <summary>
    /// Cuts the dump from the "pages shown:" marker up to the next newline; the dump must contain
    /// the marker, because IndexOf returns -1 without it and Substring then throws.
    /// </summary>
    static string Shown(string show) { return show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]; }

    /// <summary>
    /// The user manager's count for one item id, such as a soul stone or a ticket.
    /// </summary>
    static int Items(string id) { return DataSingleton<UserMgr>.instance.GetItemCtn(id); }

    static int Gold() { return DataSingleton<UserMgr>.instance.GetGold(); }

    // The power the hero page shows.
    static int Power(string show) { return int.Parse(System.Text.RegularExpressions.Regex.Match(show, "label PageHero/Info/FightVal: (\\d+)").Groups[1].Value); }

    /// <summary>
    /// The id of the hero the hero page has selected; Role looks up one property of that hero's
    /// role record by name and returns it as a string.
    /// </summary>
    static string Hero() { return MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId; }

    static string Role(string key) { return DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(Hero(), key); }

    // The roles the server sends again (2001) replace the client's.
    void Reload()
    {
        // Sends 2001 with no values; the wait that follows gives the player loop two seconds to
        // receive and apply the reply before any Role read.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2001", null, true);
        Run("wait 2");
    }

    [Fact]
    public void StarGoesUpForStonesAndGoldThenIsRefusedShortOfStones()
    {
        // Opens the hero page, then the star-up page for the current hero, which starts at one
        // star.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickUpStar", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageHero/Info/Star: 1", show);
        // The power is taken before the star-up so that it can be compared with the value after
        // it.
        int power = Power(show);
        // type_starlevel row 2: 20 soul stones (122 + heroId 001) and 500 gold.
        Assert.Contains("label PageUpStarInfo/Info/Stone: 40/20", show);
        // The stone label reads held/needed, so 40/20 means 40 stones in the bag against a cost of
        // 20.
        Assert.Contains("label PageUpStarInfo/Info/Gold: 500", show);
        // Gold is read after the page opens and before UpStar, so the later gold - 500 check
        // measures only the star-up cost.
        int gold = Gold();

        Run("click pageUpStarInfoContext.UpStar", "wait 2");
        show = f.Player.Show();
        // The success page must be listed among the shown pages, not merely mentioned somewhere in
        // the dump.
        Assert.Contains("PageStarUpSuccess", Shown(show));
        // type_heroStar hero01: attRise 10 at one star, 20 at two (beside what washes keep).
        Assert.Contains("label PageStarUpSuccess/Center/Attrs/000/Name: 攻击成长", show);
        // The dump prints the Old and New labels of the first attribute row on consecutive lines,
        // the second with a two-space indent; the regex captures both numbers.
        var rise = System.Text.RegularExpressions.Regex.Match(show, "Center/Attrs/000/Old: (\\d+)\n  label PageStarUpSuccess/Center/Attrs/000/New: (\\d+)");
        // The wash share stays the same on both sides, so only the star step remains: an Old value
        // of 15 must become 25.
        Assert.Equal(int.Parse(rise.Groups[1].Value) + 10, int.Parse(rise.Groups[2].Value));
        // 40 stones less the 20 spent leaves 20.
        Assert.Equal(20, Items("122001"));
        Assert.Equal(gold - 500, Gold());
        // The wait lets the success page finish before Back is clicked; the hero page then shows
        // the new star.
        Run("wait 3", "click PageStarUpSuccess/Back", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label PageHero/Info/Star: 2", show);
        Assert.True(Power(show) > power, "power " + power + " -> " + Power(show));
        // After the roles are read again, starlv comes from the server's record rather than from
        // the client's own update.
        Reload();
        Assert.Equal("2", Role("starlv"));

        // Row 3 needs 50 stones: the page refuses with the game's tip and asks nothing.
        Run("click pageHeroCtx.OnClickUpStar", "wait 1", "click pageUpStarInfoContext.UpStar", "wait 0.5");
        show = f.Player.Show();
        // The refusal text is the game's own tip label.
        Assert.Contains("TextTip/Label: 英雄魂石不足", show);
        // Closing and reloading shows that the refused attempt changed nothing on the server:
        // still two stars and still 20 stones.
        Run("click pageUpStarInfoContext.OnClickClose", "wait 2");
        Reload();
        Assert.Equal("2", Role("starlv"));
        Assert.Equal(20, Items("122001"));
        Assert.Contains("label PageHero/Info/Star: 2", f.Player.Show());
    }

    // Holding the inject button runs OnPressInject once a frame (1/30 s): 2 x 300 / 30 = 20 crystals a frame into a
    // 300-crystal node; past full it sends the node (2008), and release arms the next press.
    void HoldInject() { for (int i = 0; i < 16; i++) Run("click pageHeroCtx.OnPressInject"); Run("click pageHeroCtx.OnPressInjectUp", "wait 5"); }

    [Fact]
    public void CrystalsFillTheNodesAndGoldEvolvesTheQuality()
    {
        // Opens the quality tab, which shows the crystals held and the cost of the current node.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickTabAddAttr", "wait 1");
        string show = f.Player.Show();
        // type_hero 100011: two nodes of 300 crystals (type_constant init_spar 1000), then 300 gold to become 100012.
        Assert.Contains("label PageHero/Quality/Crystal: 1000", show);
        // 300 is the cost of the first node of this quality.
        Assert.Contains("label PageHero/Quality/Need: 300", show);
        // The evolution cost label stays hidden until every node of the quality is full.
        Assert.DoesNotContain("PageHero/Quality/Evolution/Gold", show);
        int gold = Gold(), power = Power(show);

        // Sixteen frames at 20 crystals each push 320 toward a 300 node, so the node fills and is
        // sent; 1000 - 300 leaves 700, and the role's node counter becomes 2.
        HoldInject();
        Assert.Contains("label PageHero/Quality/Crystal: 700", f.Player.Show());
        Assert.Equal("2", Role("node"));
        // The second hold fills the other node, 700 - 300 = 400, and the evolution gold label
        // appears.
        HoldInject();
        show = f.Player.Show();
        Assert.Contains("label PageHero/Quality/Crystal: 400", show);
        Assert.Contains("label PageHero/Quality/Evolution/Gold: 300", show);
        Assert.True(Power(show) > power, "power " + power + " -> " + Power(show));
        // The power after the nodes becomes the baseline for the evolution check.
        power = Power(show);

        // Evolution spends the 300 gold and turns cid 100011 into 100012.
        Run("click pageHeroCtx.OnClickEvolution", "wait 2");
        show = f.Player.Show();
        Assert.Contains("PageQualityUpSuccess", Shown(show));
        // type_heroAbility 001 (the cid's characters 2-4) Product1: hpBase +200 at quality 2.
        Assert.Contains("label PageQualityUpSuccess/Attrs/000/Name: 生命", show);
        // As in the star test, the regex takes the Old and New values of the first attribute row
        // from consecutive dump lines.
        var hp = System.Text.RegularExpressions.Regex.Match(show, "Attrs/000/Old: (\\d+)\n  label PageQualityUpSuccess/Attrs/000/New: (\\d+)");
        // The first row is HP, and quality 2 adds exactly 200 to it.
        Assert.Equal(int.Parse(hp.Groups[1].Value) + 200, int.Parse(hp.Groups[2].Value));
        Assert.Equal(gold - 300, Gold());
        Run("wait 4", "click PageQualityUpSuccess/Back", "wait 1");
        show = f.Player.Show();
        Assert.True(Power(show) > power, "power " + power + " -> " + Power(show));
        // The new quality starts a new set of nodes, and its first node shows a need of 100.
        Assert.Contains("label PageHero/Quality/Need: 100", show);
        Reload();
        // The server record holds the evolved cid and the 400 crystals that remain after 600 went
        // into the nodes.
        Assert.Equal("100012", Role("cid"));
        Assert.Equal("400", DataSingleton<UserMgr>.instance.GetValue("spar"));
    }

    [Fact]
    public void SkillGoesUpForAPointAndGold()
    {
        // The page counts its own points (PageHero.RefreshSkillPoint: one once skill_point_cd has passed since the stamp, 0 for
        // a new player); the potion's reply then brings the server's record, which counts them alike.
        Run("click pageLobbyCtx.OnClickHero", "wait 2");
        // Read before the potion reply arrives, so this is the value the page counted on its own.
        string counted = DataSingleton<UserMgr>.instance.GetValue("skillpots");
        // A skill's level stays below the hero's level (heroPerLv 1): an exp potion brings the hero to level 2 first.
        Run("click pageHeroCtx.pageUpLevelCtx.ExpItemCollection.0.OnPress", "wait 0.5",
            "click pageHeroCtx.pageUpLevelCtx.ExpItemCollection.0.OnPressUp", "wait 2", "click pageHeroCtx.OnClickTabSkillAttr", "wait 1");
        // The tab is opened after the potion, so the dump shows the skill list at hero level 2.
        string show = f.Player.Show();
        Assert.Contains("label PageHero/Skills/Scroll/Grid/000/Name: hero01 skill 1", show);
        Assert.Contains("label PageHero/Skills/Scroll/Grid/000/Level: Lv1", show);
        // Gold, points and power are all taken before the level-up, so each check below is a
        // difference from these values.
        int gold = Gold(), points = int.Parse(DataSingleton<UserMgr>.instance.GetValue("skillpots")), power = Power(show);
        Assert.True(points > 0, "skill points " + points);
        // The server's record after the potion reply must match what the page had counted.
        Assert.Equal(counted, points.ToString());
        // The label reads remaining/10, followed by an opening parenthesis.
        Assert.Contains("label PageHero/Skills/SkillPoint: 剩余技能点数：" + points + "/10 (", show);

        // Clicks are sent together a second later (2023); type_level row 1 skillwhitegold: 100 gold.
        Run("click pageHeroCtx.SkillInfo.SkillCollection.0.OnClickLevelUp", "wait 3");
        show = f.Player.Show();
        Assert.Contains("label PageHero/Skills/Scroll/Grid/000/Level: Lv2", show);
        // One point is spent: a value of 4 before gives 3 after.
        Assert.Contains("label PageHero/Skills/SkillPoint: 剩余技能点数：" + (points - 1) + "/10", show);
        Assert.Equal(gold - 100, Gold());
        Assert.True(Power(show) > power, "power " + power + " -> " + Power(show));
        Reload();
        // The server holds six skill levels; only the first was raised, to 2.
        Assert.Equal("[2,1,1,1,1,1]", Role("skills"));
    }

    [Fact]
    public void OneKeyEquipPutsOnTheBestPiecesOfTheBag()
    {
        // A new hero has nothing worn, so the first equipment box shows no level label.
        Run("click pageLobbyCtx.OnClickHero", "wait 2");
        string show = f.Player.Show();
        Assert.DoesNotContain("label PageHero/EquipPanel/Boxes/000/Level", show);
        int power = Power(show);

        // init_equips: per slot the best piece the hero may wear wins (sword 114014 over 111011 and 113011, the orange 115015
        // needing two stars; armour 114024 over 111021; boots 113031).
        Run("click pageHeroCtx.OneKeyEquip", "wait 2");
        show = f.Player.Show();
        // Box 000 now holds a piece and shows its level.
        Assert.Contains("label PageHero/EquipPanel/Boxes/000/Level: Lv1", show);
        Assert.True(Power(show) > power, "power " + power + " -> " + Power(show));
        var worn = new System.Collections.Generic.List<string>();
        // Keeps only the pieces whose rid is the current hero, each written as cid@pos so that
        // both the piece and its slot are checked.
        foreach (var e in DataSingleton<UserEquipMgr>.instance.IdDataDic.Values) if (e["rid"] == Hero()) worn.Add(e["cid"] + "@" + e["pos"]);
        // Sorting makes the comparison independent of the dictionary's order; the cids all have
        // the same length and start with digits, so the order is fixed.
        worn.Sort();
        Assert.Equal(new[] { "113031@3", "114014@1", "114024@2" }, worn.ToArray());
    }

    // The first wash attribute (attRise) as the detail tab shows it: "[color]value[-]/cap".
    static int WashShown(string show) { return int.Parse(System.Text.RegularExpressions.Regex.Match(show, "label PageHero/Wash/Grid/000/Value: \\[\\w+\\](-?\\d+)\\[-\\]/").Groups[1].Value); }

    /// <summary>
    /// Parses the role's JSON object and returns its attRise entry, or 0 when the key is absent, so
    /// "{}" gives 0.
    /// </summary>
    static int Wash(string key) { var d = MiniJSON.Json.Deserialize(Role(key)) as System.Collections.Generic.Dictionary<string, object>; return d.ContainsKey("attRise") ? int.Parse(d["attRise"].ToString()) : 0; }

    [Fact]
    public void WashShowsNewValuesThatAreKeptOnlyWhenSaved()
    {
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickTabDetailAttr", "wait 1");
        // The first wash row names attRise with a colour tag and a grade letter from D to S.
        Assert.Matches("label PageHero/Wash/Grid/000/Name: \\[\\w+\\]攻击成长：[DCBAS]", f.Player.Show());
        // The kept value comes from the page, while diamonds and tickets are counted before the
        // wash so that their decrease can be checked.
        int kept = WashShown(f.Player.Show()), diam = DataSingleton<UserMgr>.instance.GetDiam(), tickets = Items("125122");
        // Before any wash, the page and the server's washAtt agree.
        Assert.Equal(kept, Wash("washAtt"));

        // type_heroWash row 3: a ticket (125122) and 1 diamond; the result waits beside the kept values.
        Run("click pageHeroCtx.OnClickDiam", "wait 2");
        int change = Wash("washTempAtt");
        string show = f.Player.Show();
        // The page shows the kept value plus the pending change: 12 kept and -3 drawn shows 9.
        Assert.Equal(kept + change, WashShown(show));
        // A non-negative change gets a plus sign, so 0 shows "+0" and -3 shows "-3".
        Assert.Contains("label PageHero/Wash/Grid/000/Amount: " + (change < 0 ? "" : "+") + change, show);
        Assert.Equal(diam - 1, DataSingleton<UserMgr>.instance.GetDiam());
        Assert.Equal(tickets - 1, Items("125122"));
        // Cancel throws the draw away, and the page falls back to the kept value.
        Run("click pageHeroCtx.OnClickCancel", "wait 2");
        Assert.Equal(kept, WashShown(f.Player.Show()));
        Reload();
        Assert.Equal(kept, Wash("washAtt"));
        // The server empties washTempAtt to "{}" after the cancel.
        Assert.Equal("{}", Role("washTempAtt"));

        // A second wash, this time saved: the draw must join washAtt on both the page and the
        // server.
        Run("click pageHeroCtx.OnClickDiam", "wait 2");
        change = Wash("washTempAtt");
        Run("click pageHeroCtx.OnClickSave", "wait 2");
        Assert.Equal(kept + change, WashShown(f.Player.Show()));
        Reload();
        Assert.Equal(kept + change, Wash("washAtt"));
    }

    [Fact]
    public void LimitBreakForABoneShowsTheNewTiersAndSavesThem()
    {
        // Clicking the wash button on the detail tab first asks for confirmation in a message box.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickTabDetailAttr", "wait 1", "click pageHeroCtx.OnClickWash", "wait 1");
        Assert.Contains("pages shown: PageMsgBox", f.Player.Show());
        // Bones are counted before confirming, so that the cost of one can be checked.
        int bones = Items("125121");
        // type_changeBorn career 1: one bone (125121); each attribute draws a tier D-S (caps 10&20&30&40&50 for attRise).
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("PageWash", Shown(show));
        Assert.Equal(bones - 1, Items("125121"));
        var tiers = MiniJSON.Json.Deserialize(Role("washTempLimits")) as System.Collections.Generic.Dictionary<string, object>;
        // The tier is a number from 1 to 5 in the role's pending limits.
        int tier = int.Parse(tiers["attRise"].ToString());
        Assert.Contains("label PageWash/After/000/Name: ", show);
        // The tier picks its letter from "DCBAS": tier 3 is index 2, which is B.
        Assert.Contains("攻击成长：" + "DCBAS"[tier - 1] + "[-]", show);
        // The cap is ten times the tier, so tier 3 must show /30, with or without a colour tag in
        // front.
        Assert.Matches("label PageWash/After/000/Value: -?\\d+/(\\[\\w+\\])?" + 10 * tier, show);

        // Saving closes the limit-break page and applies the pending tiers.
        Run("click pageWashCtx.OnClickSave", "wait 2");
        show = f.Player.Show();
        Assert.DoesNotContain("PageWash", Shown(show));
        // The search starts from the wash grid's value label, so the cap is found in the hero
        // page's wash list and nowhere else in the dump.
        Assert.Contains("[-]/" + 10 * tier, show.Substring(show.IndexOf("label PageHero/Wash/Grid/000/Value")));
        Reload();
        // The server moves the tier into washLimits and empties washTempLimits.
        Assert.Contains("\"attRise\":" + tier, Role("washLimits"));
        Assert.Equal("{}", Role("washTempLimits"));
    }

    [Fact]
    public void RebirthGivesBackTheExpAndSkillGoldForDiamonds()
    {
        // type_constant hero_bornagain_limit 2: an exp potion (type_expadd 121001: 100 exp) first.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.pageUpLevelCtx.ExpItemCollection.0.OnPress", "wait 0.5",
            "click pageHeroCtx.pageUpLevelCtx.ExpItemCollection.0.OnPressUp", "wait 2");
        // Exp and star are read after the potion so that the reset can be checked against them.
        int exp = int.Parse(Role("exp")), star = int.Parse(Role("starlv"));
        // The keep-star option leaves the star as it is; the reset page then lists what comes
        // back.
        Run("click pageHeroCtx.OnClickReset", "wait 2", "click pageHeroResetCtx.OnClickKeepStar", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("PageHeroReset", Shown(show));
        // Keeping the star costs 20 diamonds.
        Assert.Contains("label PageHeroReset/CostDiam: 20", show);
        var gains = new System.Collections.Generic.Dictionary<string, int>();
        var items = MonoSingleton<MainPageMgr>.instance.Context.pageHeroResetCtx.Items;
        // Maps every listed item cid to its amount, so that any item can be looked up by id.
        for (int i = 0; i < items.Count; i++) gains[items.GetItem(i).CID] = int.Parse(items.GetItem(i).Amount);
        // Returned exp comes back as 100-exp potions, by integer division: 100 exp gives 1 potion.
        Assert.Equal(exp / 100, gains["121001"]);
        Assert.False(gains.ContainsKey("122001"), "the star is kept: no soul stones back");
        // The counts before the reset, against which the returns are checked.
        int potions = Items("121001"), gold = Gold(), diam = DataSingleton<UserMgr>.instance.GetDiam();

        // Confirming performs the reset, shows the reward page and puts the hero back at level 1.
        Run("click pageHeroResetCtx.OnClickReset", "wait 2");
        show = f.Player.Show();
        Assert.Contains("PageGetReward", Shown(show));
        Assert.Contains("label PageHero/Info/Level: 1", show);
        Assert.Equal(potions + exp / 100, Items("121001"));
        // Gold comes back as item id "1" when the list holds it, and otherwise nothing comes back.
        Assert.Equal(gold + (gains.ContainsKey("1") ? gains["1"] : 0), Gold());
        Assert.Equal(diam - 20, DataSingleton<UserMgr>.instance.GetDiam());
        Reload();
        // The server holds no exp, every skill at level 1 and the star kept.
        Assert.Equal("0", Role("exp"));
        Assert.Equal("[1,1,1,1,1,1]", Role("skills"));
        Assert.Equal(star.ToString(), Role("starlv"));
    }

    [Fact]
    public void SkillPointsAreBoughtForDiamondsThenNotSoldPastTheVipLimit()
    {
        // type_vip row 0: buySkillLimit 1; the pack of 10 points costs type_buyPower row 1's skillPointCost (20 diamonds).
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickTabSkillAttr", "wait 1");
        // Points and diamonds are read before buying, so that the pack and its cost can be
        // checked.
        int points = int.Parse(DataSingleton<UserMgr>.instance.GetValue("skillpots"));
        int diam = DataSingleton<UserMgr>.instance.GetDiam();
        Run("click PageHero/Skills/BuySkill", "wait 1");
        // The expected text holds a backslash followed by n, not a newline, because "\\n" in C# is
        // two characters.
        Assert.Contains("label center/Msg: 是否购买10点技能点？\\n还可购买1/1次", f.Player.Show());
        // Confirming the box makes the purchase.
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(diam - 20, DataSingleton<UserMgr>.instance.GetDiam());
        // The check is at least, not equal, because points can also arrive from the timer during
        // the wait.
        Assert.True(int.Parse(DataSingleton<UserMgr>.instance.GetValue("skillpots")) >= points + 10);
        // buySkillPointCount records the day's purchases, which now reach the limit of 1.
        Assert.Equal("1", DataSingleton<UserMgr>.instance.GetValue("buySkillPointCount"));

        // The day's one purchase is made: the game's message, and nothing more is bought.
        points = int.Parse(DataSingleton<UserMgr>.instance.GetValue("skillpots"));
        // A second click at the limit opens the refusal box instead of the offer.
        Run("click PageHero/Skills/BuySkill", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("pages shown: PageMsgBox", show);
        Assert.Contains("label center/Msg: 技能点数的购买今日已达到上限1次,请提升VIP等级增加购买次数", show);
        // Closing the box leaves both the points and the diamonds as they were after the first
        // purchase.
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.DoesNotContain("pages shown: PageMsgBox", f.Player.Show());
        Assert.Equal(points.ToString(), DataSingleton<UserMgr>.instance.GetValue("skillpots"));
        Assert.Equal(diam - 20, DataSingleton<UserMgr>.instance.GetDiam());
    }
}
