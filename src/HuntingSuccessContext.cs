/*
 * Binding context for the hunting result page, filled and driven by PageHuntingSuccess. It carries
 * the reward list, three star rows and a tip panel whose ShowTip, EquipName and EquipDescript are
 * rewritten by each press on a reward. BackMainGUI only forwards to the page, which ignores it
 * until every reward has been revealed.
 */
using EZData;

public class HuntingSuccessContext : Context
{
	private readonly Property<bool> _privateShowTipProperty = new Property<bool>();
	private readonly Property<string> _privateGoodNameProperty = new Property<string>();
	private readonly Property<string> _privateGoodNumberProperty = new Property<string>();
	private readonly Property<string> _privateGoodIconProperty = new Property<string>();
	private readonly Property<string> _privateEquipNameProperty = new Property<string>();
	private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
	private readonly Collection<HuntingGoodInfor> _privateSettlementGood = new Collection<HuntingGoodInfor>(false);
	private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();

	public StarInforContext Star1 { get; private set; }
	public StarInforContext Star2 { get; private set; }
	public StarInforContext Star3 { get; private set; }

	/// <summary>
	/// The three star contexts are created once here and have private setters, so the page writes
	/// into these same objects in BindStar and Update.
	/// </summary>
	public HuntingSuccessContext()
	{
		Star1 = new StarInforContext();
		Star2 = new StarInforContext();
		Star3 = new StarInforContext();
	}

	public Property<bool> ShowTipProperty { get { return _privateShowTipProperty; } }
	public bool ShowTip
	{
		get { return ShowTipProperty.GetValue(); }
		set { ShowTipProperty.SetValue(value); }
	}

	public Property<string> GoodNameProperty { get { return _privateGoodNameProperty; } }
	public string GoodName
	{
		get { return GoodNameProperty.GetValue(); }
		set { GoodNameProperty.SetValue(value); }
	}

	public Property<string> GoodNumberProperty { get { return _privateGoodNumberProperty; } }
	public string GoodNumber
	{
		get { return GoodNumberProperty.GetValue(); }
		set { GoodNumberProperty.SetValue(value); }
	}

	public Property<string> GoodIconProperty { get { return _privateGoodIconProperty; } }
	public string GoodIcon
	{
		get { return GoodIconProperty.GetValue(); }
		set { GoodIconProperty.SetValue(value); }
	}

	/// <summary>
	/// EquipName and EquipDescript are written from the pressed reward's GoodName and Descript, on
	/// release as well as on press.
	/// </summary>
	public Property<string> EquipNameProperty { get { return _privateEquipNameProperty; } }
	public string EquipName
	{
		get { return EquipNameProperty.GetValue(); }
		set { EquipNameProperty.SetValue(value); }
	}

	public Property<string> EquipDescriptProperty { get { return _privateEquipDescriptProperty; } }
	public string EquipDescript
	{
		get { return EquipDescriptProperty.GetValue(); }
		set { EquipDescriptProperty.SetValue(value); }
	}

	public void BackMainGUI()
	{
		MonoSingleton<PageHuntingSuccess>.instance.BackMainGUI();
	}

	/// <summary>
	/// Cleared and refilled by the settlement coroutine, one reward per 0.7 seconds, in the order
	/// the rewards arrive.
	/// </summary>
	public Collection<HuntingGoodInfor> SettlementGood { get { return _privateSettlementGood; } }

	public Property<bool> IsShowRewardInfoProperty { get { return _privateIsShowRewardInfoProperty; } }
	public bool IsShowRewardInfo
	{
		get { return IsShowRewardInfoProperty.GetValue(); }
		set { IsShowRewardInfoProperty.SetValue(value); }
	}
}
