/*
 * Manages the three-slot hero team used to enter an activity stage. Bringing the page in clears
 * the activity positions and switches the shared bottom hero bar to activity mode. It then
 * rebuilds the slot list in PveTeamContext along with the summed fight value. Clicks on bottom
 * heroes arrive through the OnClickBottom message. They add or remove a hero by writing its
 * activityPos field in UserRolesMgr, and the team is rebuilt afterwards. GotoActivityFb requires
 * at least one filled slot, copies stage data into GameControl and starts loading the level.
 */
using UnityEngine;

/// <summary>
/// 活动副本点击副本进入的队伍
/// </summary>
public class PagePveTeam : TweenPage
{
    /// <summary>
    /// Shared context from MainPageMgr; its HeroCollection holds one entry per team slot.
    /// </summary>
    private HuntFightPageContext context;

    /// <summary>
    /// 副本ID
    /// </summary>
    public string LevelId = string.Empty;
    /// <summary>
    /// 活动ID
    /// </summary>
    public string ActivityId = string.Empty;


    protected override void Awake()
    {
        base.Awake();
        context = MonoSingleton<MainPageMgr>.instance.Context.PveTeamContext;
        MonoSingleton<MainPageMgr>.instance.Context.pagePveTeam = this;

        Messenger<PosType>.AddListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        DataSingleton<UserRolesMgr>.instance.ResetActivityPos();//重置队伍

        MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.activityPos);
        //刷新底部
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
        //底部英雄状态
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.activityPos, 2);
        RefreshFightPage();
    }

    private void OnDestroy()
    {
        Messenger<PosType>.RemoveListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();

        // Hands the bottom bar back in normal team mode, undoing the activity mode set in
        // OnPreBringIn.
        MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
    }

    private void ChangeHeroTeam(PosType posType)
    {
        // Both message handlers ignore events while the page is hidden, because the listeners stay
        // registered until OnDestroy.
        if (!this.IsShow)
        {
            return;
        }
        if (posType == PosType.pos)
        {
            RefreshFightPage();
        }
    }

    /// <summary>
    /// 进入活动副本
    /// </summary>
    public void GotoActivityFb()
    {
        int heroNum = 0;
        // Counts the slots marked visible. RefreshTeam marks a slot visible only when a hero holds
        // that activity position.
        for (int i = 0; i < context.HeroCollection.Count; i++)
        {
            if (context.HeroCollection.GetItem(i).IsShow)
            {
                heroNum++;
            }
        }

        if (heroNum == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("队伍中至少有一个英雄上阵！"));
            return;
        }

        string levelId = LevelId;
        string actId = ActivityId;
        // LevelId and ActivityId key these table lookups, so both must be set before this method
        // runs.
        int module = int.Parse(DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(actId, ActivityFbKey.module.ToString()));

        string scenetype = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.scenetype.ToString());
        string chapter = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.chapter.ToString());
        string checkpoint = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.checkpoint.ToString());
        // The scene name joins three table fields: scenetype S, chapter 1 and checkpoint 4 give
        // S1.4. The terrain field names the level that is actually loaded.
        string sceneName = scenetype + chapter + "." + checkpoint;
        string checkType = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.terrain.ToString());

        Debuger.Log("Activity1 ---------------------------------------------------------------");
        // All GameControl fields are filled in before the asynchronous load begins.
        MonoSingleton<GameControl>.instance.gameType = GameType.Activity1;
        MonoSingleton<GameControl>.instance.sceneName = sceneName;
        MonoSingleton<GameControl>.instance.terrainName = checkType;
        MonoSingleton<GameControl>.instance.missionId = levelId;
        MonoSingleton<GameControl>.instance.ActivityId = actId;
        MonoSingleton<GameControl>.instance.activtyModuleType = module;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync(checkType);
    }

    private void RefreshFightPage()
    {
        int outFightVal = 0;
        RefreshTeam(context.HeroCollection, ref outFightVal);
        context.FightVal = outFightVal.ToString();
    }

    /// <summary>
    /// 刷新队伍
    /// </summary>
    private void RefreshTeam(EZData.Collection<HeroBottomCtx> heroCollection, ref int outFightVal)
    {
        int fightVal = 0;
        // An empty collection gets three hidden placeholder entries. A non-empty one must already
        // hold at least three, because GetItem is called for indexes 0 to 2.
        if (heroCollection.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                HeroBottomCtx ctx = new HeroBottomCtx();
                heroCollection.Add(ctx);
                ctx.IsShow = false;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            HeroBottomCtx ctx = heroCollection.GetItem(i);

            // Slot index i maps to activity position i + 1, so positions run from 1 to 3.
            string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.activityPos.ToString());
            if (string.IsNullOrEmpty(hid))
            {
                ctx.IsShow = false;
            }
            else
            {
                ctx.IsShow = true;
                ctx.SetHeroInfo(hid, false);
                ctx.FirstOnClick();
                // Only filled slots add to the fight value: heroes worth 1200 and 800 give 2000.
                fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(hid);
            }
        }
        outFightVal = fightVal;
    }

    private void OnClickBottom(string hid)
    {
        if (!this.IsShow)
        {
            return;
        }
        string activityPos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.activityPos.ToString());
        // A hero whose position is non-empty and not 0 is on the team and is removed; otherwise it
        // is added.
        if (!string.IsNullOrEmpty(activityPos) && activityPos != "0")
        {
            DownHero(hid);
        }
        else
        {
            UpHero(hid);
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.activityPos, 2);
    }

    /// <summary>
    /// 上阵
    /// </summary>
    private void UpHero(string hid)
    {
        // Takes the first free slot (empty or 0), checking 1 to 3 in order. When all three are
        // taken, nothing changes and no tip is shown.
        for (int i = 0; i < 3; i++)
        {
            string userHid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.activityPos.ToString());
            if (string.IsNullOrEmpty(userHid) || userHid == "0")
            {
                DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.activityPos.ToString()] = (i + 1).ToString();

                int fightVal = 0;
                RefreshTeam(context.HeroCollection, ref fightVal);
                context.FightVal = fightVal.ToString();
                return;
            }
        }
    }

    /// <summary>
    /// 下阵
    /// </summary>
    public void DownHero(string hid)
    {
        // Position 0 marks the hero as off the team, which OnClickBottom treats the same as an
        // empty value.
        DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.activityPos.ToString()] = "0";
        int fightVal = 0;
        RefreshTeam(context.HeroCollection, ref fightVal);
        context.FightVal = fightVal.ToString();
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
