/*
 * Drives the player profile panel. SummonerDetailContext holds EZData properties that the UI binds
 * to, along with click handlers that open related pages. PageSummonerDetail fills those properties
 * from the user, experience, guild, VIP and title managers. The page takes the shared context from
 * MainPageMgr in Awake. It refills the context on every bring-in, and again whenever the
 * UpdateSummonerInformation message arrives while the page is shown. Stamina values are copied
 * from ShowPhysicals every frame in Update, so they follow the live timer without needing any
 * message. Most values are preformatted display strings. The exceptions are the slider fraction,
 * the flags and the title colour.
 */
using UnityEngine;

/// <summary>
/// Every field follows the same three-part pattern. There is a private readonly property object, a
/// plain property whose setter and getter go through SetValue and GetValue, and a ...Property
/// accessor that returns the property object itself for binding.
/// </summary>
public class SummonerDetailContext : EZData.Context 
{
	// Please use EZData.Property classes to define your context field.
	// Note that only c# fields defined with EZData.Property classes can be binded to EZData.Format strings.
	private readonly EZData.Property<string> _privateSumNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Filled with the user's nickname from UserMgr on each refresh.
    /// </summary>
    public string SumName
    {
        set{ SumNameProperty.SetValue(value); }
        get{ return SumNameProperty.GetValue(); }
    }
    
    public EZData.Property<string> SumNameProperty 
    { 
        get { return _privateSumNameProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Level as text, computed by ExpMgr from the stored experience total.
    /// </summary>
    public string SummonerLevel
    {
        set{ SummonerLevelProperty.SetValue(value); }
        get{ return SummonerLevelProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerLevelProperty 
    { 
        get { return _privateSummonerLevelProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerLevelExpProperty = new EZData.Property<string>();
    /// <summary>
    /// Shown as "progress/required", for example "120/500", using the two values
    /// GetExpProgressValues returns for the total experience.
    /// </summary>
    public string SummonerLevelExp
    {
        set{ SummonerLevelExpProperty.SetValue(value); }
        get{ return SummonerLevelExpProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerLevelExpProperty 
    { 
        get { return _privateSummonerLevelExpProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerEquipNumberProperty = new EZData.Property<string>();
    public string SummonerEquipNumber
    {
        set{ SummonerEquipNumberProperty.SetValue(value); }
        get{ return SummonerEquipNumberProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerEquipNumberProperty 
    { 
        get { return _privateSummonerEquipNumberProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateOwnerHeroNumberProperty = new EZData.Property<string>();
    public string OwnerHeroNumber
    {
        set{ OwnerHeroNumberProperty.SetValue(value); }
        get{ return OwnerHeroNumberProperty.GetValue(); }
    }
    
    public EZData.Property<string> OwnerHeroNumberProperty 
    { 
        get { return _privateOwnerHeroNumberProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerPowerProperty = new EZData.Property<string>();
    /// <summary>
    /// Refreshed once during the information update and then overwritten every frame from
    /// ShowPhysicals.ShowUserPower.
    /// </summary>
    public string SummonerPower
    {
        set{ SummonerPowerProperty.SetValue(value); }
        get{ return SummonerPowerProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerPowerProperty 
    { 
        get { return _privateSummonerPowerProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerActivityProperty = new EZData.Property<string>();
    public string SummonerActivity
    {
        set{ SummonerActivityProperty.SetValue(value); }
        get{ return SummonerActivityProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerActivityProperty 
    { 
        get { return _privateSummonerActivityProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerFightProperty = new EZData.Property<string>();
    /// <summary>
    /// Fight value from RoleMgr for PosType.pos, converted to a string.
    /// </summary>
    public string SummonerFight
    {
        set{ SummonerFightProperty.SetValue(value); }
        get{ return SummonerFightProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerFightProperty 
    { 
        get { return _privateSummonerFightProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateGuildNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds either the user's guild name or a localized placeholder when no guild name is stored.
    /// </summary>
    public string GuildName
    {
        set{ GuildNameProperty.SetValue(value); }
        get{ return GuildNameProperty.GetValue(); }
    }
    
    public EZData.Property<string> GuildNameProperty 
    { 
        get { return _privateGuildNameProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privatePowerAllTimeProperty = new EZData.Property<string>();
    public string PowerAllTime
    {
        set{ PowerAllTimeProperty.SetValue(value); }
        get{ return PowerAllTimeProperty.GetValue(); }
    }
    
    public EZData.Property<string> PowerAllTimeProperty 
    { 
        get { return _privatePowerAllTimeProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privatePowerPartTimeProperty = new EZData.Property<string>();
    public string PowerPartTime
    {
        set{ PowerPartTimeProperty.SetValue(value); }
        get{ return PowerPartTimeProperty.GetValue(); }
    }
    
    public EZData.Property<string> PowerPartTimeProperty 
    { 
        get { return _privatePowerPartTimeProperty; } 
    }
	
	
	private readonly EZData.Property<float> _privatePowerSlideValueProperty = new EZData.Property<float>();
    /// <summary>
    /// Slider fraction, copied every frame from ShowPhysicals.PowerPercent.
    /// </summary>
    public float PowerSlideValue
    {
        set{ PowerSlideValueProperty.SetValue(value); }
        get{ return PowerSlideValueProperty.GetValue(); }
    }
    
    public EZData.Property<float> PowerSlideValueProperty 
    { 
        get { return _privatePowerSlideValueProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerIDProperty = new EZData.Property<string>();
    /// <summary>
    /// Receives the user's uid, or an empty string when none is stored.
    /// </summary>
    public string SummonerID
    {
        set{ SummonerIDProperty.SetValue(value); }
        get{ return SummonerIDProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerIDProperty 
    { 
        get { return _privateSummonerIDProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateHeroUpperLimitProperty = new EZData.Property<string>();
    public string HeroUpperLimit
    {
        set{ HeroUpperLimitProperty.SetValue(value); }
        get{ return HeroUpperLimitProperty.GetValue(); }
    }
    
    public EZData.Property<string> HeroUpperLimitProperty 
    { 
        get { return _privateHeroUpperLimitProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateSummonerIconProperty = new EZData.Property<string>();
    public string SummonerIcon
    {
        set{ SummonerIconProperty.SetValue(value); }
        get{ return SummonerIconProperty.GetValue(); }
    }
    
    public EZData.Property<string> SummonerIconProperty 
    { 
        get { return _privateSummonerIconProperty; } 
    }
	
	private readonly EZData.Property<bool> _privateIsSummonerDetailProperty = new EZData.Property<bool>();
    public bool IsSummonerDetail
    {
        set{ IsSummonerDetailProperty.SetValue(value); }
        get{ return IsSummonerDetailProperty.GetValue(); }
    }
    
    public EZData.Property<bool> IsSummonerDetailProperty 
    { 
        get { return _privateIsSummonerDetailProperty; } 
    }
	private readonly EZData.Property<string> _privateVipLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Receives "vip0N" for VIP levels 1 to 9, "vipN" from level 10 up, or "VIPNO" at level 0.
    /// </summary>
    public string VipLevel
    {
        set{ VipLevelProperty.SetValue(value); }
        get{ return VipLevelProperty.GetValue(); }
    }
    
    public EZData.Property<string> VipLevelProperty 
    { 
        get { return _privateVipLevelProperty; } 
    }
	
	
	private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    public string HeroBg
    {
        set{ HeroBgProperty.SetValue(value); }
        get{ return HeroBgProperty.GetValue(); }
    }
    
    public EZData.Property<string> HeroBgProperty 
    { 
        get { return _privateHeroBgProperty; } 
    }
	
	private readonly EZData.Property<bool> _privateShowExchangeProperty = new EZData.Property<bool>();
    /// <summary>
    /// True only when the ShowExchange constant from ConstantMgr equals exactly 1.
    /// </summary>
    public bool ShowExchange
    {
        set{ ShowExchangeProperty.SetValue(value); }
        get{ return ShowExchangeProperty.GetValue(); }
    }
    
    public EZData.Property<bool> ShowExchangeProperty 
    { 
        get { return _privateShowExchangeProperty; } 
    }
	
	private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    public string HeroBox
    {
        set{ HeroBoxProperty.SetValue(value); }
        get{ return HeroBoxProperty.GetValue(); }
    }
    
    public EZData.Property<string> HeroBoxProperty 
    { 
        get { return _privateHeroBoxProperty; } 
    }
	
	private readonly EZData.Property<string> _privatetitleProperty = new EZData.Property<string>();
    /// <summary>
    /// Lower-case member name, kept as it stands. Cleared to an empty string when the user's
    /// titleId is "0".
    /// </summary>
    public string title
    {
        set{ titleProperty.SetValue(value); }
        get{ return titleProperty.GetValue(); }
    }
    
    public EZData.Property<string> titleProperty 
    { 
        get { return _privatetitleProperty; } 
    }
	 
	private readonly EZData.Property<ColorList> _privateTitleColorProperty = new EZData.Property<ColorList>();
    /// <summary>
    /// Written only when a title exists. With titleId "0", the previously set colour is left in
    /// place.
    /// </summary>
    public ColorList TitleColor
    {
        set{ TitleColorProperty.SetValue(value); }
        get{ return TitleColorProperty.GetValue(); }
    }
    
    public EZData.Property<ColorList> TitleColorProperty 
    { 
        get { return _privateTitleColorProperty; } 
    }
	
	public void BuyPower()
	{
		MonoSingleton<MainPageMgr>.instance.BringBuyPower(true);
	}
	
	/// <summary>
	/// The rename page is opened first and its context is then seeded with the current nickname, so
	/// it starts from the existing name.
	/// </summary>
	public void SetUpSummonerName()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageCorrectSummonerName(true);
		MonoSingleton<MainPageMgr>.instance.Context.correctSummonerNameContext.SummonerName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
	}
	
	public void SetTitle()
	{
        Debuger.Log("称号设置");
		// Sends request 4010 with a null payload. The page itself reads no result here.
		MonoSingleton<HttpRequestControl>.instance.SendRequest("4010",null,true);
	}
	
	public void ChangeSummonerHead()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageCorrectSumIcon(true);
	}
	
	public void CloseSummonerDetail()
	{
	}
	
	public void ExitGame()
	{
		// Shows a one-button message box with the localized "feature not yet open" text. Nothing
		// else happens.
		MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("功能暂未开放"), null, "确定", true, true);
	}
	
	public void GetFoodsByExchangeCode()
	{
		MonoSingleton<MainPageMgr>.instance.BringpageExchangeCode(true);
	}
	
	public void CloseBanner()
	{
		// Hides this profile page through MainPageMgr, using the same call that
		// PageSummonerDetail.OnClickBack makes.
		MonoSingleton<MainPageMgr>.instance.BringPageSummonweDetail(false);
	}
	
	public void SettingSystem()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageSettingSystem(true);
	}
}

public class PageSummonerDetail : TweenPage
{
	/// <summary>
	/// The same instance that MainPageMgr keeps in its context. The fields written here are what
	/// the bound UI shows.
	/// </summary>
	private SummonerDetailContext summonerDetailContext;
	
	private float TempTime = 0.0f;
	
	protected override void Awake()
	{
		base.Awake();
		
		// Taken from MainPageMgr, so that manager's context must already hold this object when
		// Awake runs.
		summonerDetailContext = MonoSingleton<MainPageMgr>.instance.Context.summonerDetailContext;

		// Paired with RemoveListener in OnDestroy, so the handler is not called on a destroyed
		// page.
		Messenger.AddListener("UpdateSummonerInformation", UpdateSummonerInformation);
	}
	
	protected void Start()
	{
	}
	
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		// Every bring-in triggers a full refresh. UpdateSummonerInformation fills fields only
		// while IsShow is true.
		UpdateSummonerInformation();
	}
	
	public override void OnClickBack()
	{
		base.OnClickBack();
		// The base back handling runs first, then the page is hidden through MainPageMgr.
		MonoSingleton<MainPageMgr>.instance.BringPageSummonweDetail(false);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("UpdateSummonerInformation", UpdateSummonerInformation);
	}
	
	//更新等级信息
	private void UpdateSummonerInformation()
	{
		// Update messages that arrive while the page is hidden are dropped, and the next bring-in
		// refreshes every field.
		if(!IsShow)
		{
			return;
		}
		
		summonerDetailContext.SumName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString());
		
		// These are the defaults. With no stored exp, userExp stays 0 and userLvl stays 1.
		int userExp = 0;
		int userLvl = 1;
		
		// GetValue is called twice, once for the emptiness check and once for parsing. A non-empty
		// value must be a valid integer or int.Parse throws.
		if(!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())))
		{
			userExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
			userLvl = DataSingleton<ExpMgr>.instance.GetUserLevel(userExp);
		}
		
		summonerDetailContext.SummonerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(userExp).ToString();
		
		if(DataSingleton<ConstantMgr>.instance.GetValue("ShowExchange") == 1.0f)
		{
			summonerDetailContext.ShowExchange = true;
		}
		else
		{
			summonerDetailContext.ShowExchange = false;
		}
		
		int curExp = DataSingleton<ExpMgr>.instance.GetTotalExpByType(userLvl - 1, ExpKey.userExp);
		int needUsrExp = DataSingleton<ExpMgr>.instance.GetExpByLevel(userLvl, ExpKey.userExp);
		float percent = 0f;
		if(needUsrExp != 0)
		{
			percent = (userExp - curExp) / (needUsrExp * 1f);
		}

		// Converted to text for display.
		summonerDetailContext.SummonerFight = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos).ToString();
		
		// An empty or missing guild name shows the localized "not in a team yet" text instead.
		if(string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
		{
			summonerDetailContext.GuildName = DataSingleton<LocalizationMgr>.instance.GetValue("暂未入战队");
		}
		else
		{
			summonerDetailContext.GuildName = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString());
		}
		
		if(DataSingleton<ConstantMgr>.instance.GetValue("ShowExchange") == 1.0f)
		{
			summonerDetailContext.ShowExchange = true;
		}
		else
		{
			summonerDetailContext.ShowExchange = false;
		}
		
		int curExp1 = userExp;
		
		int tempExp = 0;
		int ExpReq = 0;
		// The total experience goes in, and tempExp and ExpReq come back filled. They are
		// formatted as "tempExp/ExpReq" in the next statement.
		DataSingleton<ExpMgr>.instance.GetExpProgressValues(curExp1, ExpKey.userExp, out tempExp, out ExpReq);
		
		summonerDetailContext.SummonerLevelExp = string.Format("{0}/{1}",
		                                                       tempExp,
		                                                       ExpReq
		                                                       );
		
		// One head id keys all three lookups, so the icon, background and frame come from the same
		// entry.
		string headIconID = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
		summonerDetailContext.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headIconID, HeroIconInfor.HeroIcon);
		summonerDetailContext.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headIconID, HeroIconInfor.HeroBg);
		summonerDetailContext.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headIconID, HeroIconInfor.HeroBox);
		// VipLevel() is read up to three times. Level 3 yields "vip03", level 12 yields "vip12",
		// and level 0 yields "VIPNO".
		if(DataSingleton<VipMgr>.instance.VipLevel() != 0)
		{
			if(DataSingleton<VipMgr>.instance.VipLevel()<=9)
			{
				summonerDetailContext.VipLevel = "vip0"+DataSingleton<VipMgr>.instance.VipLevel().ToString();
			}
			else
			{
				summonerDetailContext.VipLevel = "vip"+DataSingleton<VipMgr>.instance.VipLevel().ToString();
			}
		}
		else
		{
			summonerDetailContext.VipLevel = "VIPNO";
		}
		
		
		summonerDetailContext.HeroUpperLimit = DataSingleton<ExpMgr>.instance.GetUserLevel(userExp).ToString();
		
		// A fixed text passed through LocalizationMgr as its key.
		summonerDetailContext.SummonerEquipNumber = DataSingleton<LocalizationMgr>.instance.GetValue("装备等级上限 45");
		
		string uid = string.Empty;
		// uid stays empty when UserMgr has no uid. The owned-hero count and SummonerID then both
		// use the empty string.
		if(!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString())))
		{
			uid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
		}
		
		// The localized text acts as a format string, and the owned-hero count fills its {0}.
		summonerDetailContext.OwnerHeroNumber = DataSingleton<LocalizationMgr>.instance.GetValue("拥有英雄数量 {0}", 
			DataSingleton<UserRolesMgr>.instance.GetOwnHeroNumberByUserID(uid));
		
		// Set once here and then kept current by Update.
		summonerDetailContext.SummonerPower = MonoSingleton<ShowPhysicals>.instance.ShowUserPower;
		
		summonerDetailContext.SummonerActivity = "126/26";

		summonerDetailContext.SummonerID = uid;

		string titleId = DataSingleton<UserMgr>.instance.GetValue(UserKey.titleId.ToString());
		// A titleId of "0" means no title. Any other value is used as the TitleMgr key for both
		// the name and the colour list.
		if(titleId != "0")
		{
			summonerDetailContext.title = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId,TitleKey.name);
			summonerDetailContext.TitleColor = Tools.GetTitleColorListByTitleId(titleId);
		}
		else
		{
			summonerDetailContext.title = string.Empty;
		}
	}
	
	/// <summary>
	/// Runs every frame while the component is enabled, regardless of IsShow. It copies four
	/// stamina values from ShowPhysicals so the timer and slider stay live.
	/// </summary>
	private void Update()
	{
		summonerDetailContext.SummonerPower = MonoSingleton<ShowPhysicals>.instance.ShowUserPower;
		summonerDetailContext.PowerSlideValue = MonoSingleton<ShowPhysicals>.instance.PowerPercent;
		summonerDetailContext.PowerAllTime = MonoSingleton<ShowPhysicals>.instance.PowerAllTime;
		summonerDetailContext.PowerPartTime = MonoSingleton<ShowPhysicals>.instance.PowerPartTime;
	}
}
