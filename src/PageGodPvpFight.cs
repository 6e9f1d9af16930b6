/*
 * Runs the three-second pre-fight screen of god PvP. When the page is brought in it fills both
 * sides of PageGodPvpFightContext and starts a countdown. The left side comes from selectHeros,
 * with fight values looked up locally. The right side comes from UserDailyTaskMgr.godPvpFightData.
 * While filling them it rebuilds GameControl.godPvpPlayers and godPvpEnemys. When the countdown
 * ends it records the enemy uid and battle type in GameControl and loads the battle scene.
 */
using System.Collections.Generic;

public class PageGodPvpFight : TweenPage
{
    PageGodPvpFightContext context;
    /// <summary>
    /// Hero ids chosen by the player. They must be assigned before OnPreBringIn, since Init reads
    /// them without a null check.
    /// </summary>
    public List<string> selectHeros;
    protected override void Awake()
    {
        base.Awake();
        // Registers this page in MainPageMgr and takes the shared fight context from there rather
        // than creating its own.
        MonoSingleton<MainPageMgr>.instance.Context.pageGodPvpFight = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageGodPvpFightCtx;
    }

    public void OnDestroy()
    {
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Init();
    }
    void Init()
    {
        // The countdown runs as a coroutine on this behaviour. TimeDownPoint receives the
        // remaining time on each tick, and TimeDownEnd is called when it finishes.
        StartCoroutine(Tools.TimeDownAction(3, 1f, TimeDownEnd, TimeDownPoint));
        SetLeft();
        SetRight();
    }
    /// <summary>
    /// Splits the selected heroes by order: the first three go to MainTeam and the rest go to
    /// MinorTeam, so five ids give three main and two minor. FightVal is the sum of GetFightVal
    /// over every selected hero.
    /// </summary>
    void SetLeft()
    {
        int val = 0;
        var mainTeam = new List<GodPvpBanHero>();
        var minorTeam = new List<GodPvpBanHero>();
        // Cleared before refilling so GameControl holds exactly this selection, in selection
        // order, for the battle that follows.
        MonoSingleton<GameControl>.instance.godPvpPlayers.Clear();
        for (int i = 0; i < selectHeros.Count; i++)
        {
            var banHero = new GodPvpBanHero();
            val += DataSingleton<RoleMgr>.instance.GetFightVal(selectHeros[i], false, string.Empty, false);
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(selectHeros[i], UserRolesKey.cid + string.Empty);
            banHero.ID = selectHeros[i];
            MonoSingleton<GameControl>.instance.godPvpPlayers.Add(selectHeros[i]);
            banHero.Icon = cid;
            if (i < 3)
            {
                mainTeam.Add(banHero);
            }
            else
            {
                minorTeam.Add(banHero);
            }
        }
        Tools.CopyContextList(mainTeam, context.left.MainTeam);
        Tools.CopyContextList(minorTeam, context.left.MinorTeam);
        context.left.FightVal = val + string.Empty;
        // The player's level is derived from stored exp. int.Parse throws if the stored value is
        // not an integer.
        int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
        context.left.Level = DataSingleton<ExpMgr>.instance.GetUserLevel(exp).ToString();
    }
    /// <summary>
    /// Reads the opponent from godPvpFightData. "users" must contain at least one entry (index 0
    /// supplies exp), "sword" supplies the fight value and "roles" supplies the heroes. A missing
    /// key throws KeyNotFoundException. Roles are split three-main, rest-minor like the left side.
    /// </summary>
    void SetRight()
    {
        Dictionary<string, object> dic = DataSingleton<UserDailyTaskMgr>.instance.godPvpFightData;
        List<object> users = dic["users"] as List<object>;
        Dictionary<string, object> userDic = users[0] as Dictionary<string, object>;
        List<object> roles = dic["roles"] as List<object>;
        context.right.FightVal = dic["sword"].ToString();
        int exp = int.Parse(userDic["exp"].ToString());
        context.right.Level = DataSingleton<ExpMgr>.instance.GetUserLevel(exp).ToString();
        List<GodPvpBanHero> banList = new List<GodPvpBanHero>();
        List<GodPvpBanHero> minorList = new List<GodPvpBanHero>();
        // Rebuilt with the role ids in order, giving GameControl the enemy line-up for the battle.
        MonoSingleton<GameControl>.instance.godPvpEnemys.Clear();
        for (int i = 0; i < roles.Count; i++)
        {
            Dictionary<string, object> roleDic = roles[i] as Dictionary<string, object>;
            GodPvpBanHero banHero = new GodPvpBanHero();
            string cid = banHero.ID;
            banHero.ID = roleDic[UserRolesKey.id + string.Empty].ToString();
            MonoSingleton<GameControl>.instance.godPvpEnemys.Add(banHero.ID + string.Empty);
            banHero.Icon = roleDic[UserRolesKey.cid + string.Empty].ToString();
            if (i < 3)
            {
                banList.Add(banHero);
            }
            else
            {
                minorList.Add(banHero);
            }
        }

        Tools.CopyContextList(banList, context.right.MainTeam);
        Tools.CopyContextList(minorList, context.right.MinorTeam);
    }
    void TimeDownPoint(float timeDown)
    {
        // The remaining time is cast to int, which truncates: 2.7 shows as 2. It is then formatted
        // through a localization key with that integer as the argument.
        context.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒", (int)timeDown);
    }
    void TimeDownEnd()
    {
        // Stops the countdown and every other coroutine on this behaviour before starting the
        // scene load.
        StopAllCoroutines();
        Fight();
    }
    void Fight()
    {
        // GameControl must hold the opponent uid, game type, scene name and terrain before
        // LoadLevelAsync runs, so these assignments come first.
        MonoSingleton<GameControl>.instance.pvpUserId = MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.enemyUid;
        MonoSingleton<GameControl>.instance.gameType = GameType.New_Pvp;
        MonoSingleton<GameControl>.instance.sceneName = "newPvp";
        MonoSingleton<GameControl>.instance.terrainName = "chess01_01";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("chess01_01");
    }
}
