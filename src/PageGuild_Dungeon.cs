/*
 * Runs the guild boss fight panel. GuildBossFightPanelContext exposes the boss icon, team fight
 * value and three hero slots as bindable properties and routes button clicks through MainPageMgr.
 * PageGuildBossFightPanel fills that context and reacts to boss events. On Awake the panel stores
 * itself in MainPageMgr's context, which is how the context's fight button reaches GoFight, and it
 * takes the shared panel context from there. Bringing the panel in or a team change refreshes the
 * slots and total; boss-killed and time-over messages show an alert whose confirmation closes the
 * panel and broadcasts refresh messages, and ComeInBossScene switches the game into the boss
 * level.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class GuildBossFightPanelContext : Context
{
    /// <summary>
    /// The UI binds to these Property objects, and BossIcon and FightVal only read and write
    /// through them.
    /// </summary>
    readonly Property<string> _privateBossIconProperty = new Property<string>();
    readonly Property<string> _privateFightValProperty = new Property<string>();
    readonly Collection<HeroBottomCtx> _privateHeroCollection = new Collection<HeroBottomCtx>(false);
    public GuildBossFightPanelContext() { }
    public Property<string> BossIconProperty
    {
        get
        {
            return this._privateBossIconProperty;
        }
    }
    public string BossIcon
    {
        get
        {
            return this.BossIconProperty.GetValue();
        }
        set
        {
            this.BossIconProperty.SetValue(value);
        }
    }
    public Property<string> FightValProperty
    {
        get
        {
            return this._privateFightValProperty;
        }
    }
    public string FightVal
    {
        get
        {
            return this.FightValProperty.GetValue();
        }
        set
        {
            this.FightValProperty.SetValue(value);
        }
    }
    public Collection<HeroBottomCtx> HeroCollection
    {
        get
        {
            return this._privateHeroCollection;
        }
    }

    /// <summary>
    /// Opens the hero change page for the guild team position type.
    /// </summary>
    public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, PosType.guildPos);

    }

    /// <summary>
    /// Calls GoFight on the panel that registered itself in MainPageMgr's context, so the panel
    /// must have run Awake first.
    /// </summary>
    public void OnClickFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossFightPanel.GoFight();
    }

    public void OnClickMask()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossFightPanel(false);
    }

}

public class PageGuildBossFightPanel : TweenPage
{

    GuildBossFightPanelContext guildBossFightPanelContext;

    /// <summary>
    /// Registration must come before any click on the context's fight button. The four listeners
    /// added here are removed in OnDestroy, which has to mirror this list.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossFightPanel = this;
        guildBossFightPanelContext = MonoSingleton<MainPageMgr>.instance.Context.guildBossFightPanelContext;
        Messenger<PosType>.AddListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.AddListener("ComeInBossScene", ComeInBossScene);
        Messenger.AddListener("BossBeKill", BossBeKill);
        Messenger.AddListener("BossSceneTimeOver", BossSceneTimeOver);

    }


    void BossBeKill()
    {
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
             DataSingleton<LocalizationMgr>.instance.GetValue("战队Boss被击杀。"), BossBeKillOperation, "确定");

    }

    void BossSceneTimeOver()
    {
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
             DataSingleton<LocalizationMgr>.instance.GetValue("战队Boss战结束。"), BossFightTimeOver, "确定");

    }

    void BossBeKillOperation()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossFightPanel(false);
        Messenger.Broadcast("BrushBossRewardData");
        Messenger.Broadcast("BrushGuildBossData");
    }

    /// <summary>
    /// Unlike BossBeKillOperation, this also hides the boss reward page before broadcasting the
    /// same two refresh messages.
    /// </summary>
    void BossFightTimeOver()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossFightPanel(false);
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossReWard(false);
        Messenger.Broadcast("BrushBossRewardData");
        Messenger.Broadcast("BrushGuildBossData");
    }

    void OnDestroy()
    {
        Messenger<PosType>.RemoveListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.RemoveListener("ComeInBossScene", ComeInBossScene);
        Messenger.RemoveListener("BossBeKill", BossBeKill);
        Messenger.RemoveListener("BossSceneTimeOver", BossSceneTimeOver);
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
        RefreshFightPage();
    }

    /// <summary>
    /// Game type, scene and terrain names are set on GameControl before the asynchronous load
    /// starts, so they are in place when the level loads.
    /// </summary>
    void ComeInBossScene()
    {
        MonoSingleton<GameControl>.instance.gameType = GameType.GuildBoss;
        MonoSingleton<GameControl>.instance.sceneName = "boss2.1";
        MonoSingleton<GameControl>.instance.terrainName = "boss01_01";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("boss01_01");
    }

    void ChangeHeroTeam(PosType pt)
    {
        RefreshFightPage();
    }

    /// <summary>
    /// Creates three empty slots on first use; later calls reuse them.
    /// </summary>
    void RefreshFightPage()
    {
        if (guildBossFightPanelContext.HeroCollection.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                var herobottomCtx = new HeroBottomCtx();
                guildBossFightPanelContext.HeroCollection.Add(herobottomCtx);
            }
        }
        int fightVal = 0;
        // Slot i maps to guild team position i + 1, so positions 1 to 3. A filled slot is shown
        // and adds its hero's fight value, while an empty slot is hidden and its hid is cleared.
        // Heroes worth 1200 and 800 with the third slot empty give FightVal "2000".
        for (int i = 0; i < 3; i++)
        {
            var herobottomCtx = guildBossFightPanelContext.HeroCollection.GetItem(i);
            int pos = (i + 1);

            var dicRoles = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(pos, PosType.guildPos);

            if (dicRoles != null)
            {
                herobottomCtx.IsShow = true;
                string roleCid = dicRoles[UserRolesKey.id.ToString()];
                herobottomCtx.SetHeroInfo(roleCid, false);
                fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(roleCid, false);
            }
            else
            {
                herobottomCtx.hid = null;
                herobottomCtx.IsShow = false;
            }

        }

        // The boss icon takes three lookups: the current guild dungeon cid, then its bossId in
        // TypeGuildfbMgr, then that monster's icon in MonsterMgr.
        string bossId = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid),TypeGuildfbKey.bossId.ToString());
        string bossIcon = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(bossId, MonsterKey.icon.ToString());
        guildBossFightPanelContext.BossIcon = bossIcon;
        guildBossFightPanelContext.FightVal = fightVal.ToString();
    }

    /// <summary>
    /// With an empty team it shows a message and sends nothing; otherwise it sends request 7223
    /// with the current dungeon cid.
    /// </summary>
    public void GoFight()
    {
        if (IsTeamEmpty())
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("战队阵容不能为空"), null);
        }
        else
        {


            var param = new Dictionary<string, object>();
            param.Add("fb", DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid));
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7223", param);
        }
    }

    /// <summary>
    /// True only when none of the three slots is shown; GetItem needs the slots created by
    /// RefreshFightPage.
    /// </summary>
    public bool IsTeamEmpty()
    {
        for (int i = 0; i < 3; i++)
        {
            var herobottomCtx = guildBossFightPanelContext.HeroCollection.GetItem(i);
            if (herobottomCtx.IsShow)
                return false;
        }

        return true;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
