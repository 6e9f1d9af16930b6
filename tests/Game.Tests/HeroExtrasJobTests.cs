using System;
using System.IO;
using System.Linq;
using GamePlayer;
using Xunit;

// Talents, skins, fetters and the gallery, the rest of hero acquisition (hero stones, the 30-day hero), as the player drives
// the pages. The talent page opens at level 10 (type_module), so new players start at level 12.
public sealed class HeroExtrasJobFixture : LobbyFixture
{
    public HeroExtrasJobFixture() : base("--init-level 12") { }
}

[Collection("PlayerLoop")]
public class HeroExtrasJobTests : IClassFixture<HeroExtrasJobFixture>
{
    readonly HeroExtrasJobFixture f;

    public HeroExtrasJobTests(HeroExtrasJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static string User(UserKey key) { return DataSingleton<UserMgr>.instance.GetValue(key); }

    const string MsgBox = "CommonPageMgr Temp/PageMsgBox/center/";

    [Fact]
    public void TalentIsLearnedForItsPointsAndResetGivesThemBack()
    {
        // A reset potion (121999) from the gift code TALENT2026 (the server's settings).
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
            "type \"UI Root/Camera/MainPageMgr/PageExchangeCode/Input\" TALENT2026", "click exchangeCodeContext.SendExchangeCode", "wait 2",
            "click getRewardCtx.OnClickOK", "wait 1", "click summonerInforContext.OnClickBack", "wait 1");
        Assert.Equal(1, DataSingleton<UserMgr>.instance.GetItemCtn("121999"));
        Run("click pageLobbyCtx.OnClickTalent", "wait 2", "click PageTalent/Tree/TreeRoot/1", "wait 1");
        string show = f.Player.Show();
        // type_constant init_talpot 3; type_talent 1 costs 1,1,2,2,3 by level.
        Assert.Contains("label PageTalent/Points: 3", show);
        Assert.Contains("label PageTalent/Detail/Lv: 0/5", show);
        Run("click PageTalent/Detail/Learn", "wait 2", "click PageTalent/Detail/Learn", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageTalent/Points: 1", show);
        Assert.Contains("label PageTalent/Detail/Lv: 2/5", show);
        Assert.Equal(2, DataSingleton<UserTalentMgr>.instance.GetTalentLevel("1"));

        // Level 3 costs 2 points: the page refuses with the game's tip and asks nothing.
        Run("click PageTalent/Detail/Learn", "wait 0.5");
        Assert.Contains("TextTip/Label: 天赋点不足", f.Player.Show());
        Run("wait 2");
        Assert.Equal("1", User(UserKey.talpot));
        Assert.Equal(2, DataSingleton<UserTalentMgr>.instance.GetTalentLevel("1"));

        // Reset for the one potion: the four points come back.
        Run("click PageTalent/Reset", "wait 0.5");
        Assert.Contains("label center/Msg: 是否重置天赋?\\n消耗遗忘药水1", f.Player.Show());
        Run("click " + MsgBox + "oneBtn/btn_ok", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageTalent/Points: 3", show);
        Assert.Contains("label PageTalent/Potions: 剩余遗忘药水：0", show);
        Assert.Contains("label PageTalent/Detail/Lv: 0/5", show);
        Assert.Equal(0, DataSingleton<UserTalentMgr>.instance.IdDataDic.Count);

        // No potion left: the page's message, and nothing is sent.
        Run("click PageTalent/Reset", "wait 0.5");
        Assert.Contains("label center/Msg: 天赋药水不足", f.Player.Show());
        Run("click " + MsgBox + "oneBtn/btn_ok", "click PageTalent/Back", "wait 1");
        Assert.Equal("3", User(UserKey.talpot));

        // Levels by play (the exp of the gift code STORE2026, 12 to 19): each level passed adds its type_level talentPoint, so
        // talent 1 reaches level 5 (1+1+2+2+3), which opens talent 2 (its preId), learned for the point left.
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
            "type \"UI Root/Camera/MainPageMgr/PageExchangeCode/Input\" STORE2026", "click exchangeCodeContext.SendExchangeCode", "wait 2",
            "click getRewardCtx.OnClickOK", "wait 1", "click summonerInforContext.OnClickBack", "wait 1");
        int gained = DataSingleton<ExpMgr>.instance.GetTalpotByLevelUp(12, DataSingleton<UserMgr>.instance.GetLevel());
        Assert.Equal(7, gained);
        Assert.Equal((3 + gained).ToString(), User(UserKey.talpot));
        Run("click pageLobbyCtx.OnClickTalent", "wait 2", "click PageTalent/Tree/TreeRoot/1", "wait 1");
        for (int i = 0; i < 5; i++) Run("click PageTalent/Detail/Learn", "wait 2");
        Assert.Contains("label PageTalent/Detail/Lv: 5/5", f.Player.Show());
        Run("click PageTalent/Tree/TreeRoot/2", "wait 1", "click PageTalent/Detail/Learn", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageTalent/Points: 0", show);
        Assert.Contains("label PageTalent/Detail/Lv: 1/5", show);
        Assert.Equal(1, DataSingleton<UserTalentMgr>.instance.GetTalentLevel("2"));
        Run("click PageTalent/Back", "wait 1");
    }
    static string Shown(string show) { return show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]; }

    [Fact]
    public void SkinIsMadeFromItsPiecesAndWornThenRefusedShortOfPieces()
    {
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickShowSkin", "wait 1");
        var skins = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.Skins;
        // By order: hero 01's own skin 200101 (worn, state 1), then 200102 and 200103, which cost 10 and 20 pieces 127012
        // (15 in init_items): state 5 can be made, 4 is short.
        Assert.Equal("200101|200102|200103", string.Join("|", Enumerable.Range(0, skins.Count).Select(i => skins.GetItem(i).CID)));
        Assert.Equal(1, skins.GetItem(0).State);
        Assert.Equal(4, skins.GetItem(2).State);
        Run("click PageHero/Skins/Grid/002/Make", "wait 0.5");
        Assert.Contains("TextTip/Label: 皮肤碎片不足", f.Player.Show());
        Run("wait 2");
        Assert.Equal(15, DataSingleton<UserMgr>.instance.GetItemCtn("127012"));
        Assert.False(DataSingleton<UserHeroSkinMgr>.instance.HaveSkin("200103"));

        Assert.Equal(5, skins.GetItem(1).State);
        Assert.Equal("15/10", skins.GetItem(1).ProgressDis);
        Run("click PageHero/Skins/Grid/001/Make", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("PageGetHero", Shown(show));
        Assert.Contains("label PageGetHero/Name: 星辰战甲", show);
        Run("click pageGetHeroCtx.OnClickMask", "wait 2");
        // The reward list under the reveal names the skin till its OK.
        Assert.Contains("label PageGetReward/ScrollView/Grid/000/Name: 星辰战甲", f.Player.Show());
        Run("click getRewardCtx.OnClickOK", "wait 1");
        Assert.DoesNotContain("PageGetReward", Shown(f.Player.Show()));
        Assert.Equal(5, DataSingleton<UserMgr>.instance.GetItemCtn("127012"));
        Assert.Equal(2, skins.GetItem(1).State);

        Run("click PageHero/Skins/Grid/001/Wear", "wait 2");
        Assert.Equal(1, skins.GetItem(1).State);
        Assert.NotEqual(1, skins.GetItem(0).State);
        string hero = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
        Assert.Equal("200102", DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hero, "skinId"));
        Run("click summonerInforContext.OnClickBack", "wait 2");
    }

    [Fact]
    public void GalleryShowsThePlayersHeroesAndSummonsOneForItsStones()
    {
        Run("click pageLobbyCtx.OnClickPicture", "wait 2");
        string show = f.Player.Show();
        var have = MonoSingleton<MainPageMgr>.instance.Context.pagePictureContext.HaveHeroCollection;
        int roles = DataSingleton<UserRolesMgr>.instance.IdDataDic.Count;
        // The player's heroes, and first hero 132 (101321), whose 10 stones (init_items) pay type_starlevel row 1.
        Assert.Equal(roles + 1, have.Count);
        Assert.Equal(1, have.GetItem(0).State);
        Assert.Contains("label PagePicture/Heros/Have/000/Name: [ffffff]hero132[-]", show);
        Assert.Contains("label PagePicture/Heros/Have/000/Stone: 10/10", show);

        Run("click PagePicture/Heros/Have/000", "wait 3");
        show = f.Player.Show();
        Assert.Contains("label PageGetHero/Name: hero132", show);
        Assert.Equal(roles + 1, DataSingleton<UserRolesMgr>.instance.IdDataDic.Count);
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn("122132"));
        Run("click pageGetHeroCtx.OnClickMask", "wait 2");
        // Held now: among the heroes with state 2, none left to summon.
        var held = Enumerable.Range(0, have.Count).Select(i => have.GetItem(i)).ToList();
        Assert.Contains(held, h => h.Hcid == "101321" && h.State == 2);
        Assert.DoesNotContain(held, h => h.State == 1);

        // A held hero opens its details on the soul stones' page (PageGetInfo), under the tabs of the hero's details.
        Run("click PagePicture/Heros/Have/000", "wait 2");
        show = f.Player.Show();
        Assert.Contains("PageGetInfo", Shown(show));
        Assert.Contains("label PageGetInfo/Stone/Name: [289eff]hero01魂石[-]", show);
        Assert.Contains("label PageGetInfo/Stone/Hero: hero01", show);
        Assert.Contains("label PageGetInfo/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)/vObj/SelectIcon/Label: 简介", show);
        Run("click PageGetInfo/Back", "wait 1");
        Assert.DoesNotContain("PageGetInfo", Shown(f.Player.Show()));
        // The equipment tab: type_equipment's visible pieces by rarity, each part with the pieces held of its count.
        Run("click \"PagePicture/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]\"", "wait 1");
        Assert.Contains("label PagePicture/Equips/Part1/Grid/000/Name: [ff8c1a]橙刃[-]", f.Player.Show());
        Run("click PagePicture/Back", "wait 1");
    }
    [Fact]
    public void ThirtyDayHeroIsTakenOnItsDayThenRefusedTillTomorrow()
    {
        Run("click pageLobbyCtx.OnClick30GetHero", "wait 2");
        string show = f.Player.Show();
        // Nothing taken counts as day 1 (Page30GetHero.Init), so type_thirtydailySign day 2 shows: hero 131, 50 diamonds, 2 potions.
        Assert.Contains("label Page30GetHero/Rewards/000/Name: [ffffff]hero131[-]", show);
        int diam = DataSingleton<UserMgr>.instance.GetDiam(), potions = DataSingleton<UserMgr>.instance.GetItemCtn("121001");
        Run("click Page30GetHero/Get", "wait 3");
        show = f.Player.Show();
        Assert.Contains("label PageGetHero/Name: hero131", show);
        Assert.True(DataSingleton<UserRolesMgr>.instance.HaveHeroID("131"));
        Assert.Equal(diam + 50, DataSingleton<UserMgr>.instance.GetDiam());
        Assert.Equal(potions + 2, DataSingleton<UserMgr>.instance.GetItemCtn("121001"));
        Assert.Equal("2", User(UserKey.fetchDays));
        Run("click pageGetHeroCtx.OnClickMask", "wait 2", "click getRewardCtx.OnClickOK", "wait 1");
        show = f.Player.Show();
        // Day 3 next, after the day turns.
        Assert.Contains("label Page30GetHero/Rewards/000/Name: [289eff]hero131魂石[-]", show);
        Assert.Contains("后领取", show.Substring(show.IndexOf("label Page30GetHero/Wait: ")).Split('\n')[0]);

        Run("click Page30GetHero/Get", "wait 0.5");
        Assert.Contains("TextTip/Label: 今天已经领取了，明天再来吧！", f.Player.Show());
        Run("wait 2");
        Assert.Equal("2", User(UserKey.fetchDays));
        Assert.Equal(diam + 50, DataSingleton<UserMgr>.instance.GetDiam());
        Run("click rewardGetHeroContext.ClosePlane", "wait 1");
    }

    string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(f.Player, text, seconds); }

    static BaseHeroFeterContext Fetter(int slot) { return MonoSingleton<MainPageMgr>.instance.Context.baseHeroFetersContext.FeterHeroList.GetItem(slot); }

    static bool Locked() { return ((PageFetersAttri)MonoSingleton<MainPageMgr>.instance.pageFetersAttri).lockUI.activeSelf; }

    [Fact]
    public void FetterHeroIsCalledForItsStonesOnceStageOneTwoIsWon()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        // Module 34 opens once 1-2 is won: till then the hero's fetters show under the lock, with type_moduleOpen_rewards 18's tip.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickFetters", "wait 1");
        Assert.True(Locked());
        Assert.Contains("label PageFetersAttri/Lock/Tip: 通关1-2开启羁绊", f.Player.Show());
        Run("click CommonPageMgr Temp/Mask", "wait 1", "click summonerInforContext.OnClickBack", "wait 2");

        // 1-2 won by the auto fight from the stage map (1-1 is won at the start).
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickMission", "wait 5",
            "click missionMap(Clone)/1_2", "wait 1", "click pageMissionInfoCtx.OnClickFight");
        WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        for (int i = 0; i < 3 && !MonoSingleton<ControlAutoFight>.instance.IsAutoToFight; i++) Run("click ClickAutoFightBtn");
        if (!f.Player.Show().Contains("AddRate = button_speed_open")) Run("click OnClickAddRate");
        WaitFor("SettlementBigStar1 = star", 90);
        Run("click ComeInSettlementExp", "wait 3", "click BackMainGUI");
        WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        Assert.True(DataSingleton<UserMgr>.instance.GetMissionInfo("10102").hasWin);
        Run("click pageMissionCtx.OnClickBack", "wait 3");

        // Hero 01's fetters (type_fetters 001): slot 3 is hero 133, not held, with none of the 10 stones its summon takes
        // (type_starlevel 1): the page offers no call, only where to get them, which its stones' dropguide does not say.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickFetters", "wait 1");
        Assert.False(Locked());
        Assert.Equal("101331", Fetter(2).CID);
        Assert.Equal("0/10", Fetter(2).StoneText);
        Assert.True(Fetter(2).CanGet);
        Assert.False(Fetter(2).CanCall);
        Run("click PageFetersAttri/Grid/002/Call", "wait 2");
        Assert.Contains("error: PageFetersAttri/Grid/002/Call is not touchable", f.Log.ToString());
        Run("click PageFetersAttri/Grid/002/Get", "wait 1");
        Assert.Contains("label PageNewGetInfo/NoHaveTip: 此物可遇不可求，期待来日降临！", f.Player.Show());
        Assert.False(DataSingleton<UserRolesMgr>.instance.HaveHeroID("133"));
        Run("click CommonPageMgr Temp/Mask", "wait 1", "click CommonPageMgr Temp/Mask", "wait 1", "click summonerInforContext.OnClickBack", "wait 2");

        // Ten stones from the gift code FETTER2026 (the server's settings): the call summons hero 133 for them (6000).
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
            "type \"UI Root/Camera/MainPageMgr/PageExchangeCode/Input\" FETTER2026", "click exchangeCodeContext.SendExchangeCode", "wait 2",
            "click getRewardCtx.OnClickOK", "wait 1", "click summonerInforContext.OnClickBack", "wait 1");
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageHeroCtx.OnClickFetters", "wait 1");
        Assert.Equal("10/10", Fetter(2).StoneText);
        Assert.True(Fetter(2).CanCall);
        Run("click PageFetersAttri/Grid/002/Call", "wait 3");
        Assert.Contains("label PageGetHero/Name: hero133", f.Player.Show());
        Assert.True(DataSingleton<UserRolesMgr>.instance.HaveHeroID("133"));
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn("122133"));
        Run("click pageGetHeroCtx.OnClickMask", "wait 2", "click CommonPageMgr Temp/Mask", "wait 1");

        // Held now, the fetter counts at its star, and nothing is left to call.
        Run("click pageHeroCtx.OnClickFetters", "wait 1");
        Assert.True(Fetter(2).IsHave);
        Assert.False(Fetter(2).CanCall);
        Run("click CommonPageMgr Temp/Mask", "wait 1", "click summonerInforContext.OnClickBack", "wait 2");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    [Fact]
    public void HeroStonesAreBoughtWithCommonStonesThenRefusedShortOfThemAndTheListRefreshes()
    {
        Run("click pageLobbyCtx.OnClickLucky", "wait 2", "click PageLucky/Convert", "wait 2");
        string show = f.Player.Show();
        var ctx = MonoSingleton<MainPageMgr>.instance.Context.pageConvertStoneCtx;
        string stone = ctx.CurItem.CID;
        int held = DataSingleton<UserMgr>.instance.GetItemCtn(stone), diam = DataSingleton<UserMgr>.instance.GetDiam();
        // 30 common stones (122999, init_items) at type_constant exchange_stone_rate 5: six of the ten a day.
        Assert.Equal(5, ctx.Items.Count); // heroes 001, 002, 131, 132 and 133
        Assert.Contains("label PageConvertStone/Common: 30", show);
        Assert.Contains("label PageConvertStone/Cur/Cost: 消耗30通用魂石", show);
        Assert.Contains("label PageConvertStone/Scroll/Grid/000/Left: 剩余数量:10", show);
        Run("click PageConvertStone/Cur/Convert", "wait 0.5");
        show = f.Player.Show();
        Assert.Contains("TextTip/Label: 兑换成功！", show);
        Assert.Contains("label PageConvertStone/Common: 0", show);
        Assert.Contains("label PageConvertStone/Scroll/Grid/000/Left: 剩余数量:4", show);
        Assert.Equal(held + 6, DataSingleton<UserMgr>.instance.GetItemCtn(stone));

        // None left to pay with: the page's own tip, and nothing is sent.
        Run("wait 2", "click PageConvertStone/Cur/Convert", "wait 0.5");
        Assert.Contains("TextTip/Label: 通用魂石不足", f.Player.Show());
        Run("wait 2");
        Assert.Equal(held + 6, DataSingleton<UserMgr>.instance.GetItemCtn(stone));

        // A refresh for hunshiExchangeRefreshCostDiam (20) diamonds: today's counts start again.
        Run("click PageConvertStone/Refresh", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageConvertStone/Refresh/Label: 刷新(2)", show);
        Assert.Contains("label PageConvertStone/Scroll/Grid/000/Left: 剩余数量:10", show);
        Assert.Equal(diam - 20, DataSingleton<UserMgr>.instance.GetDiam());
        Run("click PageConvertStone/Back", "wait 1", "click summonerInforContext.OnClickBack", "wait 2");
    }
}
