/*
 * Drives startup: it shows a loading UI, waits for an SDK login string and a user uid that other
 * code supplies, and fetches the version, notice, level and config files named after the selected
 * service's configVersion. Each network fetch is a coroutine step that gives up after maxWaitTime
 * seconds or on an error, showing an alert whose button calls ReloadScene. The config, either
 * downloaded or read from a local cache, fills ConfigDatas before the long list of data managers
 * is initialised. Managers report back through the "DataLoaded" message, and DataLoaded turns
 * their count into percentOfLoadTxt, which InitDatas polls; fileVersion is stored once all have
 * reported. Helpers at the end download and decompress _gz files and track their versions in
 * PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using Vellatro;

/// <summary>
/// Unity calls Awake, then Start; Start launches InitDatas, which in turn starts InitData_Ienum as
/// a separate coroutine.
/// </summary>
public class FirstInitData : MonoSingleton<FirstInitData>
{
    #region 最大等待时间

    private const float maxWaitTime = 30.0f;	//默认所有网络操作最大等待时间
    #endregion

    #region 字段
    /// <summary>
    /// Set false by IsStreamingAssetFileSameToService and CopyGzFileFromStreamingAssets when a read
    /// fails; DownloadByFileName resets it to false before branching on it.
    /// </summary>
    bool isStreamingAssetFileSameToService = false;
    public string currentCacheName = string.Empty;
    /// <summary>
    /// Stays "-1" until InitData_Ienum reads the version file; IsNewFileVersion uses the same "-1"
    /// as the default for a missing pref, so the two compare equal before any fetch when nothing is
    /// saved.
    /// </summary>
    public string fileVersion = "-1";
    /// <summary>
    /// Status text rebuilt each frame by DownloadByFileName with the file name and kilobyte counts.
    /// </summary>
    public string showInfo = string.Empty;
    public float percentOfCache = 0;
    /// <summary>
    /// Fraction from 0 to 1 of distinct managers that have raised DataLoaded; InitDatas does not
    /// finish until it reaches 1.
    /// </summary>
    public float percentOfLoadTxt = 0;
    /// <summary>
    /// Set to 1 once the config has been downloaded or read from the local cache, and set before
    /// the download's error check.
    /// </summary>
    public float PercentLoadLocalTable = 0;

    public bool loadAssetbundleOver = false;
	
	
    /// <summary>
    /// 下载文件的进度
    /// </summary>
    public float percentOfDownload = 0;
    
    /// <summary>
    /// 玩91 安卓版点击切换账号 出登陆界面必须重启当前场景
    /// </summary>
    public bool androidExitLogin = false;
    /// <summary>
    /// 4.0系统手机设备的uid
    /// </summary>
    public string androd19GameUserId = string.Empty;
    
    private string streamingAssetPath;
	
	/// <summary>
	/// Set in InitData_Ienum right after the socket connect starts; OnApplicationPause sends a
	/// heartbeat only when it is true.
	/// </summary>
	public bool isLogin = false;
    /// <summary>
    /// 对应的敏感词
    /// </summary>
    public string[] SensitiveWords;
	
    /// <summary>
    /// worldNew and missionMap can be assigned in the Inspector; if left null, InitData_Ienum loads
    /// them through ResourceManager from "UI/WorldNew" and "UI/missionMap".
    /// </summary>
    public GameObject worldNew;
	
    public GameObject missionMap;
	
    /// <summary>
    /// 全局字体
    /// </summary>
    public Font mfont;
    
    /// <summary>
    /// Both this font and mfont must be assigned, because FixedLabel requests the fixedLabel.txt
    /// characters in each of them.
    /// </summary>
    public Font lbFont;
    
	public bool clickShowServers = false;
	
	public string deviceNameIOS;
	public string idfaIOS;
    /// <summary>
    /// URL of the notice file, kept so PutAllLoadingPacket can send it with request 1020.
    /// </summary>
    private string noticeTxtAdress;
    public string nextLevel = "Level1.1";

    public string loginPopId;
    
    public GameObject LobbyMusic;
    
    public string activityId;
	
    [HideInInspector]
    public bool XQLogin = false;
    #endregion

    #region 属性
    public string noticeText = string.Empty;

    /// <summary>
    /// Distinct manager types still expected to raise DataLoaded; a type is removed when it
    /// reports, so a repeat message is not counted twice.
    /// </summary>
    List<System.Type> mgrTypeList = new List<Type>();
    /// <summary>
    /// needLoadTxtCtn counts the distinct types added in InitAllData, and loadedTxtCtn counts those
    /// that have reported; DataLoaded turns the pair into percentOfLoadTxt.
    /// </summary>
    private int needLoadTxtCtn = 0;
    private int loadedTxtCtn = 0;
    private bool download3gWarning = false;

    public bool firstEnterGame = true;

    /// <summary>
    /// Parsed config keyed by entry name, such as "sensitivewords.txt" and "fixedLabel.txt"; it is
    /// replaced wholesale by the downloaded or cached JSON.
    /// </summary>
    public Dictionary<string, object> ConfigDatas = new Dictionary<string, object>();

    public string sdkUid = string.Empty;
    public string sdkName = string.Empty;
    /// <summary>
    /// InitData_Ienum waits each frame until another component sets this to a non-empty string.
    /// </summary>
    public string sdkLoginData = string.Empty;


    public List<object> datas1013 = new List<object>();
    public Vector3 battleMapNowPos = Vector3.zero;

    /// <summary>
    /// Cleared at the start of each DownloadByFileName call and set only when that call's download
    /// reports an error, so it reflects the last call.
    /// </summary>
    private string downloadError = string.Empty;

    #endregion

	/// <summary>
	/// Subscribes to "DataLoaded" here, before Start launches any loading, so no manager's report
	/// is missed.
	/// </summary>
	void Awake()
	{
        // For serverSetting.Operator "100", "101" or "102", an extra login button page is created
        // at startup.
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100" ||
            MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102" ||
            MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101")
        {
            Debug.Log("AssetBundleLoadMgr.instance.serverSetting.Operator=" + MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
            Tools.CreateUIInFirst("PageXQLoginBtn", true);
        }
		Debug.Log("FirstInitData Awake");
        streamingAssetPath = "jar:file://" + Application.dataPath + "!/assets/android";
        firstEnterGame = true;
        Debuger.Log(streamingAssetPath);
		Messenger<Type>.AddListener("DataLoaded",DataLoaded);
	}

    /// <summary>
    /// Waits one second of scaled game time, then calls Login on the iOS manager.
    /// </summary>
    IEnumerator XQGetLogin()
    {
        yield return new WaitForSeconds(1);
        MonoSingleton<VellatroManager_iOS>.instance.Login();
    }

	void Start()
	{
		// The loading UI is parented under "UI Root", which must exist in the scene;
		// GameObject.Find returns null otherwise, and reading .transform from it would throw.
		MonoSingleton<AssetBundleLoadMgr>.instance.LoadLevel("FirstLoadingUI", GameObject.Find("UI Root").transform);
		StartCoroutine(InitDatas());
	}
	/// <summary>
	/// Pairs with the AddListener call in Awake, using the same message name and handler.
	/// </summary>
	protected override void OnRelease()
	{
		Messenger<Type>.RemoveListener("DataLoaded",DataLoaded);
	}

	/// <summary>
	/// 资源,配置文件初始化
	/// </summary>
	public IEnumerator InitDatas()
	{
        // Runs the offline checks and starts InitData_Ienum as a separate coroutine, then polls
        // percentOfLoadTxt each frame; a caller yielding on this coroutine resumes only after
        // every manager has reported.
        if (LobbyMusic != null)
        {
            GameObject musicGo = Instantiate(LobbyMusic) as GameObject;
        }

        // The flag is cleared right after use, so the extra Login happens only on the first
        // InitDatas after it was set.
        if (androidExitLogin)
        {
            Debug.Log("androidExitLogin  VellatroManager.instance.Login();");
            VellatroManager.instance.Login();
            androidExitLogin = false;
        }

        MonoSingleton<HttpRequestControl>.instance.Reset();
        Debuger.Log("-------------------1--------------");
        // With no connection the flow stops here: the alert's button calls ReloadScene, and
        // percentOfLoadTxt stays 0.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(
                DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("请打开网络连接"),
                ReloadScene, DataSingleton<LocalizationMgr>.instance.GetValue("确定"));
            yield break;
        }
		
        Debuger.Log("-------------------2--------------");

		Application.targetFrameRate = 30;
        
        StartCoroutine(InitData_Ienum());
		
		Debuger.Log("-------------------3--------------");
		
		// If InitData_Ienum stops at one of its alerts, percentOfLoadTxt does not reach 1 and this
		// loop keeps yielding.
		while(percentOfLoadTxt<1)
		{
			yield return null;
		}
        
	}

	public void ReloadScene()
	{
        Tools.InduigeExitGame();
	}

	IEnumerator LoadAppInfo()
	{
		WWW www = new WWW(string.Format("file://{0}/StreamingAssets/Data/{1}",Application.dataPath,"AppInfo.txt"));
		while(!www.isDone)
		yield return null;
		if(www.error!=null)
		{
			Debuger.LogError("读取AppInfo错误");
		}
		DataSingleton<AppInfoMgr>.instance.LoadTxtData(www.text);
	}

	IEnumerator InitData_Ienum()
	{
		// Clears any stored GatherState on every startup.
		if (PlayerPrefs.HasKey("GatherState"))
		{
			PlayerPrefs.DeleteKey("GatherState");
		}
		
		percentOfLoadTxt = 0;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen on while loading.
        Screen.sleepTimeout = -1;

        // Blocks first for the SDK login data and then for the service list, because every URL
        // below is built from GetFileUrl and currentServiceData.configVersion.
        while (string.IsNullOrEmpty(sdkLoginData))
        {
            yield return null;
        }
        yield return StartCoroutine(MonoSingleton<ServiceManager>.instance.RequestServiceList());

        // For example, with configVersion "7" this fetches <fileUrl>version7.txt; notice7.txt and
        // type_level7.txt follow the same pattern.
        WWW www = new WWW(MonoSingleton<ServiceManager>.instance.GetFileUrl() + "version" + MonoSingleton<ServiceManager>.instance.currentServiceData.configVersion + ".txt");
        Debug.Log("Version ip : " + MonoSingleton<ServiceManager>.instance.GetFileUrl() + "version" + MonoSingleton<ServiceManager>.instance.currentServiceData.configVersion + ".txt");
        float beginTime = Time.realtimeSinceStartup;
        // Each fetch repeats this timeout pattern: the loop ends when the request is done or after
        // 30 s of real time, and the check below treats an error or an elapsed time over the limit
        // as failure. Real time is not affected by Time.timeScale.
        while (!www.isDone)
        {
            if (Time.realtimeSinceStartup - beginTime > maxWaitTime)
            {
                break;
            }
            yield return null;
        }

        // On failure the coroutine ends after the alert and nothing below runs, so fileVersion
        // keeps its previous value.
        if (!string.IsNullOrEmpty(www.error) || Time.realtimeSinceStartup - beginTime > maxWaitTime)
        {
            Debuger.LogError("Get version error:" + www.error);
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(
                DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("无法获取版本信息，请检查网络连接!"),
                ReloadScene, DataSingleton<LocalizationMgr>.instance.GetValue("确定"));
            yield break;
        }
        // Kept as raw text; SaveNewVersion stores it once loading completes, and IsNewFileVersion
        // compares against it.
        fileVersion = www.text;

        Debug.Log("Get notice:" + MonoSingleton<ServiceManager>.instance.GetFileUrl()); 

        noticeTxtAdress = MonoSingleton<ServiceManager>.instance.GetFileUrl() + "notice" + MonoSingleton<ServiceManager>.instance.currentServiceData.configVersion + ".txt";
        www = new WWW(noticeTxtAdress);
        Debug.Log("AAAAA _____url=" + MonoSingleton<ServiceManager>.instance.GetFileUrl());
        beginTime = Time.realtimeSinceStartup;
        while (!www.isDone)
        {
            if (Time.realtimeSinceStartup - beginTime > maxWaitTime)
            {
                break;
            }
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error) || Time.realtimeSinceStartup - beginTime > maxWaitTime)
        {
            Debuger.LogError("Get notice error:" + www.error);
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("无法获取公告信息，请检查网络连接!"),
                ReloadScene, DataSingleton<LocalizationMgr>.instance.GetValue("确定"));
            yield break;
        }
        // Stored for other screens; its URL also goes out with request 1020 at the end.
        noticeText = www.text;


        // 静态表文件
        www = new WWW(MonoSingleton<ServiceManager>.instance.GetFileUrl() + "type_level" + MonoSingleton<ServiceManager>.instance.currentServiceData.configVersion + ".txt");
        beginTime = Time.realtimeSinceStartup;
        while (!www.isDone)
        {
            if (Time.realtimeSinceStartup - beginTime > maxWaitTime)
            {
                break;
            }
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error) || Time.realtimeSinceStartup - beginTime > maxWaitTime)
        {
            Debuger.LogError("Get notice error:" + www.error);
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("无法获取公告信息，请检查网络连接!"),
                ReloadScene, DataSingleton<LocalizationMgr>.instance.GetValue("确定"));
            yield break;
        }
        string typeLevel = www.text;
        // ExpMgr receives the level table here, before the other managers; it also appears in the
        // list later passed to InitAllData.
        DataSingleton<ExpMgr>.instance.LoadTxtData(typeLevel);    

        // Waits until the user data holds a uid, which is filled outside this class; only then
        // does the socket connect start.
        while (DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty ) == null)
        {
            yield return null;
        }
		Debug.Log("FirstInitData Login");
        MonoSingleton<SocketRequestControl>.instance.BeginConnect();
        isLogin = true;

        Debuger.Log("Get config.bytes:" + MonoSingleton<ServiceManager>.instance.GetFileUrl());
        if (DataSingleton<UserMgr>.instance.IsGetNewTexture)
        {
            // The random query value, from 1 to 9998 because Range's int upper bound is exclusive,
            // gives each request a different URL, so a cached response for an older config is not
            // served.
            www = new WWW(MonoSingleton<ServiceManager>.instance.GetFileUrl() + "config" + MonoSingleton<ServiceManager>.instance.currentServiceData.configVersion + ".bytes" + "?" + UnityEngine.Random.Range(1, 9999));
            beginTime = Time.realtimeSinceStartup;
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup - beginTime > maxWaitTime)
                {
                    break;
                }
                yield return null;
            }
            PercentLoadLocalTable = 1;
            if (!string.IsNullOrEmpty(www.error) || Time.realtimeSinceStartup - beginTime > maxWaitTime)
            {
                Debuger.LogError("Get bytes error:" + www.error);
                MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                    DataSingleton<LocalizationMgr>.instance.GetValue("无法获取配置文件，请检查网络连接!"),
                    ReloadScene, DataSingleton<LocalizationMgr>.instance.GetValue("确定"));
                yield break;
            }
            // GenerateConfigDatas decompresses these bytes, parses them, and saves the JSON text
            // that the else branch reads on later runs.
            byte[] configBytes = www.bytes;
            GenerateConfigDatas(configBytes);
        }
        else
        {
            // Reads the copy that GenerateConfigDatas wrote on an earlier run; this branch has no
            // timeout check.
            string ReadPath = "file:///" + Application.persistentDataPath;
            WWW ww = new WWW(ReadPath + "/AllStaticTableData.txt");
            while (!ww.isDone)
            {
                yield return null;
            }
            PercentLoadLocalTable = 1;
            string dataTxt = ww.text;
            // If the text is not a JSON object, the 'as' cast yields null.
            ConfigDatas = Json.Deserialize(dataTxt) as Dictionary<string, object>;
        }
        
        // For example, "a&b&c" gives three words. The entry is then removed from ConfigDatas, and
        // indexing throws KeyNotFoundException if the config lacks it.
        SensitiveWords = ConfigDatas["sensitivewords.txt"].ToString().Split('&');
        ConfigDatas.Remove("sensitivewords.txt");

		// FixedLabel reads another ConfigDatas entry, so it has to run after ConfigDatas is set.
		FixedLabel();
		
		// InitData is called on these managers in list order.
		List<IDataSingleton> mgrSingtons = new List<IDataSingleton>();
		mgrSingtons.Add(DataSingleton<LocalizationMgr>.instance);
		mgrSingtons.Add(DataSingleton<IAPMgr>.instance);
		mgrSingtons.Add(DataSingleton<TeachButtonMgr>.instance);
		mgrSingtons.Add(DataSingleton<TeachMgr>.instance);
		mgrSingtons.Add(DataSingleton<TeachSceneMgr>.instance);
		mgrSingtons.Add(DataSingleton<EquipSoulMgr>.instance);
		mgrSingtons.Add(DataSingleton<RoleMgr>.instance);
		mgrSingtons.Add(DataSingleton<EquipMgr>.instance);
		mgrSingtons.Add(DataSingleton<ItemMgr>.instance);
		mgrSingtons.Add(DataSingleton<BuyPowerMgr>.instance);
		mgrSingtons.Add(DataSingleton<VipMgr>.instance);
		mgrSingtons.Add(DataSingleton<SceneTypeMgr>.instance);
		mgrSingtons.Add(DataSingleton<RedBagRwewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<MeiZuRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<GuildQfJDMgr>.instance);
		mgrSingtons.Add(DataSingleton<HeroAtkStepMgr>.instance);
		mgrSingtons.Add(DataSingleton<ExpMgr>.instance);
		mgrSingtons.Add(DataSingleton<RoleStarMgr>.instance);
		mgrSingtons.Add(DataSingleton<ExpMedicalMgr>.instance);
		mgrSingtons.Add(DataSingleton<EquipConsumeMgr>.instance);
		mgrSingtons.Add(DataSingleton<MonsterMgr>.instance);
		mgrSingtons.Add(DataSingleton<SkillDataMgr>.instance);
		mgrSingtons.Add(DataSingleton<SkillAttriMgr>.instance);
		mgrSingtons.Add(DataSingleton<HaloMgr>.instance);
		mgrSingtons.Add(DataSingleton<StoreMgr>.instance);
		mgrSingtons.Add(DataSingleton<TalentMgr>.instance);
		mgrSingtons.Add(DataSingleton<ActivityFbMgr>.instance);
		mgrSingtons.Add(DataSingleton<PageFriendInviteMgr>.instance);
		mgrSingtons.Add(DataSingleton<DailyTaskMgr>.instance);
		mgrSingtons.Add(DataSingleton<ActivityMgr>.instance);
		mgrSingtons.Add(DataSingleton<ResourcesMgr>.instance);
		mgrSingtons.Add(DataSingleton<AchieveMgr>.instance);
		mgrSingtons.Add(DataSingleton<HeroStarMgr>.instance);
		mgrSingtons.Add(DataSingleton<HeroAbilityMgr>.instance);
		mgrSingtons.Add(DataSingleton<PackageMgr>.instance);
		mgrSingtons.Add(DataSingleton<MidasMgr>.instance);
		mgrSingtons.Add(DataSingleton<RaffleItemMgr>.instance);
		mgrSingtons.Add(DataSingleton<RaffleMgr>.instance);
		mgrSingtons.Add(DataSingleton<HuntRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<ModuleMgr>.instance);
		mgrSingtons.Add(DataSingleton<TypeGuildMgr>.instance);
		mgrSingtons.Add(DataSingleton<FettersMgr>.instance);
		mgrSingtons.Add(DataSingleton<TypeGuildfbMgr>.instance);
		mgrSingtons.Add(DataSingleton<GuildProtossRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<TypeGuildqfMgr>.instance);
		mgrSingtons.Add(DataSingleton<TypeGuildHeadMgr>.instance);
		mgrSingtons.Add(DataSingleton<SignInMgr>.instance);
		mgrSingtons.Add(DataSingleton<RankRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<SceneRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<SignIn30DayMgr>.instance);
		mgrSingtons.Add(DataSingleton<LevelRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<GrowupFundMgr>.instance);
		mgrSingtons.Add(DataSingleton<BuyGrowupFundMgr>.instance);
		mgrSingtons.Add(DataSingleton<ConstantMgr>.instance);
		mgrSingtons.Add(DataSingleton<SceneTypeTeachMgr>.instance);
		mgrSingtons.Add(DataSingleton<GuildprotossReachMgr>.instance);
		mgrSingtons.Add(DataSingleton<ActivityRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<GuildRankingRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<GuildForecastRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<RoleNoOpenMgr>.instance);
		mgrSingtons.Add(DataSingleton<ComucopiaMgr>.instance);
		mgrSingtons.Add(DataSingleton<StaffLevelUpMgr>.instance);
		mgrSingtons.Add(DataSingleton<UIStoryMgr>.instance);
		mgrSingtons.Add(DataSingleton<LightBattleMgr>.instance);
		mgrSingtons.Add(DataSingleton<climbTowerMgr>.instance);
		mgrSingtons.Add(DataSingleton<PropertyMgr>.instance);
		mgrSingtons.Add(DataSingleton<SevenPrizeMgr>.instance);
		mgrSingtons.Add(DataSingleton<TalentSkillMgr>.instance);
		mgrSingtons.Add(DataSingleton<TalentAwakeSecondMgr>.instance);
		mgrSingtons.Add(DataSingleton<BountyTaskMgr>.instance);
		mgrSingtons.Add(DataSingleton<FirstPayMgr>.instance);
		mgrSingtons.Add(DataSingleton<SuitMgr>.instance);
		mgrSingtons.Add(DataSingleton<GodPvpRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<DivisionMgr>.instance);
		mgrSingtons.Add(DataSingleton<AirShipMgr>.instance);
		mgrSingtons.Add(DataSingleton<CastellanContestMgr>.instance);
		mgrSingtons.Add(DataSingleton<MedicalHouseMgr>.instance);
		mgrSingtons.Add(DataSingleton<CastellanprizeMgr>.instance);
		mgrSingtons.Add(DataSingleton<SwordRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<HeroSkinMgr>.instance);

		mgrSingtons.Add(DataSingleton<PayActivityMgr>.instance);
		mgrSingtons.Add(DataSingleton<OnlineGiftMgr>.instance);
		mgrSingtons.Add(DataSingleton<ModuleOpenRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<TeamBuyMgr>.instance);

		mgrSingtons.Add(DataSingleton<ChannelDataMgr>.instance);
		mgrSingtons.Add(DataSingleton<IntegralDrawMgr>.instance);
		mgrSingtons.Add(DataSingleton<TimeLuckyRewardMgr>.instance);

		mgrSingtons.Add(DataSingleton<ResFindMgr>.instance);
		mgrSingtons.Add(DataSingleton<XuYuanChiMgr>.instance);
		mgrSingtons.Add(DataSingleton<BroadCastMgr>.instance);
		mgrSingtons.Add(DataSingleton<ServerWelfareMgr>.instance);
		mgrSingtons.Add(DataSingleton<IntegralGiftFirstMgr>.instance);
		mgrSingtons.Add(DataSingleton<IntegralGiftRankMgr>.instance);
		mgrSingtons.Add(DataSingleton<GuildRedBagMgr>.instance);


		mgrSingtons.Add(DataSingleton<EquipStarMgr>.instance);	
		mgrSingtons.Add(DataSingleton<HeroWashMgr>.instance);
		mgrSingtons.Add(DataSingleton<ChangeBornMgr>.instance);
		mgrSingtons.Add(DataSingleton<GiftVIPMgr>.instance);
			mgrSingtons.Add(DataSingleton<ExchangeActivityMgr>.instance);	
			
		
		mgrSingtons.Add(DataSingleton<TeamRecommendMgr>.instance);
		mgrSingtons.Add(DataSingleton<RafflePointterTerRewardsMgr>.instance);
		
		mgrSingtons.Add(DataSingleton<UserCkstarRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<WorldBossRewardMgr>.instance);
		mgrSingtons.Add(DataSingleton<TitleMgr>.instance);
		mgrSingtons.Add(DataSingleton<HeromodelMgr>.instance);
		mgrSingtons.Add(DataSingleton<BattleObtainMgr>.instance);
		

		// Each manager must raise "DataLoaded" with its own type before percentOfLoadTxt can reach
		// 1.
		InitAllData(mgrSingtons);

        if (missionMap == null)
        {
            missionMap = MonoSingleton<ResourceManager>.instance.Load("UI/missionMap", typeof(GameObject), false) as GameObject;
        }
		
		if(worldNew == null)
		{
			worldNew = MonoSingleton<ResourceManager>.instance.Load("UI/WorldNew", typeof(GameObject),false) as GameObject;
		}
			
        // Runs only after InitAllData has started every manager: it sets the current normal
        // mission and the fight value, then sends request 1020.
        DataSingleton<UserMgr>.instance.CurrentMission = DataSingleton<UserMgr>.instance.DropGetCurrentMission(MissionType.Normal);
        DataSingleton<UserMgr>.instance.SetFightVal();
        PutAllLoadingPacket();
	}

	/// <summary>
	/// RequestCharactersInTexture adds the characters of fixedLabel.txt to each dynamic font's
	/// texture up front, so labels that use them need no font texture rebuild later.
	/// </summary>
	void FixedLabel()
	{
		string fixedLabelTxt = ConfigDatas["fixedLabel.txt"].ToString();
		mfont.RequestCharactersInTexture(fixedLabelTxt);
		lbFont.RequestCharactersInTexture(fixedLabelTxt);
	}	 

    /// <summary>
    /// Sends request "1020" with the notice URL as its only parameter, passing true as the third
    /// argument.
    /// </summary>
    void PutAllLoadingPacket()
    {
        Dictionary<string, object> paramDic = new Dictionary<string, object>();
        paramDic.Add("noticeTxtAdress", noticeTxtAdress);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("1020", paramDic, true);
    }

    /// <summary>
    /// Counts first and initialises second: needLoadTxtCtn holds the full number of distinct types
    /// before any InitData runs, so a DataLoaded raised from inside InitData cannot make
    /// loadedTxtCtn equal needLoadTxtCtn early. For example, if the first manager reported while
    /// the count was still 1, percentOfLoadTxt would become 1 and SaveNewVersion would run. A type
    /// listed twice is counted once, but InitData is called for both entries.
    /// </summary>
    void InitAllData(List<IDataSingleton> singetons)
    {
        foreach (var item in singetons)
        {
            Type type = item.GetType();
            if (!mgrTypeList.Contains(type))
            {
                mgrTypeList.Add(type);
                needLoadTxtCtn++;
            }
        }

        foreach (var item in singetons)
        {
            item.InitData();
        }
    }

    /// <summary>
    /// Builds the role report from UserMgr, VipMgr and the current service name; typeid, zoneId and
    /// balance are the fixed strings "0", "1" and "0".
    /// </summary>
    void SetVellatroUserInfo()
    {
        VellatroUserInfo userInfo = new VellatroUserInfo();
        userInfo.typeid = "0";
        userInfo.roleId = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
        userInfo.roleName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
        userInfo.roleLevel = DataSingleton<UserMgr>.instance.GetLevel().ToString();
        userInfo.zoneId = "1";
        userInfo.zoneName = MonoSingleton<ServiceManager>.instance.currentServiceData.name;
        userInfo.balance = "0";
        userInfo.vip = DataSingleton<VipMgr>.instance.VipLevel().ToString();
        userInfo.partyName = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString());
        VellatroManager.instance.SubmitUserInfo(userInfo);
    }

    /// 如果新更新有断点还会再跑Saveversion的方法,因为需要刷新其他资源 
    void SaveNewVersion()
    {
        // Called from DataLoaded once every manager has reported, so the stored version marks a
        // completed load.
        PlayerPrefs.SetString("fileVersion", fileVersion.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 客户端存储的文件版本是否为最新  true  需要更新
    /// </summary>
    public bool IsNewFileVersion()
    {
        // For example, saved "11" and fetched "12" return true, while no saved key with
        // fileVersion still "-1" returns false. Any difference counts, not only a higher version.
        string localFileVersion = "-1";
        if (PlayerPrefs.HasKey("fileVersion"))
        {
            localFileVersion = PlayerPrefs.GetString("fileVersion");
        }
        if (localFileVersion != fileVersion)
        {
            return true; 
        }
        return false;
    }

    bool IsAssetbundleNewVersion(Dictionary<string, object> versionDic)
    {
        foreach (var item in versionDic)
        {
            string bundleName = item.Key;
            // Convert.ToInt32 throws if a value is not numeric.
            int bundleVersion = Convert.ToInt32(item.Value);
            string prefKey = GetPrefBundleKey(bundleName);
            if (PlayerPrefs.HasKey(prefKey))
            {
                if (PlayerPrefs.GetInt(prefKey) != bundleVersion)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return false;
    }

	void DataLoaded(Type type)
	{
        // Counts a type only the first time it reports; for unknown or repeated types the ratio is
        // recomputed without changing either count.
        if (mgrTypeList.Contains(type))
        {
            loadedTxtCtn++;
            mgrTypeList.Remove(type);
        }
		
        // For example, with needLoadTxtCtn 100, forty reports give 0.4, and the hundredth gives
        // exactly 1 and saves fileVersion. The loadedTxtCtn > 0 test keeps an empty list from
        // counting as complete.
        if (loadedTxtCtn == needLoadTxtCtn && loadedTxtCtn > 0)
        {
            percentOfLoadTxt = 1;
            SaveNewVersion();
        }
        else if (needLoadTxtCtn > 0)
        {
            percentOfLoadTxt = loadedTxtCtn * 1f / needLoadTxtCtn;
		}
	}

	/// <summary>
	/// PlayerPrefs key scheme: "Bundle_" plus the name holds a file's installed version, and "Gz_"
	/// plus the name holds the version its compressed download belongs to.
	/// </summary>
	string GetPrefBundleKey(string bundleName)
    {
        return "Bundle_" + bundleName;
    }

    string GetGzKey(string bundleName)
    {
        return "Gz_" + bundleName;
    }

    /// <summary>
    /// Downloads url + "_gz" to persistentDataPath as fileName_gz, LZMA-decompresses it to
    /// persistentDataPath/fileName, and records the version under the Bundle_ key only after that
    /// succeeds.
    /// </summary>
    IEnumerator DownloadByFileName(string url, string fileName, int version)
    {
        downloadError = string.Empty;
        Debuger.Log("<<<<<<<<<<<<<<");
        string gzKey = GetGzKey(fileName);
        bool isGzVersionNew = false;
        // A leftover _gz file is kept only if it was started for this same version; otherwise it
        // is deleted so bytes from another version are not reused.
        if (PlayerPrefs.HasKey(gzKey) && PlayerPrefs.GetInt(gzKey) == version)
        {
            isGzVersionNew = true;
        }

        string folderPath = Application.persistentDataPath;
        string gzSaveUrl = folderPath + "/" + fileName + "_gz";
        string gzDownloadUrl = url + "_gz";
        if (!isGzVersionNew && File.Exists(gzSaveUrl))
        {
            File.Delete(gzSaveUrl);
        }

        // Marks the file as version 0 until decompression finishes, so a failed or interrupted run
        // does not leave the old version recorded. The Gz_ key is set now, so the next call with
        // this version keeps the partial _gz file.
        PlayerPrefs.SetInt(GetPrefBundleKey(fileName), 0);
        PlayerPrefs.SetInt(gzKey, version);
        PlayerPrefs.Save();

        //如果本地文件版本和服务器是相同的,就不去下载网络文件了
        isStreamingAssetFileSameToService = false;
        if (isStreamingAssetFileSameToService)
        {
            yield return StartCoroutine(CopyGzFileFromStreamingAssets(fileName));
        }
        else
        {                        
            Debuger.Log("gzDownloadUrl:" + gzDownloadUrl + "  gzSaveUrl:" + gzSaveUrl);
            // Polls each frame and mirrors progress into percentOfDownload and showInfo; the
            // builder is cleared and refilled instead of being reallocated.
            DownLoadAysn aysn = MonoSingleton<DownloadFileManager>.instance.Download(gzDownloadUrl, gzSaveUrl);
            StringBuilder builder = new StringBuilder();
            while (!aysn.isDone)
            {
                percentOfDownload = aysn.progress;
                builder.Remove(0, builder.Length);
                builder.Append(DataSingleton<LocalizationMgr>.instance.GetValue("更新 {0}{1}kb/{2}kb", fileName, aysn.currentSize / 1024f, aysn.fileSize / 1024f));
                showInfo = builder.ToString();
                yield return null;
            }
            // On error the coroutine ends before decompressing, the Bundle_ key stays 0, and
            // downloadError holds the message for the caller.
            if (!string.IsNullOrEmpty(aysn.error))
            {
                downloadError = "Download Error:" + aysn.error;
                Debuger.LogError("DownloadByFileName error,url:" + gzDownloadUrl +
                    " fileName:" + fileName + " error:" + aysn.error);
                yield break;
            } 
            showInfo = DataSingleton<LocalizationMgr>.instance.GetValue("更新 {0}成功",fileName);
        }
        
        string compressedPath = gzSaveUrl;

        string decompressPath = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(decompressPath))
        {
            File.Delete(decompressPath);
        }
        Debuger.Log("compressedPath:" + compressedPath);
        Debuger.Log("decompressPath:" + decompressPath);
        showInfo = DataSingleton<LocalizationMgr>.instance.GetValue("正在解压 {0}", fileName);
        percentOfDownload = 1;
        // Yields one frame so the decompressing text and full progress can show before the
        // decompression below runs within a single frame.
        yield return null;
        FileCompression.DecompressFileLZMA(compressedPath, decompressPath);
        // The compressed file is removed once extracted, and then the Bundle_ key receives the
        // real version.
        File.Delete(compressedPath);

        PlayerPrefs.SetInt(GetPrefBundleKey(fileName), version);
        PlayerPrefs.Save();

        Debuger.Log("-----------");
    }

    /// <summary>
    /// Copies bundleName_gz from the StreamingAssets path to persistentDataPath. Paths containing
    /// "://" (the jar URL) are read through WWW, and plain paths with File; after a WWW error
    /// nothing is written.
    /// </summary>
    IEnumerator CopyGzFileFromStreamingAssets(string bundleName)
    {
        Debuger.Log("CopyGzFileFromStreamingAssets " + bundleName);
        string streamGzPath = streamingAssetPath + "/" + bundleName + "_gz";
        string persistentGzPath = Application.persistentDataPath + "/" + bundleName + "_gz";
        byte[] streamGzBytes = null;
        if (streamGzPath.Contains("://"))
        {
            WWW www = new WWW(streamGzPath);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError("IsStreamingAssetFileSameToService Error:" + www.error);
                isStreamingAssetFileSameToService = false;
                yield break;
            }
            streamGzBytes = www.bytes;
        }
        else
        {
            streamGzBytes = File.ReadAllBytes(streamGzPath);
        }
        File.WriteAllBytes(persistentGzPath, streamGzBytes);
    }

    /// <summary>
    /// Reads AssetbundleVersion.txt from StreamingAssets in the same two ways and sets the flag
    /// when its text exactly equals the server's, whitespace included; a read error sets it false.
    /// </summary>
    IEnumerator IsStreamingAssetFileSameToService(string serverAssetbundleVersionTxt)
    {
        string filePath = streamingAssetPath + "/AssetbundleVersion.txt";

        string text = string.Empty;

        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError("IsStreamingAssetFileSameToService Error:" + www.error);
                isStreamingAssetFileSameToService = false;
                yield break;
            }
            text = www.text;
        }
        else
        {
            text = File.ReadAllText(filePath);
        }
        isStreamingAssetFileSameToService = (text == serverAssetbundleVersionTxt);
        Debuger.Log("isStreamingAssetFileSameToService:" + isStreamingAssetFileSameToService);
    }

    /// <summary>
    /// OK handler for the mobile-data download warning; it clears download3gWarning.
    /// </summary>
    void Download3gBoxOk()
    {
        download3gWarning = false;
    }

    /// <summary>
    /// Cancel handler for the same warning; it quits the application.
    /// </summary>
    void Download3gBoxCancel()
    {
        Application.Quit();
    }

    /// <summary>
    /// The decompressed text is parsed into ConfigDatas and also written to AllStaticTableData.txt
    /// under persistentDataPath, the file that the cached branch of InitData_Ienum reads.
    /// </summary>
    void GenerateConfigDatas(byte[] bytes)
    {
        string ret = FileCompression.DecompressBytesToString(bytes);
        Debuger.Log("test1!!!-------------------");
        ConfigDatas = Json.Deserialize(ret) as Dictionary<string, object>;
	    Tools.CreateOrOPenFile(Application.persistentDataPath, "AllStaticTableData.txt", ret);
	}

    void OnApplicationPause(bool isPause)
    {
        Debuger.Log("OnApplicationPause:" + isPause);
        // On resume (isPause false) after login, sends a heartbeat right away; pausing sends
        // nothing.
        if (!isPause && isLogin)
        {
            MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
        }
    }

    /// <summary>
    /// Uses the same exit call as ReloadScene.
    /// </summary>
    public void Logout()
    {
        Tools.InduigeExitGame();
    }

    void OnDestroy()
    {
        Debug.Log("FirstInitData OnDestroy");
    }
}
