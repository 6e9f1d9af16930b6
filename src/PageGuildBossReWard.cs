/*
 * Runs the guild boss page by filling the shared GuildBossReWardContext that the UI binds to.
 * Awake registers Messenger handlers and OnDestroy removes them. IsReward picks what
 * BrushBossRewardData builds: 1 builds four damage-tier rewards, and any other value builds the
 * member damage ranking. Value 2 is also set when BindPassRewardData lists kill-reward chests.
 * BrushBossRewardData also works out the challenge state (remaining attempts, open requirements,
 * boss HP fraction), and Update rebuilds the countdown text every frame while the fb status is
 * "1". The three-slot guild team is edited from the bottom hero panel by writing each hero's
 * guildPos slot, and GoFight saves that team and sends request 7223.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageGuildBossReWard : TweenPage 
{
	/// <summary>
	/// Taken from MainPageMgr in Awake. Every handler on this page writes its display data here,
	/// not into widgets.
	/// </summary>
	private GuildBossReWardContext guildBossReWardContext;

    private UnityEngine.GameObject redPoint;

    [UnityEngine.HideInInspector]
    public int OnclickState = 1;

    private NguiVisibilityBinding isVisitBanding;

    /// <summary>
    /// Played forward or backward by BringFightPage to slide the team panel in or out.
    /// </summary>
    public UIPlayTween fightPageTween;

    /// <summary>
    /// Whether the team panel is currently shown. BringFightPage uses it to ignore repeated
    /// requests, and OnClickBottom ignores hero clicks while it is false.
    /// </summary>
    private bool isShowTeamWindow;

    private Tools tool;

    /// <summary>
    /// Set by BrushBossRewardData and read by GetFightTime, so the countdown text depends on the
    /// most recent refresh.
    /// </summary>
    private bool IsLevelLow;

    /// <summary>
    /// Required level read from the reqlv config column. It keeps its previous value (initially 0)
    /// when that column is empty.
    /// </summary>
    private int MemberLevel;

    protected override void Awake()
    {
        base.Awake();

        // The context is fetched before any listener is registered, because each handler writes
        // into it.
        guildBossReWardContext= MonoSingleton<MainPageMgr>.instance.Context.guildBossReWardContext;

        // Registers this instance so other code can reach the page through the MainPageMgr
        // context.
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard = this;
        tool = new Tools();

        //刷新战队页面--奖励信息
        Messenger.AddListener("BrushBossRewardData", BrushBossRewardData);

        // Each AddListener here needs a matching RemoveListener in OnDestroy with the same name
        // and signature.
        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);

        Messenger<PosType>.AddListener("ChangeHeroTeam", ChangeHeroTeam);

        Messenger.AddListener("ComeInBossScene", ComeInBossScene);

        Messenger.AddListener("BossBeKill", BossBeKill);

        Messenger.AddListener("BossSceneTimeOver", BossSceneTimeOver);

        Messenger.AddListener("UpdateGuildBossPassReward", UpdateGuildBossPassReward);

        Messenger.AddListener("OpenGuildBossFight", OpenGuildBossFight);
    }

    /// <summary>
    /// Mirrors the registrations made in Awake, one for one.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener("BrushBossRewardData", BrushBossRewardData);
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
        Messenger<PosType>.RemoveListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.RemoveListener("ComeInBossScene", ComeInBossScene);
        Messenger.RemoveListener("BossBeKill", BossBeKill);
        Messenger.RemoveListener("BossSceneTimeOver", BossSceneTimeOver);
        Messenger.RemoveListener("UpdateGuildBossPassReward", UpdateGuildBossPassReward);
        Messenger.RemoveListener("OpenGuildBossFight", OpenGuildBossFight);
    }

    private void OpenGuildBossFight()
    {
        // Runs after the boss has been opened. It forces the reward tab and resets the cached
        // total damage.
        MonoSingleton<CommonPageMgr>.instance.BringTextTip("恭喜你，开启战队Boss成功！");
        guildBossReWardContext.IsReward = 1;
        // Setting total damage to "0" makes the HP bar show full and leaves no damage tier marked
        // finished in the rebuild below.
        DataSingleton<Guild_fbMgr>.instance.SetValue(Guild_fbKey.bossTotalHurt.ToString(),"0");
        BrushBossRewardData();
        // IsReward was just set to 1, and BrushBossRewardData does not change it, so the first tab
        // is clicked here.
        if (guildBossReWardContext.IsReward == 1)
        {
            tabButtons[0].tabButton.OnClick();
        }
        else
        {
            tabButtons[1].tabButton.OnClick();
        }
    }

    //当更新战队BOSS关卡的时候，只更新关卡数据；
    private void UpdateGuildBossPassReward()
    {
        
        // Only the pass/kill reward list is rebuilt. The header, tiers and challenge state stay as
        // they were.
        BindPassRewardData();
    }

    /// <summary>
    /// Fills the tooltip fields for the given item id. IsShowTip controls whether the bound tooltip
    /// is visible.
    /// </summary>
    public void ShowTipInfor(string EquipID,bool isShowTip)
    {
        guildBossReWardContext.IsShowTip = isShowTip;
        guildBossReWardContext.TipName = Tools.GetNameByDataId(EquipID);
        guildBossReWardContext.TipDescript = Tools.GetDesByDataId(EquipID);
    }

    /// <summary>
    /// popInfo 帮派副本、训练场、格斗场 1
    /// </summary>
    private void ComeInBossScene()
    {
        // The game type, scene name and terrain name are set on GameControl before the async load
        // of the terrain level starts.
        MonoSingleton<GameControl>.instance.gameType = GameType.GuildBoss;
        MonoSingleton<GameControl>.instance.sceneName = "boss2.1";
        MonoSingleton<GameControl>.instance.terrainName = "boss01_01";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("boss01_01");
    }

    /// <summary>
    /// popInfo 帮派副本Boss被击杀时弹出的面板选项
    /// </summary>
    private void BossBeKill()
    {
        // Shows a one-button alert. Confirming it runs BossBeKillOperation.
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("战队Boss被击杀。"), BossBeKillOperation, "确定", true, string.Empty);
    }

    private void BossSceneTimeOver()
    {
        // Same alert pattern as BossBeKill, but confirming runs BossFightTimeOver.
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("战队Boss战结束。"), BossFightTimeOver, "确定", true, string.Empty);
    }

    void BossBeKillOperation()
    {
        // Closes the fight panel but keeps this page open. It then broadcasts refreshes that this
        // page (through BrushBossRewardData) and other listeners handle.
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossFightPanel(false);
        Messenger.Broadcast("BrushBossRewardData");
        Messenger.Broadcast("BrushGuildBossData");
    }

    void BossFightTimeOver()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossFightPanel(false);
        // Unlike BossBeKillOperation, this also closes the reward page itself before the refresh
        // broadcasts.
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossReWard(false);
        Messenger.Broadcast("BrushBossRewardData");
        Messenger.Broadcast("BrushGuildBossData");
    }

    void BringOutAllPage()
    {
        // Only hides the team panel. Because of the isShowTeamWindow guard, nothing happens if it
        // is already hidden.
        BringFightPage(false);
    }

    void ChangeHeroTeam(PosType posType)
    {
        // Team changes for other position types are ignored.
        if (posType == PosType.guildPos)
        {
            RefreshFightPage();
        }
    }

    /// <summary>
    /// pageBottom，用于刷新底部英雄面板
    /// </summary>
    /// <param name="isIn"></param>
    public void BringFightPage(bool isIn)
    {
        //处理同样的事
        if (isShowTeamWindow == isIn)
        {
            return;
        }

		// Shows or hides the bottom hero panel, with this page as owner and the guild team as the
		// position type.
		MonoSingleton<MainPageMgr>.instance.BringBottomPage(isIn, this, PosType.guildPos);
        if (isIn)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
            // Refreshes the bottom list and its team check marks before the team slots are
            // recomputed.
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.guildPos, 2);
            RefreshFightPage();
        }
        else
        {
            // Closing the panel commits the slot edits that UpHero and DownHero wrote into
            // IdDataDic.
            DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.guildPos);
        }

        fightPageTween.Play(isIn);
        // The flag is updated after the tween starts, so the next call with the same value is
        // ignored.
        isShowTeamWindow = isIn;
    }

    ///// <summary>
    ///// 出战
    ///// </summary>
    public void GoFight()
    {
        // Reads the slots' IsShow flags as filled by the last RefreshTeam, not UserRolesMgr
        // directly.
        if (IsTeamEmpty())
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(
                DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), 
                DataSingleton<LocalizationMgr>.instance.GetValue("战队阵容不能为空"), 
                null, "确定", true, true);
            return;
        }

        //推出战队BOSS页面之前，先保像当前阵容；
        DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.guildPos);
        // The request body carries the current fb cid under "fb".
        Dictionary<string, object> send = new Dictionary<string, object>();
        send.Add("fb", DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid));
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7223", send, true);
    }


    /// <summary>
    /// popInfo 刷新战队队伍 
    /// </summary>
    /// <param name="heroCollection"></param>
    /// <param name="outFightVal"></param>
    void RefreshTeam(EZData.Collection<HeroBottomCtx> heroCollection, ref int outFightVal)
    {
        // Builds the three team slots and the total combat power. For example, with slots 1 and 2
        // holding heroes of power 1200 and 800 and slot 3 empty, IsShow becomes true, true, false
        // and outFightVal becomes 2000.
        int fighValTmp = 0;
        //先初始化面板内容
        if (heroCollection.Count == 0)
        {
            // The first call creates three hidden entries, so GetItem(0..2) works here and in
            // IsTeamEmpty and IsTeamFull.
            for (int i = 0; i < 3; ++i)
            {
                HeroBottomCtx hCtx = new HeroBottomCtx();
                heroCollection.Add(hCtx);
                hCtx.IsShow = false;
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            HeroBottomCtx hCtx = heroCollection.GetItem(i);
            // Team positions are 1-based while collection indexes are 0-based, so item i shows
            // position i+1.
            string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.guildPos.ToString(), false);
            if (string.IsNullOrEmpty(hid))
            {
                hCtx.IsShow = false;
            }
            else
            {
                hCtx.IsShow = true;
                hCtx.SetHeroInfo(hid, false);
                fighValTmp += DataSingleton<RoleMgr>.instance.GetFightVal(hid);
            }
        }

        outFightVal = fighValTmp;
    }

    /// <summary>
    /// popInfo 在队伍面板中，点击英雄
    /// </summary>
    /// <param name="hid"></param>
    void OnClickBottom(string hid)
    {
        // The bottom panel broadcasts clicks to every listener. They are handled only while this
        // page is shown and its team panel is open.
        if ( !IsShow || !isShowTeamWindow)
        {
            return;
        }

        // An empty or "0" guildPos value means the hero is not on the guild team, so the click
        // adds the hero. Any other value removes the hero.
        string posStr = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.guildPos.ToString());
        if (!string.IsNullOrEmpty(posStr) && posStr != "0")
        {
            //已经上阵，下阵处理
            DownHero(hid);
        }
        else
        {
            //没有上阵的时候才进行上阵操作
            UpHero(hid);
        }

        // Redraws the check marks so they match the slot that was just changed.
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.guildPos, 2);
    }

    /// <summary>
    /// popInfo 上阵逻辑操作  
    /// </summary>
    /// <param name="hid"></param>
    void UpHero(string hid)
    {
        // 3 个位置都遍历
        for (int i = 0; i < 3; ++i)
        {
        	    // Looks for the first free slot from 1 to 3. For example, with slots 1 and 3
        	    // filled, the hero goes to slot 2. If all three slots are taken, nothing changes.
        	    string hidTempUp = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.guildPos.ToString(), false);
                // 暂好位置
                if (string.IsNullOrEmpty(hidTempUp) || hidTempUp == "0")
        	    {
        		    // The slot is written straight into IdDataDic. It is saved only when SaveTeam
        		    // runs in BringFightPage(false) or GoFight.
        		    DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.guildPos.ToString()] = (i + 1).ToString();
                    
                    int fightVal = 0;
                    RefreshTeam(guildBossReWardContext.huntFightPageCtx.HeroCollection, ref fightVal);
                    guildBossReWardContext.huntFightPageCtx.FightVal = fightVal.ToString();
        		    // Returning here makes the hero fill only one slot.
        		    return;
        	    }
        }
    }

    /// <summary>
    /// popInfo 下阵逻辑操作  
    /// </summary>
    /// <param name="hid"></param>
    public void DownHero(string hid)
    {
        // "0" is the value that OnClickBottom and UpHero treat as an empty slot.
        DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.guildPos.ToString()] = "0";
       
        int fightVal = 0;
        RefreshTeam(guildBossReWardContext.huntFightPageCtx.HeroCollection, ref fightVal);
        guildBossReWardContext.huntFightPageCtx.FightVal = fightVal.ToString();
    }

    /// <summary>
    /// popInfo 判断队伍是否为空
    /// </summary>
    /// <returns></returns>
    bool IsTeamEmpty()
    {
        // Returns true only when none of the three displayed slots is shown.
        for (int i = 0; i < 3; ++i)
        {
            HeroBottomCtx hCtx = guildBossReWardContext.huntFightPageCtx.HeroCollection.GetItem(i);
            if (hCtx.IsShow)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary> 
    /// popInfo 判断队伍是否为满
    /// </summary>
    /// <returns></returns>
    bool IsTeamFull()
    {
        // Counts shown slots and returns true only when all three are filled.
        int fullCount = 0;
        for (int i = 0; i < 3; ++i)
        {
            HeroBottomCtx hCtx = guildBossReWardContext.huntFightPageCtx.HeroCollection.GetItem(i);
            if (hCtx.IsShow)
            {
                ++fullCount;
            }
        }

        if(fullCount == 3)
        {
            return true;
        }

        return false;
    }

    private void RefreshFightPage()
    {
        // The same recompute that UpHero and DownHero do, used when the panel opens or the guild
        // team changes.
        int fightVal = 0;
        RefreshTeam(guildBossReWardContext.huntFightPageCtx.HeroCollection, ref fightVal);
        guildBossReWardContext.huntFightPageCtx.FightVal = fightVal.ToString();
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Each time the page is brought in, it starts on the reward tab and rebuilds that tab's
        // data.
        guildBossReWardContext.IsReward = 1;
        BrushBossRewardData();

        if (guildBossReWardContext.IsReward == 1)
        {
            tabButtons[0].tabButton.OnClick();
        }
        else
        {
            tabButtons[1].tabButton.OnClick();
        }

        // Makes sure the team panel starts hidden. Because of the guard in BringFightPage, this
        // does nothing if the panel is already hidden.
        BringOutAllPage();

        // Set after the rebuild. BindPassRewardData clears it again and sets it only when it adds
        // chest entries.
        guildBossReWardContext.IsHaveGuildBossReward = true;
    }

    /// <summary>
    /// popInfo 绑定战队BOSS页面数据
    /// </summary>
    void BrushBossRewardData()
    {
        // SceneID, used throughout this method, is assigned only in BindReward, which runs only on
        // the reward tab. Other tabs use the SceneID left by an earlier reward-tab refresh.
        guildBossReWardContext.GuildMaterial = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material);

        // Guild contribution selects the guild config row that supplies the storage cap and the
        // daily limit.
        int contribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
        string maxnum = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(contribution, TypeGuildKey.maxnum);
        string everyday = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(contribution, TypeGuildKey.everyday);
        string dailyMaterial = DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.dailyMaterial);
        // The template takes four values: the storage cap, the daily limit, today's contribution,
        // and the daily limit again as the denominator.
        string materialInfor = DataSingleton<LocalizationMgr>.instance.GetValue("战队成员每消耗6点体力，战队获得1点战队物资增援。\n战队物资可以用来提升战队上限，并召唤战队BOSS！\n战队物资储存上限：[03bce8]{0}[-]点，每个成员每日最多贡献[03bce8]{1}[-]点~\n你今日贡献的战队物资：[03bce8]{2}/{3}[-]", maxnum, everyday, dailyMaterial, everyday);
        guildBossReWardContext.MaterialInfor = materialInfor;

        // The lists are cleared before rebuilding so that repeated refreshes do not append
        // duplicate rows.
        if (guildBossReWardContext.MemberRewardList != null && guildBossReWardContext.MemberRewardList.Count > 0)
        {
            guildBossReWardContext.MemberRewardList.Clear();
        }
        if (guildBossReWardContext.MemberHurtList != null && guildBossReWardContext.MemberHurtList.Count > 0)
        {
            guildBossReWardContext.MemberHurtList.Clear();
        }

        if (guildBossReWardContext.IsReward == 1)
        {
            // Four tiers. Index 0 to 3 reads the config columns reward1 to reward4 and target1 to
            // target4 in BindReward.
            for (int i = 0; i < 4; i++)
            {
                GuildBossRewardInfor guildBossRewardInfor = new GuildBossRewardInfor();

                BindReward(guildBossRewardInfor,i);
                guildBossReWardContext.MemberRewardList.Add(guildBossRewardInfor);
            }
            guildBossReWardContext.IsNoFightBoss = false;
        }
        else
        {
            //根据战队副本ID来获取战绩信息
            List<object> memberHurtList = Tools.GetMemberHurtList();
            
            for (int i = 0; i < memberHurtList.Count; i++)
            {
                Dictionary<string, string> memberHurt = memberHurtList[i] as Dictionary<string, string>;
                
                GuildBossHurtInfor guildBossHurtInfor = new GuildBossHurtInfor();
                
                // The first two ranks use the icons "number01" and "number02". Later ranks show
                // the number as text, so for example i = 4 gives NumberValue "5".
                if(i < 2)
                {
                    guildBossHurtInfor.NumberIcon = "number0" + (i + 1).ToString();
                }
                else
                {
                    guildBossHurtInfor.NumberIcon = "AAAAAA";
                    guildBossHurtInfor.NumberValue = (i+1).ToString();
                }

                string head = memberHurt[Guild_fb_dekKey.head.ToString()];
                guildBossHurtInfor.MemberIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head , HeroIconInfor.HeroIcon);
                guildBossHurtInfor.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head , HeroIconInfor.HeroBg);
                guildBossHurtInfor.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head , HeroIconInfor.HeroBox);
                guildBossHurtInfor.MemberName = memberHurt[Guild_fb_dekKey.nickname.ToString()];
                // The displayed level is derived from the member's exp through ExpMgr, not read
                // directly.
                guildBossHurtInfor.MemberLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(memberHurt[Guild_fb_dekKey.exp.ToString()])).ToString();
                guildBossHurtInfor.MemberHurt = memberHurt[Guild_fb_dekKey.bossHurt.ToString()];
                guildBossReWardContext.MemberHurtList.Add(guildBossHurtInfor);
            }

            if (memberHurtList.Count == 0)
            {
                guildBossReWardContext.IsNoFightBoss = true;
            }
            else
            {
                guildBossReWardContext.IsNoFightBoss = false;
            }

        }
        // If reqlv is empty, MemberLevel keeps its last value.
        if (!string.IsNullOrEmpty(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.reqlv.ToString())))
        {
            MemberLevel = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.reqlv.ToString()));
        }

        int roleLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())));

        // IsLevelLow is true only when the required level is strictly greater than the player's
        // level.
        if (MemberLevel > roleLevel)
        {
            IsLevelLow = true;
        }
        else
        {
            IsLevelLow = false;
        }

        string bossID = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.bossId.ToString());
        //BOSS模型
        guildBossReWardContext.MonsterModel = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(bossID, MonsterKey.model.ToString());
        //Boss血量  
        int hpTotal = int.Parse(DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(bossID, MonsterKey.hpBase.ToString()));
        //玩家输出的血量
        int hpCurrent = int.Parse(DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.bossTotalHurt));
        guildBossReWardContext.TotalHurt = hpCurrent.ToString();
        float currentHp = 0f;
        // The remaining HP fraction is 1 minus damage divided by base HP, floored at 0. For
        // example, hpBase 10000 and damage 2500 give 0.75, while damage 12000 gives a negative
        // value, so 0 is used.
        if (1 - hpCurrent / (hpTotal * 1f) >= 0)
        {
            currentHp = 1 - hpCurrent / (hpTotal * 1f);
        }
        guildBossReWardContext.bossHpContext.SetHpVal(currentHp);
        //Boss名字
        guildBossReWardContext.BossName = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(bossID, MonsterKey.name.ToString());

        //BOSS可挑战次数
        string sceneStatus = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(guildBossReWardContext.SceneID, DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id), Guild_fbKey.status);
        // enterNum in the fb config is the number of daily attempts.
        int DailyChallengeCount = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.enterNum.ToString()));

        // No dekCount for this user means no attempts have been used today, so the full count is
        // shown with a single-value template.
        if (string.IsNullOrEmpty(DataSingleton<Guild_fb_dekMgr>.instance.GetUserValue(guildBossReWardContext.SceneID, Guild_fb_dekKey.dekCount)))
        {
            // Status "1" is the only value this code treats as open.
            if (sceneStatus == "1")
            {
                guildBossReWardContext.IsCanChallenge = true;
                guildBossReWardContext.FightBossTime = GetFightTime(guildBossReWardContext.SceneID);
                guildBossReWardContext.ChallengeNumber = DataSingleton<LocalizationMgr>.instance.GetValue("今日剩余挑战次数：{0}", DailyChallengeCount.ToString());
                guildBossReWardContext.TextColor = Color.white;
                guildBossReWardContext.StartOpen = false;
                guildBossReWardContext.NoOpen = false;
            }
            else
            {
                guildBossReWardContext.ChallengeNumber = string.Empty;
                guildBossReWardContext.IsCanChallenge = false;
                // When the boss is not open, DealWithStartOpen decides the message and the open
                // controls.
                DealWithStartOpen();
            }
        }
        else
        {
            
            // Remaining attempts are enterNum minus dekCount. For example, with enterNum 3 and
            // dekCount 1 the text shows "2/3" in white and the boss can be challenged. With
            // dekCount 3 the else branch shows "0/3" in red.
            if (DailyChallengeCount > int.Parse(DataSingleton<Guild_fb_dekMgr>.instance.GetUserValue(guildBossReWardContext.SceneID, Guild_fb_dekKey.dekCount)))
            {
                if (sceneStatus == "1")//开启状态
                {
                    guildBossReWardContext.IsCanChallenge = true;
                    guildBossReWardContext.ChallengeNumber = DataSingleton<LocalizationMgr>.instance.GetValue("今日剩余挑战次数：{0}/{1}", (DailyChallengeCount - int.Parse(DataSingleton<Guild_fb_dekMgr>.instance.GetUserValue(guildBossReWardContext.SceneID, Guild_fb_dekKey.dekCount))).ToString(), DailyChallengeCount);
                    guildBossReWardContext.TextColor = Color.white;
                    guildBossReWardContext.StartOpen = false;
                    guildBossReWardContext.NoOpen = false;
                }
                else
                {
                    guildBossReWardContext.IsCanChallenge = false;
                    DealWithStartOpen();
                }

            }
            else//可挑战次数为0
            {
                
                guildBossReWardContext.IsCanChallenge = false;
                if (sceneStatus == "1")
                {
                    guildBossReWardContext.ChallengeNumber = DataSingleton<LocalizationMgr>.instance.GetValue("今日剩余挑战次数：{0}/{1}", (DailyChallengeCount - int.Parse(DataSingleton<Guild_fb_dekMgr>.instance.GetUserValue(guildBossReWardContext.SceneID, Guild_fb_dekKey.dekCount))).ToString(), DailyChallengeCount);
                    guildBossReWardContext.TextColor = Color.red;
                }
                else
                {
                    DealWithStartOpen();
                }
            }
            
        }
        // The pass-reward red point is raised only for status "3" together with the config flag
        // isReward "0". The broadcast that follows tells indicators to re-read it.
        if (sceneStatus == "3" && DataSingleton<TypeGuildfbMgr>.instance.isReward == "0")
        {
            DataSingleton<TypeGuildfbMgr>.instance.RedPointHasPassReward = true;
        }
        else
        {
            DataSingleton<TypeGuildfbMgr>.instance.RedPointHasPassReward = false;
        }
        Messenger.Broadcast("RefreshRedPoints");
    }

    /// <summary>
    /// popInfo 处理开启未开启
    /// </summary>
    private void DealWithStartOpen()
    {
        // Members whose job value is 1 only get a "not open" message and no open controls. Every
        // other job goes through the level and material checks below.
        int isLeader = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));

        ////帮主没有开启战队BOSS的权利
        if (isLeader == 1)
        {
            guildBossReWardContext.ChallengeNumber = DataSingleton<LocalizationMgr>.instance.GetValue("战队Boss暂未开启！");
            guildBossReWardContext.TextColor = Color.white;
            guildBossReWardContext.NoOpen = false;
            guildBossReWardContext.StartOpen = false;
        }

        //非帮主可以开启战队BOSS
        else
        {
            //开启需要的战队等级              
            int GuildLevelNeed = 0;
            // These checks use the fb cid from Guild_fbMgr, not SceneID.
            string fbID = DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid);
            // An empty guildlv column leaves the required level at 0, so the level check passes.
            if (!string.IsNullOrEmpty(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(fbID.ToString(), TypeGuildfbKey.guildlv.ToString())))
            {
                GuildLevelNeed = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(fbID.ToString(), TypeGuildfbKey.guildlv.ToString()));
            }
            //当前战队等级
            int GuildLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution)));

            //解锁战队BOSS等级需求检测
            if (GuildLevel < GuildLevelNeed)
            {
                // For example, guild level 3 against a required level of 5 shows this red message
                // with NoOpen set.
                guildBossReWardContext.ChallengeNumber = DataSingleton<LocalizationMgr>.instance.GetValue("未解锁：需要战队{0}级!", GuildLevelNeed.ToString());
                guildBossReWardContext.TextColor = Color.red;
                guildBossReWardContext.NoOpen = true;
                guildBossReWardContext.StartOpen = false;
            }

            else
            {
                //开启战队BOSS所需物质检测
                string openCost = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(fbID.ToString(), TypeGuildfbKey.resetCost.ToString());
                // Guild material is compared with resetCost. For example, 400 against 500 shows
                // the material message, and 500 or more sets StartOpen with no text.
                int guildMaterial = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material));
                if (guildMaterial < int.Parse(openCost))
                {
                    guildBossReWardContext.ChallengeNumber = DataSingleton<LocalizationMgr>.instance.GetValue("开启战队Boss需要物资{0}!", openCost.ToString());
                    guildBossReWardContext.TextColor = Color.red;
                    guildBossReWardContext.StartOpen = false;
                    guildBossReWardContext.NoOpen = true;
                }
                else
                {
                    guildBossReWardContext.ChallengeNumber = string.Empty;
                    guildBossReWardContext.StartOpen = true;
                    guildBossReWardContext.NoOpen = false;
                }
            }
        }
    }

    private string GetFightTime(string SceneID)
    {
        // Returns the countdown text, or the level requirement text when IsLevelLow is set. It can
        // also clear IsCanChallenge once the time has run out.
        string PopInfo = string.Empty;

        // The guild id here comes from member info (gid), while BrushBossRewardData passes
        // GuildMgr's id.
        string Gid = DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.gid);
        string startTime = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(SceneID, Gid, Guild_fbKey.startTime);
        string status = DataSingleton<Guild_fbMgr>.instance.GetGuildSceneInfor(SceneID, Gid, Guild_fbKey.status);
        string duration = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.duration.ToString());
        float totalTime = 0;
        long startTimeLong = 0;
        if (status == "1")
        {
            // Duration is configured in hours and converted to seconds. The start time is parsed
            // only when the status is "1", otherwise it is blanked so no countdown is built.
            totalTime = float.Parse(duration) * 3600;
            startTimeLong = long.Parse(startTime);
        }
        else
        {
            startTime = string.Empty;
        }

        if (IsLevelLow == false)
        {
            if (!string.IsNullOrEmpty(startTime))
            {
                
                // Server time and start time are in milliseconds, hence the division by 1000. For
                // example, a duration of 2 gives 7200 s, and a start 1,800,000 ms ago means 1800 s
                // elapsed, leaving 5400 s.
                float nowtime = totalTime - (MonoSingleton<ServerTimeMgr>.instance.ServerTime - startTimeLong) / 1000f;
                
                if (nowtime > 0)
                {
                    PopInfo = DataSingleton<LocalizationMgr>.instance.GetValue("剩余时间  {0}", tool.GetTimesBySecond(nowtime, true));
                }
                else
                {
                    // Once the time is up, the text stays empty and challenging is turned off.
                    // Because Update calls this every frame, the change happens as soon as the
                    // time expires.
                    guildBossReWardContext.IsCanChallenge = false;
                }
            }
        }
        else
        {
            // Low level replaces the countdown with the requirement text, whatever the status is.
            PopInfo = DataSingleton<LocalizationMgr>.instance.GetValue("战队要求等级：{0}", MemberLevel);
        }
        return PopInfo;
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();

        // After the base back handling, the page is also dismissed through MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.BringPageGuildBossReWard(false);
    }

    /// <summary>
    /// 绑定战队副本奖励信息
    /// </summary>
    /// <param name="guildBRI"></param>
    /// <param name="SegNumber"></param>
    public void BindReward(GuildBossRewardInfor guildBRI, int SegNumber)
    {
        // This is the only place in this code that assigns SceneID, and it takes the current fb
        // cid.
        guildBossReWardContext.SceneID = DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.cid);
        string fbkey = guildBossReWardContext.SceneID;
        // The reward column holds entries of the form "id&count" separated by ';'. At least two
        // entries are read. For example, "1001&5;1002&10" fills items 1 and 2, and item 3 gets the
        // placeholder icon with an empty count.
        string reward = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(fbkey, "reward" + (SegNumber + 1));
        guildBRI.TotalHurt = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(fbkey, "target" + (SegNumber + 1));
        guildBRI.RewardIcon1 = Tools.GetIconByDataId(reward.Split(';')[0].Split('&')[0]);
        guildBRI.RewardNumber1 = reward.Split(';')[0].Split('&')[1].ToString();
        guildBRI.RewardID1 = reward.Split(';')[0].Split('&')[0];
        guildBRI.RewardIcon2 = Tools.GetIconByDataId(reward.Split(';')[1].Split('&')[0]);
        guildBRI.RewardNumber2 = reward.Split(';')[1].Split('&')[1].ToString();
        guildBRI.RewardID2 = reward.Split(';')[1].Split('&')[0];
        if (reward.Split(';').Length >= 3)
        {
            guildBRI.RewardIcon3 = Tools.GetIconByDataId(reward.Split(';')[2].Split('&')[0]);
            // Only the third count gets an "X" prefix.
            guildBRI.RewardNumber3 = "X" + reward.Split(';')[2].Split('&')[1].ToString();
            guildBRI.RewardID3 = reward.Split(';')[2].Split('&')[0];
        }
        else
        {
            guildBRI.RewardIcon3 = "AAAAA";
            guildBRI.RewardNumber3 = string.Empty;
        }
        // The tier is marked finished once the guild's total damage reaches its target. For
        // example, a target of 50000 with damage of 60000 sets IsFinish.
        string targetHurt = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(fbkey, "target" + (SegNumber + 1));
        int targetHurtCount = Tools.ConvertDataToInt(targetHurt);
        int hpCurrent = int.Parse(DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.bossTotalHurt));
        if (hpCurrent >= targetHurtCount)
        {
            guildBRI.IsFinish = true;
        }
    }

    /// <summary>
    /// 切换入战队奖励页面
    /// </summary>
    public void InReward()
    {
        guildBossReWardContext.IsReward = 1;
        // Clears the no-data flag before rebuilding, since the reward tab does not depend on
        // member damage.
        guildBossReWardContext.IsNoFightBoss = false;
        BrushBossRewardData();
    }

    /// <summary>
    /// 切换入战队关卡页面
    /// </summary>
    public void InPassReward()
    {
        guildBossReWardContext.IsReward = 2;
        // Switching to this tab always starts in mode 1, the current kill rewards.
        OnclickState = 1;

        BindPassRewardData();
    }

    /// <summary>
    /// 切换入战队击杀页面
    /// </summary>
    public void InHurt()
    {
        // Sets IsNoFightBoss from the member list first. BrushBossRewardData then builds the
        // ranking and sets the flag again from the same list.
        guildBossReWardContext.IsReward = 3;
       //根据战队副本ID来获取战绩信息
        List<object> memberHurtList = Tools.GetMemberHurtList();
        if (memberHurtList.Count == 0)
        {
            guildBossReWardContext.IsNoFightBoss = true;
        }
        else
        {
            guildBossReWardContext.IsNoFightBoss = false;
        }
        BrushBossRewardData();
    }
    /// <summary>
    /// 绑定关卡面数据
    /// </summary>
    public void BindPassRewardData()
    {
        Debuger.Log("BindPassRewardData");
        //背包中是否有奖励

        guildBossReWardContext.IsHaveGuildBossReward = false;
        
        guildBossReWardContext.IsNoFightBoss = false;
        guildBossReWardContext.PassRewardList.Clear();
        //查看本关击杀奖励

        if (OnclickState == 1 || OnclickState == 2)
        {
            if (OnclickState == 1)
            {
                guildBossReWardContext.PassRewardName = DataSingleton<LocalizationMgr>.instance.GetValue("击杀Boss后，参与Boss战的成员可以领取奖励");
            }
            if (OnclickState == 2)
            {
                guildBossReWardContext.PassRewardName = DataSingleton<LocalizationMgr>.instance.GetValue("上次奖励");
            }

            // KillRewards entries are separated by ';', and each position i becomes one chest.
            string fbReward = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.KillRewards);
            for (int i = 0; i < fbReward.Split(';').Length; i++)
            {
                PassRewardInfor passRewardInfoTemp = new PassRewardInfor();
                passRewardInfoTemp.index = i.ToString();
                passRewardInfoTemp.fb = guildBossReWardContext.SceneID;
                // The state depends on the scene, the position, whether the boss can no longer be
                // challenged, and the mode. It is "1", "0", or an "id&count" item string.
                string rewardState = DataSingleton<TypeGuildfbMgr>.instance.GetRewardsByPosition(guildBossReWardContext.SceneID, i, !guildBossReWardContext.IsCanChallenge, OnclickState);
                if (rewardState == "1")//已领取
                {
                    passRewardInfoTemp.ChestState = 1;
                    passRewardInfoTemp.ChestIcon = "chest_07";
                    Debuger.Log(" pass reward true 1");
                    guildBossReWardContext.IsHaveGuildBossReward = true;
                }
                else if (rewardState == "0")//可领取
                {
                    passRewardInfoTemp.ChestState = 2;
                    passRewardInfoTemp.ChestIcon = "chest_07";
                    Debuger.Log("pass reward true 2");
                    guildBossReWardContext.IsHaveGuildBossReward = true;
                }
                else
                {
                    passRewardInfoTemp.ChestState = 3;
                    passRewardInfoTemp.CID = rewardState.Split('&')[0];
                    // The amount is set only for non-hero items. CID is assigned first.
                    if (!passRewardInfoTemp.IsHero)
                    {
                        passRewardInfoTemp.Amount = rewardState.Split('&')[1];
                    }
                    // The press and release handlers show and hide the item tooltip.
                    passRewardInfoTemp.press = OnPressItem;
                    passRewardInfoTemp.pressUp = OnPressUpItem;
                    guildBossReWardContext.IsHaveGuildBossReward = true;
                    Debuger.Log("pass reward true 3");
                }
                guildBossReWardContext.PassRewardList.Add(passRewardInfoTemp);
            }

        }

        if (OnclickState == 3)
        {
            guildBossReWardContext.PassRewardName = DataSingleton<LocalizationMgr>.instance.GetValue("奖励预览");

            string fbReward = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.KillRewards);

            // The preview groups entries by item id, and the first count wins. For example,
            // "a&5;b&2;a&9" yields a:5 and b:2.
            Dictionary<string, int> RewardPreviewDict = new Dictionary<string, int>();

            for (int i = 0; i < fbReward.Split(';').Length; i++)
            {

                string singleReward = fbReward.Split(';')[i];
                if (RewardPreviewDict.ContainsKey(singleReward.Split('&')[0]))
                {
                    continue;
                }
                else
                {
                    RewardPreviewDict.Add(singleReward.Split('&')[0], int.Parse(singleReward.Split('&')[1]));
                }
               
            }

            foreach (var kpv in RewardPreviewDict)
            {
                PassRewardInfor passRewardInforTemp = new PassRewardInfor();
                passRewardInforTemp.ChestState = 3;
                passRewardInforTemp.CID = kpv.Key;
                if (!passRewardInforTemp.IsHero)
                {
                    passRewardInforTemp.Amount = kpv.Value.ToString();
                }
                passRewardInforTemp.press = OnPressItem;
                passRewardInforTemp.pressUp = OnPressUpItem;
                guildBossReWardContext.PassRewardList.Add(passRewardInforTemp);
            }

        }
    }

    void OnPressItem(BaseItemContext bic)
    {
        // Concatenating with an empty string turns the CID into the string the tooltip call takes.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    public bool IsHavaPassReward()
    {
        //背包中是否有奖励
        string fbReward = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(guildBossReWardContext.SceneID, TypeGuildfbKey.KillRewards);
        // Walks the same positions as BindPassRewardData and logs each state. The method returns
        // false regardless of those states.
        for (int i = 0; i < fbReward.Split(';').Length; i++)
        {

            string rewardState = DataSingleton<TypeGuildfbMgr>.instance.GetRewardsByPosition(guildBossReWardContext.SceneID, i, !guildBossReWardContext.IsCanChallenge, OnclickState);
            if (rewardState == "1")//已领取
            {
                Debuger.Log(" pass reward true 1");
            }
            else if (rewardState == "0")//可领取
            {
                Debuger.Log("pass reward true 2");
            }
            else
            {
                Debuger.Log("pass reward true 3");
            }
        }

        return false;
    }

    void Update()
    {
        // Recomputes the countdown every frame while the fb status is "1", otherwise clears the
        // text. Through GetFightTime, this is also what turns off IsCanChallenge when time
        // expires.
        if (DataSingleton<Guild_fbMgr>.instance.GetValue(Guild_fbKey.status) == "1")
        {
            guildBossReWardContext.FightBossTime = GetFightTime(guildBossReWardContext.SceneID);
        }
        else
        {
            guildBossReWardContext.FightBossTime = string.Empty;
        }
    }
}
