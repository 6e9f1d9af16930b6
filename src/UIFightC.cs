/*
 * Holds the state of the fight screen that can be bound to widgets, plus the handlers its buttons
 * call. UIFightContext derives from EZData's Context and exposes each value twice: as a plain
 * property and as the Property<T> object behind it, so data bindings and game code share one
 * value. Counts, timers and icon names are stored as strings ready for display. The constructor
 * takes the owning UI_Fight, which the gather and speed-up handlers use to reach its Context and
 * AddRateEffect. Those handlers flip state kept in LevelManager and PlayerPrefs and announce each
 * change through Messenger broadcasts, while the three team-skill handlers map a button slot to a
 * learned skill id and release it at most once; UIFightTeamHead is the small context for one entry
 * in the head collections.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

// 竞技场Context
public class UIFightContext : Context
{
    /// <summary>
    /// Resolved through LocalizationMgr once, when the context is built, so a later language change
    /// does not reach this text. Every missing-team-skill tip shown by this class uses this same
    /// string.
    /// </summary>
    string TeamSkillTip = DataSingleton<LocalizationMgr>.instance.GetValue("需学习潜能中队伍技能分支！");

    public string VipLevelTip = "need_corps_20_level";                     // vip等级不足
    /// <summary>
    /// Owning fight UI, set only by the constructor. GatherPlayer writes GatherIcon through its
    /// Context and OnClickAddRate switches its AddRateEffect on and off, so both handlers need this
    /// set.
    /// </summary>
    private UI_Fight ui_Fight;                          //UI_Fight的引用	
    /// <summary>
    /// Team skill ids for the player's three skill icons, kept as text. The PlayerTeamSkill
    /// handlers choose one by the icon GameObject's name and pass it to int.Parse. A set value must
    /// therefore be a whole number, while null or empty means no skill is learned there and
    /// produces the tip instead.
    /// </summary>
    public string PTeamSKillIndex1;
    public string PTeamSKillIndex2;
    public string PTeamSKillIndex3;
    public string MTeamSkillIndex1;
    public string MTeamSkillIndex2;
    public string MTeamSkillIndex3;
    public GameObject PTeamSkillGo1;
    public GameObject PTeamSkillGo2;
    public GameObject PTeamSkillGo3;
    public GameObject MTeamSkillGo1;
    public GameObject MTeamSkillGo2;
    public GameObject MTeamSkillGo3;
    public UIPlayTween rightSummonPT;

    private static Dictionary<string, int> MRechargeAwakeInfo;
    private static Dictionary<string, int> ERechargeAwakeInfo;
    private static Dictionary<string, int> WillEffectIndex;


    /// <summary>
    /// Creates all ten avatar contexts and all six summon infos up front, so any binding or caller
    /// that reads them gets an object rather than null; the public setters still allow replacing
    /// them later.
    /// </summary>
    public UIFightContext(UI_Fight _ui_fight) //构造函数
    {
        ui_Fight = _ui_fight;

        avatarInfo1 = new AvatarContext();
        avatarInfo2 = new AvatarContext();
        avatarInfo3 = new AvatarContext();
        avatarInfo4 = new AvatarContext();
        avatarInfo5 = new AvatarContext();
        avatarInfoEnemy1 = new AvatarContext();
        avatarInfoEnemy2 = new AvatarContext();
        avatarInfoEnemy3 = new AvatarContext();
        avatarInfoEnemy4 = new AvatarContext();
        avatarInfoEnemy5 = new AvatarContext();
        PlayerSUI1 = new SummonUIInfor();
        PlayerSUI2 = new SummonUIInfor();
        PlayerSUI3 = new SummonUIInfor();
        MonsterSUI1 = new SummonUIInfor();
        MonsterSUI2 = new SummonUIInfor();
        MonsterSUI3 = new SummonUIInfor();
    }


    // 辅助英雄头像列表
    public Collection<HeroIconBaseModel> AssistHeroIconLists
    {
        get
        {
            return _privateAssistHeroIconLists;
        }
    }

    /// <summary>
    /// Readonly and created once, so callers change this collection's contents but never the
    /// collection itself, and anything holding a reference to it keeps seeing the current items.
    /// </summary>
    private readonly Collection<HeroIconBaseModel> _privateAssistHeroIconLists = new Collection<HeroIconBaseModel>(false);

    // 是否显示辅助英雄bg
    public bool IsShowAssistHeroBg
    {
        get
        {
            return IsShowAssistHeroBgProperty.GetValue();
        }
        set
        {
            IsShowAssistHeroBgProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Returns the same readonly instance the IsShowAssistHeroBg accessor reads and writes, so a
    /// value set through either route is seen by the other. Every property pair below follows this
    /// plain-accessor plus Property-object pattern.
    /// </summary>
    public Property<bool> IsShowAssistHeroBgProperty
    {
        get
        {
            return _privateIsShowAssistHeroBgProperty;
        }
    }

    /// <summary>
    /// Readonly, so the Property object, and any binding attached to it, stays the same for the
    /// life of the context; only the value it holds changes.
    /// </summary>
    private readonly Property<bool> _privateIsShowAssistHeroBgProperty = new Property<bool>();

    // 是否锁定蓝图1
    public bool Lock1
    {
        get
        {
            return Lock1Property.GetValue();
        }
        set
        {
            Lock1Property.SetValue(value);
        }
    }

    /// <summary>
    /// Lock1 and Lock2 are independent flags; nothing in this class sets one from the other, so
    /// callers update each blueprint lock separately.
    /// </summary>
    public Property<bool> Lock1Property
    {
        get
        {
            return _privateLock1Property;
        }
    }

    private readonly Property<bool> _privateLock1Property = new Property<bool>();

    // 是否锁定蓝图2
    public bool Lock2
    {
        get
        {
            return Lock2Property.GetValue();
        }
        set
        {
            Lock2Property.SetValue(value);
        }
    }

    public Property<bool> Lock2Property
    {
        get
        {
            return _privateLock2Property;
        }
    }

    private readonly Property<bool> _privateLock2Property = new Property<bool>();

    // ShowTeachGuild
    public bool ShowTeachGuild
    {
        get
        {
            return ShowTeachGuildProperty.GetValue();
        }
        set
        {
            ShowTeachGuildProperty.SetValue(value);
        }
    }

    public Property<bool> ShowTeachGuildProperty
    {
        get
        {
            return _privateShowTeachGuildProperty;
        }
    }

    private readonly Property<bool> _privateShowTeachGuildProperty = new Property<bool>();

    // 城主击杀
    public string ChengzhuKill
    {
        get
        {
            return ChengzhuKillProperty.GetValue();
        }
        set
        {
            ChengzhuKillProperty.SetValue(value);
        }
    }

    /// <summary>
    /// This kill count and the ones that follow (LianmengKill, Maxkill, CKill, CurrentKill,
    /// PlayerDieNumber) are strings, so callers turn numbers into text before setting them and must
    /// parse them if they need arithmetic.
    /// </summary>
    public Property<string> ChengzhuKillProperty
    {
        get
        {
            return _privateChengzhuKillProperty;
        }
    }

    private readonly Property<string> _privateChengzhuKillProperty = new Property<string>();

    // 联盟击杀
    public string LianmengKill
    {
        get
        {
            return LianmengKillProperty.GetValue();
        }
        set
        {
            LianmengKillProperty.SetValue(value);
        }
    }

    public Property<string> LianmengKillProperty
    {
        get
        {
            return _privateLianmengKillProperty;
        }
    }

    private readonly Property<string> _privateLianmengKillProperty = new Property<string>();

    // 公会战剩余时间
    public string GuildTime
    {
        get
        {
            return GuildTimeProperty.GetValue();
        }
        set
        {
            GuildTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Remaining guild war time is stored as display text; the caller formats it and refreshes it
    /// as time passes, since nothing here counts down.
    /// </summary>
    public Property<string> GuildTimeProperty
    {
        get
        {
            return _privateGuildTimeProperty;
        }
    }

    private readonly Property<string> _privateGuildTimeProperty = new Property<string>();

    // 最大击杀数
    public string Maxkill
    {
        get
        {
            return MaxkillProperty.GetValue();
        }
        set
        {
            MaxkillProperty.SetValue(value);
        }
    }

    public Property<string> MaxkillProperty
    {
        get
        {
            return _privateMaxkillProperty;
        }
    }

    private readonly Property<string> _privateMaxkillProperty = new Property<string>();

    // 单挑击杀
    public string CKill
    {
        get
        {
            return CKillProperty.GetValue();
        }
        set
        {
            CKillProperty.SetValue(value);
        }
    }

    public Property<string> CKillProperty
    {
        get
        {
            return _privateCKillProperty;
        }
    }

    private readonly Property<string> _privateCKillProperty = new Property<string>();

    // 当前击杀
    public string CurrentKill
    {
        get
        {
            return CurrentKillProperty.GetValue();
        }
        set
        {
            CurrentKillProperty.SetValue(value);
        }
    }

    public Property<string> CurrentKillProperty
    {
        get
        {
            return _privateCurrentKillProperty;
        }
    }

    private readonly Property<string> _privateCurrentKillProperty = new Property<string>();

    // 是否显示连杀
    public bool ShowLianSha
    {
        get
        {
            return ShowLianShaProperty.GetValue();
        }
        set
        {
            ShowLianShaProperty.SetValue(value);
        }
    }

    /// <summary>
    /// A plain flag; it does not check CurrentKill or any other count, so whoever updates the kills
    /// also decides when the streak display appears.
    /// </summary>
    public Property<bool> ShowLianShaProperty
    {
        get
        {
            return _privateShowLianShaProperty;
        }
    }

    private readonly Property<bool> _privateShowLianShaProperty = new Property<bool>();

    // 玩家死亡数
    public string PlayerDieNumber
    {
        get
        {
            return PlayerDieNumberProperty.GetValue();
        }
        set
        {
            PlayerDieNumberProperty.SetValue(value);
        }
    }

    public Property<string> PlayerDieNumberProperty
    {
        get
        {
            return _privatePlayerDieNumberProperty;
        }
    }

    private readonly Property<string> _privatePlayerDieNumberProperty = new Property<string>();

    //  镜像图标
    public string LXIcon
    {
        get
        {
            return LXIconProperty.GetValue();
        }
        set
        {
            LXIconProperty.SetValue(value);
        }
    }

    public Property<string> LXIconProperty
    {
        get
        {
            return _privateLXIconProperty;
        }
    }

    private readonly Property<string> _privateLXIconProperty = new Property<string>();

    // 聚集图标
    public string GatherIcon
    {
        get
        {
            return GatherIconProperty.GetValue();
        }
        set
        {
            GatherIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Holds an icon name that GatherPlayer switches between button_together, when gathering is
    /// off, and button_together_open, when it is on.
    /// </summary>
    public Property<string> GatherIconProperty
    {
        get
        {
            return _privateGatherIconProperty;
        }
    }

    private readonly Property<string> _privateGatherIconProperty = new Property<string>();

    // 加速图标
    public string AddRate
    {
        get
        {
            return AddRateProperty.GetValue();
        }
        set
        {
            AddRateProperty.SetValue(value);
        }
    }

    /// <summary>
    /// OnClickAddRate sets this to button_speed_open when speed-up turns on and button_speed when
    /// it turns off. Nothing in this class sets it at start, so its first value comes from the
    /// caller.
    /// </summary>
    public Property<string> AddRateProperty
    {
        get
        {
            return _privateAddRateProperty;
        }
    }

    private readonly Property<string> _privateAddRateProperty = new Property<string>();

    // 我方队徽图标
    public string LeftTeamIcon
    {
        get
        {
            return LeftTeamIconProperty.GetValue();
        }
        set
        {
            LeftTeamIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Left and right icons and names are stored separately per side, so swapping sides means
    /// setting all four values.
    /// </summary>
    public Property<string> LeftTeamIconProperty
    {
        get
        {
            return _privateLeftTeamIconProperty;
        }
    }

    private readonly Property<string> _privateLeftTeamIconProperty = new Property<string>();

    // 敌方队徽图标
    public string RightTeamIcon
    {
        get
        {
            return RightTeamIconProperty.GetValue();
        }
        set
        {
            RightTeamIconProperty.SetValue(value);
        }
    }

    public Property<string> RightTeamIconProperty
    {
        get
        {
            return _privateRightTeamIconProperty;
        }
    }

    private readonly Property<string> _privateRightTeamIconProperty = new Property<string>();

    // MyTeamName
    public string LeftTeamName
    {
        get
        {
            return LeftTeamNameProperty.GetValue();
        }
        set
        {
            LeftTeamNameProperty.SetValue(value);
        }
    }

    public Property<string> LeftTeamNameProperty
    {
        get
        {
            return _privateLeftTeamNameProperty;
        }
    }

    private readonly Property<string> _privateLeftTeamNameProperty = new Property<string>();

    // PlayerTeamName
    public string RightTeamName
    {
        get
        {
            return RightTeamNameProperty.GetValue();
        }
        set
        {
            RightTeamNameProperty.SetValue(value);
        }
    }

    public Property<string> RightTeamNameProperty
    {
        get
        {
            return _privateRightTeamNameProperty;
        }
    }

    private readonly Property<string> _privateRightTeamNameProperty = new Property<string>();

    //lock_A
    public string SuperHeroAIcon
    {
        get
        {
            return SuperHeroAIconProperty.GetValue();
        }
        set
        {
            SuperHeroAIconProperty.SetValue(value);
        }
    }

    public Property<string> SuperHeroAIconProperty
    {
        get
        {
            return _privateSuperHeroAIconProperty;
        }
    }

    private readonly Property<string> _privateSuperHeroAIconProperty = new Property<string>();

    //lock_B
    public string SuperHeroBIcon
    {
        get
        {
            return SuperHeroBIconProperty.GetValue();
        }
        set
        {
            SuperHeroBIconProperty.SetValue(value);
        }
    }

    public Property<string> SuperHeroBIconProperty
    {
        get
        {
            return _privateSuperHeroBIconProperty;
        }
    }

    private readonly Property<string> _privateSuperHeroBIconProperty = new Property<string>();

    // SuperHeroT颜色
    public Color SuperHeroTColor
    {
        get
        {
            return SuperHeroTColorProperty.GetValue();
        }
        set
        {
            SuperHeroTColorProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Color is a struct, so a caller cannot change one channel in place; it reads the value,
    /// changes the copy and sets it back through SuperHeroTColor.
    /// </summary>
    public Property<Color> SuperHeroTColorProperty
    {
        get
        {
            return _privateSuperHeroTColorProperty;
        }
    }

    private readonly Property<Color> _privateSuperHeroTColorProperty = new Property<Color>();

    /// <summary>
    /// Five avatar slots per side. The constructor fills every one, so code that picks a slot by
    /// number can rely on a non-null object unless a caller assigns null later.
    /// </summary>
    public AvatarContext avatarInfo1 { get; set; }
    public AvatarContext avatarInfo2 { get; set; }
    public AvatarContext avatarInfo3 { get; set; }
    public AvatarContext avatarInfo4 { get; set; }
    public AvatarContext avatarInfo5 { get; set; }

    /// <summary>
    /// Three summon info slots per side, created in the constructor like the avatar slots.
    /// </summary>
    public SummonUIInfor PlayerSUI1 { get; set; }
    public SummonUIInfor PlayerSUI2 { get; set; }//增加召唤兽的血量信息显示
    public SummonUIInfor PlayerSUI3 { get; set; }

    public SummonUIInfor MonsterSUI1 { get; set; }
    public SummonUIInfor MonsterSUI2 { get; set; }//增加召唤兽的血量信息显示
    public SummonUIInfor MonsterSUI3 { get; set; }

    public AvatarContext avatarInfoEnemy1 { get; set; }
    public AvatarContext avatarInfoEnemy2 { get; set; }
    public AvatarContext avatarInfoEnemy3 { get; set; }
    public AvatarContext avatarInfoEnemy4 { get; set; }
    public AvatarContext avatarInfoEnemy5 { get; set; }

    // 自动战斗标示
    public bool IsShowAutoFight
    {
        get
        {
            return IsShowAutoFightProperty.GetValue();
        }
        set
        {
            IsShowAutoFightProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Controls only whether the auto-fight marker is shown; the fight mode itself is held in
    /// IsAutoFight, IsHalfAutoFight and IsSelfFight further down.
    /// </summary>
    public Property<bool> IsShowAutoFightProperty
    {
        get
        {
            return _privateIsShowAutoFightProperty;
        }
    }
    private readonly Property<bool> _privateIsShowAutoFightProperty = new Property<bool>();

    // 切换镜头标示
    public bool IsShowChangeCamera
    {
        get
        {
            return IsShowChangeCameraProperty.GetValue();
        }
        set
        {
            IsShowChangeCameraProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowChangeCameraProperty
    {
        get
        {
            return _privateIsShowChangeCameraProperty;
        }
    }
    private readonly Property<bool> _privateIsShowChangeCameraProperty = new Property<bool>();

    // 全死亡遮罩标示
    public bool HerosAllDieBg
    {
        get
        {
            return HerosAllDieBgProperty.GetValue();
        }
        set
        {
            HerosAllDieBgProperty.SetValue(value);
        }
    }
    public Property<bool> HerosAllDieBgProperty
    {
        get
        {
            return _privateHerosAllDieBgProperty;
        }
    }
    private readonly Property<bool> _privateHerosAllDieBgProperty = new Property<bool>();

    // 酒女推荐文本透明度
    public float TipAhpla
    {
        get
        {
            return TipAhplaProperty.GetValue();
        }
        set
        {
            TipAhplaProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Plain float with no clamping here, so the caller picks the range the bound text expects.
    /// </summary>
    public Property<float> TipAhplaProperty
    {
        get
        {
            return _privateTipAhplaProperty;
        }
    }
    private readonly Property<float> _privateTipAhplaProperty = new Property<float>();
    // 地图名字

    public string SceneName
    {
        get
        {
            return SceneNameProperty.GetValue();
        }
        set
        {
            SceneNameProperty.SetValue(value);
        }
    }
    public Property<string> SceneNameProperty
    {
        get
        {
            return _privateSceneNameProperty;
        }
    }
    private readonly Property<string> _privateSceneNameProperty = new Property<string>();

    // isShowSceneName

    public bool isShowSceneName
    {
        get
        {
            return isShowSceneNameProperty.GetValue();
        }
        set
        {
            isShowSceneNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Visibility is kept apart from SceneName, so setting the name alone does not show it.
    /// </summary>
    public Property<bool> isShowSceneNameProperty
    {
        get
        {
            return _privateisShowSceneNameProperty;
        }
    }
    private readonly Property<bool> _privateisShowSceneNameProperty = new Property<bool>();

    // 是否显示聚集按钮
    public bool IsShowGather
    {
        get
        {
            return IsShowGatherProperty.GetValue();
        }
        set
        {
            IsShowGatherProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowGatherProperty
    {
        get
        {
            return _privateIsShowGatherProperty;
        }
    }
    private readonly Property<bool> _privateIsShowGatherProperty = new Property<bool>();

    // 聚集粒子的透明度
    public Color RedColor
    {
        get
        {
            return RedColorProperty.GetValue();
        }
        set
        {
            RedColorProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Gather particle transparency is carried in a whole Color. Because Color is a struct, a
    /// caller changing only alpha reads RedColor, sets a on the copy and assigns it back.
    /// </summary>
    public Property<Color> RedColorProperty
    {
        get
        {
            return _privateRedColorProperty;
        }
    }
    private readonly Property<Color> _privateRedColorProperty = new Property<Color>();

    /// <summary>
    /// 聚集人
    /// </summary>
    public void GatherPlayer()
    {
        // Works as a toggle on the shared LevelManager.IsGather flag, so the branch taken depends
        // on that flag's current value and not on anything stored in this context.
        if (MonoSingleton<LevelManager>.instance.IsGather)
        {
            // The broadcast is sent before IsGather is cleared; the flag, the saved preference and
            // the icon are updated after it.
            Messenger<bool>.Broadcast("GatherPlayers", false);
            MonoSingleton<LevelManager>.instance.IsGather = false;
            // Saved as "0" or "1" under GatherState so the choice survives restarts. Unlike the
            // AddRate key, this key is shared by every account on the device.
            PlayerPrefs.SetString("GatherState", "0");
            ui_Fight.Context.GatherIcon = "button_together";
        }
        else
        {
            Messenger<bool>.Broadcast("GatherPlayers", true);
            MonoSingleton<LevelManager>.instance.IsGather = true;
            PlayerPrefs.SetString("GatherState", "1");

            // Only the turn-on path asks to follow one player; turning gathering off sends no
            // matching message.
            Messenger.Broadcast("FollowOnePlayer");
            ui_Fight.Context.GatherIcon = "button_together_open";
        }
    }

    // 是否显示加速
    public bool IsShowAddRate
    {
        get
        {
            return IsShowAddRateProperty.GetValue();
        }
        set
        {
            IsShowAddRateProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowAddRateProperty
    {
        get
        {
            return _privateIsShowAddRateProperty;
        }
    }
    private readonly Property<bool> _privateIsShowAddRateProperty = new Property<bool>();

    /// <summary>
    /// 加速战斗
    /// </summary>
    public void OnClickAddRate()
    {
        Debug.Log("加速:" + PlayerPrefs.HasKey("AddRate" + DataSingleton<UserMgr>.instance.account));
        // The key is AddRate followed by the account, so each account keeps its own choice on the
        // device; for account abc the key is AddRateabc.
        if (PlayerPrefs.HasKey("AddRate" + DataSingleton<UserMgr>.instance.account) == false) //不包含加速时
        {
            // A missing key counts as off, so the very first click turns speed-up on: it stores
            // "1", shows AddRateEffect, switches the icon and broadcasts true.
            PlayerPrefs.SetString("AddRate" + DataSingleton<UserMgr>.instance.account, "1");
            ui_Fight.AddRateEffect.SetActive(true);
            AddRate = "button_speed_open";
            Messenger<bool>.Broadcast("ChangeAddRate", true);
        }
        else
        {
            // Only an exact "0" counts as off; "1" or any other stored text takes the else branch
            // and switches off. Trace: the first click stores 1, the second stores 0 and hides the
            // effect, and the third stores 1 again.
            if (PlayerPrefs.GetString("AddRate" + DataSingleton<UserMgr>.instance.account) == "0")
            {
                // Unlike the missing-key branch, this one does not call SetActive on
                // AddRateEffect, so the effect keeps whatever state it had.
                PlayerPrefs.SetString("AddRate" + DataSingleton<UserMgr>.instance.account, "1");
                AddRate = "button_speed_open";
                Messenger<bool>.Broadcast("ChangeAddRate", true);
            }
            else
            {
                // Turning off always hides AddRateEffect and broadcasts false, whatever value was
                // stored before.
                PlayerPrefs.SetString("AddRate" + DataSingleton<UserMgr>.instance.account, "0");
                ui_Fight.AddRateEffect.SetActive(false);
                AddRate = "button_speed";
                Messenger<bool>.Broadcast("ChangeAddRate", false);
            }
        }
    }

    // 凑人剩余时间
    public string PvpRemainTime
    {
        get
        {
            return PvpRemainTimeProperty.GetValue();
        }
        set
        {
            PvpRemainTimeProperty.SetValue(value);
        }
    }
    public Property<string> PvpRemainTimeProperty
    {
        get
        {
            return _privatePvpRemainTimeProperty;
        }
    }
    private readonly Property<string> _privatePvpRemainTimeProperty = new Property<string>();

    // 是否显示自动
    public bool IsAutoFight
    {
        get
        {
            return IsAutoFightProperty.GetValue();
        }
        set
        {
            IsAutoFightProperty.SetValue(value);
        }
    }
    /// <summary>
    /// IsAutoFight, IsHalfAutoFight and IsSelfFight are separate flags. Nothing here keeps them
    /// mutually exclusive, so code that switches fight mode must set each one itself.
    /// </summary>
    public Property<bool> IsAutoFightProperty
    {
        get
        {
            return _privateIsAutoFightProperty;
        }
    }
    private readonly Property<bool> _privateIsAutoFightProperty = new Property<bool>();

    // 是否是半自动战斗
    public bool IsHalfAutoFight
    {
        get
        {
            return IsHalfAutoFightProperty.GetValue();
        }
        set
        {
            IsHalfAutoFightProperty.SetValue(value);
        }
    }
    public Property<bool> IsHalfAutoFightProperty
    {
        get
        {
            return _privateIsHalfAutoFightProperty;
        }
    }
    private readonly Property<bool> _privateIsHalfAutoFightProperty = new Property<bool>();

    // 是否是手动战斗
    public bool IsSelfFight
    {
        get
        {
            return IsSelfFightProperty.GetValue();
        }
        set
        {
            IsSelfFightProperty.SetValue(value);
        }
    }
    public Property<bool> IsSelfFightProperty
    {
        get
        {
            return _privateIsSelfFightProperty;
        }
    }
    private readonly Property<bool> _privateIsSelfFightProperty = new Property<bool>();

    // 觉醒进度条
    public bool ShowFirstChain
    {
        get
        {
            return ShowFirstChainProperty.GetValue();
        }
        set
        {
            ShowFirstChainProperty.SetValue(value);
        }
    }
    /// <summary>
    /// ShowFirstChain, ShowSecondChain and ShowThirdChain are independent, so a caller showing the
    /// third stage does not switch on the first two.
    /// </summary>
    public Property<bool> ShowFirstChainProperty
    {
        get
        {
            return _privateShowFirstChainProperty;
        }
    }
    private readonly Property<bool> _privateShowFirstChainProperty = new Property<bool>();

    public bool ShowSecondChain
    {
        get
        {
            return ShowSecondChainProperty.GetValue();
        }
        set
        {
            ShowSecondChainProperty.SetValue(value);
        }
    }
    public Property<bool> ShowSecondChainProperty
    {
        get
        {
            return _privateShowSecondChainProperty;
        }
    }
    private readonly Property<bool> _privateShowSecondChainProperty = new Property<bool>();

    public bool ShowThirdChain
    {
        get
        {
            return ShowThirdChainProperty.GetValue();
        }
        set
        {
            ShowThirdChainProperty.SetValue(value);
        }
    }
    public Property<bool> ShowThirdChainProperty
    {
        get
        {
            return _privateShowThirdChainProperty;
        }
    }
    private readonly Property<bool> _privateShowThirdChainProperty = new Property<bool>();

    // 是否显示多个头像
    public bool IsShowMultipleHead
    {
        get
        {
            return IsShowMultipleHeadProperty.GetValue();
        }
        set
        {
            IsShowMultipleHeadProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowMultipleHeadProperty
    {
        get
        {
            return _privateIsShowMultipleHeadProperty;
        }
    }
    private readonly Property<bool> _privateIsShowMultipleHeadProperty = new Property<bool>();

    // 是否是燃烧战场战斗
    public bool IsShowGodPvpFightHead
    {
        get
        {
            return IsShowGodPvpFightHeadProperty.GetValue();
        }
        set
        {
            IsShowGodPvpFightHeadProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowGodPvpFightHeadProperty
    {
        get
        {
            return _privateIsShowGodPvpFightHeadProperty;
        }
    }
    private readonly Property<bool> _privateIsShowGodPvpFightHeadProperty = new Property<bool>();

    // 敌方是否显示多个头像
    public bool IsShowEnemyMultipleHead
    {
        get
        {
            return IsShowEnemyMultipleHeadProperty.GetValue();
        }
        set
        {
            IsShowEnemyMultipleHeadProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowEnemyMultipleHeadProperty
    {
        get
        {
            return _privateIsShowEnemyMultipleHeadProperty;
        }
    }
    private readonly Property<bool> _privateIsShowEnemyMultipleHeadProperty = new Property<bool>();

    //我方头像集合
    public Collection<UIFightTeamHead> MyHeadCollection
    {
        get
        {
            return _privateMyHeadCollection;
        }
    }
    /// <summary>
    /// Created once and readonly like the enemy collection below. Each item is a UIFightTeamHead,
    /// and callers fill or clear the contents rather than replacing the collection.
    /// </summary>
    private readonly Collection<UIFightTeamHead> _privateMyHeadCollection = new Collection<UIFightTeamHead>(false);

    // 敌方头像集合
    public Collection<UIFightTeamHead> EnemyHeadCollection
    {
        get
        {
            return _privateEnemyHeadCollection;
        }
    }
    private readonly Collection<UIFightTeamHead> _privateEnemyHeadCollection = new Collection<UIFightTeamHead>(false);

    // 我方上场英雄数
    public string MyRemainPlayer
    {
        get
        {
            return MyRemainPlayerProperty.GetValue();
        }
        set
        {
            MyRemainPlayerProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The hero count is a string, so the caller decides its format, for example a single number or
    /// a current/total pair.
    /// </summary>
    public Property<string> MyRemainPlayerProperty
    {
        get
        {
            return _privateMyRemainPlayerProperty;
        }
    }
    private readonly Property<string> _privateMyRemainPlayerProperty = new Property<string>();

    // 敌方上场英雄数
    public string EnemyRemainPlayer
    {
        get
        {
            return EnemyRemainPlayerProperty.GetValue();
        }
        set
        {
            EnemyRemainPlayerProperty.SetValue(value);
        }
    }
    public Property<string> EnemyRemainPlayerProperty
    {
        get
        {
            return _privateEnemyRemainPlayerProperty;
        }
    }
    private readonly Property<string> _privateEnemyRemainPlayerProperty = new Property<string>();

    // 我方第一轮数
    public string MyRound1
    {
        get
        {
            return MyRound1Property.GetValue();
        }
        set
        {
            MyRound1Property.SetValue(value);
        }
    }
    /// <summary>
    /// The three rounds per side are separate string properties, so code updating a round result
    /// picks the property by round number itself.
    /// </summary>
    public Property<string> MyRound1Property
    {
        get
        {
            return _privateMyRound1Property;
        }
    }
    private readonly Property<string> _privateMyRound1Property = new Property<string>();

    // 我方第二轮数
    public string MyRound2
    {
        get
        {
            return MyRound2Property.GetValue();
        }
        set
        {
            MyRound2Property.SetValue(value);
        }
    }
    public Property<string> MyRound2Property
    {
        get
        {
            return _privateMyRound2Property;
        }
    }
    private readonly Property<string> _privateMyRound2Property = new Property<string>();

    // 我方第三轮数
    public string MyRound3
    {
        get
        {
            return MyRound3Property.GetValue();
        }
        set
        {
            MyRound3Property.SetValue(value);
        }
    }
    public Property<string> MyRound3Property
    {
        get
        {
            return _privateMyRound3Property;
        }
    }
    private readonly Property<string> _privateMyRound3Property = new Property<string>();

    // 敌方第一轮数
    public string EnemyRound1
    {
        get
        {
            return EnemyRound1Property.GetValue();
        }
        set
        {
            EnemyRound1Property.SetValue(value);
        }
    }
    public Property<string> EnemyRound1Property
    {
        get
        {
            return _privateEnemyRound1Property;
        }
    }
    private readonly Property<string> _privateEnemyRound1Property = new Property<string>();

    // 敌方第二轮数
    public string EnemyRound2
    {
        get
        {
            return EnemyRound2Property.GetValue();
        }
        set
        {
            EnemyRound2Property.SetValue(value);
        }
    }
    public Property<string> EnemyRound2Property
    {
        get
        {
            return _privateEnemyRound2Property;
        }
    }
    private readonly Property<string> _privateEnemyRound2Property = new Property<string>();

    // 敌方第三轮数
    public string EnemyRound3
    {
        get
        {
            return EnemyRound3Property.GetValue();
        }
        set
        {
            EnemyRound3Property.SetValue(value);
        }
    }
    public Property<string> EnemyRound3Property
    {
        get
        {
            return _privateEnemyRound3Property;
        }
    }
    private readonly Property<string> _privateEnemyRound3Property = new Property<string>();

    // RoundLabel的内容
    public string RoundLabel
    {
        get
        {
            return RoundLabelProperty.GetValue();
        }
        set
        {
            RoundLabelProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Free text for the round display; nothing here builds it from the MyRound or EnemyRound
    /// values.
    /// </summary>
    public Property<string> RoundLabelProperty
    {
        get
        {
            return _privateRoundLabelProperty;
        }
    }
    private readonly Property<string> _privateRoundLabelProperty = new Property<string>();



    /// <summary>
    /// 检查队伍技能
    /// </summary>
    public void NoHaveTeamSkill()
    {
        // Shows the same tip the team skill handlers show for a missing skill; it checks nothing
        // itself before doing so.
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
    }

    /// <summary>
    /// 点击自动战斗按钮
    /// </summary>
    public void ClickAutoFightBtn()
    {
        // Clicks are ignored while an awake effect plays, the same guard the team skill handlers
        // use.
        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
            return;
        // Passes null; what that argument means is decided by SwitchAutoFightState.
        ui_Fight.SwitchAutoFightState(null);
    }

    /// <summary>
    /// 释放队伍技能1
    /// </summary>
    private bool ClickTeamSkill11 = true;
    /// <summary>
    /// ClickTeamSkill11 starts true and turns false after the first successful release request.
    /// This class never sets it back, so slot 1 fires at most once per context.
    /// </summary>
    public void PlayerTeamSkill1()
    {
        if (ClickTeamSkill11 == false)
            return;

        // The game-over and awake-effect guards return silently; a tip is shown only when the slot
        // has no skill.
        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
            return;

        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
            return;

        // Like slots 2 and 3, the first slot requires TSGoList to hold at least one icon. With
        // none, the player has not learned a team skill, so the tip is shown instead.
        if (MonoSingleton<UI_Fight>.instance.TSGoList.Count >= 1)
        {
            // Slot position and skill field are linked by GameObject name, not by list index. If
            // TSGoList[0] is named SkillIconBg3, this button releases PTeamSKillIndex3. A name
            // matching none of the three cases leaves index empty and shows the tip.
            var mTeamGo = MonoSingleton<UI_Fight>.instance.TSGoList[0];
            var index = string.Empty;
            switch (mTeamGo.name)
            {
                case "SkillIconBg1": index = PTeamSKillIndex1; break;
                case "SkillIconBg2": index = PTeamSKillIndex2; break;
                case "SkillIconBg3": index = PTeamSKillIndex3; break;
            }
            // 存在队伍技能
            if (!string.IsNullOrEmpty(index))
            {
                // The release goes ahead only when this call returns false. When it returns true,
                // nothing is shown and ClickTeamSkill11 stays true, so a later click can try
                // again. int.Parse throws on text that is not a whole number.
                if (MonoSingleton<ReleaseSummonSkill>.instance.ReleasedSummonerSkill(int.Parse(index), true) == false) // 是否正在冷却
                {
                    // The first argument is the parsed skill id and the second is the button slot:
                    // 1 here, and 2 and 3 in the other handlers.
                    Tools.PveReleaseTeamSkill(int.Parse(index), 1);
                    // Cleared only after a release was requested, which locks this slot for the
                    // rest of the context's life.
                    ClickTeamSkill11 = false;
                }
            }
            else
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
        }
        else
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
    }

    /// <summary>
    /// 释放队伍技能2
    /// </summary>
    private bool ClickTeamSkill12 = true;
    /// <summary>
    /// Same flow as slot 1, but reads TSGoList[1] and has its own ClickTeamSkill12 flag, so
    /// releasing one slot never locks the others.
    /// </summary>
    public void PlayerTeamSkill2()
    {
        if (ClickTeamSkill12 == false)
            return;

        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
            return;

        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
            return;

        // With only one icon, Count is 1, so this slot shows the tip instead of reading past the
        // end of the list.
        if (MonoSingleton<UI_Fight>.instance.TSGoList.Count >= 2)
        {
            var mTeamGo = MonoSingleton<UI_Fight>.instance.TSGoList[1];
            var index = string.Empty;
            switch (mTeamGo.name)
            {
                case "SkillIconBg1": index = PTeamSKillIndex1; break;
                case "SkillIconBg2": index = PTeamSKillIndex2; break;
                case "SkillIconBg3": index = PTeamSKillIndex3; break;
            }
            // 存在队伍技能
            if (!string.IsNullOrEmpty(index))
            {
                if (MonoSingleton<ReleaseSummonSkill>.instance.ReleasedSummonerSkill(int.Parse(index), true) == false)
                {
                    // Reports slot 2 together with the parsed id; the id itself may come from any
                    // of the three PTeamSKillIndex fields, depending on the icon's name.
                    Tools.PveReleaseTeamSkill(int.Parse(index), 2);
                    ClickTeamSkill12 = false;
                }
            }
            else
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
        }
        else
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
    }

    /// <summary>
    /// 释放队伍技能3
    /// </summary>
    private bool ClickTeamSkill13 = true;
    /// <summary>
    /// Same flow again for slot 3, guarded by its own ClickTeamSkill13 flag.
    /// </summary>
    public void PlayerTeamSkill3()
    {
        if (ClickTeamSkill13 == false)
            return;

        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
            return;

        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
            return;

        // Needs all three icons present, since TSGoList[2] is the third entry; with two or fewer,
        // the tip is shown.
        if (MonoSingleton<UI_Fight>.instance.TSGoList.Count >= 3)
        {
            var mTeamGo = MonoSingleton<UI_Fight>.instance.TSGoList[2];
            var index = string.Empty;
            switch (mTeamGo.name)
            {
                case "SkillIconBg1": index = PTeamSKillIndex1; break;
                case "SkillIconBg2": index = PTeamSKillIndex2; break;
                case "SkillIconBg3": index = PTeamSKillIndex3; break;
            }
            // 存在队伍技能
            if (!string.IsNullOrEmpty(index))
            {
                // As in the other slots, a true result here leaves the flag set, so the player can
                // press again later.
                if (MonoSingleton<ReleaseSummonSkill>.instance.ReleasedSummonerSkill(int.Parse(index), true) == false)
                {
                    Tools.PveReleaseTeamSkill(int.Parse(index), 3);
                    ClickTeamSkill13 = false;
                }
            }
            else
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
        }
        else
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(TeamSkillTip);
    }
}

// 队徽上的然死活的英雄
public class UIFightTeamHead : Context
{
    // 图标
    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// One instance per entry of MyHeadCollection or EnemyHeadCollection in UIFightContext. Icon,
    /// HeroBg and HeroBox are each held as strings and exposed alongside their plain accessors.
    /// </summary>
    public Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }

    /// <summary>
    /// Readonly like the fight context's fields, so a binding attached to IconProperty stays valid
    /// after Icon changes.
    /// </summary>
    private readonly Property<string> _privateIconProperty = new Property<string>();

    // 英雄底色
    public string HeroBg
    {
        get
        {
            return HeroBgProperty.GetValue();
        }
        set
        {
            HeroBgProperty.SetValue(value);
        }
    }

    public Property<string> HeroBgProperty
    {
        get
        {
            return _privateHeroBgProperty;
        }
    }

    /// <summary>
    /// Stored apart from HeroBox, so the caller sets the background and its border separately for
    /// each head.
    /// </summary>
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();

    // 英雄底色边框
    public string HeroBox
    {
        get
        {
            return HeroBoxProperty.GetValue();
        }
        set
        {
            HeroBoxProperty.SetValue(value);
        }
    }

    public Property<string> HeroBoxProperty
    {
        get
        {
            return _privateHeroBoxProperty;
        }
    }

    /// <summary>
    /// The border value changes independently of Icon; swapping a hero's picture does not reset it.
    /// </summary>
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
}
