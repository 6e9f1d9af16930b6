/*
 * Backs the settlement page shown after a stage. It holds bindable values for the page's flags,
 * time, currency counts, reward list and fight values, plus six HeroInforContext and three
 * StarInforContext children built once in the constructor. Its button handlers either leave for
 * MainGUI with a page key stored on GameControl, or try to start a mission through GotoMission.
 * GotoMission runs a fixed chain of checks: activity mode, known id, won prerequisites, player
 * level, power and bag space. Only when all of them pass does ReduceUserPower send request 2011,
 * and each failed check ends the attempt with a log, tip or dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class SettlementExpContext : Context 
{

    bool isReqeust = false;

    #region Binding Property ShowSettlementExpPlane

    private readonly Property<bool> _privateShowSettlementExpPlaneProperty = new Property<bool>();
    public Property<bool> ShowSettlementExpPlaneProperty
    {
        get
        {
            return _privateShowSettlementExpPlaneProperty;
        }
    }
    public bool ShowSettlementExpPlane
    {
        get
        {
            return ShowSettlementExpPlaneProperty.GetValue();
        }
        set
        {
            ShowSettlementExpPlaneProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property StarTop

    private readonly Property<bool> _privateStarTopProperty = new Property<bool>();
    public Property<bool> StarTopProperty
    {
        get
        {
            return _privateStarTopProperty;
        }
    }
    public bool StarTop
    {
        get
        {
            return StarTopProperty.GetValue();
        }
        set
        {
            StarTopProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property ShowRePlay

    private readonly Property<bool> _privateShowRePlayProperty = new Property<bool>();
    public Property<bool> ShowRePlayProperty
    {
        get
        {
            return _privateShowRePlayProperty;
        }
    }
    public bool ShowRePlay
    {
        get
        {
            return ShowRePlayProperty.GetValue();
        }
        set
        {
            ShowRePlayProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsPve

    private readonly Property<bool> _privateIsPveProperty = new Property<bool>();
    public Property<bool> IsPveProperty
    {
        get
        {
            return _privateIsPveProperty;
        }
    }
    public bool IsPve
    {
        get
        {
            return IsPveProperty.GetValue();
        }
        set
        {
            IsPveProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property NoStartTop

    private readonly Property<bool> _privateNoStartTopProperty = new Property<bool>();
    public Property<bool> NoStartTopProperty
    {
        get
        {
            return _privateNoStartTopProperty;
        }
    }
    public bool NoStartTop
    {
        get
        {
            return NoStartTopProperty.GetValue();
        }
        set
        {
            NoStartTopProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property FinishTime

    private readonly Property<string> _privateFinishTimeProperty = new Property<string>();
    public Property<string> FinishTimeProperty
    {
        get
        {
            return _privateFinishTimeProperty;
        }
    }
    public string FinishTime
    {
        get
        {
            return FinishTimeProperty.GetValue();
        }
        set
        {
            FinishTimeProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property GoldCoinNumber

    private readonly Property<string> _privateGoldCoinNumberProperty = new Property<string>();
    public Property<string> GoldCoinNumberProperty
    {
        get
        {
            return _privateGoldCoinNumberProperty;
        }
    }
    public string GoldCoinNumber
    {
        get
        {
            return GoldCoinNumberProperty.GetValue();
        }
        set
        {
            GoldCoinNumberProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property MagicStoneNumber

    private readonly Property<string> _privateMagicStoneNumberProperty = new Property<string>();
    public Property<string> MagicStoneNumberProperty
    {
        get
        {
            return _privateMagicStoneNumberProperty;
        }
    }
    public string MagicStoneNumber
    {
        get
        {
            return MagicStoneNumberProperty.GetValue();
        }
        set
        {
            MagicStoneNumberProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Collection SettlementGood

    /// <summary>
    /// Holds the reward items for the list. It is readonly with no setter, so items are added to or
    /// cleared from this one collection rather than the collection being replaced.
    /// </summary>
    private readonly Collection<SettelementGoodInfor> _privateSettlementGood = new Collection<SettelementGoodInfor>(false);
    public Collection<SettelementGoodInfor> SettlementGood
    {
        get
        {
            return _privateSettlementGood;
        }
    }

    #endregion

    #region Binding Property EquipName

    private readonly Property<string> _privateEquipNameProperty = new Property<string>();
    public Property<string> EquipNameProperty
    {
        get
        {
            return _privateEquipNameProperty;
        }
    }
    public string EquipName
    {
        get
        {
            return EquipNameProperty.GetValue();
        }
        set
        {
            EquipNameProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property EquipDescript

    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
    public Property<string> EquipDescriptProperty
    {
        get
        {
            return _privateEquipDescriptProperty;
        }
    }
    public string EquipDescript
    {
        get
        {
            return EquipDescriptProperty.GetValue();
        }
        set
        {
            EquipDescriptProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsShowNextLevelBtn

    private readonly Property<bool> _privateIsShowNextLevelBtnProperty = new Property<bool>();
    public Property<bool> IsShowNextLevelBtnProperty
    {
        get
        {
            return _privateIsShowNextLevelBtnProperty;
        }
    }
    public bool IsShowNextLevelBtn
    {
        get
        {
            return IsShowNextLevelBtnProperty.GetValue();
        }
        set
        {
            IsShowNextLevelBtnProperty.SetValue(value);
        }
    }

    #endregion
    #region Binding Property CurrentFightValue

    private readonly Property<string> _privateCurrentFightValueProperty = new Property<string>();
    public Property<string> CurrentFightValueProperty
    {
        get
        {
            return _privateCurrentFightValueProperty;
        }
    }
    public string CurrentFightValue
    {
        get
        {
            return CurrentFightValueProperty.GetValue();
        }
        set
        {
            CurrentFightValueProperty.SetValue(value);
        }
    }
    #endregion
    #region Binding Property NextFightValue

    private readonly Property<string> _privateNextFightValueProperty = new Property<string>();
    public Property<string> NextFightValueProperty
    {
        get
        {
            return _privateNextFightValueProperty;
        }
    }
    public string NextFightValue
    {
        get
        {
            return NextFightValueProperty.GetValue();
        }
        set
        {
            NextFightValueProperty.SetValue(value);
        }
    }
    #endregion

    /// <summary>
    /// The private setters mean only this class assigns these. The constructor sets all nine, so
    /// none of them is null once an instance exists.
    /// </summary>
    public HeroInforContext SummonerInfor { get; private set; }

    public HeroInforContext Hero1 { get; private set; }

    public HeroInforContext Hero2 { get; private set; }

    public HeroInforContext Hero3 { get; private set; }

    public HeroInforContext Hero4 { get; private set; }

    public HeroInforContext Hero5 { get; private set; }

    /// <summary>
    /// The three star rows, each with its own text, colour and icon.
    /// </summary>
    public StarInforContext Star1 { get; private set; }

    public StarInforContext Star2 { get; private set; }

    public StarInforContext Star3 { get; private set; }

    /// <summary>
    /// Builds every child context up front, so SummonerInfor, Hero1 to Hero5 and Star1 to Star3 can
    /// be read right after construction without null checks.
    /// </summary>
    public SettlementExpContext()
    {
        SummonerInfor = new HeroInforContext();

        Hero1 = new HeroInforContext();

        Hero2 = new HeroInforContext();

        Hero3 = new HeroInforContext();

        Hero4 = new HeroInforContext();

        Hero5 = new HeroInforContext();

        Star1 = new StarInforContext();

        Star2 = new StarInforContext();

        Star3 = new StarInforContext();
    }
	
    /// <summary>
    /// Retries the mission just played, using the id stored on GameControl, and goes through the
    /// same checks as the next-level button.
    /// </summary>
    public void OnClickRestart()
    {
        GotoMission(MonoSingleton<GameControl>.instance.missionId);
    }

    public void OnClickNextLevel()
    {
        // Asks SceneTypeMgr for the id that follows the current one. A null or empty answer makes
        // the click do nothing, with no message shown.
        string missionId = DataSingleton<SceneTypeMgr>.instance.GetNextMissionId(MonoSingleton<GameControl>.instance.missionId);
        if (!string.IsNullOrEmpty(missionId))
        {
            GotoMission(missionId);
        }
    }

    void GotoMission(string missionId)
    {
		// Activity and Activity1 games return here silently, so neither restart nor next level
		// does anything in those modes.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1) {
			return;
		}
        // This branch logs an error and stops. An empty id can reach it only through
        // OnClickRestart, because OnClickNextLevel filters out empty ids first.
        if (string.IsNullOrEmpty(missionId))
        {
            Debuger.LogError("关卡ID为空");
            return;
        }
        // An id the scene table does not contain is treated as past the last stage, and shows an
        // alert instead of starting anything.
        if (!DataSingleton<SceneTypeMgr>.instance.IdDataDic.ContainsKey(missionId))
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("已经是最后一关了，回家休息吧！"), null, "确定", true, string.Empty);
            return;
        }
        // Every listed prerequisite must be won. Empty entries and "0" count as no prerequisite
        // and are skipped. For example, with prerequisites "0" and one real id, "0" is passed
        // over, and if the real one is unwon the "not open" tip appears and the method stops.
        foreach (var prePoint in DataSingleton<SceneTypeMgr>.instance.GetPrePoints(missionId))
        {
            if (string.IsNullOrEmpty(prePoint) || prePoint == "0")
                continue;
            UserMissionInfo userMissionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(prePoint);
            string missionName = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(prePoint, SceneTypeKey.name.ToString());
            if (!userMissionInfo.hasWin)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("下一关未开启"));
                return;
            }
        }
        // int.Parse throws on a cost or power string that is not numeric, which ends the click
        // with an exception before any dialog appears.
        int needPower = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.cost.ToString()));
        int currentPower = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
        UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(missionId);
        int userLevel = DataSingleton<UserMgr>.instance.GetLevel();
        // The level check runs before the power check, so a player short on both sees only the
        // level message. For example, at level 9 with reqLv 10 the box appears, and its callback
        // OnClickMask returns to MainGUI.
        if (userLevel < missionInfo.reqLv)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("挑战下一关需要等级{0}",missionInfo.reqLv), new System.Action(OnClickMask), "确定", true, true);
            return;
        }
        // Equal power is enough. With needPower 6, a currentPower of 6 passes, while 5 leads to
        // the buy-power dialog.
        if (currentPower >= needPower)
        {
            int userExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
            string userLevelStr = DataSingleton<ExpMgr>.instance.GetUserLevel(userExp).ToString();
            int equipUpLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
            int equipmentBagNum = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
            // The comparison is strictly greater, so a bag exactly at the limit still starts the
            // mission: with a limit of 100, 100 items pass and 101 are blocked. The dialog then
            // points to the Hero page when PveHaveAvaliableEquip is true, and to Equipment
            // otherwise.
            if (equipmentBagNum > equipUpLimit)
            {
                if (DataSingleton<RoleMgr>.instance.PveHaveAvaliableEquip())
                {
                    MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额"), DataSingleton<LocalizationMgr>.instance.GetValue("背包中有很多装备，记得给英雄穿上哦！\n(VIP可额外增加背包上限)"), () =>
                    {
                        OnClickPageIcon(MainPageKey.Hero);
                    }, DataSingleton<LocalizationMgr>.instance.GetValue("穿戴装备"), true, true);
                }
                else
                {
                    MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额"), DataSingleton<LocalizationMgr>.instance.GetValue("您的强化材料够多了，升级一下装备吧！\n(VIP可额外增加背包上限)"), () =>
                    {
                        OnClickPageIcon(MainPageKey.Equipment);
                    }, DataSingleton<LocalizationMgr>.instance.GetValue("强化装备"), true, true);
                }


            }
            else
            {
                // The only path in this class that contacts the server. Power is not reduced
                // locally here.
                ReduceUserPower(missionId);
            }
        }
        else
        {
            // Accepting goes to the BuyPower page through MainGUI, while the cancel button has no
            // callback.
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的体力不足。"), () =>
            {
                OnClickPageIcon(MainPageKey.BuyPower);
            }, DataSingleton<LocalizationMgr>.instance.GetValue("去购买"), null, "取消", true);
        }
    }

    /// <summary>
    /// Serves as the callback for the level dialog and leaves for MainGUI with MainPageKey.None.
    /// </summary>
    public void OnClickMask()
    {
        OnClickPageIcon(MainPageKey.None);
    }

    void ReduceUserPower(string missionId)
    {
        HttpRequestControl httpRequestControl = MonoSingleton<HttpRequestControl>.instance;
        Dictionary<string, object> parms = new Dictionary<string, object>();
        // Sends the mission id under the key "cpid" with request "2011". This method itself
        // changes no scene and no local value.
        parms.Add("cpid", missionId);

        httpRequestControl.SendRequest("2011", parms,true);
    }

    /// <summary>
    /// The key is set before LoadLevelAsync is called, so it is already in place when the load
    /// begins.
    /// </summary>
    public void OnClickPageIcon(MainPageKey mainPageKey)
    {
        MonoSingleton<GameControl>.instance.mainPageKey = mainPageKey;
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync ("MainGUI");
    }

    public void BackMainGUI()
    {
        // PVE games return to the Mission page, and every other mode returns with
        // MainPageKey.None.
        if (Tools.IsPVE())
        {
            MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Mission;
        }
        else
        {
            MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.None;

        }
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync ("MainGUI");
    }
}
