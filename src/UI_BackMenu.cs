/*
 * Pause menu for a fight. Opening it masks the screen and sets time scale to 0, and each button
 * restores scale 1 before acting. Back picks the main-menu page from the game type and loads
 * MainGUI. Restart reloads the terrain directly in modes that cost no stamina; otherwise it checks
 * stamina and bag space and asks the server to deduct stamina. A ReducePowerSuccessMissionId
 * message can switch the mission before the reload, and in Teach_Guild the menu shows a revival
 * countdown.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 从 按 右侧中部 ▶ 键 重新开始
/// </summary>
public class UI_BackMenu : TweenPage
{
    public UILabel PvpRestLive;

    protected override void Awake()
    {
        base.Awake();
		Messenger<string>.AddListener ("ReducePowerSuccessMissionId", ReducePowerSuccessMissionId);
        // Stores the original button positions once, so the boss-mode shift in OnPreBringIn starts
        // from them and does not add up over repeated openings.
        btn_restartV = gameObject.transform.Find("btn_resume").gameObject.transform.localPosition;
        btn_backV = gameObject.transform.Find("btn_back").gameObject.transform.localPosition;
		
    }

    void OnDestroy()
    {
		Messenger<string>.RemoveListener ("ReducePowerSuccessMissionId", ReducePowerSuccessMissionId);
    }

    Vector3 btn_restartV;
    Vector3 btn_backV;

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Guild and world boss fights offer no restart, so that button is hidden and the other two
        // are moved by fixed offsets.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildBoss || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss)
        {
            if (gameObject.transform.Find("btn_restart"))
            {
                gameObject.transform.Find("btn_restart").gameObject.SetActive(false);
            }

            if (gameObject.transform.Find("btn_resume"))
            {
                gameObject.transform.Find("btn_resume").gameObject.transform.localPosition = btn_restartV + new Vector3(-42.35f, 0, 0);
            }

            if (gameObject.transform.Find("btn_back"))
            {
                gameObject.transform.Find("btn_back").gameObject.transform.localPosition = btn_backV + new Vector3(56.33f, 0, 0);
            }
        }

        CommonPageMgr.instance.BringMask(true, this);
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
        // TimeManager records this page as the owner of the pause. OnClickBack, OnClickRestart and
        // OnClickResume each release it with scale 1 first.
        TimeManager.instance.SetTimeScale(this, 0);
    }

   
    private bool isUpdatePowerSuccess = false;

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        CommonPageMgr.instance.BringMask(false, this);
    }

    public void OnClickBack()
    {
        TimeManager.instance.SetTimeScale(this, 1);
		// The specific game types are tested before the general Tools.IsPVE check, so they keep
		// their own main page whatever IsPVE returns for them.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp) 
		{
			MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Midas;		
		}
		else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve)
		{
			MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Lord_Pve;	
		}
		else if (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp)
		{
			MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Lord_Pvp;
		}
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.GuildBoss)
        {
            MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.GuildBoss;			
        }
		else if (Tools.IsPVE())
		{
			MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Mission;
		}
		else
		{
			MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.None;
		}
	
        LoadLevelManager.instance.LoadLevelAsync("MainGUI");
    }

    public void OnClickRestart()
    {
        TimeManager.instance.SetTimeScale(this, 1);
        GameType gameType = MonoSingleton<GameControl>.instance.gameType;
        // These modes reload without a stamina check. Every other type must pay the mission's
        // cost, taken from the scene table.
        if (gameType == GameType.Monster_Hunting || gameType == GameType.Midas_Pve || gameType == GameType.Midas_Pvp || gameType == GameType.Lord_Pve || gameType == GameType.Activity || gameType == GameType.Activity1 || gameType == GameType.New_Pvp || gameType == GameType.Friend_Pvp || gameType == GameType.WorldBossUserRob)//不需要减体力
        {
            LoadLevelManager.instance.LoadLevelAsync(MonoSingleton<GameControl>.instance.terrainName);
        }
        else
        {
            int missionCost = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.cost.ToString()));
            int UserPower = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
            if (UserPower >= missionCost)
            {
                int UserExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
                string UserLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(UserExp).ToString();

                int LevelUpLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();

                int LenY = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();//背包已有数量
                // Restart is refused when the bag holds more equipment than the limit. Confirming
                // either refusal alert leaves through OnClickBack.
                if (LenY > LevelUpLimit)
                {
                    CommonPageMgr.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                    DataSingleton<LocalizationMgr>.instance.GetValue("你的装备已满。"), this.OnClickBack, "确定");
                }
                else
                {
                    ReduceUserPower();
                }
            }
            else
            {
                CommonPageMgr.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("你的体力不足。"), this.OnClickBack, "确定");
            }
        }
    }

    /// <summary>
    /// Set while a "2011" deduction request is in flight so repeated taps send only one request.
    /// ReducePowerSuccess clears it.
    /// </summary>
    bool isReqeust = false;

    /// <summary>
    /// 减用户体力回调
    /// </summary>
    /// <param name="isSuccess"></param>
    void ReducePowerSuccess(bool isSuccess)
    {
        if (isSuccess)
        {
            if (!hasLoad)
            {
                // hasLoad makes a successful deduction load the level only once, even if the
                // callback fires again.
                hasLoad = true;
                isUpdatePowerSuccess = true;
                LoadLevelManager.instance.LoadLevelAsync(MonoSingleton<GameControl>.instance.terrainName);
            }
        }
        else
        {
            isUpdatePowerSuccess = false;
        }
        isReqeust = false;
    }
    
    /// <summary>
    /// 减用户体力
    /// </summary>
    void ReduceUserPower()
    {
        if (!isReqeust)
        {
            isReqeust = true;
            Dictionary<string, object> request = new Dictionary<string, object>();
            request.Add("cpid", MonoSingleton<GameControl>.instance.missionId);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2011", request, true);
        }
    }
    bool hasLoad = false;

    /// <summary>
    /// 继续 
    /// </summary>
    public void OnClickResume()
    {
        TimeManager.instance.SetTimeScale(this, 1);
        Bring(false);
    }

	void ReducePowerSuccessMissionId(string missionId)
	{
			
		// When the id from the message differs, it replaces GameControl's mission, scene, terrain
		// and game type so the reload starts that mission. When it matches, the current terrain is
		// simply reloaded.
		if(missionId!=MonoSingleton<GameControl>.instance.missionId)
		{
			
            string sceneName = DataSingleton<SceneTypeMgr>.instance.GetMissionSceneName(missionId);
            string terrainName = DataSingleton<SceneTypeMgr>.instance.GetTerrainName(missionId);
			
			MonoSingleton<GameControl>.instance.missionId = missionId;				
			MonoSingleton<GameControl>.instance.sceneName = sceneName;
			MonoSingleton<GameControl>.instance.terrainName = terrainName;
            MonoSingleton<GameControl>.instance.gameType = DataSingleton<SceneTypeMgr>.instance.GetGameType(missionId);
		}
		
		LoadLevelManager.instance.LoadLevelAsync(MonoSingleton<GameControl>.instance.terrainName);
	}   

    void Update()
    {
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild) {
			if (LevelManager.instance.IsAllMyPlayerDie() && !LevelManager.instance.IsGameOvers)
			{
				// For example, a WaitResetLiveTime of 2.4 truncates to 2 and shows 3 seconds, so
				// the count never reads 0 while the heroes are waiting.
				PvpRestLive.text = ((int)LevelManager.instance.WaitResetLiveTime + 1) + "秒英雄复活！";
			}
			else
			{
				PvpRestLive.text = string.Empty;
			}
		} 
    }
}
