/*
 * Drives a floor-by-floor hunt screen. It reads the player's hunt progress from the user hunt
 * manager, builds one list entry per floor with a lock state, boss icon, stars and four rewards,
 * and manages a three-slot hunt team before starting the fight level. Awake registers the page and
 * the shared context with the main page manager and subscribes to messenger events, which
 * OnDestroy removes again. Bringing the page in, the HuntNY event and a hunt reset each close the
 * team window first and then rebuild every floor from the stored values. A coroutine fills rewards
 * over several frames, starting with the floors nearest the current one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class PageHunt : TweenPage
{
    /// <summary>
    /// Shared binding context taken from the main page manager in Awake. Every refresh writes into
    /// it rather than into widgets directly.
    /// </summary>
    public PageHuntContext Context;

    /// <summary>
    /// One-based floor the player is on, parsed again on every refresh. It decides each floor's
    /// lock state, the scroll target and the order in which rewards load.
    /// </summary>
    private int currentFloor;
    private float currentMonsterHpRate;
    public UIPlayTween fightPageTween;
    public UIPlayTween ruleTween;
    public UIScrollView uv;

    /// <summary>
    /// Lets BringFightPage ignore repeated calls for the same state and lets OnClickBottom ignore
    /// hero clicks while the team window is closed.
    /// </summary>
    private bool isShowTeamWindow;

    [HideInInspector]
    public string currentMonsterId = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageHunt = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageHuntCtx;
        // Each listener added here has a matching RemoveListener in OnDestroy with the same name
        // and handler. Keep the two lists in step when adding events.
        Messenger<PosType>.AddListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.AddListener("ResetHunt", OnResetHunt);
        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
        Messenger.AddListener("HuntNY", HuntNY);
    }

    void OnDestroy()
    {
        Messenger<PosType>.RemoveListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.RemoveListener("ResetHunt", OnResetHunt);
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
        Messenger.RemoveListener("HuntNY", HuntNY);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // If the team window is open, this saves the hunt team and plays the close tween.
        // Otherwise BringFightPage returns at once.
        BringOutAllPage();
        RefreshMonsterItems();
    }

    void HuntNY()
    {
        BringOutAllPage();
        RefreshMonsterItems();
    }

    // === 按钮点击事件 Begin ===

    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageHunt(false);
    }

    // === 按钮点击事件 End ===

    protected override void OnBringIn()
    {
        base.OnBringIn();
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OpenOrHideDetail(true, false, false);
    }

    // === 猎场界面 Begin ===

    void RefreshMonsterItems()
    {
        int maxFloor = DataSingleton<HuntRewardMgr>.instance.GetMaxFloor();
        // The stored hunt values come back as strings and are parsed here, so floor, HP rate and
        // reset count must each hold a number or the refresh throws.
        currentFloor = int.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.floor.ToString()));
        string bossesJson = DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bosses.ToString());
        currentMonsterId = DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossId.ToString());
        Context.SweepTime = DataSingleton<UserMgr>.instance.GetItemCtn("121998").ToString();
        currentMonsterHpRate = float.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.bossHpRate.ToString()));
        // Remaining resets are the VIP allowance minus the resets used. For example, an allowance
        // of 3 with 1 used shows 2.
        Context.ResetCount = (int.Parse(DataSingleton<VipMgr>.instance.GetHuntResetNumber()) - int.Parse(DataSingleton<UserHuntMgr>.instance.GetValue(UserHuntKey.resetCount.ToString()))).ToString();
        Context.StarList.Clear();
        int currentStar = int.Parse(DataSingleton<UserHuntMgr>.instance.CurrentStar);
        Context.DiamousNumber = DataSingleton<HuntRewardMgr>.instance._GetValueByPropertyName(currentFloor.ToString(), HuntRewardKey.rollerCost);
        // IsNY is true only at exactly three stars. The star row below always gets three entries,
        // with the first currentStar of them lit, so 2 stars gives lit, lit, unlit.
        Context.IsNY = currentStar == 3;
        for (int i = 0; i < 3; i++)
        {
            var hs = new HuntStar();
            if (currentStar > i)
                hs.StarIcon = "icon_star1";
            else
                hs.StarIcon = "icon_star2";

            Context.StarList.Add(hs);
        }
        // The localized task text must hold at least three '&'-separated parts, one for each task
        // label.
        string taskNames = DataSingleton<LocalizationMgr>.instance.GetValue("HuntTaskName");
        Context.Task1 = taskNames.Split('&')[0];
        Context.Task2 = taskNames.Split('&')[1];
        Context.Task3 = taskNames.Split('&')[2];
        
        Context.bossHpContext.SetHpVal(currentMonsterHpRate);

        // The boss list is a JSON array holding one boss id per floor, indexed by floor minus one.
        // When its length equals the floor count from the reward table, IsWin is set.
        List<object> bosses = Json.Deserialize(bossesJson) as List<object>;

        if (bosses.Count == maxFloor)
        {
            Context.IsWin = true;
        }
        else
        {
            Context.IsWin = false;
        }

        Context.Title = DataSingleton<LocalizationMgr>.instance.GetValue("银河猎场{0}区", currentFloor);
        Context.Descript = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(currentMonsterId, MonsterKey.descript.ToString());
        // Entries are created only once, in reverse order, so index 0 is the top floor. With 5
        // floors the collection holds floors 5, 4, 3, 2, 1, and later refreshes reuse them.
        if (Context.HuntItemCollection.Count == 0)
        {
            for (int i = maxFloor - 1; i >= 0; i--)
            {
                var huntItem = new HuntItemContext();
                Context.HuntItemCollection.Add(huntItem);
                huntItem.floor = i + 1;
            }
        }
        // Floors above currentFloor get state 0 with no monster. Floors at or below it get state 2
        // when the boss list has an entry for them, and state 1 with currentMonsterId otherwise.
        // For example, on floor 3 with two bosses listed, floors 1 and 2 get 2, floor 3 gets 1,
        // and floor 4 and up get 0.
        for (int i = 0; i < maxFloor; i++)
        {
            var huntItem = Context.HuntItemCollection.GetItem(i);
            if (currentFloor - 1 >= huntItem.floor - 1)
            {
                if (bosses.Count > huntItem.floor - 1)
                {
                    SetHuntItem(huntItem, bosses[huntItem.floor - 1].ToString(), huntItem.floor, 2);
                }
                else
                {
                    SetHuntItem(huntItem, currentMonsterId, huntItem.floor, 1);
                }
            }
            else
            {
                SetHuntItem(huntItem, string.Empty, huntItem.floor, 0);
            }
        }

        // Both run as coroutines, so rewards and scrolling are applied after the floor entries
        // above already exist.
        StartCoroutine(DelaySetRewards());
        StartCoroutine(SetScollView());
    }

    /// <summary>
    /// Waits one frame before scrolling uv to currentFloor, skipping the scroll when uv is not
    /// assigned. The monster model is set after that wait either way.
    /// </summary>
    IEnumerator SetScollView()
    {
        yield return null;
        if(uv!=null)
        {
            Tools.UIScrollViewMoveRelative(uv, currentFloor, true);
        }
        Context.MonsterModel = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(currentMonsterId, MonsterKey.model.ToString());
    }

    /// <summary>
    /// Rewards for floors within two of currentFloor are filled in the first frame, for example
    /// floors 3 to 7 when on floor 5. Each remaining floor is then filled one per frame, so the
    /// work is spread over frames.
    /// </summary>
    IEnumerator DelaySetRewards()
    {
        for (int i = 0; i < Context.HuntItemCollection.Count; i++)
        {
            var hic = Context.HuntItemCollection.GetItem(i);
            int floor = hic.floor;
            if (floor <= currentFloor + 2 && floor >= currentFloor - 2)
            {
                SetRewards(hic, hic.floor);
            }
        }

        yield return null;

        for (int i = 0; i < Context.HuntItemCollection.Count; i++)
        {
            var hic = Context.HuntItemCollection.GetItem(i);
            int floor = hic.floor;
            if (floor > currentFloor + 2 || floor < currentFloor - 2)
            {
                SetRewards(hic, hic.floor);
                yield return null;
            }
        }
    }

    /// <summary>
    /// Keeps four reward slots per floor. They are created on first use, all hidden, and then each
    /// is filled from the propReward1 to propReward4 columns of that floor's row. Each value must
    /// split on '&amp;' into at least three parts: the item id is in part 0 and the amount in part
    /// 2, and part 1 is not read.
    /// </summary>
    void SetRewards(HuntItemContext hic, int floor)
    {
        if (hic.Rewards.Count == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                var bic = new BaseItemContext();
                hic.Rewards.Add(bic);
            }
        }
        for (int i = 0; i < hic.Rewards.Count; i++)
        {
            var bic = hic.Rewards.GetItem(i);
            bic.IsShow = false;
        }
        for (int i = 0; i < 4; i++)
        {
            string propReward = DataSingleton<HuntRewardMgr>.instance._GetValueByPropertyName(floor.ToString(), "propReward" + (i + 1));
            var bic = hic.Rewards.GetItem(i);
            bic.CID = propReward.Split('&')[0];
            bic.IsShow = true;
            bic.Amount = propReward.Split('&')[2];
            // The press handlers are reassigned on every fill, so reused slots point at this
            // page's handlers.
            bic.press = OnPressItem;
            bic.pressUp = OnPressUpItem;
        }
    }

    /// <summary>
    /// Fills one floor entry for state 0, 1 or 2. The state picks the chest icon and which monster
    /// text column feeds the bubble, and any other state leaves both as they were. Stars are
    /// rebuilt only when monsterId is non-empty, so a locked floor ends up with an empty star list.
    /// </summary>
    void SetHuntItem(HuntItemContext hic, string monsterId, int floor, int state)
    {
        hic.State = state;
        hic.Title = DataSingleton<LocalizationMgr>.instance.GetValue("{0}区", floor); ;
        hic.LockDescript = DataSingleton<LocalizationMgr>.instance.GetValue("通关银河{0}区开启", floor - 1);
        string bossIcon = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(monsterId, MonsterKey.icon.ToString());
        hic.BossIcon = bossIcon;
        hic.BossTexture = MonoSingleton<ResourceManager>.instance.Load("Textures/" + bossIcon, typeof(Texture2D), false, true) as Texture2D;
        if (state == 0)
        {
            hic.BoxIcon = "chest_05";
        }
        else if (state == 1)
        {
            hic.BoxIcon = "chest_04";
            hic.PopoText = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(monsterId, MonsterKey.huntTxt1.ToString());
        }
        else if (state == 2)
        {
            hic.BoxIcon = "chest_06";
            hic.PopoText = DataSingleton<MonsterMgr>.instance._GetValueByPropertyName(monsterId, MonsterKey.huntTxt2.ToString());
        }
        hic.Stars.Clear();
        if (!string.IsNullOrEmpty(monsterId))
        {
            int monsterStar = DataSingleton<UserHuntMgr>.instance.GetStarByMonsterId(monsterId);
            for (int i = 0; i < 3; i++)
            {
                var hs = new HuntStar();
                if (monsterStar > i)
                    hs.StarIcon = "icon_star1";
                else
                    hs.StarIcon = "icon_star2";

                hic.Stars.Add(hs);
            }
        }
    }

    #region 猎场界面按钮
    /// <summary>
    /// Does nothing when the window is already in the requested state. Opening shows the bottom
    /// hero list with hunt team checks and refreshes the team. Closing passes the hunt team to
    /// SaveTeam. isShowTeamWindow is set last, after the tween starts.
    /// </summary>
    public void BringFightPage(bool isIn)
    {
        if (isShowTeamWindow == isIn)
            return;

        MonoSingleton<MainPageMgr>.instance.BringBottomPage(isIn, this, PosType.huntPos);
        if (isIn)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.huntPos, 2);
            RefreshFightPage();
        }
        else
        {
            DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.huntPos);
        }
        Debug.Log("11112222------heroRoleData=" + Json.Serialize(DataSingleton<UserRolesMgr>.instance.IdDataDic));
        fightPageTween.Play(isIn);
        isShowTeamWindow = isIn;
    }

    /// <summary>
    /// Makes sure three hero slots exist, then fills slot i from hunt position i+1. The fight value
    /// of each placed hero is added to outFightVal, and empty positions are hidden and add nothing.
    /// </summary>
    void RefreshTeam(EZData.Collection<HeroBottomCtx> heroCollection, ref int outFightVal)
    {
        int fightVal = 0;
        if (heroCollection.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                var hbc = new HeroBottomCtx();
                heroCollection.Add(hbc);
                hbc.IsShow = false;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            var hbc = heroCollection.GetItem(i);
            string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.huntPos.ToString());
            if (string.IsNullOrEmpty(hid))
            {
                hbc.IsShow = false;
            }
            else
            {
                hbc.IsShow = true;
                hbc.SetHeroInfo(hid);
                hbc.SetHeroHuntInfo();
                fightVal += DataSingleton<RoleMgr>.instance.GetFightVal(hid);
            }
        }

        outFightVal = fightVal;
    }

    /// <summary>
    /// Ignored unless this page is in front and the team window is open. A hero whose huntPos is
    /// set and not "0" is taken off the team; any other hero is put on. The bottom checks are
    /// redrawn afterwards.
    /// </summary>
    void OnClickBottom(string hid)
    {
        if (!IsFrontPage || !isShowTeamWindow)
            return;

        string pos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.huntPos.ToString());
        if (!string.IsNullOrEmpty(pos) && pos != "0")
        {
            DownHero(hid);
        }
        else
        {
            UpHero(hid);
        }

        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, UserRolesKey.huntPos, 2);
    }

    /// <summary>
    /// Refuses a hero whose hunt HP rate is zero or less and shows a tip instead. Otherwise the
    /// hero goes into the first empty position from 1 to 3 and the team is refreshed. If all three
    /// positions are taken, nothing changes. The HP value must parse as a float.
    /// </summary>
    void UpHero(string hid)
    {
        float hpRate = float.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.huntHpRate.ToString()));
        if (hpRate <= 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("英雄已经阵亡"));
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                string hidTmp = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i + 1, PosType.huntPos.ToString());
                if (string.IsNullOrEmpty(hidTmp) || hidTmp == "0")
                {
                    DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.huntPos.ToString()] = (i + 1).ToString();
                    int fightVal = 0;
                    RefreshTeam(Context.huntFightPageCtx.HeroCollection, ref fightVal);
                    Context.huntFightPageCtx.FightVal = fightVal.ToString();
                    break;
                }
            }
        }
    }

    public void DownHero(string hid)
    {
        // Setting huntPos to "0" takes the hero off the in-memory team only. SaveTeam runs later,
        // when the window closes or a fight starts.
        DataSingleton<UserRolesMgr>.instance.IdDataDic[hid][UserRolesKey.huntPos.ToString()] = "0";
        int fightVal = 0;
        RefreshTeam(Context.huntFightPageCtx.HeroCollection, ref fightVal);
        Context.huntFightPageCtx.FightVal = fightVal.ToString();
    }

    void RefreshFightPage()
    {
        int fightVal = 0;
        RefreshTeam(Context.huntFightPageCtx.HeroCollection, ref fightVal);
        Context.huntFightPageCtx.FightVal = fightVal.ToString();
    }
    // === 猎场界面按钮 Over ===

    void BringOutAllPage()
    {
        BringFightPage(false);
    }

    void ChangeHeroTeam(PosType posType)
    {
        // Only hunt team changes trigger a refresh; other team types are ignored.
        if (posType != PosType.huntPos)
            return;

        RefreshFightPage();
    }
    #endregion

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat();
    }

    /// <summary>
    /// Blocks the fight with a message box when no hero slot is shown. Otherwise it saves the hunt
    /// team, gives the current boss and the hunt game type to GameControl, and loads the fight
    /// level asynchronously.
    /// </summary>
    public void GoFight()
    {
        if(IsTeamEmpty())
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("阵容不能为空"), null, "确定", true, true);
            return;
        }
        DataSingleton<UserRolesMgr>.instance.SaveTeam(PosType.huntPos);

        MonoSingleton<GameControl>.instance.Hunt_MonsterId = currentMonsterId;
        MonoSingleton<GameControl>.instance.gameType = GameType.Monster_Hunting;
        MonoSingleton<GameControl>.instance.sceneName = "boss1.1";
        MonoSingleton<GameControl>.instance.terrainName = "boss01_01";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("boss01_01");
    }

    /// <summary>
    /// Reads the slot visibility set by RefreshTeam, so it reflects the team only after a refresh
    /// has run.
    /// </summary>
    bool IsTeamEmpty()
    {
        for (int i = 0; i < 3; i++)
        {
            var heroSlot = Context.huntFightPageCtx.HeroCollection.GetItem(i);
            if (heroSlot.IsShow)
            {
                return false;
            }
        }
        return true;
    }

    #region 重置猎场
    /// <summary>
    /// Only sends the request. The page is rebuilt in OnResetHunt when the ResetHunt message
    /// arrives, not here.
    /// </summary>
    public void ClickResetHunt()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7022");
    }

    void OnResetHunt()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已重置猎场"));
        RefreshMonsterItems();
    }
    #endregion

    #region 奖励tips 显示相关
    /// <summary>
    /// The four tip rows are rebuilt only when a tip is opened while none is shown, so a repeated
    /// show call keeps the existing rows. Hiding only clears the flag. Reward values use the same
    /// '&amp;' layout as SetRewards.
    /// </summary>
    public void ShowRewardTips(int floor, bool isShow)
    {
        if (isShow && Context.IsShowRewardTips != isShow)
        {
            if (Context.HuntRewardItemCollection.Count == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    var hri = new HuntRewardItem();
                    Context.HuntRewardItemCollection.Add(hri);
                }
            }
            for (int i = 0; i<Context.HuntRewardItemCollection.Count; i++)
            {
                var hri = Context.HuntRewardItemCollection.GetItem(i);
                hri.IsShow = false;
            }
            for (int i = 0; i < 4; i++)
            {
                string propReward = DataSingleton<HuntRewardMgr>.instance._GetValueByPropertyName(floor.ToString(), "propReward" + (i + 1));
                var hri = Context.HuntRewardItemCollection.GetItem(i);
                hri.IsShow = true;
                string cid = propReward.Split('&')[0];
                string amount = propReward.Split('&')[2];
                hri.Icon = Tools.GetIconByDataId(cid);
                hri.ItemName = Tools.GetNameByDataId(cid);
                hri.Count = amount;
            }
        }
        Context.IsShowRewardTips = isShow;
    }
    #endregion

    #region 胜利规则
    public void BringRulePage(bool isIn)
    {
        ruleTween.Play(isIn);
    }
    #endregion

    #region 长按tips显示相关
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
    #endregion
}
