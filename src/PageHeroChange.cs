/*
 * Drives the team-editing page for one team type: five slot contexts hold what the view binds to,
 * and the page component fills them from the user's stored team and changes the lineup when slots
 * or bottom entries are clicked. RefreshHero rebuilds every slot from UserRolesMgr, RoleMgr,
 * ExpMgr and HeroSkinMgr. Each edit, whether putting a hero up from the bottom list or taking one
 * down, first changes the stored team and then refreshes the bottom page and calls RefreshHero
 * again. Slots 1 to 3 are main positions and always open; slots 4 and 5 are assist positions that
 * open by a mission win and by user level. Bringing the page in enables bottom clicks and shows
 * the bottom page for this posType; bringing it out disables them, saves the team and broadcasts
 * the change.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

/// <summary>
/// Binding root for the page: the five slot items plus the team fight-power text, shared through
/// MainPageMgr's context.
/// </summary>
public class PageHeroChangeContext : Context
{
    /// <summary>
    /// 魂师项
    /// </summary>
    public List<HeroChangeItem> Items = new List<HeroChangeItem>();

    /// <summary>
    /// Creates the five slots and adds them to Items in position order, so Items[0] is Item1 and
    /// Items[4] is Item5; OnClickBottom walks Items in this order and uses its loop counter as the
    /// position, so reordering here would change which slot a hero goes into and which unlock rule
    /// is checked.
    /// </summary>
    public PageHeroChangeContext()
    {
        Item1 = new HeroChangeItem();
        Item2 = new HeroChangeItem();
        Item3 = new HeroChangeItem();
        Item4 = new HeroChangeItem();
        Item5 = new HeroChangeItem();
        Items.Add(Item1);
        Items.Add(Item2);
        Items.Add(Item3);
        Items.Add(Item4);
        Items.Add(Item5);
    }

    /// <summary>
    /// 魂师项1
    /// </summary>
    public HeroChangeItem Item1 { get; private set; }

    /// <summary>
    /// 魂师项2
    /// </summary>
    public HeroChangeItem Item2 { get; private set; }

    /// <summary>
    /// 魂师项3
    /// </summary>
    public HeroChangeItem Item3 { get; private set; }

    /// <summary>
    /// 魂师项4
    /// </summary>
    public HeroChangeItem Item4 { get; private set; }

    /// <summary>
    /// 魂师项5
    /// </summary>
    public HeroChangeItem Item5 { get; private set; }

    /// <summary>
    /// Backing store for the team power text; RefreshHero writes it as an already formatted
    /// localized string, not as a number.
    /// </summary>
    private readonly Property<string> _privateTeamFightValProperty = new Property<string>();
    /// <summary>
    /// 队伍战斗力显示
    /// </summary>
    public Property<string> TeamFightValProperty
    {
        get { return _privateTeamFightValProperty; }
    }
    /// <summary>
    /// 队伍战斗力显示
    /// </summary>
    public string TeamFightVal
    {
        get { return TeamFightValProperty.GetValue(); }
        set { TeamFightValProperty.SetValue(value); }
    }
}
/// <summary>
/// One team slot; position and hid are plain fields the page reads back on clicks, while the
/// Property and Collection members are what the view binds to.
/// </summary>
public class HeroChangeItem : Context
{
    /// <summary>
    /// 位置。1,2,3,4,5
    /// </summary>
    public int position;
    /// <summary>
    /// 英雄id
    /// </summary>
    public string hid;
    private readonly Property<string> _privateHeroNameProperty = new Property<string>();
    /// <summary>
    /// 魂师名称
    /// </summary>
    public Property<string> HeroNameProperty
    {
        get { return _privateHeroNameProperty; }
    }
    /// <summary>
    /// 魂师名称
    /// </summary>
    public string HeroName
    {
        get { return HeroNameProperty.GetValue(); }
        set { HeroNameProperty.SetValue(value); }
    }
    private readonly Collection<StarItemCtx> _privateHeroStarCollection = new Collection<StarItemCtx>(false);
    /// <summary>
    /// 星阶
    /// </summary>
    public Collection<StarItemCtx> HeroStarCollection
    {
        get { return _privateHeroStarCollection; }
    }
    private readonly Property<int> _privateHeroLvProperty = new Property<int>();
    /// <summary>
    /// 魂师等级
    /// </summary>
    public Property<int> HeroLvProperty
    {
        get { return _privateHeroLvProperty; }
    }
    /// <summary>
    /// 魂师等级
    /// </summary>
    public int HeroLv
    {
        get { return HeroLvProperty.GetValue(); }
        set { HeroLvProperty.SetValue(value); }
    }
    /// <summary>
    /// True when RefreshHero found no hero at this position; OnClickBottom places a new hero into
    /// the first slot where this is true.
    /// </summary>
    private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();
    /// <summary>
    /// 是不是空的
    /// </summary>
    public Property<bool> IsEmptyProperty
    {
        get { return _privateIsEmptyProperty; }
    }
    /// <summary>
    /// 是不是空的
    /// </summary>
    public bool IsEmpty
    {
        get { return IsEmptyProperty.GetValue(); }
        set { IsEmptyProperty.SetValue(value); }
    }
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    /// <summary>
    /// 魂师战力
    /// </summary>
    public Property<string> FightValProperty
    {
        get { return _privateFightValProperty; }
    }
    /// <summary>
    /// 魂师战力
    /// </summary>
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }
    private readonly Property<string> _privateHeroModelProperty = new Property<string>();
    /// <summary>
    /// 魂师模型
    /// </summary>
    public Property<string> HeroModelProperty
    {
        get { return _privateHeroModelProperty; }
    }
    /// <summary>
    /// 魂师模型
    /// </summary>
    public string HeroModel
    {
        get { return HeroModelProperty.GetValue(); }
        set { HeroModelProperty.SetValue(value); }
    }
    private readonly Property<string> _privateCareerIconProperty = new Property<string>();
    /// <summary>
    /// 魂师职业
    /// </summary>
    public Property<string> CareerIconProperty
    {
        get { return _privateCareerIconProperty; }
    }
    /// <summary>
    /// 魂师职业
    /// </summary>
    public string CareerIcon
    {
        get { return CareerIconProperty.GetValue(); }
        set { CareerIconProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsMainHeroProperty = new Property<bool>();
    /// <summary>
    /// 是否主力位
    /// </summary>
    public Property<bool> IsMainHeroProperty
    {
        get { return _privateIsMainHeroProperty; }
    }
    /// <summary>
    /// 是否主力位
    /// </summary>
    public bool IsMainHero
    {
        get { return IsMainHeroProperty.GetValue(); }
        set { IsMainHeroProperty.SetValue(value); }
    }
    /// <summary>
    /// Unlock hint text, written by RefreshHero only while an empty assist slot is still closed.
    /// </summary>
    private readonly Property<string> _privateHeroNeedLvProperty = new Property<string>();
    /// <summary>
    /// 锁住魂师位置需要的等级
    /// </summary>
    public Property<string> HeroNeedLvProperty
    {
        get { return _privateHeroNeedLvProperty; }
    }
    /// <summary>
    /// 锁住魂师位置需要的等级
    /// </summary>
    public string HeroNeedLv
    {
        get { return HeroNeedLvProperty.GetValue(); }
        set { HeroNeedLvProperty.SetValue(value); }
    }
    /// <summary>
    /// True means the slot is open: RefreshHero sets it true for every empty slot 1 to 3, by
    /// mission win for slot 4 and by user level for slot 5, and false while an assist slot is still
    /// closed.
    /// </summary>
    private readonly Property<bool> _privateIsLockHeroPositionProperty = new Property<bool>();
    /// <summary>
    /// 是不是解锁了该位置
    /// </summary>
    public Property<bool> IsLockHeroPositionProperty
    {
        get { return _privateIsLockHeroPositionProperty; }
    }
    /// <summary>
    /// 是不是解锁了该位置
    /// </summary>
    public bool IsLockHeroPosition
    {
        get { return IsLockHeroPositionProperty.GetValue(); }
        set { IsLockHeroPositionProperty.SetValue(value); }
    }

    /// <summary>
    /// Forwards the press to the registered page together with this slot, so the page knows which
    /// hid to take down.
    /// </summary>
    public void OnClickDown()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageHeroChange.OnClickDown(this);
    }

    /// <summary>
    /// Forwards the press to the registered page with this slot; the page ignores it when the
    /// slot's hid is empty.
    /// </summary>
    public void OnClickHero()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageHeroChange.OnClickHero(this);
    }
}
/// <summary>
/// 魂师更换页面
/// </summary>
public class PageHeroChange : TweenPage
{
    /// <summary>
    /// 显示魂师模型的位置
    /// </summary>
    public Transform[] positions;
    /// <summary>
    /// 魂师更换页面context
    /// </summary>
    PageHeroChangeContext pageHeroChangeCtx;

    /// <summary>
    /// 队伍类型，参照 PosType
    /// </summary>
    public PosType posType;

    /// <summary>
    /// 魂师ID和模型对应
    /// </summary>
    public Dictionary<int, GameObject> models = new Dictionary<int, GameObject>();

    /// <summary>
    /// 是不是允许点击底部
    /// </summary>
    bool isCanClickBottom = true;

    /// <summary>
    /// Registers this page and takes the shared context from MainPageMgr so the slot items' click
    /// forwarding can reach it, and subscribes OnClickBottom to the "OnClickBottom" message, which
    /// stays subscribed until OnDestroy removes it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoSingleton<MainPageMgr>.instance.Context.pageHeroChange = this;
        pageHeroChangeCtx = MonoSingleton<MainPageMgr>.instance.Context.pageHeroChangeCtx;

        Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
    }

    /// <summary>
    /// Seeds keys 1 to 3 with no model; Dictionary.Add throws on an existing key, so these keys
    /// must not already be present when this runs.
    /// </summary>
    private void Start()
    {
        models.Add(1, null);
        models.Add(2, null);
        models.Add(3, null);
    }

    /// <summary>
    /// Re-enables bottom clicks, shows the bottom page with this team's posType and its team
    /// checks, then clears the main slot models before RefreshHero fills every slot again.
    /// </summary>
    protected override void OnPreBringIn()
    {
        Debuger.Log("OnPreBringIn");
        base.OnPreBringIn();

        isCanClickBottom = true;

        MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, posType);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, posType.ToString(), 2);

        // Runs before RefreshHero so slots 1 to 3 start from an empty model name; RefreshHero then
        // writes the current model, or null for an empty slot.
        ResetHeroRotation();
        RefreshHero();
    }

    /// <summary>
    /// Blocks further bottom clicks while leaving, persists the lineup through SaveTeam, restores
    /// the bottom page to PosType.pos, and only then broadcasts "ChangeLobbyHero" and
    /// "ChangeHeroTeam" with this posType, so listeners run after the team is saved.
    /// </summary>
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();

        isCanClickBottom = false;

        DataSingleton<UserRolesMgr>.instance.SaveTeam(posType);

        MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.pos);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(false, UserRolesKey.pos, 2);

        Messenger.Broadcast("ChangeLobbyHero");
        Messenger<PosType>.Broadcast("ChangeHeroTeam", posType);
    }

    /// <summary>
    /// Runs when a page above this one closes, for example after OnClickHero turned bottom clicks
    /// off and opened the hero page; clicks are turned back on, and if the bottom page is no longer
    /// shown the whole bring-in sequence runs again to restore it and refresh the slots.
    /// </summary>
    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        isCanClickBottom = true;

        if (!MonoSingleton<MainPageMgr>.instance.IsShowPageBottom())
        {
            OnPreBringIn();
        }
    }

    /// <summary>
    /// 重置魂师模型的旋转角度
    /// </summary>
    void ResetHeroRotation()
    {
        // Only the three main slots are cleared here; slots 4 and 5 keep their model until
        // RefreshHero overwrites it.
        pageHeroChangeCtx.Item1.HeroModel = string.Empty;
        pageHeroChangeCtx.Item2.HeroModel = string.Empty;
        pageHeroChangeCtx.Item3.HeroModel = string.Empty;
    }
    /// <summary>
    /// 刷新魂师信息
    /// </summary>
    public void RefreshHero()
    {
        // Rebuilds everything the page shows from stored data and is called after every lineup
        // change; it first re-shows the team checks and sets the team power text for posType.
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowTeamChecks(true, posType.ToString(), 2);

        pageHeroChangeCtx.TeamFightVal = DataSingleton<LocalizationMgr>.instance.GetValue("队伍战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(posType));

        // Each iteration looks up the hid stored at position i and that hero's cid; an empty cid
        // is what marks the slot as empty, whatever hid returned.
        for (int i = 1; i <= 5; i++)
        {
            string hid = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id + "", posType);
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid + "");//英雄ID

            // Picks the slot item by position; i only runs from 1 to 5, so every value is matched
            // and the item is never left null.
            HeroChangeItem heroChangeItem = null;
            if (i == 1)
            {
                heroChangeItem = pageHeroChangeCtx.Item1;
                heroChangeItem.IsMainHero = true;
            }
            else if (i == 2)
            {
                heroChangeItem = pageHeroChangeCtx.Item2;
                heroChangeItem.IsMainHero = true;
            }
            else if (i == 3)
            {
                heroChangeItem = pageHeroChangeCtx.Item3;
                heroChangeItem.IsMainHero = true;
            }
            else if (i == 4)
            {
                heroChangeItem = pageHeroChangeCtx.Item4;
                heroChangeItem.IsMainHero = false;
            }
            else if (i == 5)
            {
                heroChangeItem = pageHeroChangeCtx.Item5;
                heroChangeItem.IsMainHero = false;
            }

            heroChangeItem.position = i;

            // The full stored record for this position; its exp and starlv entries are read only
            // when the slot is filled.
            Dictionary<string, string> dic = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(i, posType);
            if (!string.IsNullOrEmpty(cid))
            {
                /* 队伍中有这个位置有英雄 */
                heroChangeItem.IsEmpty = false; //不是空的
                heroChangeItem.hid = hid;
                string _exp = dic[UserRolesKey.exp.ToString()];
                // Level defaults to 1 when the exp entry is empty; otherwise ExpMgr converts the
                // exp total into a level, which is then parsed back to an int for HeroLv.
                string lv = "1";
                if (!string.IsNullOrEmpty(_exp))
                {
                    lv = DataSingleton<ExpMgr>.instance.GetHeroLevel(int.Parse(_exp)).ToString();
                }
                heroChangeItem.HeroLv = int.Parse(lv);//等级
                heroChangeItem.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetFightVal(hid, false, string.Empty, false));//战斗力

                string starlv = dic[UserRolesKey.starlv.ToString()];
                string heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name + "");//hid对应的英雄ID，然后通过英雄ID，就是cid，从role表中拿到英雄的名称
                // The displayed name is the role-table name passed through Tools.GetColorHeroName
                // together with the parsed star level.
                heroChangeItem.HeroName = Tools.GetColorHeroName(int.Parse(starlv), heroName);//名字

                // The model comes from the skin manager keyed by the owned hero's hid, not by cid.
                string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, false);
                heroChangeItem.HeroModel = model; //模型
                // The icon name is the fixed prefix followed by the role's career value, e.g. a
                // career value of 2 gives "profession_02".
                heroChangeItem.CareerIcon = "profession_0" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career + "");//职业
            }
            else
            {
                /* 队伍中的这个位置没有英雄 */
                heroChangeItem.hid = null;
                // Every shown value is cleared because the same item objects are reused on each
                // refresh; without this a hero just taken down would keep its name, level, power
                // and model in the slot.
                heroChangeItem.IsEmpty = true;
                heroChangeItem.HeroName = string.Empty;
                heroChangeItem.HeroLv = 0;
                heroChangeItem.FightVal = string.Empty;
                heroChangeItem.HeroModel = null;

                // Empty main slots are always open.
                if (i == 1 || i == 2 || i == 3)
                {
                    heroChangeItem.IsLockHeroPosition = true;
                }
                else
                {
                    // The user level is computed for both assist slots, but only slot 5 compares
                    // against it.
                    string userExp = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + "");
                    int lv = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(userExp));
                    int needLv = 0;
                    if (i == 4)
                    {
                        // Slot 4 opens when the mission whose id is the strikePos1OpenLv constant
                        // has been won; here the constant is used as a mission id, not compared
                        // with the user level.
                        needLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
                        UserMissionInfo userMission = DataSingleton<UserMgr>.instance.GetMissionInfo(needLv + "");
                        heroChangeItem.IsLockHeroPosition = userMission.hasWin;
                        if (!heroChangeItem.IsLockHeroPosition)
                        {
                            heroChangeItem.HeroNeedLv = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
                        }
                    }
                    else if (i == 5)
                    {
                        needLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
                        // Slot 5 opens by user level, e.g. with strikePos2OpenLv 20 a level-19
                        // user gets a closed slot and the level hint filled with 20, while a
                        // level-20 user gets an open slot.
                        if (lv >= needLv)
                        {
                            heroChangeItem.IsLockHeroPosition = true;
                        }
                        else
                        {
                            heroChangeItem.IsLockHeroPosition = false;
                            heroChangeItem.HeroNeedLv = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", needLv.ToString());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击底部框，此回调包括 HeroChnage界面的阵容更换底图的点击，以及 HeroBag中英雄的点击
    /// </summary>
    /// <param name="hid">英雄的ID，hid</param>
    public void OnClickBottom(string hid)
    {
        // Both guards must pass: the page has to be the front page and bottom clicks must be
        // enabled; OnClickHero and OnPreBringOut turn them off, so clicks made while the hero page
        // is open or this page is leaving do nothing.
        if (!IsFrontPage)
        {
            return;
        }

        if (!isCanClickBottom)
        {
            return;
        }

        # region 如果英雄已死亡
        // Only for the hunt team: a hero whose stored huntHpRate parses to 0 or below is refused
        // with a message box before any team lookup.
        if (posType == PosType.huntPos)//搜寻魂兽点击不能点死亡的英雄
        {
            float hp = float.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.huntHpRate.ToString()));
            if (hp <= 0)
            {
                MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("已死亡的英雄不能上阵"), null, "确定", true, true);
                return;
            }
        }
        #endregion

        // The hero's stored value under this team's key is compared with "0", which means not in
        // the team; any other value, e.g. "2", takes the remove branch, so clicking a hero already
        // in the team takes it out.
        string teamPos = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, posType.ToString());
        if (teamPos != "0")//在正式队伍里，点击英雄要下阵
        {
            DataSingleton<UserRolesMgr>.instance.DownHero(hid, posType);
            MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(false);
            MonoSingleton<MainPageMgr>.instance.Context.pageHeroChange.RefreshHero();
        }
        else//在英雄列表点不在正式队伍里的魂师
        {
            // isSuccess becomes true when a hero was placed and also when a closed assist slot
            // stopped the search, so the "full" tip only appears when no slot is empty.
            bool isSuccess = false;//是不是成功上阵
            int i = 1;
            // Walks the slots in the order the context constructor added them and stops at the
            // first empty one; i counts along with the loop and equals item.position, which
            // RefreshHero set from the same 1 to 5 order.
            foreach (HeroChangeItem item in pageHeroChangeCtx.Items)
            {
                if (item.IsEmpty)
                {
                    # region 如果是援助位，则判断是否满足条件
                    // An empty assist slot is checked again because IsEmpty alone does not say
                    // whether it is open; if it is closed a tip is shown and nothing is placed,
                    // even when a later slot is also empty, e.g. slots 1 to 3 full, slot 4 empty
                    // and its mission not won gives the first-assist tip.
                    if (item.position == 4 || item.position == 5)
                    {
                        string userExp = DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + "");
                        int lv = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(userExp));
                        int needLv = 0;
                        if (i == 4)
                        {
                            needLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
                            UserMissionInfo userMission = DataSingleton<UserMgr>.instance.GetMissionInfo(needLv + "");
                            if (!userMission.hasWin)
                            {
                                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("通关第一章解锁第一个援助位！"));
                                isSuccess = true;
                                break;
                            }
                        }
                        else if (i == 5)
                        {
                            needLv = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
                            if (lv < needLv)
                            {
                                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("战队{0}级解锁第二个援助位！", needLv.ToString()));
                                isSuccess = true;
                                break;
                            }
                        }

                    }
                    #endregion

                    // UpHero stores the hero at position i, then the bottom page and this page are
                    // refreshed so the next click sees the new IsEmpty values.
                    DataSingleton<UserRolesMgr>.instance.UpHero(hid, i, posType);
                    MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(false);
                    MonoSingleton<MainPageMgr>.instance.Context.pageHeroChange.RefreshHero();
                    isSuccess = true;
                    break;
                }
                i++;
            }
            if (!isSuccess)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("位置已满！无法上阵更多英雄了~"));
            }
        }
    }

    /// <summary>
    /// 点击了英雄更换位置上方的下阵按钮
    /// </summary>
    public void OnClickDown(HeroChangeItem heroChangeItem)
    {
        // Takes the slot's hero down and refreshes both pages; the slot carries only the hid that
        // RefreshHero stored, which is null for an empty slot.
        DataSingleton<UserRolesMgr>.instance.DownHero(heroChangeItem.hid, posType);

        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(false);
        MonoSingleton<MainPageMgr>.instance.Context.pageHeroChange.RefreshHero();
    }

    /// <summary>
    /// 点击了英雄头像
    /// </summary>
    public void OnClickHero(HeroChangeItem heroChangeItem)
    {
        // Empty slots have a null hid, so clicks on them do nothing.
        if (string.IsNullOrEmpty(heroChangeItem.hid))
        {
            return;
        }

        // Bottom clicks stay off while the hero page is open, and the team is saved before that
        // page is opened for this hid; OnCloseHigherPage turns clicks back on.
        isCanClickBottom = false;

        DataSingleton<UserRolesMgr>.instance.SaveTeam(posType);
        MonoSingleton<MainPageMgr>.instance.BringHeroPage(true, 0, heroChangeItem.hid);
    }

    public override void OnClickBack()
    {
                // Leaving requires at least one hero among main positions 1 to 3, counted from the
                // stored team; assist slots do not count, e.g. a team with only slot 4 filled is
                // refused with a tip and the page stays open.
                int mainHeroCount = 0;
                for (int i = 1; i <= 3; i++)
                {
                    string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(i,posType.ToString(), false);
                    if (!string.IsNullOrEmpty(hid))
                    {
                        mainHeroCount++;
                    }
                }
                if (mainHeroCount < 1)
                {
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("主力队伍至少需要一个英雄在队伍中"));
                    return;
                }
                // With at least one main hero the page is closed through MainPageMgr, restoring
                // PosType.pos.
                MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(false, PosType.pos);
    }
}
