/*
 * View model for an end-of-run reward window. It holds a collection of box reward entries, an
 * effect string, a flag for showing reward info, and an equipment name and description. Each value
 * is exposed twice: as an EZData property object the view binds to, and as a plain get/set
 * accessor over that same object. Both the OK button and the background mask close the window by
 * asking the shared Midas page to hide it.
 */
using EZData;
public class MidasEndRewardContext : Context {
	private readonly Collection<MidasBoxRewardContext> _privateRewardCollection = new Collection<MidasBoxRewardContext>(false);
	public Collection<MidasBoxRewardContext> RewardCollection { get { return _privateRewardCollection; } }
	
	private readonly Property<string> _privateEffectProperty = new Property<string>();
	public Property<string> EffectProperty { get { return _privateEffectProperty; } }
	public string Effect {
		get { return EffectProperty.GetValue(); }
		set { EffectProperty.SetValue(value); }
	}
	
	private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();
	public Property<bool> IsShowRewardInfoProperty { get { return _privateIsShowRewardInfoProperty; } }
	public bool IsShowRewardInfo {
		get { return IsShowRewardInfoProperty.GetValue(); }
		set { IsShowRewardInfoProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateEquipNameProperty = new Property<string>();
	public Property<string> EquipNameProperty { get { return _privateEquipNameProperty; } }
	public string EquipName {
		get { return EquipNameProperty.GetValue(); }
		set { EquipNameProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
	public Property<string> EquipDescriptProperty { get { return _privateEquipDescriptProperty; } }
	public string EquipDescript {
		get { return EquipDescriptProperty.GetValue(); }
		set { EquipDescriptProperty.SetValue(value); }
	}

	/// <summary>
	/// Passing false to BringEndRewardWindow hides the window. No field is cleared here, so a later
	/// showing keeps whatever values were set last unless they are set again.
	/// </summary>
	public void OnClickOK() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringEndRewardWindow(false);
	}

	/// <summary>
	/// A tap on the mask takes the same path as OK, so the two ways of closing cannot drift apart.
	/// </summary>
	public void OnClickMask() {
		OnClickOK();
	}
}
