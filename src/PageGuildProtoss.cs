/*
 * Runs the guild protoss battle page by filling the shared GuildProtossContext with the player's
 * protoss totals, reward progress, remaining loot attempts, matched opponents and defense-team
 * icons. Values are pulled from singleton managers just before the page appears (OnPreBringIn then
 * RefreshTeam). They are pulled again when Messenger events arrive; Awake subscribes to these and
 * OnDestroy unsubscribes. Update runs every frame: it throttles the loot-timer work to about once
 * a second and counts down the opponent-refresh cooldown stored in GuildprotossReachMgr.
 * Challenging an opponent opens the PVP fight page. With no attempts left, it instead offers a
 * paid purchase that sends request 7230.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;
using System;


public class PageGuildProtoss : TweenPage
{
    /// <summary>
    /// This is the shared context owned by MainPageMgr, fetched once in Awake; every refresh method
    /// below writes into it.
    /// </summary>
    private GuildProtossContext guildProtossContext;
    
    [HideInInspector]
    public bool CanBrush = false;

    /// <summary>
    /// Frame-time accumulator that UpdateTimeData uses to run its work about once per second.
    /// </summary>
    private float TempTime;

    /// <summary>
    /// Real time, from Time.realtimeSinceStartup, of the last cooldown tick in Update.
    /// </summary>
    private float lastRefreshTime = 0;

	/// <summary>
	/// What to do after this component has been awakened
	/// </summary>
	/// <remarks>Will be called by Unity</remarks>
    protected override void Awake()
    {
        base.Awake();
        guildProtossContext = MonoSingleton<MainPageMgr>.instance.Context.guildProtossContext;
        // Registers this instance on the main context so other code can reach the page.
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildProtoss = this;

        // Every listener added here is removed in OnDestroy with the same name and delegate. A new
        // subscription needs a matching removal there.
        Messenger.AddListener("RefreshProtossPvpTeam", RefreshTeamIcons);
        Messenger.AddListener("BuyprotossLootCount", BuyprotossLootCount);
        Messenger<int>.AddListener("BrushProtossEnemyData", BrushProtossEnemyData);
        Messenger.AddListener("GetprotossLootStamp", GetprotossLootStamp);
        Messenger<string>.AddListener("ProtossGetRewardError", ProtossGetRewardError);
        Messenger.AddListener("ProtossGetRewardOK", ProtossGetRewardOK);
    }

	/// <summary>
	/// What to do when this component is being destroyed
	/// </summary>
	/// <remarks>Will be called by Unity</remarks>
    private void OnDestroy()
    {
        Messenger.RemoveListener("RefreshProtossPvpTeam", RefreshTeamIcons);
        Messenger.RemoveListener("BuyprotossLootCount", BuyprotossLootCount);
        Messenger<int>.RemoveListener("BrushProtossEnemyData", BrushProtossEnemyData);
        Messenger.RemoveListener("GetprotossLootStamp", GetprotossLootStamp);
        Messenger<string>.RemoveListener("ProtossGetRewardError", ProtossGetRewardError);
        Messenger.RemoveListener("ProtossGetRewardOK", ProtossGetRewardOK);
    }

    private void ProtossGetRewardError(string ErrorTip)
    {
        // The error text arrives with the message and is shown as it is.
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(ErrorTip);
    }

    private void ProtossGetRewardOK()
    {
        // The reward list reads xlRewdPot at this moment, so it shows the rewards for the node now
        // recorded as received. BrushRewardData then recomputes progress and the claim button from
        // the same user values.
        MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, GetProtossRewardList());
        Messenger.Broadcast("RefreshGuildHall");
        BrushRewardData();
        //刷新右下角个人信息内容
        guildProtossContext.MyRanking = Constant.MyGuildProtossRanking;
        guildProtossContext.MyTotalProtoss = DataSingleton<UserMgr>.instance.GetValue(UserKey.baseProtoss.ToString()) + string.Empty;
        guildProtossContext.MyBeLootedProtoss = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString())) + string.Empty;
    }

    private List<BaseItemContext> GetProtossRewardList()
    {
        // Builds at most three items from the reward string of the received node, which is read
        // with selector "5".
        List<BaseItemContext> list = new List<BaseItemContext>();
        //已领取节点
        int receivedIndex = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.xlRewdPot.ToString()));
        //已领取节点的奖励信息
        string back_reward = DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(receivedIndex, "5");
        // Reward strings are comma-separated id&amount pairs, and only the first three are read.
        // For example, "101&5,202&10" yields CID 101 with amount 5 and CID 202 with amount 10.
        // Split always returns at least one element, so this first branch always runs, and each
        // entry must contain '&' for index [1] to exist.
        if (back_reward.Split(',').Length >= 1)
        {
            BaseItemContext baseItemContext = new BaseItemContext();
            baseItemContext.Amount = back_reward.Split(',')[0].Split('&')[1];
            baseItemContext.CID = back_reward.Split(',')[0].Split('&')[0];
            list.Add(baseItemContext);
        }
        if (back_reward.Split(',').Length >= 2)
        {
            BaseItemContext baseItemContext = new BaseItemContext();
            baseItemContext.Amount = back_reward.Split(',')[1].Split('&')[1];
            baseItemContext.CID = back_reward.Split(',')[1].Split('&')[0];
            list.Add(baseItemContext);
        }
        if (back_reward.Split(',').Length >= 3)
        {
            BaseItemContext baseItemContext = new BaseItemContext();
            baseItemContext.Amount = back_reward.Split(',')[2].Split('&')[1];
            baseItemContext.CID = back_reward.Split(',')[2].Split('&')[0];
            list.Add(baseItemContext);
        }
        return list;
    }

    private void GetprotossLootStamp()
    {
        //安全起见，更新一下剩余抢夺次数
        guildProtossContext.CanFightNumber = DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootCount.ToString());
        // Passing Re = false skips the one-second throttle, so the timer data updates right away.
        UpdateTimeData(false, false);
    }
    //购买抢夺次数后刷新次数数据
    private void BuyprotossLootCount()
    {
        //刷新购买
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买抢夺次数成功！"));
        // Re-reads the count from UserMgr rather than adjusting the number already shown.
        guildProtossContext.CanFightNumber = DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootCount.ToString());
    }
    //点击刷新对手后更新数据
    private void BrushProtossEnemyData(int cdTime)
    {
        //记录公会战点冷却时间
        DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd = cdTime;
        //刷新对手数据
        MatchEnemyData();
        //刷新提示
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你，刷新对手成功！"));
    }

    //刷新阵容
    private void RefreshTeam()
    {
        // Data is refreshed first, then the team slots. Both write FightValue, so the value from
        // RefreshTeamIcons stays, unless the page is hidden and it returns early.
        BrushProtossData();
        RefreshTeamIcons();
    }

    //初始化刷新公会战页面的数据
    private void BrushProtossData()
    {
        //更新时间数据（包含抢夺次数）
        UpdateTimeData(false, true);
        //刷新领取奖励的数据
        BrushRewardData();
        //刷新右下角个人信息内容
        guildProtossContext.MyRanking = Constant.MyGuildProtossRanking;
        guildProtossContext.MyTotalProtoss = DataSingleton<UserMgr>.instance.GetValue(UserKey.baseProtoss.ToString()) + string.Empty;
        // Looted protoss is round-tripped through int.Parse, so the stored value must be an
        // integer string.
        guildProtossContext.MyBeLootedProtoss = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString())) + string.Empty;
        //当前能抢夺的图腾Text
        guildProtossContext.CurrentLootProtoss = Mathf.FloorToInt(float.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString())) * 0.05f).ToString();
        //当前时间剩余Text
        guildProtossContext.ProtossOverTime = Tools.GetProtossOverTime();
        //刷新剩余次数
        guildProtossContext.CanFightNumber = DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootCount.ToString());
        //当前战斗力
        guildProtossContext.FightValue = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos).ToString());
        //只负责刷新数据，不刷新UI
        MatchEnemyData();
        //随便调用一次 仅仅是为了兼容buildbin  在战斗结束后玩家的图腾未进行刷新
        DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(11, "0");
    }

    //刷新领取奖励的数据
    private void BrushRewardData()
    {
        //获取当前结算节点
        int currentIndex = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.baseProtoss.ToString())) + int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString()));
        //当前总图腾是否有可领取的奖励
        guildProtossContext.IsCanGetReward = !string.IsNullOrEmpty(DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "2")) ? true : false;
        // currentIndex is base plus looted protoss, for example 300 + 50 = 350. If the "1" field
        // for that total is 500, the bar gets 0.7 and the text reads "350/500".
        if (guildProtossContext.IsCanGetReward)
        {
            //刚进入界面，如果没有奖励可领取，则该内容不会刷新
            //进度条百分比
            guildProtossContext.RewardProgressF = currentIndex / (1.0f * int.Parse(DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "1")));
            // A missing xlRewdPot counts as nothing received (0).
            int receivedIndex = string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.xlRewdPot.ToString())) ? 0 : int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.xlRewdPot.ToString()));
            //进度条val
            guildProtossContext.RewardProgressTxt = currentIndex + "/" + (int.Parse(DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "1")));
            //领取奖励是否显示
            if (!string.IsNullOrEmpty(DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "3")))
            {
                // The button shows only when the claim point from field "3" lies above
                // receivedIndex and at or below currentIndex. With received 200, point 300 and
                // current 350 it shows. Once 300 is received, or if current is only 250, it hides.
                if (receivedIndex < int.Parse(DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "3")) && currentIndex >= int.Parse(DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "3")))
                {
                    //若此索引大于领取奖励中的已领取索引则奖励按钮显示
                    guildProtossContext.ShowRewardBtn = true;
                }
                else
                {
                    guildProtossContext.ShowRewardBtn = false;
                }
            }
            else
            {
                // A total with no claim point also hides the button.
                guildProtossContext.ShowRewardBtn = false;
            }
            //奖励列表
            string back_reward = DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(currentIndex, "0");
            // Clearing first keeps repeated refreshes from piling up rows. As in
            // GetProtossRewardList, at most three id&amount entries are read, and each must
            // contain '&'.
            guildProtossContext.ProtossRewardList.Clear();
            if (back_reward.Split(',').Length >= 1)
            {
                ProtossRewardInfor aa = new ProtossRewardInfor();
                aa.PIcon = Tools.GetIconByDataId(back_reward.Split(',')[0].Split('&')[0]);
                aa.PNumber = back_reward.Split(',')[0].Split('&')[1];
                aa.IconID = back_reward.Split(',')[0].Split('&')[0];
                guildProtossContext.ProtossRewardList.Add(aa);
            }
            if (back_reward.Split(',').Length >= 2)
            {
                ProtossRewardInfor bb = new ProtossRewardInfor();
                bb.PIcon = Tools.GetIconByDataId(back_reward.Split(',')[1].Split('&')[0]);
                bb.PNumber = back_reward.Split(',')[1].Split('&')[1];
                bb.IconID = back_reward.Split(',')[1].Split('&')[0];
                guildProtossContext.ProtossRewardList.Add(bb);
            }
            if (back_reward.Split(',').Length >= 3)
            {
                ProtossRewardInfor cc = new ProtossRewardInfor();
                cc.PIcon = Tools.GetIconByDataId(back_reward.Split(',')[2].Split('&')[0]);
                cc.PNumber = back_reward.Split(',')[2].Split('&')[1];
                cc.IconID = back_reward.Split(',')[2].Split('&')[0];
                guildProtossContext.ProtossRewardList.Add(cc);
            }
        }
    }

    /// <summary>
    /// 更新时间数据
    /// Re         是否对时间进行累计操作
    /// </summary>
    private void UpdateTimeData(bool Re, bool NoSend = true)
    {
        //时间进行累积操作
        if (Re == true)
        {
            // With Re set, as in the per-frame call from Update, frame times accumulate and the
            // rest runs only once the total reaches one second. The accumulator then restarts at
            // 0, dropping any overshoot. With 0.3 s frames it proceeds on the fourth frame, at 1.2
            // s.
            TempTime += Time.deltaTime;
            if (TempTime >= 1.0f)
            {
                TempTime = 0.0f;
            }
            else
            {
                return;
            }
        }
        long time_stamp = 0;
        // A missing stamp is treated as "0". That case sets the display to 00:00 and returns
        // before any other value is read.
        string timestamp = string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootStamp.ToString())) ? "0" : DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootStamp.ToString());
        //时间没开始
        if (timestamp == "0")
        {
            guildProtossContext.BackFightTime = "00:00";
            return;
        }
        // A stamp that is not a valid long falls back to 0 instead of throwing.
        if (!long.TryParse(timestamp, out time_stamp))
        {
            time_stamp = 0;
        }
        float backtime;
        if (!float.TryParse(DataSingleton<ConstantMgr>.instance.GetValue("protossLootCount_backtime").ToString(), out backtime))
        {
            backtime = 0;
        }
        //剩余次数
        int lootNumber = string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootCount.ToString())) ? 0 : int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.protossLootCount.ToString()));
        //初始次数
        int Init = string.IsNullOrEmpty(DataSingleton<ConstantMgr>.instance.GetValue("init_loot_count").ToString().Split('.')[0]) ? 0 : int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("init_loot_count").ToString().Split('.')[0]);
    }

    /// <summary>
    /// 通过pvp获取对手数据，只匹配
    /// </summary>
    private void MatchEnemyData()
    {
        // Rebuilds the opponent list from every entry in PvpUserMgr.IdDataDic, in dictionary
        // enumeration order. The player's own entry, if present, updates the separate MyItem and
        // is never added to UserCollection.
        guildProtossContext.UserCollection.Clear();
        Dictionary<string, Dictionary<string, string>> userRolesDic = null;

        foreach (var item in DataSingleton<PvpUserMgr>.instance.IdDataDic)
        {
            var userData = item.Value;
            string Uid = userData[UserKey.uid + string.Empty];
            PvpItem pvpItem = null;
            bool IsMe = false;
            // The player's own row takes its values from UserMgr and its roles from UserRolesMgr.
            // Every other row reads its PVP user record and PvpUserRolesMgr. IsMe also selects the
            // PVP variants of the fight-value and skin lookups below.
            if (Uid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty))
            {
                //匹配到是自己
                IsMe = true;
                pvpItem = guildProtossContext.MyItem;
                pvpItem.uid = Uid;
                pvpItem.Icon = DataSingleton<UserMgr>.instance.GetValue(UserKey.head + string.Empty);
                pvpItem.Name = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname + string.Empty);
                pvpItem.FightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos).ToString();
                int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + string.Empty));
                pvpItem.Level = "Lv." + DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
                pvpItem.HighestRank = DataSingleton<UserMgr>.instance.GetValue(UserKey.maxrank + string.Empty);
                // The player's own row gets no fight button.
                pvpItem.ShowFightBtn = false;
                pvpItem.BelongGuild = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString());
                pvpItem.CanRobProtoss = DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString());
                userRolesDic = DataSingleton<UserRolesMgr>.instance.IdDataDic;
            }
            else
            {
                //匹配到是非自己
                IsMe = false;
                pvpItem = new PvpItem();
                pvpItem.uid = Uid;
                pvpItem.Name = userData[UserKey.nickname + string.Empty];
                pvpItem.FightVal = DataSingleton<RoleMgr>.instance.GetPvpFightVal(Uid).ToString();
                int exp = int.Parse(userData[UserKey.exp + string.Empty]);
                pvpItem.Level = "Lv." + DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
                // Opponent rows always show the fight button.
                pvpItem.ShowFightBtn = true;
                //加载所属公会
                pvpItem.BelongGuild = userData.ContainsKey(PvpUserKey.gname.ToString()) ? userData[PvpUserKey.gname.ToString()] : string.Empty;
                if (userData.ContainsKey(PvpUserKey.lootProtoss.ToString()))
                {
                    pvpItem.CanRobProtoss = userData[PvpUserKey.lootProtoss.ToString()];
                }
                guildProtossContext.UserCollection.Add(pvpItem);
                userRolesDic = DataSingleton<PvpUserRolesMgr>.instance.IdDataDic;
                
            }
            //更新Icon
            int maxFightVal = 0;
            string modelName = string.Empty;
            string defpos = string.Empty;
            defpos = UserRolesKey.defpos + string.Empty;
            // Picks the model of the strongest hero on this user's defense team. Only roles with a
            // matching uid and a defpos other than "0" count. Because maxFightVal starts at 0,
            // only a positive fight value is chosen, and otherwise HeroModel stays empty. For
            // example, values 800, 1200 and 900 choose the 1200 hero, and a tie keeps the first
            // one met.
            foreach (var subItem in userRolesDic.Values)
            {
                if (subItem[UserRolesKey.uid + string.Empty] == Uid && subItem[defpos] != "0")
                {
                    string heroID = subItem[UserRolesKey.id + string.Empty];
                    int fv = DataSingleton<RoleMgr>.instance.GetFightVal(heroID, IsMe == false, Uid, false);
                    if (fv > maxFightVal)
                    {
                        maxFightVal = fv;
                        modelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(heroID, true, (IsMe == false));
                    }
                }
            }
            pvpItem.HeroModel = string.Empty;
            pvpItem.HeroModel = modelName;
        }
    }
    protected override void OnBringOut()
    {
        base.OnBringOut();
        // A heartbeat request goes out after the base class has handled the bring-out.
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
    }

    /// <summary>
    /// Only the exact string "0" in CanFightNumber starts the purchase flow. Any other value,
    /// including an empty one, goes straight to the fight page.
    /// </summary>
    public void OnClickProtossFight(string uid)
    {
        //点击页面中的挑战按钮时同时需要判断玩家是否仍有次数（请先行购买）
        if (guildProtossContext.CanFightNumber == "0")
        {
            // Uses the same limit check as BuyRevengeCount, but with the loot-count keys. With 2
            // of 5 bought, the dialog prices the 3rd purchase and shows "3/5". Request 7230 goes
            // out only on confirm, and the method returns without opening the fight.
            int buyNum = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyProtossLootCount.ToString()));
            int totalNum = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.buyLootCount));
            if (buyNum >= totalNum)
            {
                MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("抢夺次数的购买今日已达到上限{0}次,请提升VIP等级增加购买次数", totalNum), null, "确定", true, true);
                return;
            }
            int costvalue = DataSingleton<BuyPowerMgr>.instance.GetCost(buyNum + 1, BuyPowerKey.protossLootCount);
            MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否购买抢夺次数？\n还可购买{0}/{1}次", totalNum - buyNum, totalNum), delegate()
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7230", null, true);
            }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", costvalue + "");
            return;
        }

        // The final "0" marks a normal challenge; the battle-record page passes "1" for revenge.
        MonoSingleton<MainPageMgr>.instance.BringPvpFightPage(true, PosType.defpos, GameType.GuildProtoss, uid, "0");
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        // After base handling, the page is closed through MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.BringPageGuildProtoss(false);
    }

    private void RefreshTeamIcons()
    {
        // Returns while the page is hidden, so RefreshProtossPvpTeam messages arriving in the
        // background do nothing.
        if (IsShow == false)
        { 
            return; 
        }

        guildProtossContext.FightValue = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos));
        // The five slot contexts are created only when the collection is empty; later calls reuse
        // and update them.
        if (guildProtossContext.HeroIconCollection.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                guildProtossContext.HeroIconCollection.Add(new HeroBottomCtx());
            }
        }
        for (int i = 0; i < 5; i++)
        {
            // Slots 0–4 map to defense positions 1–5. An empty hero id hides the slot instead of
            // clearing its data.
            string heroID = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), PosType.defpos);
            var item = guildProtossContext.HeroIconCollection.GetItem(i);
            if (item != null)
            {
                if (!string.IsNullOrEmpty(heroID))
                {
                    item.SetHeroInfo(heroID, false);
                    item.IsShow = true;
                }
                else
                {
                    item.IsShow = false;
                }
            }
        }

        //刺杀阵容上阵的位置控制
        int ulevel = DataSingleton<UserMgr>.instance.GetLevel();
        // The first extra slot unlocks once the mission named by the strikePos1OpenLv constant has
        // been won. The second unlocks when the user's level reaches strikePos2OpenLv. Lock text
        // is written only while a slot is locked.
        int strikePos1OpenLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
        UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo("" + strikePos1OpenLv);
        guildProtossContext.IsLockSuperise1 = !info.hasWin;
        if (guildProtossContext.IsLockSuperise1)
        { 
            guildProtossContext.LockSuperise1 = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
        }
        int strikePos2OpenLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
        guildProtossContext.IsLockSuperise2 = ulevel < strikePos2OpenLv;
        if (guildProtossContext.IsLockSuperise2)
        {
            guildProtossContext.LockSuperise2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", strikePos2OpenLv);
        }
    }

	#region Unity lifecycle
	/// <summary>
	/// prepare for bringing in
	/// </summary>
	/// <remarks>Will be called by Unity</remarks>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // Refreshing before the page is shown means the context already holds current data when it
        // appears.
        RefreshTeam();
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        // Re = true, so this call's loot-timer work runs only about once per second.
        UpdateTimeData(true);
        //当前时间剩余Text
        guildProtossContext.ProtossOverTime = Tools.GetProtossOverTime();

        // The cooldown uses real time and ticks when more than one second has passed, so each
        // decrement of guildProtossCd covers a little over a second. For example, 3725 displays as
        // 01:02:05: 3725/3600 = 1, 125/60 = 2, remainder 5.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            // Only a cooldown of exactly 0 re-enables refreshing. Every other value is shown as a
            // countdown and decremented.
            if (DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd == 0)
            {
                //未处于冷却时间
                guildProtossContext.BrushBtnContent = DataSingleton<LocalizationMgr>.instance.GetValue("刷新对手");
                CanBrush = guildProtossContext.CanBrush = true;
            }
            else
            {
                guildProtossContext.BrushBtnContent = string.Format("{0:D2}:{1:D2}:{2:D2}", DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd / 3600, DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd % 3600 / 60, DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd % 60);
                CanBrush = guildProtossContext.CanBrush = false;
                DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd--;
            }
        }
    }
	#endregion

}
