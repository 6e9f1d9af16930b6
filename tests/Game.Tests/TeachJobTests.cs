using System;
using System.IO;
using GamePlayer;
using Xunit;

// The tutorial: a new player whose record starts at the lobby's first forced step (server option --init-step 3_1).
public sealed class TeachJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-step 3_1");
    public readonly StringWriter Log = new StringWriter();
    public readonly string Account = "teach" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public Player Player;

    public TeachJobFixture() { Login(); }

    public void Login() { Player = Login(Log, Account); }

    // The start and the login lines for an account; a second call is a new login (the game's objects go first).
    public static Player Login(StringWriter log, string account)
    {
        foreach (UnityEngine.GameObject go in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>())
            if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
        var player = new Player(log) { realTime = false };
        player.Start(account);
        ServerProcess.Login(player);
        return player;
    }

    public void Dispose() { Server.Dispose(); }
}

[Collection("PlayerLoop")]
public class TeachJobTests : IClassFixture<TeachJobFixture>
{
    readonly TeachJobFixture f;

    public TeachJobTests(TeachJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static string Step { get { return MonoSingleton<TeachManager>.instance.currentStepID; } }

    static string Shown(string show) { return show.Substring(show.IndexOf("pages shown:")).Split('\n')[0]; }

    [Fact]
    public void ForcedStepsAdvanceOnlyOnTheirButtonAndResumeAtTheNextLogin()
    {
        // The guide hand stands on a copy of the lobby's hero button, over the click mask.
        Assert.Equal("3_1", Step);
        Assert.Contains("label InitData/TeachLobby/Hero(Clone)/TeachHand(Clone)/Tip/Left: 点击英雄", f.Player.Show());

        // A touch outside the guided button lands on the mask: the step stays.
        Assert.True(UnityEngine.GameObject.Find("InitData/TeachLobby/ClickMask").activeInHierarchy);
        Assert.True(MonoSingleton<TeachLobbyControl>.instance.blackMask.enabled);
        Run("click InitData/TeachLobby/ClickMask", "wait 1");
        Assert.Equal("3_1", Step);
        Assert.Contains("InitData/TeachLobby/Hero(Clone)/TeachHand(Clone)", f.Player.Show());

        // The guided button: the hero page opens, the step is saved (1010) and the next one guides the back button.
        Run("click InitData/TeachLobby/Hero(Clone)", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("PageHero", Shown(show));
        Assert.Equal("3_2", Step);
        Assert.Contains("label InitData/TeachLobby/Back(Clone)/TeachHand(Clone)/Tip/Left: 点击返回", show);
        Assert.DoesNotContain("Hero(Clone)", show);

        Run("click InitData/TeachLobby/Back(Clone)", "wait 2");
        show = f.Player.Show();
        Assert.DoesNotContain("PageHero", Shown(show));
        Assert.Equal("3_3", Step);
        Assert.Contains("InitData/TeachLobby/Bag(Clone)/TeachHand(Clone)", show);

        // A second login resumes after the last step the server recorded (3_2): at 3_3.
        f.Login();
        Assert.Equal("3_2", MonoSingleton<TeachManager>.instance.lastStepId);
        Assert.Equal("3_3", Step);
        Run("click InitData/TeachLobby/Bag(Clone)", "wait 2");
        show = f.Player.Show();
        Assert.Contains("PageBag", Shown(show));
        Assert.Equal(string.Empty, Step);
        Assert.DoesNotContain("TeachHand(Clone)", show);
        Assert.False(MonoSingleton<TeachManager>.instance.IsInTeach());

        // The last forced step is recorded too: the next login has no guide.
        f.Login();
        Assert.Equal(string.Empty, Step);
        Assert.DoesNotContain("TeachHand(Clone)", f.Player.Show());
    }
}

// Tutorial, cutscenes and stories: a new player before the intro (server option --init-step ""): the intro, its stories and the team name, then the teach battle.
public sealed class TeachIntroFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-step \"\"");
    public readonly StringWriter Log = new StringWriter();
    public readonly string Account = "intro" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public Player Player;

    public TeachIntroFixture()
    {
        Player = new Player(Log) { realTime = false };
        Player.Start(Account);
        foreach (string line in new[] { "click sysLoginOn", "wait 3", "click OnClickAgree", "click OnClickLogin" })
            Assert.True(Player.Execute(line), line);
        for (int i = 0; i < 60 && !Player.Show().StartsWith("scene Animation"); i++) Player.Execute("wait 1");
    }

    public void Dispose() { Server.Dispose(); }
}

[Collection("PlayerLoop")]
public class TeachIntroTests : IClassFixture<TeachIntroFixture>
{
    readonly TeachIntroFixture f;

    public TeachIntroTests(TeachIntroFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    static string Step { get { return MonoSingleton<TeachManager>.instance.currentStepID; } }

    const string Story = "InitData/TeachLobby/UIStory";

    [Fact]
    public void IntroIsSkippedItsStoriesClickedThroughAndTheTeachBattleFoughtToItsEnd()
    {
        string show = f.Player.Show();
        Assert.StartsWith("scene Animation", show);
        Assert.Contains("IsShowSkipButton = True", show);

        // The skip button starts the first story (step 0_1) at once: its first line, then a click shows the second.
        Run("click OnClickSkip", "wait 1");
        show = f.Player.Show();
        Assert.Contains("IsShowSkipButton = False", show);
        Assert.Equal("0_1", Step);
        Assert.Contains("label " + Story + "/Bottom/LeftTalk/Label: 魔物攻破了城门，勇者，请救救我们！", show);
        Assert.Contains("label " + Story + "/Left/LeftRole/Name: 村长", show);
        Run("click " + Story + "/clickEvent", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label " + Story + "/Bottom/RightTalk/Label: 交给我吧。", show);
        Assert.DoesNotContain("LeftTalk/Label", show);

        // The story's end opens the team-name page (step 0_2); the server's rename (2027) closes it and the next story plays.
        Run("click " + Story + "/clickEvent", "wait 1");
        Assert.Equal("0_2", Step);
        Run("type \"UI Root/Camera/TeachAnimation/Name/Input\" 勇者小队", "click correctSummonerNameContext.CorrectSummonerName", "wait 2");
        Assert.Equal("勇者小队", DataSingleton<UserMgr>.instance.GetValue("nickname"));
        Assert.Equal("0_3", Step);
        Assert.Contains("label " + Story + "/Bottom/LeftTalk/Label: 好名字！去吧，魔物就在前方。", f.Player.Show());

        // Its end loads the teach battle (mission 1 of type_sceneTeach: terrain scene_teach, level teach0.0).
        Run("click " + Story + "/clickEvent");
        for (int i = 0; i < 30 && !f.Player.Show().StartsWith("scene scene_teach"); i++) Run("wait 1");
        Assert.Equal(string.Empty, Step);
        Assert.Equal("0_3", MonoSingleton<TeachManager>.instance.lastStepId);
        Assert.Equal(GameType.Teach, MonoSingleton<GameControl>.instance.gameType);
        Assert.Contains("page UI Root (2D)/Camera/UI_fight (UIFightContext)", f.Player.Show());

        // The teach hero (type_teachScene 1) fights; the first monster's death starts the level's story dialogue, which stops the
        // fight's time until it is clicked through.
        const string Level = "UI Root (2D)/UI_story";
        for (int i = 0; i < 100 && !f.Player.Show().Contains(Level + "/Bottom/RightTalk/Label"); i++) Run("wait 0.2");
        Run("wait 1");
        show = f.Player.Show();
        Assert.Contains("label " + Level + "/Bottom/RightTalk/Label: 可恶，竟敢打倒我的手下！", show);
        Assert.Contains("label " + Level + "/Right/RightRole/Name: 魔王", show);
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Run("click " + Level + "/clickEvent", "wait 1");
        Assert.Contains("label " + Level + "/Bottom/LeftTalk/Label: 勇者，小心！它要来了！", f.Player.Show());
        Run("click " + Level + "/clickEvent", "wait 1");
        Assert.NotEqual(0f, UnityEngine.Time.timeScale);
        Assert.DoesNotContain("/Bottom/LeftTalk/Label", f.Player.Show());

        // The second monster's death (all are dead) starts the level's cutscene, whose screen is touched to go on: step 1_6,
        // which the server records, and the first stage (1-0, mission 10100) loads, with its terrain and its monster (type_scene
        // xiaoguaiId), and is fought to its stars.
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        for (int i = 0; i < 60 && !UnityEngine.GameObject.Find("TeachEnd/Cg"); i++) Run("wait 1");
        Assert.True(MonoSingleton<LevelManager>.instance.IsAllMonsterDead());
        Assert.True(MonoSingleton<LevelManager>.instance.isPlayMovie);
        Run("click TeachEnd/Cg");
        Assert.Equal("1_6", Step);
        for (int i = 0; i < 20 && !f.Player.Show().StartsWith("scene scene_1_0"); i++) Run("wait 1");
        Assert.Equal("1_6", MonoSingleton<TeachManager>.instance.lastStepId);
        Assert.Equal(GameType.Level, MonoSingleton<GameControl>.instance.gameType);
        Assert.Equal("10100", MonoSingleton<GameControl>.instance.missionId);
        Assert.NotNull(UnityEngine.GameObject.Find("Terrain"));
        BattleJobTests.WaitFor(f.Player, "SettlementBigStar1 = star01", 60);
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);

        // The next login goes to the lobby, where the forced steps begin (type_teach 1_6: nextBigId 3_1).
        f.Player = TeachJobFixture.Login(f.Log, f.Account);
        Assert.Equal("3_1", Step);
        Assert.Contains("InitData/TeachLobby/Hero(Clone)/TeachHand(Clone)", f.Player.Show());
    }
}
