/*
 * Runs the tower-climbing page: when the "OpenClimbTower" message arrives it stores the player's
 * highest level. It builds the list of floors for a looping selector and fills a shared context
 * object with the floor title, rewards, up to five monster icons and buff texts. Clicking a loop
 * item rebuilds that same detail for the chosen floor and decides whether it can be fought. The
 * fight button later sends the selected floor to the server. Hero slots and unlock hints are
 * refreshed on open, when the lobby hero changes and when a higher page closes, but only while the
 * page is shown. The context is taken from MainPageMgr in Awake and the page registers itself
 * there, so the context's button handlers can call back into this page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageClimbTower : TweenPage
{
    /// <summary>
    /// Shared binding object taken from MainPageMgr in Awake; every visible value on the page is
    /// written here rather than to widgets directly.
    /// </summary>
    PageClimbTowerContext context;
    /// <summary>
    /// Loop data: slot 0 is a null placeholder, then one entry per fast-pass info, then nulls until
    /// the count is one more than the number of tower rows, so loop index N stands for level N-1.
    /// </summary>
    public List<object> climbDatas = new List<object>();
    public LoopSelectClimbTower loop;
    public UIPlayTween infoTween;
    /// <summary>
    /// Highest level reported by the server in OpenClimbTower; LoopItemClick compares the chosen
    /// level against it, and it stays 0 until that message arrives.
    /// </summary>
    int maxLevel;

    protected override void Awake()
    {
        base.Awake();
        // Registering the page here is what lets PageClimbTowerContext forward button clicks back
        // to this instance.
        MonoSingleton<MainPageMgr>.instance.Context.pageClimbTower = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageClimbTowerCtx;
        context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("遗迹之塔说明");
        // Rule text is stored with '|' as its line separator, so each '|' becomes a real line
        // break for display.
        context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["climbTowerRule.txt"].ToString().Replace('|', '\n');
        // Each listener is removed in OnDestroy with the same name and delegate, so additions and
        // removals must stay paired.
        Messenger<Dictionary<string, object>>.AddListener("OpenClimbTower", OpenClimbTower);
        Messenger.AddListener("ChangeLobbyHero", RefreshHeroIcons);
        Messenger<LoopItemInfo>.AddListener("LoopItemClick", LoopItemClick);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("OpenClimbTower", OpenClimbTower);
        Messenger.RemoveListener("ChangeLobbyHero", RefreshHeroIcons);
        Messenger<LoopItemInfo>.RemoveListener("LoopItemClick", LoopItemClick);
    }

    /// <summary>
    /// Rebuilds the detail panel for the clicked loop item, using the same mapping as InitLoop:
    /// item index N shows level N-1.
    /// </summary>
    void LoopItemClick(LoopItemInfo info)
    {
        // Index 1 would map to level 0; such clicks change nothing.
        if (info.index == 1)
            return;
        string level = (info.index - 1) + "";
        // The selection is kept in loop.startIndex, and OnClickFight sends startIndex - 1, so this
        // line decides which level a fight targets.
        loop.startIndex = info.index;
        loop.NewUpdateItems();
        context.Name = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}层", level);
        Dictionary<string, string> data = DataSingleton<climbTowerMgr>.instance.GetValuesById(level);
        // Example: with maxLevel 7, clicking index 8 gives level 7 and CanFight true, while index
        // 9 gives level 8 and CanFight false.
        context.CanFight = info.index - 1 <= maxLevel;
        // The rewards field holds item ids joined by '&'; a missing key in the row makes the
        // Dictionary indexer throw KeyNotFoundException.
        string[] rewards = data[climbTowerKey.rewards + ""].Split('&');
        List<BaseItemContext> rewardCtxs = new List<BaseItemContext>();
        for (int i = 0; i < rewards.Length; i++)
        {
            BaseItemContext bic = new BaseItemContext();
            bic.CID = rewards[i];
            bic.IsShow = true;
            bic.press = OnPressItem;
            bic.pressUp = OnPressUpItem;
            rewardCtxs.Add(bic);
        }
        Tools.CopyContextList(rewardCtxs, context.RewardCollection);

        List<string> bossIcons = new List<string>();
        List<string> bossIds = new List<string>();
        // Minion ids are collected before boss ids, which matters for the trim to five below.
        string[] keys = new string[] { "xiaoguaiId", "bossId" };
        for (int j = 0; j < keys.Length; j++)
        {
            string id = data[keys[j]];
            if (string.IsNullOrEmpty(id))
                continue;
            string[] monsters = id.Split('&');
            for (int i = 0; i < monsters.Length; i++)
            {
                string icon = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(monsters[i], MonsterKey.icon + "");
                // Entries are deduplicated by icon, not by id: if two ids share an icon, only the
                // first id is kept.
                if (!bossIcons.Contains(icon))
                {
                    bossIcons.Add(icon);
                    bossIds.Add(monsters[i]);
                }
            }
        }
        // Trimming from the front keeps the last five entries, so boss entries survive over
        // minions. Example: four minion icons plus two boss icons drop the first minion.
        while (bossIds.Count > 5)
        {
            bossIds.RemoveAt(0);
            bossIcons.RemoveAt(0);
        }

        // The collection never shrinks: every existing item is hidden first, then the first ones
        // are reused and new items are added only when more are needed.
        for (int i = 0; i < context.MonsterCollection.Count; i++)
        {
            context.MonsterCollection.GetItem(i).IsShow = false;
        }
        for (int i = 0; i < bossIcons.Count; i++)
        {
            string iconUrl = bossIcons[i];
            MonsterItemContext mic = null;
            if (i < context.MonsterCollection.Count)
            {
                mic = context.MonsterCollection.GetItem(i);
            }
            else
            {
                mic = new MonsterItemContext();
                context.MonsterCollection.Add(mic);
            }
            mic.IsShow = true;
            mic.Icon = iconUrl;
            mic.monsterId = bossIds[i];
        }

        List<EquipAttriCtx> tempBuff = new List<EquipAttriCtx>();
        foreach (var item in DataSingleton<climbTowerMgr>.instance.AddBuffData)
        {
            EquipAttriCtx tempContext = new EquipAttriCtx();
            tempContext.IsShow = true;
            // The buff value is scaled to a percentage, so 0.5 shows as "+50%".
            tempContext.AttriVal = string.Format("{0} +{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(item.Key), item.Value * 100);
            tempBuff.Add(tempContext);
        }
        Tools.CopyContextList(tempBuff, context.BuffItems);
    }

    public void OnClickRule()
    {
        infoTween.Play(true);
    }

    public void OnClickCloseInfo()
    {
        infoTween.Play(false);
    }

    /// <summary>
    /// Handles the server payload: sets maxLevel and the reset flag, builds climbDatas, positions
    /// the loop on the current level, then fills rewards, monsters and buffs the same way
    /// LoopItemClick does, here for the current level.
    /// </summary>
    void OpenClimbTower(Dictionary<string, object> dic)
    {
        Dictionary<string, object> towerInfo = dic["towerInfo"] as Dictionary<string, object>;
        string level = towerInfo["level"].ToString();
        maxLevel = int.Parse(level);
        // The reset button shows whenever the reset count's text is anything other than "0".
        context.ShowReset = towerInfo["resetCount"].ToString() != "0";
        context.Name = DataSingleton<LocalizationMgr>.instance.GetValue ("第{0}层", level);
        Dictionary<string, string> data = DataSingleton<climbTowerMgr>.instance.GetValuesById(level);

        List<object> fastPassInfos = dic["fastPassInfos"] as List<object>;
        context.Power = DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power").ToString();
        context.IsPass = false;
        context.CanFight = true;
        climbDatas.Clear();
        // The null placeholder in slot 0 shifts every level up by one, which is why InitLoop and
        // LoopItemClick add or subtract 1.
        climbDatas.Add (null);
        for (int i = 0; i < fastPassInfos.Count; i++)
        {
            climbDatas.Add(fastPassInfos[i]);
        }
        // Pads with nulls until the list holds one entry per tower row plus the placeholder.
        // Example: 50 rows and 3 fast-pass infos give 4 entries, then 47 nulls, for 51 in total.
        for (int i = DataSingleton<climbTowerMgr>.instance.IdDataDic.Count, j = climbDatas.Count-1; j < i; j++)
        {
            climbDatas.Add(null);
        }
        // This must run after climbDatas is complete, because Init takes the list's count.
        InitLoop(level);
        
        string[] rewards = data[climbTowerKey.rewards + ""].Split('&');
        List<BaseItemContext> rewardCtxs = new List<BaseItemContext>();
        for (int i = 0; i < rewards.Length; i++)
        {
            BaseItemContext bic = new BaseItemContext();
            bic.CID = rewards[i];
            bic.IsShow = true;
            bic.press = OnPressItem;
            bic.pressUp = OnPressUpItem;
            rewardCtxs.Add(bic);
        }
        Tools.CopyContextList(rewardCtxs, context.RewardCollection);

        List<string> bossIcons = new List<string>();
        List<string> bossIds = new List<string>();
        string[] keys = new string[] { "xiaoguaiId", "bossId" };
        for (int j = 0; j < keys.Length; j++)
        {
            string id = data[keys[j]];
            if (string.IsNullOrEmpty(id))
                continue;
            string[] monsters = id.Split('&');
            for (int i = 0; i < monsters.Length; i++)
            {
                string icon = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(monsters[i], MonsterKey.icon + "");
                if (!bossIcons.Contains(icon))
                {
                    bossIcons.Add(icon);
                    bossIds.Add(monsters[i]);
                }
            }
        }
        while (bossIds.Count > 5)
        {
            bossIds.RemoveAt(0);
            bossIcons.RemoveAt(0);
        }

        for (int i = 0; i < context.MonsterCollection.Count; i++)
        {
            context.MonsterCollection.GetItem(i).IsShow = false;
        }
        for (int i = 0; i < bossIcons.Count; i++)
        {
            string iconUrl = bossIcons[i];
            MonsterItemContext mic = null;
            if (i < context.MonsterCollection.Count)
            {
                mic = context.MonsterCollection.GetItem(i);
            }
            else
            {
                mic = new MonsterItemContext();
                context.MonsterCollection.Add(mic);
            }
            mic.IsShow = true;
            mic.Icon = iconUrl;
            mic.monsterId = bossIds[i];
        }

        List<EquipAttriCtx> tempBuff = new List<EquipAttriCtx>();
        foreach (var item in DataSingleton<climbTowerMgr>.instance.AddBuffData)
        {
            EquipAttriCtx tempContext = new EquipAttriCtx();
            tempContext.IsShow = true;
            tempContext.AttriVal = string.Format("{0} +{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(item.Key), item.Value * 100);
            tempBuff.Add(tempContext);
        }
        Tools.CopyContextList(tempBuff, context.BuffItems);

        // This is called last so the hero slots and lock hints match the freshly opened page; it
        // does nothing if the page is not shown yet.
        RefreshHeroIcons();
    }

    void InitLoop(string level)
    {
        // Example: level "7" sets midIndex and maxIndex to 8, the loop slot that holds level 7.
        loop.midIndex = loop.maxIndex = int.Parse(level) + 1;
        loop.Init(climbDatas.Count);
    }

    void RefreshHeroIcons()
    {
        // While the page is hidden the refresh is skipped. OnCloseHigherPage and the
        // "ChangeLobbyHero" message call it again later.
        if (!IsShow) return;
        // The five hero slots are created only once and reused afterwards.
        if (context.HeroCollection.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                HeroBottomCtx bottom = new HeroBottomCtx();
                context.HeroCollection.Add(bottom);
            }
        }

        PosType eType = PosType.pos;
        context.FightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(eType) + "";
        for (int i = 0; i < 5; i++)
        {
            HeroBottomCtx temp = context.HeroCollection.GetItem(i);
            temp.IsShow = false;
        }
        int index = 0;

        // Heroes are packed into the front slots. Example: heroes at positions 1, 3 and 5 fill
        // slots 0, 1 and 2, and slots 3 and 4 stay hidden.
        for (int i = 0; i < 5; i++)
        {
            // index never exceeds i, so GetItem stays within the five created slots.
            HeroBottomCtx temp = context.HeroCollection.GetItem(index);
            string heroId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), eType);
            if (!string.IsNullOrEmpty(heroId))
            {
                temp.IsShow = true;
                temp.SetHeroInfo(heroId, false);
                index++;
            }
        }

        int mylevel = DataSingleton<UserMgr>.instance.GetLevel();
        int strikePos1OpenLevel = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
        UserMissionInfo mission = DataSingleton<UserMgr>.instance.GetMissionInfo(strikePos1OpenLevel + "");
        // The first slot stays locked until the mission whose id is the "strikePos1OpenLv"
        // constant has been won.
        context.IsLockSuperise1 = !mission.hasWin;
        if (context.IsLockSuperise1)
        { context.LockSuperise1 = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁"); }

        int strikePos2OpenLevel = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
        // The second slot compares the player's level with the "strikePos2OpenLv" constant; the
        // hint text is only written while the slot is locked.
        context.IsLockSuperise2 = mylevel < strikePos2OpenLevel;
        if (context.IsLockSuperise2)
        { context.LockSuperise2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", strikePos2OpenLevel); }
    }

    public void OnClickFight()
    {
        int powerVal = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
        // The power check uses the same constant that OpenClimbTower shows as the entry cost.
        if (powerVal >= DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power"))
        {
            int equipLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
            int bagEquipNumber = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
            // The comparison is strict, so a bag holding exactly the limit may still fight.
            if (bagEquipNumber > equipLimit)
            {
                MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
                return;
            }
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // This sends the level of the selected loop item, which is startIndex minus the
            // placeholder offset.
            dic.Add("level", loop.startIndex - 1);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2171", dic, true);
        }
        else
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.powerLimit, (int)DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power"));
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        loop.AddPoor();
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Hero slots are rebuilt when a page above closes, for example the team page opened by
        // OnClickTeam.
        RefreshHeroIcons();
    }

    public void OnClickTeam()
    {
        // This opens the team change for PosType.pos, the same position type RefreshHeroIcons
        // reads.
        MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, PosType.pos);
    }

    void OnPressItem(BaseItemContext bic)
    {
        // Pressing a reward item shows its tip above it; OnPressUpItem hides it again.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true,bic.CID + string.Empty, PressDirection.Top);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }

    public override void OnClickBack()
    {
        // The page is closed through MainPageMgr instead of directly.
        MonoSingleton<MainPageMgr>.instance.BringPageClimbTower(false);
    }
}
