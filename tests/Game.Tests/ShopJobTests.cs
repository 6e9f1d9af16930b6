/*
 * Drives the running client through the lobby's pages with scripted lines (click, wait, type)
 * given to the fixture's player, then checks the user values the server sent back and the labels
 * that the player's Show dump prints. Prices are never written into the tests. They are read from
 * the buy-power table by purchase ordinal, so each expected balance is the previous one minus that
 * row's cost. Every test shares one lobby and one user through the fixture, so each test reads
 * balances at its start and first puts settings into a known state. Replies captures the console
 * to see server answers that leave nothing visible on a page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The hunter, PvP and normal stores' refresh, and stamina, gold, profile, settings and audio from the lobby,
// as the player drives the pages; one lobby for all.
public sealed class ShopJobFixture : LobbyFixture
{
    /// <summary>
    /// Adds nothing to LobbyFixture, so xUnit makes one instance for this class and its tests share
    /// that one logged-in lobby.
    /// </summary>
    public ShopJobFixture() { }
}

/// <summary>
/// Tests in the same xUnit collection run one after another, not in parallel, which these need
/// because they drive global singletons and swap the console.
/// </summary>
[Collection("PlayerLoop")]
public class ShopJobTests : IClassFixture<ShopJobFixture>
{
    readonly ShopJobFixture f;

    public ShopJobTests(ShopJobFixture f) { this.f = f; }

    /// <summary>
    /// Stops at the first line the player rejects, with that line as the failure message, so no
    /// later line runs on a page that did not open.
    /// </summary>
    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    /// <summary>
    /// A missing or non-numeric user value makes int.Parse throw, which fails the test.
    /// </summary>
    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    const string Pages = "UI Root/Camera/MainPageMgr/";

    static string Nickname { get { return DataSingleton<UserMgr>.instance.GetValue("nickname"); } }

    // The server's replies to what lines send, as the client logs them.
    string Replies(params string[] lines)
    {
        // Output is redirected only for this run, and the finally restores it even when a line
        // fails, so later output is not swallowed.
        TextWriter stdout = Console.Out;
        var replies = new StringWriter();
        Console.SetOut(replies);
        try { Run(lines); }
        finally { Console.SetOut(stdout); }
        // Everything written during the run, including the client's log of the server's replies.
        return replies.ToString();
    }

    /// <summary>
    /// Rows are purchase ordinals: row 1 prices the first purchase and row 2 the second, so the
    /// test charging the nth buy reads row n of the key's column.
    /// </summary>
    static int BuyCost(int row, BuyPowerKey key) { return int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName(row.ToString(), key.ToString())); }

    [Fact]
    public void StaminaAndGoldAreBoughtAtTheTablesRisingPrice()
    {
        // Read first, because earlier tests on the shared user may have changed them.
        int power = User("power"), diam = User("diam"), gold = User("gold");
        Run("click summonerInforContext.OnClickAddPower", "wait 1");
        // Before any purchase the page quotes row 1's price.
        Assert.Contains("label PageBuyPower/Diamonds: " + BuyCost(1, BuyPowerKey.powerCost), f.Player.Show());
        Run("click pageBuyPowerCtx.PurchaseGoldCoin", "wait 2");
        // purchase_power is the stamina that one purchase adds.
        int stamina = (int)DataSingleton<ConstantMgr>.instance.GetValue("purchase_power");
        diam -= BuyCost(1, BuyPowerKey.powerCost);
        Assert.Equal(power + stamina, User("power"));
        Assert.Equal(diam, User("diam"));
        string show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + diam, show);
        // After one purchase the counter reads 1 of 2 and the quote moves on to row 2.
        Assert.Contains("label PageBuyPower/Count: (今日已购买次数: 1/2)", show);
        Assert.Contains("label PageBuyPower/Diamonds: " + BuyCost(2, BuyPowerKey.powerCost), show);
        // Past the VIP level's limit (type_vip powerLimit 2 at VIP 0) the server refuses, and nothing is paid.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7010", new Dictionary<string, object> { { "count", "2" } }, true);
        // This request is sent directly, not from the page, so the refusal is the server's. The
        // asserts after it show that neither diamonds nor buyPowerCount moved.
        Run("wait 1");
        Assert.Contains("TextTip/Label: 你的购买的次数用完，请提升VIP等级。", f.Player.Show());
        Assert.Equal(diam, User("diam"));
        Assert.Equal(1, User("buyPowerCount"));

        // Gold: each purchase costs the next row of goldHandCost (10, then 20) and gives its gold column.
        Run("click summonerInforContext.OnClickAddGold", "wait 1", "click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 2");
        // Gold follows the same ordinal: the first gold purchase costs row 1's goldHandCost and
        // adds row 1's gold column.
        diam -= BuyCost(1, BuyPowerKey.goldHandCost);
        gold += BuyCost(1, BuyPowerKey.gold);
        Assert.Equal(diam, User("diam"));
        Assert.Equal(gold, User("gold"));
        // The price rises between purchases, so the quote checked next must have changed.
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
        // Up to VIP 0's clickGoldLimit (5), each at its type_buyPower row; the 6th is refused by the page.
        for (int row = 3; row <= 5; row++)
        {
            // row is the purchase number (3 to 5), so each pass subtracts that ordinal's cost.
            // Gold isn't tracked after this point.
            Run("click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 2");
            diam -= BuyCost(row, BuyPowerKey.goldHandCost);
        }
        Assert.Equal(diam, User("diam"));
        Assert.Equal(5, User("buyGoldCount"));
        // The sixth click is refused by the page with an alert, and buyGoldCount stays at 5.
        Run("click purchaseGoldCoinContext.PurchaseGoldCoin", "wait 1");
        Assert.Contains("label center/Msg: 你的购买的次数用完，请提升VIP等级。", f.Player.Show());
        Assert.Equal(5, User("buyGoldCount"));
        // Closes the alert, then both purchase pages, so no page from this test stays open on the
        // shared lobby.
        Run("click CommonPageMgr Temp/PageAlert/center/btn_cancel", "wait 1");
        Run("click purchaseGoldCoinContext.CancelPurchase", "click pageBuyPowerCtx.CancelPurchase", "wait 1");
    }

    [Fact]
    public void GiftCodePaysOnceThenTheNameIsChangedRandomThenTyped()
    {
        // WELCOME2026 (the server's settings): 200 diamonds and 1000 gold, once per player.
        int diam = User("diam"), gold = User("gold");
        // Opens the profile, then the exchange-code page, types the code into its input and sends
        // it.
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
            "type \"" + Pages + "PageExchangeCode/Input\" WELCOME2026", "click exchangeCodeContext.SendExchangeCode", "wait 2");
        Assert.Equal(diam + 200, User("diam"));
        Assert.Equal(gold + 1000, User("gold"));
        // The reward page lists two items, one for the diamonds and one for the gold.
        Assert.Contains("list PageGetReward/ScrollView/Grid (getRewardCtx.Rewards): 2 items", f.Player.Show());
        // The second send is captured because the refusal changes no balance. Its code_used
        // infocode shows only in the logged reply.
        string again = Replies("click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
            "type \"" + Pages + "PageExchangeCode/Input\" WELCOME2026", "click exchangeCodeContext.SendExchangeCode", "wait 2");
        Assert.Contains("\"infocode\":\"code_used\"", again);
        Assert.Equal(diam + 200, User("diam"));

        // The first rename (a random name from the server) is free; the second (typed) costs modify_user_name_cost.
        string before = Nickname;
        Run("click summonerDetailContext.SetUpSummonerName", "wait 1");
        // The first rename shows its cost label as free.
        Assert.Contains("label PageCorrectSummonerName/Cost: 免费", f.Player.Show());
        Run("click correctSummonerNameContext.RandomGetSN", "wait 2");
        // Read from the context, where the page keeps the name that the random request filled in.
        // It must differ from the current name.
        string random = MonoSingleton<MainPageMgr>.instance.Context.correctSummonerNameContext.SummonerName;
        Assert.NotEqual(before, random);
        Run("click correctSummonerNameContext.CorrectSummonerName", "wait 2");
        Assert.Equal(random, Nickname);
        Assert.Contains("label PageSummonerDetail/Name: " + random, f.Player.Show());

        // Re-read after the free rename, so only the typed rename's cost is measured.
        diam = User("diam");
        // A fresh suffix on each run gives a name that differs from any earlier name of this
        // shared user.
        string typed = "Bob" + Guid.NewGuid().ToString("N").Substring(0, 6);
        Run("click summonerDetailContext.SetUpSummonerName", "wait 1", "type \"" + Pages + "PageCorrectSummonerName/Input\" " + typed,
            "click correctSummonerNameContext.CorrectSummonerName", "wait 2");
        Assert.Equal(typed, Nickname);
        // The cost constant is a string, so it is parsed before subtracting.
        Assert.Equal(diam - int.Parse(Constant.modify_user_name_cost), User("diam"));
        Assert.Contains("label PageSummonerInformation/Top/Name: " + typed, f.Player.Show());
    }

    [Fact]
    public void IconIsChangedToASkinOfAnOwnedHero()
    {
        // The first icon is the starting hero (100011); its skin 200101 unlocks at its star (type_heroSkin unlockLv 1).
        const string Icon = Pages + "PageCorrectSumIcon/";
        // Opens the icon page and selects the first icon. The button label checked next is the one
        // shown before any skin is picked.
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.ChangeSummonerHead", "wait 1",
            "click " + Icon + "Icons/Grid/000/OnClickIcon", "wait 1");
        Assert.Contains("label PageCorrectSumIcon/Button: 时装获取途径", f.Player.Show());
        // Choosing the first skin switches that same button to its save label.
        Run("click " + Icon + "Skins/000/OnClickSkin", "wait 1");
        Assert.Contains("label PageCorrectSumIcon/Button: 保   存", f.Player.Show());
        Run("click correctSumIconContext.OnClickSaveIcon", "wait 2");
        // The saved head value joins the hero id and the skin id with '&'.
        Assert.Equal("100011&200101", DataSingleton<UserMgr>.instance.GetValue("head"));
        Run("click correctSumIconContext.OnClickClosePlane", "wait 1");
        // The profile shows the skin's frame (type_heroSkin borderLv 1, unlockLv not 0).
        Assert.Equal("head_box11a", MonoSingleton<MainPageMgr>.instance.Context.summonerDetailContext.HeroBox);
    }

    [Fact]
    public void RenameToAnEmptyOrSensitiveNameIsRefusedByThePage()
    {
        // Kept so the test can show that neither refused attempt changed the name.
        string before = Nickname;
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.SetUpSummonerName", "wait 1");
        // The type line ends after the path, so the input is empty when the name is confirmed.
        string sent = Replies("type \"" + Pages + "PageCorrectSummonerName/Input\" ", "click correctSummonerNameContext.CorrectSummonerName", "wait 2");
        // Only the part of the dump from "pages shown:" on is searched, so the page's name
        // elsewhere in the dump cannot satisfy the check.
        Assert.Contains("PageCorrectSummonerName", f.Player.Show().Substring(f.Player.Show().IndexOf("pages shown:")));
        // A sensitive word (sensitivewords.txt) is masked and the name is not sent.
        sent += Replies("type \"" + Pages + "PageCorrectSummonerName/Input\" xGMx", "click correctSummonerNameContext.CorrectSummonerName", "wait 2");
        // sent holds the output of both attempts. Neither one contains this client send, so
        // neither name was sent.
        Assert.DoesNotContain("Client Data=2027", sent);
        Assert.Equal(before, Nickname);
        // After masking, the context holds an empty name.
        Assert.Equal(string.Empty, MonoSingleton<MainPageMgr>.instance.Context.correctSummonerNameContext.SummonerName);
    }

    /// <summary>
    /// The tab buttons are clones that share a name. An index such as [3] picks a tab by its
    /// position in the grid.
    /// </summary>
    const string Tabs = Pages + "PageStore/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)";

    /// <summary>
    /// Fetched on each access, so it always gives the context the main page holds now.
    /// </summary>
    static PageStoreContext StoreCtx { get { return MonoSingleton<MainPageMgr>.instance.Context.pageStoreCtx; } }

    // The store's title is an image: PageStore sets its sprite's name, no label shows the name as text.
    void TitleIs(string sprite)
    {
        // The sprite name is the only sign of which store is open. The label check that follows
        // makes sure no text label shows the name instead.
        UISprite title = UnityEngine.GameObject.Find(Pages + "PageStore/Title").GetComponent<UISprite>();
        Assert.True(title != null && title.spriteName == sprite, "PageStore/Title's sprite " + sprite);
        Assert.DoesNotContain("label PageStore/Title", f.Player.Show());
    }

    // Buys the shelf's first item through PageStoreItemInfo: its price in the store's coin (user field) is paid.
    void BuyFirst(string coin)
    {
        // Taken before the purchase, so its price and CID are known after the shelf changes.
        StoreItemCtx first = StoreCtx.StoreItemCollection.GetItem(0);
        int have = User(coin), items = DataSingleton<UserMgr>.instance.GetItemCtn(first.CID);
        Run("click " + Pages + "PageStore/ScrollView/Grid/000/ClickBuy", "wait 1", "click pageStoreItemInfoCtx.Buy", "wait 2");
        Assert.Equal(have - first.price, User(coin));
        // Only an increase is checked, not by how much.
        Assert.True(DataSingleton<UserMgr>.instance.GetItemCtn(first.CID) > items);
    }

    [Fact]
    public void HunterAndPvpStoresSellForTheirCoinsAndARefreshCostsWhatItsCountSays()
    {
        // STORE2026 (the server's settings): exp to level 15, where both stores open, and 1000 of each coin.
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.GetFoodsByExchangeCode", "wait 1",
            "type \"" + Pages + "PageExchangeCode/Input\" STORE2026", "click exchangeCodeContext.SendExchangeCode", "wait 2");
        // The code's experience brings the user to level 15.
        Assert.Equal(15, DataSingleton<UserMgr>.instance.GetLevel());

        // The normal store's refresh costs type_buyPower storeCost of its ordinal in diamonds.
        Run("click pageLobbyCtx.OnClickStore", "wait 2");
        TitleIs("label_shop01");
        // Remaining refreshes and diamonds before the first refresh.
        int diam = User("diam"), left = StoreCtx.RemainRefreshTime;
        // The refresh is quoted at row 1 before the first refresh.
        Assert.Equal(BuyCost(1, BuyPowerKey.storeCost), StoreCtx.AddRefreshTimePriceAmount);
        Run("click " + Pages + "PageStore/Refresh", "wait 2");
        Assert.Equal(diam - BuyCost(1, BuyPowerKey.storeCost), User("diam"));
        // A refresh uses one of the remaining count, and the next one is quoted at row 2.
        Assert.Equal(left - 1, StoreCtx.RemainRefreshTime);
        Assert.Equal(BuyCost(2, BuyPowerKey.storeCost), StoreCtx.AddRefreshTimePriceAmount);

        // The hunter store (tab 3) pays in hunt coins: two refreshes at huntStoreCost rows 1 and 2, then an item.
        Run("click " + Tabs + "[3]", "wait 2");
        TitleIs("label_shop03");
        int hunt = User("huntCoin");
        Run("click " + Pages + "PageStore/Refresh", "wait 2", "click " + Pages + "PageStore/Refresh", "wait 2");
        // Two refreshes cost rows 1 and 2 of huntStoreCost.
        hunt -= BuyCost(1, BuyPowerKey.huntStoreCost) + BuyCost(2, BuyPowerKey.huntStoreCost);
        Assert.Equal(hunt, User("huntCoin"));
        // The store's balance display follows the hunt coin value.
        Assert.Equal(hunt, StoreCtx.RemainMoney);
        // The first item must carry PriceType 14 before BuyFirst charges huntCoin for it.
        Assert.Equal(14, StoreCtx.StoreItemCollection.GetItem(0).PriceType);
        BuyFirst("huntCoin");

        // The PvP store (tab 1) pays in its coin.
        Run("click " + Tabs + "[1]", "wait 2");
        TitleIs("label_shop02");
        // Here the first item must carry PriceType 10 before BuyFirst charges coin.
        Assert.Equal(10, StoreCtx.StoreItemCollection.GetItem(0).PriceType);
        BuyFirst("coin");
    }

    /// <summary>
    /// Finds the LobbyMusic object each time it is read, so after a restart it checks the new
    /// object.
    /// </summary>
    static bool LobbyMusicPlays { get { return UnityEngine.GameObject.Find("LobbyMusic").GetComponent<UnityEngine.AudioSource>().isPlaying; } }

    [Fact]
    public void MusicOffInTheSettingsStopsTheLobbyMusicAndStaysOffAfterANewLogin()
    {
        // A saved SystemMusic of "0" means music is off, so one toggle turns it on and the test
        // starts with music playing.
        if (UnityEngine.PlayerPrefs.GetString("SystemMusic") == "0") Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.SettingSystem", "wait 1", "click settingSystemContext.SetMusic", "wait 1");
        Assert.True(LobbyMusicPlays);
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.SettingSystem", "wait 1");
        Assert.Contains("label PageSettingSystem/MusicLabel: 开", f.Player.Show());
        Run("click settingSystemContext.SetMusic", "wait 1");
        Assert.False(LobbyMusicPlays);
        Assert.Contains("label PageSettingSystem/MusicLabel: 关", f.Player.Show());

        // A new login (the game's objects gone, the start again): the lobby's music stays off.
        foreach (UnityEngine.GameObject go in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>())
            if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
        // The fixture's player is replaced, so later tests on this lobby drive the new session.
        f.Player = ServerProcess.ToLobby(f.Log);
        Assert.Contains("pages shown: PageLobby", f.Player.Show());
        // The setting survived the restart, so the music stays off.
        Assert.False(LobbyMusicPlays);
        // Turning music back on leaves it playing for the tests that share the lobby.
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.SettingSystem", "wait 1", "click settingSystemContext.SetMusic", "wait 1");
        Assert.True(LobbyMusicPlays);
    }

    /// <summary>
    /// Reads the lobby sound source's current clip, which is null until something plays.
    /// </summary>
    static UnityEngine.AudioClip LobbySound { get { return UnityEngine.GameObject.Find("LobbyAudio").GetComponent<UnityEngine.AudioSource>().clip; } }

    [Fact]
    public void SoundOffInTheSettingsSilencesTheLobbySounds()
    {
        // A refused rename plays TaskFailAudio on the lobby's sound source, unless the settings turned sound off.
        string[] refusedRename = { "click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.SetUpSummonerName", "wait 1",
            "type \"" + Pages + "PageCorrectSummonerName/Input\" xGMx", "click correctSummonerNameContext.CorrectSummonerName", "wait 1" };
        string[] toggleSound = { "click summonerInforContext.ShowSummonerDetail", "wait 1", "click summonerDetailContext.SettingSystem", "wait 1", "click settingSystemContext.SetAudio", "wait 1" };
        // If sound was saved as off, one toggle turns it on, so the toggle that follows always
        // turns it off.
        if (UnityEngine.PlayerPrefs.GetString("SystemAudio") == "0") Run(toggleSound);
        Run(toggleSound);
        Assert.Contains("label PageSettingSystem/AudioLabel: 关", f.Player.Show());
        // Cleared so that any clip seen afterwards can only come from the rename's refusal.
        UnityEngine.GameObject.Find("LobbyAudio").GetComponent<UnityEngine.AudioSource>().clip = null;
        Run(refusedRename);
        // With sound off, the refusal assigns no clip.
        Assert.Null(LobbySound);
        Run(toggleSound);
        Assert.Contains("label PageSettingSystem/AudioLabel: 开", f.Player.Show());
        Run(refusedRename);
        // With sound on, the same refusal sets the source's clip to the fail sound.
        Assert.Equal("LobbyTaskFailAudio", LobbySound.name);
    }
}
