/*
 * Holds the data and button handlers of the defeat page. ShowRePlay is a bindable flag for the
 * replay button. Restart checks that there is enough power and that the equipment bag is not over
 * its limit. It then sends request "2011" for the current mission, and when the
 * "ReducePowerSuccess" message comes back it reloads the fight terrain. The other buttons set a
 * main-page key and load "MainGUI". The talent button first checks whether that module is unlocked
 * by level and by a mission.
 */
using UnityEngine;
using EZData;

public class PageGameFailContext : Context
{
    private bool isUpdatePowerSuccess = false;  //是否刷新体力成功
    private bool hasLoad = false;   //本地是否加载
    private bool isReqeust = false; //是否正在请求
    /// <summary>
    /// 是否显示重新战斗按钮
    /// </summary>
	private readonly Property<bool> _privateShowRePlayProperty = new Property<bool>();
    public Property<bool> ShowRePlayProperty
    {
        get { return _privateShowRePlayProperty; }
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

    protected void Awake()
    {
        // The listener is removed again in OnDestroy.
        Messenger<bool>.AddListener("ReducePowerSuccess", ReducePowerSuccess);
    }
    private void OnDestroy()
    {
        Messenger<bool>.RemoveListener("ReducePowerSuccess", ReducePowerSuccess);
    }
    /// <summary>
    /// Handles the reply to the power request. On success the terrain loads only the first time,
    /// because hasLoad is never reset. isReqeust is cleared on either outcome, so a later restart
    /// can send a new request.
    /// </summary>
    void ReducePowerSuccess(bool isSuccess)
    {
        if (isSuccess)
        {
            if (!hasLoad)
            {
                hasLoad = true;
                isUpdatePowerSuccess = true;
                MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync(MonoSingleton<GameControl>.instance.terrainName);
            }
        }
        else
        {
            //扣除体力失败
            isUpdatePowerSuccess = false;
        }
        isReqeust = false;
    }

    /// <summary>
    /// Picks the main page to return to from the game type. Midas_Pve and Midas_Pvp go to Midas,
    /// and any type not listed goes to None. This method is also passed as the callback of the
    /// alerts in OnClickRestart.
    /// </summary>
    public void OnClickMask()
    {
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)
        {
            OnClickPageIcon(MainPageKey.Midas);
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve)
        {
            OnClickPageIcon(MainPageKey.Lord_Pve);
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting)
        {
            OnClickPageIcon(MainPageKey.Hunting);
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.RobShip)
        {
            OnClickPageIcon(MainPageKey.RobShip);
        }
        else
        {
            OnClickPageIcon(MainPageKey.None);
        }
    }

    public void OnClickRestart()
    {
        // Activity and Activity1 fights cannot be restarted from here.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)
        {
            return;
        }
        int missionCost = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.cost.ToString()));
        int userCost = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
        // Example: with a mission cost of 6 and power of 5, the "not enough power" alert is shown
        // and no request is sent.
        if (userCost >= missionCost)
        {
            //体力足够
            int NewExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
            string UserLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(NewExp).ToString();
            int EquipmentCount = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();

            int records = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
            // A bag holding more equipment than the limit blocks the restart with an alert.
            if (records > EquipmentCount)
            {
                MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("你的装备已满。"), OnClickMask, "确定", true, string.Empty);
            }
            else
            {
                ReduceUserPower();
            }
        }
        else
        { 
            //体力不足
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
            DataSingleton<LocalizationMgr>.instance.GetValue("你的体力不足。"), OnClickMask, "确定", true, string.Empty);
        }
    }

    void ReduceUserPower()
    {
        // isReqeust stops a second request from going out before ReducePowerSuccess replies.
        if (!isReqeust)
        {
            isReqeust = true;
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2011",
                new System.Collections.Generic.Dictionary<string, object>() 
                {
                {"cpid",MonoSingleton<GameControl>.instance.missionId},
                }, true);
        }
    }


    public void OnClickEquipPage()
    {
        OnClickPageIcon(MainPageKey.Equipment);
    }

    public void OnClickHeroPage()
    {
        OnClickPageIcon(MainPageKey.Hero);
    }

    public void OnClickSkillPage()
    {
        OnClickPageIcon(MainPageKey.Skill);
    }

    public void OnClickTalentPage()
    {
        if (!IsPageInLevel("PageTalent"))
        {
            return;
        }
        OnClickPageIcon(MainPageKey.Talent);
    }
    /// <summary>
    /// The key is set before the scene load, so that the main GUI knows which page to open.
    /// </summary>
    public void OnClickPageIcon(MainPageKey mainPageKey)
    {
        MonoSingleton<GameControl>.instance.mainPageKey = mainPageKey;
        
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI"); 
    }

    
    /// <summary>
    /// Returns whether the module is open. When it is closed and needMsg is true, it shows the
    /// reason that ModuleIsOpen wrote as a text tip.
    /// </summary>
    public bool IsPageInLevel(string pageName, bool needMsg = true)
    {
        string limitDes = string.Empty;
        bool isInLevel = ModuleIsOpen(pageName, ref limitDes);

        if (!isInLevel && needMsg)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(limitDes);
        }
        return isInLevel;
    }

    /// <summary>
    /// Checks the module in order: the guild rule for "PageStore&amp;3" only, then the level limit,
    /// then the mission limit. limitDes is set only when the result is false.
    /// </summary>
    public bool ModuleIsOpen(string pageName, ref string limitDes)
    {
        if(pageName=="PageStore&3")
        {
            if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
            {
                limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("还未加入战队");
                return false;
            }
        }
        int userLevel = DataSingleton<UserMgr>.instance.GetLevel();
        int limitLevel = int.Parse(DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.levelLimit.ToString()));//副本解锁等级
        string missionLimit = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimit.ToString());    //副本限制解锁
        if (userLevel >= limitLevel)
        {
            // A missionLimit of "0" means no mission is required. Any other value names a mission
            // that must have been won.
            if (missionLimit != "0")
            {
                UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(missionLimit);

                if (!missionInfo.hasWin)
                {
                    limitDes = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimitDes.ToString());//副本解锁描述
                    return false;
                }
            }
        }
        else
        {
            // Example: at level 8 with limitLevel 12, the result is false and 12 is put into the
            // localized message.
            limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("需要召唤师等级达到{0}",limitLevel);//副本解锁描述
            return false;
        }
        return true;
    }
}
