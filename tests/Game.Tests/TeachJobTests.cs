using System;
using System.IO;
using GamePlayer;
using Xunit;

// J4 (tutorial): a new player whose record starts at the lobby's first forced step (server option --init-step 3_1).
public sealed class TeachJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-step 3_1");
    public readonly StringWriter Log = new StringWriter();
    public readonly string Account = "teach" + Guid.NewGuid().ToString("N").Substring(0, 8);
    public Player Player;

    public TeachJobFixture() { Login(); }

    // The start and the login lines, for this fixture's account; a second call is a new login (the game's objects go first).
    public void Login()
    {
        foreach (UnityEngine.GameObject go in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>())
            if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
        Player = new Player(Log) { realTime = false };
        Player.Start(Account);
        ServerProcess.Login(Player);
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
