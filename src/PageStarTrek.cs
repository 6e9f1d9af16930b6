/*
 * Drives a page that offers two activities. On each bring-in it fills the shared StarTrekContext
 * with the lineup heroes, the slot lock states, both activities' descriptions and reward lists,
 * and the combined remaining attempts, then selects the first activity. In Awake the page
 * registers itself on MainPageMgr's context and subscribes to lineup-change and mop-up messages,
 * which re-run the hero or activity binding for as long as it lives. SetModelSize switches which
 * activity is highlighted and records that activity's id in ActivityId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;
using MiniJSON;

public class PageStarTrek : TweenPage
{
    /// <summary>
    /// Set by SetModelSize to the highlighted activity's id, so every bring-in resets it to the
    /// first activity.
    /// </summary>
    [HideInInspector]
    public string ActivityId = string.Empty;
    /// <summary>
    /// Scroll views whose positions are reset after each bring-in.
    /// </summary>
    public List<UIScrollView> uvs;

    public GameObject Item1Go;
    public GameObject Item2Go;

    /// <summary>
    /// Context obtained through MainPageMgr; the UI binds to the values this page writes into it.
    /// </summary>
    StarTrekContext starTrekContext;

    protected override void Awake()
    {
        base.Awake();
        // The context is cached before the listeners are added because both handlers write into
        // it.
        starTrekContext = MonoSingleton<MainPageMgr>.instance.Context.starTrekContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageStarTrek = this;
        // Each subscription has a matching removal in OnDestroy, so a destroyed page receives no
        // further callbacks.
        Messenger.AddListener("ChangeLobbyHero", RefreshHeroIcons);
        Messenger.AddListener("RefreshMopUpData", RefreshMopUpData);
    }

    public void SetModelSize(string Indexs)
    {
        // "1" selects the first activity and any other value selects the second. The chosen item
        // is drawn at full scale with its background, the other at 98% scale without one.
        if (Indexs == "1")
        {
            if (Item1Go)
                Item1Go.transform.localScale = Vector3.one;
            if (Item2Go)
                Item2Go.transform.localScale = Vector3.one * 0.98f;
            starTrekContext.item1.ShowBg = true;
            starTrekContext.item2.ShowBg = false;
            ActivityId = "90100";
        }
        else
        {
            if (Item1Go)
                Item1Go.transform.localScale = Vector3.one * 0.98f;
            if (Item2Go)
                Item2Go.transform.localScale = Vector3.one;
            starTrekContext.item1.ShowBg = false;
            starTrekContext.item2.ShowBg = true;
            ActivityId = "90200";
        }
    }

    void RefreshHeroIcons()
    {
        // Lineup changes that arrive while the page is hidden are ignored; BindData calls this
        // again on bring-in.
        if (IsShow == false)
            return;

        // The slots are created once (three lineup slots, two assist slots) and reused on later
        // refreshes.
        if (starTrekContext.HeroCollection.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                HeroBottomCtx hbc = new HeroBottomCtx();
                starTrekContext.HeroCollection.Add(hbc);
            }
        }

        if (starTrekContext.AssistHeroCollection.Count == 0)
        {
            for (int i = 0; i < 2; i++)
            {
                HeroBottomCtx hbc = new HeroBottomCtx();
                hbc.IsShow = false;
                starTrekContext.AssistHeroCollection.Add(hbc);
            }
        }

        PosType type = PosType.pos;
        starTrekContext.FightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(type) + string.Empty;

        // Every lineup slot is hidden first, so slots left over from a larger earlier lineup stay
        // hidden.
        for (int i = 0; i < 3; i++)
        {
            var slot = starTrekContext.HeroCollection.GetItem(i);
            slot.IsShow = false;
        }

        var slotIndex = 0;
        // Filled positions 1 to 3 are packed into the leading slots. Example: position 1 is empty
        // and positions 2 and 3 hold heroes, so slots 0 and 1 show them and slot 2 stays hidden.
        for (int i = 0; i < 3; i++)
        {
            var slot = starTrekContext.HeroCollection.GetItem(slotIndex);
            var hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), PosType.pos);
            if (string.IsNullOrEmpty(hid) == false)
            {
                slot.IsShow = true;
                slot.SetHeroInfo(hid, false);
                slotIndex++;
            }
        }

        var assistSlotIndex = 0;
        // Assist positions 4 and 5 map one-to-one onto assist slots 0 and 1 without packing, so an
        // empty position 4 leaves slot 0 hidden.
        for (int i = 4; i <= 5; i++)
        {
            var slot = starTrekContext.AssistHeroCollection.GetItem(assistSlotIndex);
            var hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos);
            if (string.IsNullOrEmpty(hid) == false)
            {
                slot.IsShow = true;
                slot.SetHeroInfo(hid, false);
            }
            else
            {
                slot.IsShow = false;
            }
            assistSlotIndex++;
        }

        var userLv = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString());
        // The stored value is experience and is converted to a level here; int.Parse throws if it
        // is missing or not a number.
        var userLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(userLv));

        int level = 0;
        level = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
        UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(level + string.Empty);
        // The fourth slot unlocks once the mission whose id is the configured constant has been
        // won.
        starTrekContext.IsLock4 = !missionInfo.hasWin;
        if (starTrekContext.IsLock4)
        {
            starTrekContext.LockLevel4 = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
        }

        int level1 = 0;
        level1 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
        // The fifth slot unlocks by player level instead. Example: with a configured level of 30,
        // a level 29 player sees it locked, with 30 inserted into the message.
        if (userLevel < level1)
        {
            starTrekContext.IsLock5 = true;
            starTrekContext.LockLevel5 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", level1.ToString());
        }
        else
        {
            starTrekContext.IsLock5 = false;
        }

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindData();
        // The scroll views are reset after binding, so they start from their reset position with
        // the fresh content.
        if (null != uvs)
        {
            for (int i = 0; i < uvs.Count; i++)
            {
                uvs[i].ResetPosition();
            }
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("ChangeLobbyHero", RefreshHeroIcons);
        Messenger.RemoveListener("RefreshMopUpData", RefreshMopUpData);
    }

    void RefreshMopUpData()
    {
        BindItemData();
    }
    void BindData()
    {
        RefreshHeroIcons();
        SetModelSize("1");
        BindItemData();
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        // Leaving the page sends a heartbeat with false.
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
    }
    public override void OnClickBack()
    {
        base.OnClickBack();
        // Closing is routed through MainPageMgr instead of being handled here.
        MonoSingleton<MainPageMgr>.instance.BringPageStarTrek(false);
    }

    void BindItemData()
    {
        // BindItems below writes both of these fields again for each item from its own activity
        // id, so the final values come from there.
        starTrekContext.item1.ActivityDescript = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(
            "90100",
            ActivityFbKey.rewarddesc);

        starTrekContext.item2.RecommondHero = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(
            "90100",
            ActivityFbKey.advice);

        BindItems("90100", starTrekContext.item1);
        BindItems("90200", starTrekContext.item2);

        // The value for an empty id is the total shown after the slash. The remaining count adds
        // up each activity's limit minus its uses.
        int maxPlayTime = Tools.GetStarTrekMaxNumber(string.Empty);
        Debuger.Log("maxPlayTime=" + maxPlayTime + ";t1=" + Tools.GetStarTrekMaxNumber("90100") + ";d1=" + DataSingleton<UserMgr>.instance.GetActivityFbCount("90100") + ";t2=" + Tools.GetStarTrekMaxNumber("90200") + ";d2=" + DataSingleton<UserMgr>.instance.GetActivityFbCount("90200"));
        // Example: limits of 3 and 3 with 1 and 3 uses give 2 + 0 = 2, shown as "2/" followed by
        // the total. The page counts as open while this sum is above zero.
        int remaintime = (Tools.GetStarTrekMaxNumber("90100") - DataSingleton<UserMgr>.instance.GetActivityFbCount("90100")) + (Tools.GetStarTrekMaxNumber("90200") - DataSingleton<UserMgr>.instance.GetActivityFbCount("90200"));
        starTrekContext.RemainPlayTime = remaintime + "/" + maxPlayTime;
        if (remaintime > 0)
        {
            starTrekContext.isInOpenTime = true;
        }
        else
        {
            starTrekContext.isInOpenTime = false;
        }
    }

    /// <summary>
    /// Fills one item's texts and rebuilds its reward list; the parameter hides the ActivityId
    /// field inside this method.
    /// </summary>
    void BindItems(string ActivityId, ActivityInforContext aic)
    {
        aic.ActivityDescript = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(
            ActivityId,
            ActivityFbKey.rewarddesc);

        aic.RecommondHero = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(
            ActivityId,
            ActivityFbKey.advice);

        // The list is cleared first, so binding again does not append duplicate rewards.
        aic.RewardList.Clear();

        // These are the same strings that SetModelSize takes for the two activities.
        if (ActivityId == "90100")
            aic.Indexs = "1";
        if (ActivityId == "90200")
            aic.Indexs = "2";

        var rewards = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(
            ActivityId,
            ActivityFbKey.rewards);
        // The rewards field is a '&'-separated list of data ids, with one reward entry per id;
        // "a&b" gives two entries.
        for (int i = 0; i < rewards.Split('&').Length; i++)
        {
            ActiveRewardItemContext ac = new ActiveRewardItemContext();
            ac.Icon = Tools.GetIconByDataId(rewards.Split('&')[i]);
            ac.IsShow = true;
            ac.Name = Tools.GetNameByDataId(rewards.Split('&')[i]);
            ac.Descript = Tools.GetDesByDataId(rewards.Split('&')[i]);
            ac.IsShowCount = false;
            aic.RewardList.Add(ac);
        }
    }

    public void OnPressEquipIcon(ActiveRewardItemContext aric, bool isPress)
    {
        // Reward details are shown only while the icon is held down and are hidden on release.
        if (isPress)
        {
            starTrekContext.IsShowRewardInfo = true;
            starTrekContext.EquipName = aric.Name;
            starTrekContext.EquipDescript = aric.Descript;
        }
        else
        {
            starTrekContext.IsShowRewardInfo = false;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
