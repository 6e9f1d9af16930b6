/*
 * Holds the bindable state of the guild pray page: three PrayInfor tiers, several text, flag and
 * number values, and two item collections. Each value lives in an EZData Property and is exposed
 * twice, as the Property itself for binding and as a plain get/set wrapper that reads and writes
 * that same Property, so writing the wrapper updates whatever is bound to it. PageGuildPray
 * fetches this instance from the main page context and writes nearly every field here. OnPressDown
 * and OnPressUp toggle IsShowRewardInfo while a press is held.
 */
using System;
using EZData;

public class GuildPrayContext : Context 
{

	private readonly Property<string> _privatePrayNumberProperty = new Property<string>();
    /// <summary>
    /// Creates the three tier objects once. Their setters are private, so the page only changes
    /// fields inside them and never swaps the instances that bindings point at.
    /// </summary>
    public GuildPrayContext()
    {
        GoldCoinPray = new PrayInfor();
        DiamousPray = new PrayInfor();
        KingPray = new PrayInfor();
    }
    public PrayInfor GoldCoinPray { get; private set; }
    public PrayInfor DiamousPray { get; private set; }
    public PrayInfor KingPray { get; private set; }
	public Property<string> PrayNumberProperty
	{
		get {
			return _privatePrayNumberProperty;
		}
	}
	public string PrayNumber
	{
		get{
			return PrayNumberProperty.GetValue();
		}
		set{
			PrayNumberProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privatePseronGuildGoldCoinProperty = new Property<string>();
	
	public Property<string> PseronGuildGoldCoinProperty
	{
		get {
			return _privatePseronGuildGoldCoinProperty;
		}
	}
	public string PseronGuildGoldCoin
	{
		get{
			return PseronGuildGoldCoinProperty.GetValue();
		}
		set{
			PseronGuildGoldCoinProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privateGuildMaterialProperty = new Property<string>();
	
	public Property<string> GuildMaterialProperty
	{
		get {
			return _privateGuildMaterialProperty;
		}
	}
	public string GuildMaterial
	{
		get{
			return GuildMaterialProperty.GetValue();
		}
		set{
			GuildMaterialProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();
	
	public Property<bool> IsShowRewardInfoProperty
	{
		get {
			return _privateIsShowRewardInfoProperty;
		}
	}
	public bool IsShowRewardInfo
	{
		get{
			return IsShowRewardInfoProperty.GetValue();
		}
		set{
			IsShowRewardInfoProperty.SetValue(value);
		}
	}	
	
	

	/// <summary>
	/// Ratio of today's bless progress to the stage-5 threshold, set by BindQFRewards; for example,
	/// 30 of 60 gives 0.5. It is not clamped, so progress past the threshold gives values above 1.
	/// </summary>
	private readonly Property<float> _privateProgressProperty = new Property<float>();
	
	public Property<float> ProgressProperty
	{
		get {
			return _privateProgressProperty;
		}
	}
	public float Progress
	{
		get{
			return ProgressProperty.GetValue();
		}
		set{
			ProgressProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privateEquipNameProperty = new Property<string>();
	
	public Property<string> EquipNameProperty
	{
		get {
			return _privateEquipNameProperty;
		}
	}
	public string EquipName
	{
		get{
			return EquipNameProperty.GetValue();
		}
		set{
			EquipNameProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
	
	public Property<string> EquipDescriptProperty
	{
		get {
			return _privateEquipDescriptProperty;
		}
	}
	public string EquipDescript
	{
		get{
			return EquipDescriptProperty.GetValue();
		}
		set{
			EquipDescriptProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privateMaterialInforProperty = new Property<string>();
	
	public Property<string> MaterialInforProperty
	{
		get {
			return _privateMaterialInforProperty;
		}
	}
	public string MaterialInfor
	{
		get{
			return MaterialInforProperty.GetValue();
		}
		set{
			MaterialInforProperty.SetValue(value);
		}
	}	
	
	

	/// <summary>
	/// Four chest entries rebuilt by BindQFRewards. That method clears this list first and fills it
	/// later through a coroutine copy, so the list is briefly empty in between.
	/// </summary>
	private readonly Collection<PrayPRewardInfor> _privateRewardList = new Collection<PrayPRewardInfor>(false);
	
	public Collection<PrayPRewardInfor> RewardList
	{
		get {
			return _privateRewardList;
		}
	}
	

	/// <summary>
	/// Stage-5 threshold as text; it is the same divisor used to compute Progress.
	/// </summary>
	private readonly Property<string> _privateQFJDTotalProperty = new Property<string>();
	
	public Property<string> QFJDTotalProperty
	{
		get {
			return _privateQFJDTotalProperty;
		}
	}
	public string QFJDTotal
	{
		get{
			return QFJDTotalProperty.GetValue();
		}
		set{
			QFJDTotalProperty.SetValue(value);
		}
	}	
	
	

	/// <summary>
	/// ShowRewardTips rebuilds HuntRewardItemCollection only when this flag goes from false to
	/// true, so repeated press-downs while tips are already shown do not rebuild the list.
	/// </summary>
	private readonly Property<bool> _privateIsShowRewardTipsProperty = new Property<bool>();
	
	public Property<bool> IsShowRewardTipsProperty
	{
		get {
			return _privateIsShowRewardTipsProperty;
		}
	}
	public bool IsShowRewardTips
	{
		get{
			return IsShowRewardTipsProperty.GetValue();
		}
		set{
			IsShowRewardTipsProperty.SetValue(value);
		}
	}	
	
	

	/// <summary>
	/// Items of one stage's reward, one entry per comma-separated itemId&amp;count pair read by
	/// ShowRewardTips.
	/// </summary>
	private readonly Collection<HuntRewardItem> _privateHuntRewardItemCollection = new Collection<HuntRewardItem>(false);
	
	public Collection<HuntRewardItem> HuntRewardItemCollection
	{
		get {
			return _privateHuntRewardItemCollection;
		}
	}
	

	private readonly Property<string> _privateGuildPrayTipProperty = new Property<string>();
	
	public Property<string> GuildPrayTipProperty
	{
		get {
			return _privateGuildPrayTipProperty;
		}
	}
	public string GuildPrayTip
	{
		get{
			return GuildPrayTipProperty.GetValue();
		}
		set{
			GuildPrayTipProperty.SetValue(value);
		}
	}	
	
	

    #region 这个Context内部使用的

    /// <summary>
    /// Paired with OnPressDown, so the reward info stays visible only while the press is held.
    /// </summary>
    public void OnPressUp()
    {
        IsShowRewardInfo = false;
    }

    public void OnPressDown()
    {
        IsShowRewardInfo = true;
    }

    #endregion

}
