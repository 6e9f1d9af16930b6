/*
 * Holds the bindable data for the player info bar: name, portrait parts, level, experience,
 * stamina, currencies, fight value, VIP text, page name and a mail red dot. Each is an EZData
 * property that UI elements bind to. Every field is built from the same three members: a private
 * readonly property object, a value property that reads and writes through it, and a ...Property
 * accessor that exposes the object for binding. The class computes no values itself; other code
 * writes them. Its click handlers only open pages, broadcast a message or send a request through
 * the shared singletons.
 */
using UnityEngine;
using EZData;

//召唤师信息
public class SummonerInforContext : EZData.Context 
{
	//召唤师名字
	private readonly EZData.Property<string> _privateSummonerNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Writing here calls SetValue on the readonly property object. Bound widgets therefore keep
    /// the same object and only its value changes.
    /// </summary>
    public string SummonerName
    {
        set{ SummonerNameProperty.SetValue(value); }
        get{ return SummonerNameProperty.GetValue(); }
    }
    /// <summary>
    /// Returns the same property object on every call, because the backing field is readonly and
    /// created once with the context.
    /// </summary>
    public EZData.Property<string> SummonerNameProperty 
    { 
        get { return _privateSummonerNameProperty; } 
    }
	
	//召唤师头像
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
	
	//召唤师头像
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
	
	//召唤师头像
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
	
	//添加按钮显示
	private readonly EZData.Property<bool> _privateAddIsShowProperty = new EZData.Property<bool>();
    /// <summary>
    /// A plain flag with no logic attached. It is read through AddIsShowProperty by whatever binds
    /// to it.
    /// </summary>
    public bool AddIsShow
    {
        set{ AddIsShowProperty.SetValue(value); }
        get{ return AddIsShowProperty.GetValue(); }
    }
    public EZData.Property<bool> AddIsShowProperty 
    { 
        get { return _privateAddIsShowProperty; } 
    }
	
	//是否是召唤师
	private readonly EZData.Property<bool> _privateIsSummonerProperty = new EZData.Property<bool>();
    public bool IsSummoner
    {
        set{ IsSummonerProperty.SetValue(value); }
        get{ return IsSummonerProperty.GetValue(); }
    }
    public EZData.Property<bool> IsSummonerProperty 
    { 
        get { return _privateIsSummonerProperty; } 
    }
	
	//召唤师等级
	private readonly EZData.Property<string> _privateSummonerLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Kept as a string like the other display values, so callers convert numbers before assigning.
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
	
	//召唤师体力
	private readonly EZData.Property<string> _privateSummonerPowerProperty = new EZData.Property<string>();
    public string SummonerPower
    {
        set{ SummonerPowerProperty.SetValue(value); }
        get{ return SummonerPowerProperty.GetValue(); }
    }
    public EZData.Property<string> SummonerPowerProperty 
    { 
        get { return _privateSummonerPowerProperty; } 
    }
	//召唤师活力
	private readonly EZData.Property<string> _privateSummonActivityProperty = new EZData.Property<string>();
    public string SummonActivity
    {
        set{ SummonActivityProperty.SetValue(value); }
        get{ return SummonActivityProperty.GetValue(); }
    }
    public EZData.Property<string> SummonActivityProperty 
    { 
        get { return _privateSummonActivityProperty; } 
    }
	
	//召唤师金币数量
	private readonly EZData.Property<string> _privateGoldCoinsProperty = new EZData.Property<string>();
    public string GoldCoins
    {
        set{ GoldCoinsProperty.SetValue(value); }
        get{ return GoldCoinsProperty.GetValue(); }
    }
    public EZData.Property<string> GoldCoinsProperty 
    { 
        get { return _privateGoldCoinsProperty; } 
    }
	
	//召唤师钻石数量
	private readonly EZData.Property<string> _privateSummonerAcerProperty = new EZData.Property<string>();
    /// <summary>
    /// Despite its name, this field holds the diamond count, per the comment above.
    /// </summary>
    public string SummonerAcer
    {
        set{ SummonerAcerProperty.SetValue(value); }
        get{ return SummonerAcerProperty.GetValue(); }
    }
    public EZData.Property<string> SummonerAcerProperty 
    { 
        get { return _privateSummonerAcerProperty; } 
    }
	
	private readonly EZData.Property<bool> _privateIsInLobbyProperty = new EZData.Property<bool>();
    /// <summary>
    /// A bool flag exposed only for binding. Nothing in this class reads or writes it.
    /// </summary>
    public bool IsInLobby
    {
        set{ IsInLobbyProperty.SetValue(value); }
        get{ return IsInLobbyProperty.GetValue(); }
    }
    public EZData.Property<bool> IsInLobbyProperty 
    { 
        get { return _privateIsInLobbyProperty; } 
    }
	
	//是否显示顶部
	private readonly EZData.Property<bool> _privateIsShowTopProperty = new EZData.Property<bool>();
    public bool IsShowTop
    {
        set{ IsShowTopProperty.SetValue(value); }
        get{ return IsShowTopProperty.GetValue(); }
    }
    public EZData.Property<bool> IsShowTopProperty 
    { 
        get { return _privateIsShowTopProperty; } 
    }
	
	//战斗力值
	private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    public string FightVal
    {
        set{ FightValProperty.SetValue(value); }
        get{ return FightValProperty.GetValue(); }
    }
    public EZData.Property<string> FightValProperty 
    { 
        get { return _privateFightValProperty; } 
    }
	
	//经验值进度条值 0~1
	private readonly EZData.Property<float> _privateExpValProperty = new EZData.Property<float>();
    /// <summary>
    /// Float rather than string, so it can drive a progress bar directly.
    /// </summary>
    public float ExpVal
    {
        set{ ExpValProperty.SetValue(value); }
        get{ return ExpValProperty.GetValue(); }
    }
    public EZData.Property<float> ExpValProperty 
    { 
        get { return _privateExpValProperty; } 
    }
	
	//TexExpValue
	private readonly EZData.Property<string> _privateExpTexProperty = new EZData.Property<string>();
    public string ExpTex
    {
        set{ ExpTexProperty.SetValue(value); }
        get{ return ExpTexProperty.GetValue(); }
    }
    public EZData.Property<string> ExpTexProperty 
    { 
        get { return _privateExpTexProperty; } 
    }
	
	//体力时间
	private readonly EZData.Property<string> _privateFightPowerProperty = new EZData.Property<string>();
    public string FightPower
    {
        set{ FightPowerProperty.SetValue(value); }
        get{ return FightPowerProperty.GetValue(); }
    }
    public EZData.Property<string> FightPowerProperty 
    { 
        get { return _privateFightPowerProperty; } 
    }
	
	private readonly EZData.Property<bool> _privateEmailRedPointProperty = new EZData.Property<bool>();
    /// <summary>
    /// Bool flag for the mail button's red dot. OnClickEmail does not touch it.
    /// </summary>
    public bool EmailRedPoint
    {
        set{ EmailRedPointProperty.SetValue(value); }
        get{ return EmailRedPointProperty.GetValue(); }
    }
    public EZData.Property<bool> EmailRedPointProperty 
    { 
        get { return _privateEmailRedPointProperty; } 
    }
	
	private readonly EZData.Property<string> _privateRedSpriteProperty = new EZData.Property<string>();
    public string RedSprite
    {
        set{ RedSpriteProperty.SetValue(value); }
        get{ return RedSpriteProperty.GetValue(); }
    }
    public EZData.Property<string> RedSpriteProperty 
    { 
        get { return _privateRedSpriteProperty; } 
    }
	
	private readonly EZData.Property<string> _privatePageNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Display text for the current page name, assigned from outside this class.
    /// </summary>
    public string PageName
    {
        set{ PageNameProperty.SetValue(value); }
        get{ return PageNameProperty.GetValue(); }
    }
    public EZData.Property<string> PageNameProperty 
    { 
        get { return _privatePageNameProperty; } 
    }
	
	private readonly EZData.Property<string> _privateVipLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds VIP text as a string, in the same way the profile panel's own VipLevel field does.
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
	
	//打开邮箱
	public void OnClickEmail()
	{
		// Opening the mailbox is a server request, code 5000 with a null payload, rather than a
		// direct page open.
		MonoSingleton<HttpRequestControl>.instance.SendRequest("5000", null, true);
	}
	
    public void ShowSummonerDetail()
	{
        // Opens the profile page that PageSummonerDetail fills. The same MainPageMgr call with
        // false hides it again.
        MonoSingleton<MainPageMgr>.instance.BringPageSummonweDetail(true);
	}
	
	public void OnClickBack()
	{
		// Back is not handled here. The click broadcasts the parameterless "OnClickBack" message
		// to whichever listener is registered for it.
		Messenger.Broadcast("OnClickBack");
	}
	
	//添加金币
	public void OnClickAddGold()
	{
		MonoSingleton<MainPageMgr>.instance.BringPagePurchaseGoldCoin(true);
	}
	
	//添加钻石
	public void OnClickAddDiam()
	{
		// Opens the IAP page through BringPageIAP, passing true and a second argument of 0.
		MonoSingleton<MainPageMgr>.instance.BringPageIAP(true, 0);
	}
	
	//添加体力
	public void OnClickAddPower()
	{
		// The same call as SummonerDetailContext.BuyPower, so both buttons open the same stamina
		// purchase page.
		MonoSingleton<MainPageMgr>.instance.BringBuyPower(true);
	}
}
