/*
 * Defines the data-bound view contexts for a hero page: attribute points, cost items, attribute
 * rows, equipment slots, stars, skills and faction tips. Each class keeps its fields in EZData
 * properties and exposes each one twice: as the Property object for bindings, and as a plain value
 * that reads through GetValue and writes through SetValue. SkillContext and CampTipContext hold
 * child contexts in EZData collections. Input handlers do little work themselves and forward to
 * MainPageMgr's Context.pageHero, to GotoGetInfo, or to CommonPageMgr's tip popup, so those
 * singletons must exist when the UI fires. SkillItem also keeps a short press-and-hold timer
 * between its down, press and up handlers.
 */
using UnityEngine;
using EZData;

/* 
 *
 * 英雄属性Context
 *
 */
public class PointAddAttrCtx : EZData.Context {

	// 需要进度值
	public  float teampProgressVal;

	/// <summary>
	/// Each backing Property is readonly and created once per instance, so any binding attached
	/// through the public Property getter stays attached to the same object for the life of the
	/// context.
	/// </summary>
	private readonly EZData.Property<string>    _privateNameProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string> _privateActiveStrProperty = new EZData.Property<string>();
	
	/// <summary>
	/// The only integer among this context's values; the other display values are strings, floats
	/// or booleans.
	/// </summary>
	private readonly EZData.Property<int>       _privateConsumeMoJingProperty = new EZData.Property<int>();
	
	private readonly EZData.Property<bool>      _privateIsActiveProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<float>     _privateProgressValProperty = new EZData.Property<float>();
	
	/// 其它的根源属性值
	private readonly EZData.Property<float>     _privateOtherProgressValProperty = new EZData.Property<float>();
	
	private readonly EZData.Property<string>    _privateIconProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>    _privateDescripProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>    _privateNeedCountProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>   _privateProgressStrProperty = new EZData.Property<string>();

	/// <summary>
	/// Typed string rather than bool, unlike IsShowPoint below, so whatever this effect binding
	/// expects has to be supplied as text.
	/// </summary>
	private readonly EZData.Property<string>    _privateIsShowGetNewPointEffectProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<bool>       _privateIsShowPointProperty = new EZData.Property<bool>();
	
	
	/// <summary>
	/// Returns the Property object itself rather than its value, so binding code can attach to it;
	/// Name below is the value-level view of the same object.
	/// </summary>
	public Property<string> NameProperty {
		get {
			return _privateNameProperty;
		}
	}
	
	/// <summary>
	/// Reading and writing go straight to the Property, so a value set here and a value set through
	/// NameProperty are one and the same.
	/// </summary>
	public string Name {
		get {
			return NameProperty.GetValue();
		}
		
		set {
			NameProperty.SetValue(value);
		}
	}
	
	public Property<string> ActiveStrProperty {
		get {
			return _privateActiveStrProperty;
		}
	}
	
	public string ActiveStr {
		get {
			return ActiveStrProperty.GetValue();
		}
		
		set {
			ActiveStrProperty.SetValue(value);
		}
	}
	
	public Property<int> ConsumeMoJingProperty {
		get {
			return _privateConsumeMoJingProperty;
		}
	}
	
	public int ConsumeMoJing {
		get {
			return ConsumeMoJingProperty.GetValue();
		}
		
		set {
			ConsumeMoJingProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsActiveProperty {
		get {
			return _privateIsActiveProperty;
		}
	}
	
	public bool IsActive {
		get {
			return IsActiveProperty.GetValue();
		}
		
		set {
			IsActiveProperty.SetValue(value);
		}
	}
	
	public Property<float> ProgressValProperty {
		get {
			return _privateProgressValProperty;
		}
	}
	
	public float ProgressVal {
		get {
			return ProgressValProperty.GetValue();
		}
		
		set {
			ProgressValProperty.SetValue(value);
		}
	}
	
	public Property<float> OtherProgressValProperty {
		get {
			return _privateOtherProgressValProperty;
		}
	}
	
	public float OtherProgressVal {
		get {
			return OtherProgressValProperty.GetValue();
		}
		
		set {
			OtherProgressValProperty.SetValue(value);
		}
	}
	
	public Property<string> IconProperty {
		get {
			return _privateIconProperty;
		}
	}
	
	public string Icon {
		get {
			return IconProperty.GetValue();
		}
		
		set {
			IconProperty.SetValue(value);
		}
	}
	
	public Property<string> DescripProperty {
		get {
			return _privateDescripProperty;
		}
	}
	
	public string Descrip {
		get {
			return DescripProperty.GetValue();
		}
		
		set {
			DescripProperty.SetValue(value);
		}
	}
	
	public Property<string> NeedCountProperty {
		get {
			return _privateNeedCountProperty;
		}
	}
	
	public string NeedCount {
		get {
			return NeedCountProperty.GetValue();
		}
		
		set {
			NeedCountProperty.SetValue(value);
		}
	}

	public Property<string> ProgressStrProperty {
		get {
			return _privateProgressStrProperty;
		}
	}

	public string ProgressStr {
		get {
			return ProgressStrProperty.GetValue();
		}

		set {
			ProgressStrProperty.SetValue(value);
		}
	}

	public Property<string> IsShowGetNewPointEffectProperty {
		get {
			return _privateIsShowGetNewPointEffectProperty;
		}
	}

	public string IsShowGetNewPointEffect {
		get {
			return IsShowGetNewPointEffectProperty.GetValue();
		}

		set {
			IsShowGetNewPointEffectProperty.SetValue(value);
		}
	}

	public Property<bool> IsShowPointProperty {
		get {
			return _privateIsShowPointProperty;
		}
	}

	public bool IsShowPoint {
		get {
			return IsShowPointProperty.GetValue();
		}

		set {
			IsShowPointProperty.SetValue(value);
		}
	}

	// 进入根源界面
	public void OnPressItem(){

		// Passes this instance so pageHero knows which item was pressed; it depends on the
		// MainPageMgr singleton and its Context.pageHero being set up before any press arrives.
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressItem (this);
	}

	public void OnPressUpItem(){
		// Sends no item, so pageHero has to know on its own which item the release belongs to, for
		// example from the earlier OnPressItem call.
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressUpItem();
	}
}

/* 
 *
 * 钻石Context
 *
 */
public class ConsumePointCtx : EZData.Context {

	/// <summary>
	/// Visibility is a bool, while Amount, Icon and Id are all kept as strings, so an amount is
	/// formatted before it is stored.
	/// </summary>
	private readonly EZData.Property<bool>       _privateIsShowProperty = new EZData.Property<bool>();
	private readonly EZData.Property<string>     _privateAmountProperty = new EZData.Property<string>();
	private readonly EZData.Property<string>     _privateIconProperty = new EZData.Property<string>();
	/// <summary>
	/// Id is the value handed to GotoGetInfo when the item is clicked.
	/// </summary>
	private readonly EZData.Property<string>     _privateIdProperty = new EZData.Property<string>();

	public Property<bool> IsShowProperty {
		get {
			return _privateIsShowProperty;
		}
	}

	public bool IsShow {
		get {
			return IsShowProperty.GetValue();
		}

		set {
			IsShowProperty.SetValue(value);
		}
	}

	public Property<string> AmountProperty {
		get {
			return _privateAmountProperty;
		}
	}

	public string Amount {
		get {
			return AmountProperty.GetValue();
		}

		set {
			AmountProperty.SetValue(value);
		}
	}
	
	public Property<string> IconProperty {
		get {
			return _privateIconProperty;
		}
	}
	
	public string Icon {
		get {
			return IconProperty.GetValue();
		}
		
		set {
			IconProperty.SetValue(value);
		}
	}

	public Property<string> IdProperty {
		get {
			return _privateIdProperty;
		}
	}
	
	public string Id {
		get {
			return IdProperty.GetValue();
		}
		
		set {
			IdProperty.SetValue(value);
		}
	}

	public void OnClickItem(){
		// Forwards the current Id together with an empty string and true; if Id was never set, the
		// Property's unset value is what gets sent.
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo(Id, string.Empty, true);
	}
}

/* 
 *
 * 英雄属性Context
 *
 */
public class HeroAttrCtx : EZData.Context {
	
	private readonly EZData.Property<bool>    _privateIsShowProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string> _privateAttrNameProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string> _privateAttrValProperty = new EZData.Property<string>();
	
	/// <summary>
	/// Plain field, not bound, used only to build localization keys: attr "Atk" leads to a lookup
	/// of "AtkDes". If attr is null, C# concatenation treats it as empty, so the key becomes just
	/// "Des".
	/// </summary>
	public string attr;
	
	public Property<bool> IsShowProperty {
		get {
			return _privateIsShowProperty;
		}
	}
	
	public bool IsShow {
		get {
			return IsShowProperty.GetValue();
		}
		
		set {
			IsShowProperty.SetValue(value);
		}
	}
	
	public Property<string> IconProperty {
		get {
			return _privateIconProperty;
		}
	}
	
	public string Icon {
		get {
			return IconProperty.GetValue();
		}
		
		set {
			IconProperty.SetValue(value);
		}
	}
	
	public Property<string> AttrNameProperty {
		get {
			return _privateAttrNameProperty;
		}
	}
	
	public string AttrName {
		get {
			return AttrNameProperty.GetValue();
		}
		
		set {
			AttrNameProperty.SetValue(value);
		}
	}
	
	public Property<string> AttrValProperty {
		get {
			return _privateAttrValProperty;
		}
	}
	
	public string AttrVal {
		get {
			return AttrValProperty.GetValue();
		}
		
		set {
			AttrValProperty.SetValue(value);
		}
	}

	public void OnPressDown(){
		// Shows the popup above the pressed row. The title comes from the fixed key "描述" and the
		// body from attr plus "Des", both resolved through LocalizationMgr at press time.
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (true, DataSingleton<LocalizationMgr>.instance.GetValue("描述"), DataSingleton<LocalizationMgr>.instance.GetValue(attr + "Des"), PressDirection.Top);
	}

	public void OnPressUp(){
		// Hides the popup by passing false. It uses the overload that takes a direction and a show
		// type with empty strings instead of two localized texts.
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}
}

/* 
 *
 * 装备节点Context
 *
 */
public class EquipBoxCtx : EZData.Context {

	/// <summary>
	/// Most slot state is bound here: icon, booleans that drive markers, a level label, and star
	/// level as a float.
	/// </summary>
	private readonly EZData.Property<string> _privateIconNameProperty = new EZData.Property<string>();

	private readonly EZData.Property<bool> _privateShowIconProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateHasBetterEquipProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<bool> _privateHasAvaliableEquipProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateCanStrengeProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateCanUpAdanvaceProperty = new EZData.Property<bool>();

	private readonly EZData.Property<string> _privateLevelTxtProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<bool>    _privateIsShowRedPointProperty = new EZData.Property<bool>();
	
	/// <summary>
	/// HasSuit and HasSoul are typed string although named like flags, so their bound views receive
	/// text.
	/// </summary>
	private readonly EZData.Property<string>    _privateHasSuitProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>    _privateHasSoulProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>    _privateEquipTagProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<float>    _privateStarLvProperty = new EZData.Property<float>();
	
	/// <summary>
	/// eid, hid and cid are plain fields and are not bound; they stay on the context so the page
	/// handler can tell which equipment, hero and slot were clicked.
	/// </summary>
	public string eid;
	public string hid;
	public string cid;
	/// <summary>
	/// Starts as the string "0", not a number, so any check on it compares text.
	/// </summary>
	public string type = "0";

	public Property<string> IconNameProperty {
		get {
			return _privateIconNameProperty;
		}
	}
	
	public string IconName {
		get {
			return IconNameProperty.GetValue();
		}
		
		set {
			IconNameProperty.SetValue(value);
		}
	}

	public Property<bool> ShowIconProperty {
		get {
			return _privateShowIconProperty;
		}
	}

	public bool ShowIcon {
		get {
			return ShowIconProperty.GetValue();
		}
		
		set {
			ShowIconProperty.SetValue(value);
		}
	}

	public Property<bool> HasBetterEquipProperty {
		get {
			return _privateHasBetterEquipProperty;
		}
	}

	public bool HasBetterEquip {
		get {
			return HasBetterEquipProperty.GetValue();
		}
		
		set {
			HasBetterEquipProperty.SetValue(value);
		}
	}
	
	public Property<bool> HasAvaliableEquipProperty {
		get {
			return _privateHasAvaliableEquipProperty;
		}
	}
	
	public bool HasAvaliableEquip {
		get {
			return HasAvaliableEquipProperty.GetValue();
		}
		
		set {
			HasAvaliableEquipProperty.SetValue(value);
		}
	}
	
	public Property<bool> CanStrengeProperty {
		get {
			return _privateCanStrengeProperty;
		}
	}
	
	public bool CanStrenge {
		get {
			return CanStrengeProperty.GetValue();
		}
		
		set {
			CanStrengeProperty.SetValue(value);
		}
	}

	public Property<bool> CanUpAdanvaceProperty {
		get {
			return _privateCanUpAdanvaceProperty;
		}
	}

	public bool CanUpAdanvace {
		get {
			return CanUpAdanvaceProperty.GetValue();
		}
		
		set {
			CanUpAdanvaceProperty.SetValue(value);
		}
	}
	
	public Property<string> LevelTxtProperty {
		get {
			return _privateLevelTxtProperty;
		}
	}
	
	public string LevelTxt {
		get {
			return LevelTxtProperty.GetValue();
		}
		
		set {
			LevelTxtProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsShowRedPointProperty {
		get {
			return _privateIsShowRedPointProperty;
		}
	}
	
	public bool IsShowRedPoint {
		get {
			return IsShowRedPointProperty.GetValue();
		}
		
		set {
			IsShowRedPointProperty.SetValue(value);
		}
	}
	
	public Property<string> HasSuitProperty {
		get {
			return _privateHasSuitProperty;
		}
	}
	
	public string HasSuit {
		get {
			return HasSuitProperty.GetValue();
		}
		
		set {
			HasSuitProperty.SetValue(value);
		}
	}
	
	public Property<string> HasSoulProperty {
		get {
			return _privateHasSoulProperty;
		}
	}

	public string HasSoul {
		get {
			return HasSoulProperty.GetValue();
		}
		
		set {
			HasSoulProperty.SetValue(value);
		}
	}
	
	public Property<string> EquipTagProperty {
		get {
			return _privateEquipTagProperty;
		}
	}
	
	public string EquipTag {
		get {
			return EquipTagProperty.GetValue();
		}
		
		set {
			EquipTagProperty.SetValue(value);
		}
	}
	
	public Property<float> StarLvProperty {
		get {
			return _privateStarLvProperty;
		}
	}
	
	public float StarLv {
		get {
			return StarLvProperty.GetValue();
		}
		
		set {
			StarLvProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Virtual so a derived slot type can change the click; the base version hands this instance to
	/// pageHero.OnClickEquipBox.
	/// </summary>
	public virtual void OnClick(){
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickEquipBox (this);
	}
}

/* 
 *
 * 星星Context
 *
 */
public class StarItemCtx : BaseUnitContext {
	
	/// <summary>
	/// Derives from BaseUnitContext rather than EZData.Context directly and adds only this integer
	/// star count.
	/// </summary>
	private readonly EZData.Property<int>    _privateStarCountProperty = new EZData.Property<int>();
	

	public Property<int> StarCountProperty {
		get {
			return _privateStarCountProperty;
		}
	}
	
	public int StarCount {
		get {
			return StarCountProperty.GetValue();
		}
		
		set {
			StarCountProperty.SetValue(value);
		}
	}

}

/* 
 *
 * 技能Context
 *
 */
public class SkillContext : EZData.Context{
	
	/// <summary>
	/// Created once and readonly, so skill rows are added to or removed from this same collection
	/// instance and a list bound to it stays attached.
	/// </summary>
	private readonly EZData.Collection<SkillItem>    _privateSkillCollection = new EZData.Collection<SkillItem>(false);
	
	/// <summary>
	/// The skill point count is held as a string, formatted before it is set.
	/// </summary>
	private readonly EZData.Property<string> _privateSkillPointProperty = new EZData.Property<string>();

	private readonly EZData.Property<bool> _privateIsOpenLevelUpProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateIsShowBuySkillProperty = new EZData.Property<bool>();

	/// <summary>
	/// IsShowBuySkill and IsCanBuySkillPot are separate flags, so the buy control can be shown
	/// while buying is not possible.
	/// </summary>
	private readonly EZData.Property<bool> _privateIsCanBuySkillPotProperty = new EZData.Property<bool>();
	


	/// <summary>
	/// Exposes the collection itself, not a copy, so changes made through this getter act on the
	/// bound list.
	/// </summary>
	public EZData.Collection<SkillItem> SkillCollection {
		get {
			return _privateSkillCollection;
		}
	}
	
	public Property<string> SkillPointProperty {
		get {
			return _privateSkillPointProperty;
		}
	}
	
	public string SkillPoint {
		get {
			return SkillPointProperty.GetValue();
		}
		
		set {
			SkillPointProperty.SetValue(value);
		}
	}

	public Property<bool> IsOpenLevelUpProperty {
		get {
			return _privateIsOpenLevelUpProperty;
		}
	}
	
	public bool IsOpenLevelUp {
		get {
			return IsOpenLevelUpProperty.GetValue();
		}
		
		set {
			IsOpenLevelUpProperty.SetValue(value);
		}
	}

	public Property<bool> IsShowBuySkillProperty {
		get {
			return _privateIsShowBuySkillProperty;
		}
	}
	
	public bool IsShowBuySkill {
		get {
			return IsShowBuySkillProperty.GetValue();
		}
		
		set {
			IsShowBuySkillProperty.SetValue(value);
		}
	}

	public Property<bool> IsCanBuySkillPotProperty {
		get {
			return _privateIsCanBuySkillPotProperty;
		}
	}
	
	public bool IsCanBuySkillPot {
		get {
			return IsCanBuySkillPotProperty.GetValue();
		}
		
		set {
			IsCanBuySkillPotProperty.SetValue(value);
		}
	}

	public void ClickBuySkill(){
		// Forwards with no arguments; pageHero decides which hero and skill the purchase applies
		// to.
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickBuySkill();
	}
}

/* 
 *
 * 技能节点Context
 *
 */
public class SkillItem : EZData.Context{
	
	/// <summary>
	/// Each row holds display state for one skill, including lock, max level, unlock text, cost and
	/// two UnityEngine colors.
	/// </summary>
	private readonly EZData.Property<bool> _privateIsShowLevelUpProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<bool> _privateIsSkillProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<bool> _privateIsBlueProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<bool> _privateIsHaloProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>     _privateIconProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>     _privateLevelProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>     _privateCdProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>     _privateSkillTypeProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>    _privateDescriptProperty = new EZData.Property<string>();

	private readonly EZData.Property<string>    _privateShortDescriptProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string>    _privateGoldProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<bool>    _privateIsLockProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<bool>    _privateIsMaxLevelProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool>    _privateIsOpenSkillProperty = new EZData.Property<bool>();

	private readonly EZData.Property<string>    _privateOpenDescriptProperty = new EZData.Property<string>();

	/// <summary>
	/// The only integer value in a skill row; the level, cooldown and gold values are kept as
	/// strings.
	/// </summary>
	private readonly EZData.Property<int>    _privateUpLevelSkillTimesProperty = new EZData.Property<int>();
	
	private readonly EZData.Property<string>    _privateUpLevelEffectProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<Color>    _privateUpBottomColorProperty = new EZData.Property<Color>();
	
	private readonly EZData.Property<Color>    _privateGoldColorProperty = new EZData.Property<Color>();

	/// <summary>
	/// skillId, hid and skillIndex are plain, unbound fields that identify the row for pageHero
	/// when this instance is passed to it.
	/// </summary>
	public string skillId;

	public string hid;

	public int skillIndex;

	/// <summary>
	/// Hold threshold in seconds. OnPressSkillIcon compares it with the time elapsed since the
	/// press began.
	/// </summary>
	private float needPressTime = 0.2f;
	/// <summary>
	/// Set on press-down and cleared on release or drag, so the hold check only passes while the
	/// finger is still down.
	/// </summary>
	private bool canPress;
	/// <summary>
	/// Time.time recorded at press-down; the hold check measures from this value.
	/// </summary>
	private float pressTime;
	
	public Property<bool> IsShowLevelUpProperty {
		get {
			return _privateIsShowLevelUpProperty;
		}
	}
	
	public bool IsShowLevelUp {
		get {
			return IsShowLevelUpProperty.GetValue();
		}
		
		set {
			IsShowLevelUpProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsSkillProperty {
		get {
			return _privateIsSkillProperty;
		}
	}
	
	public bool IsSkill {
		get {
			return IsSkillProperty.GetValue();
		}
		
		set {
			IsSkillProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsBlueProperty {
		get {
			return _privateIsBlueProperty;
		}
	}
	
	public bool IsBlue {
		get {
			return IsBlueProperty.GetValue();
		}
		
		set {
			IsBlueProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsHaloProperty {
		get {
			return _privateIsHaloProperty;
		}
	}
	
	public bool IsHalo {
		get {
			return IsHaloProperty.GetValue();
		}
		
		set {
			IsHaloProperty.SetValue(value);
		}
	}
	
	public Property<string> NameProperty {
		get {
			return _privateNameProperty;
		}
	}
	
	public string Name {
		get {
			return NameProperty.GetValue();
		}
		
		set {
			NameProperty.SetValue(value);
		}
	}
	
	public Property<string> IconProperty {
		get {
			return _privateIconProperty;
		}
	}
	
	public string Icon {
		get {
			return IconProperty.GetValue();
		}
		
		set {
			IconProperty.SetValue(value);
		}
	}
	
	public Property<string> LevelProperty {
		get {
			return _privateLevelProperty;
		}
	}
	
	public string Level {
		get {
			return LevelProperty.GetValue();
		}
		
		set {
			LevelProperty.SetValue(value);
		}
	}
	
	public Property<string> CdProperty {
		get {
			return _privateCdProperty;
		}
	}
	
	public string Cd {
		get {
			return CdProperty.GetValue();
		}
		
		set {
			CdProperty.SetValue(value);
		}
	}
	
	public Property<string> SkillTypeProperty {
		get {
			return _privateSkillTypeProperty;
		}
	}
	
	public string SkillType {
		get {
			return SkillTypeProperty.GetValue();
		}
		
		set {
			SkillTypeProperty.SetValue(value);
		}
	}
	
	public Property<string> DescriptProperty {
		get {
			return _privateDescriptProperty;
		}
	}
	
	public string Descript {
		get {
			return DescriptProperty.GetValue();
		}
		
		set {
			DescriptProperty.SetValue(value);
		}
	}

	public Property<string> ShortDescriptProperty {
		get {
			return _privateShortDescriptProperty;
		}
	}
	
	public string ShortDescript {
		get {
			return ShortDescriptProperty.GetValue();
		}
		
		set {
			ShortDescriptProperty.SetValue(value);
		}
	}
	
	public Property<string> GoldProperty {
		get {
			return _privateGoldProperty;
		}
	}
	
	public string Gold {
		get {
			return GoldProperty.GetValue();
		}
		
		set {
			GoldProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsLockProperty {
		get {
			return _privateIsLockProperty;
		}
	}
	
	public bool IsLock {
		get {
			return IsLockProperty.GetValue();
		}
		
		set {
			IsLockProperty.SetValue(value);
		}
	}
	
	public Property<bool> IsMaxLevelProperty {
		get {
			return _privateIsMaxLevelProperty;
		}
	}
	
	public bool IsMaxLevel {
		get {
			return IsMaxLevelProperty.GetValue();
		}
		
		set {
			IsMaxLevelProperty.SetValue(value);
		}
	}

	public Property<bool> IsOpenSkillProperty {
		get {
			return _privateIsOpenSkillProperty;
		}
	}
	
	public bool IsOpenSkill {
		get {
			return IsOpenSkillProperty.GetValue();
		}
		
		set {
			IsOpenSkillProperty.SetValue(value);
		}
	}

	public Property<string>  OpenDescriptProperty {
		get {
			return _privateOpenDescriptProperty;
		}
	}
	
	public string OpenDescript {
		get {
			return OpenDescriptProperty.GetValue();
		}
		
		set {
			OpenDescriptProperty.SetValue(value);
		}
	}

	public Property<int> UpLevelSkillTimesProperty {
		get {
			return _privateUpLevelSkillTimesProperty;
		}
	}
	
	public int UpLevelSkillTimes {
		get {
			return UpLevelSkillTimesProperty.GetValue();
		}
		
		set {
			UpLevelSkillTimesProperty.SetValue(value);
		}
	}
	
	public Property<string> UpLevelEffectProperty {
		get {
			return _privateUpLevelEffectProperty;
		}
	}
	
	public string UpLevelEffect {
		get {
			return UpLevelEffectProperty.GetValue();
		}
		
		set {
			UpLevelEffectProperty.SetValue(value);
		}
	}
	
	public Property<Color> UpBottomColorProperty {
		get {
			return _privateUpBottomColorProperty;
		}
	}
	
	public Color UpBottomColor {
		get {
			return UpBottomColorProperty.GetValue();
		}
		
		set {
			UpBottomColorProperty.SetValue(value);
		}
	}
	
	public Property<Color> GoldColorProperty {
		get {
			return _privateGoldColorProperty;
		}
	}
	
	public Color GoldColor {
		get {
			return GoldColorProperty.GetValue();
		}
		
		set {
			GoldColorProperty.SetValue(value);
		}
	}
	
	public void OnClickLevelUp(){
		// Passes this row so pageHero can read skillId, hid and skillIndex for the level-up.
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickSkillLevelUp (this);
	}

	/// <summary>
	/// 按下技能Icon
	/// </summary>
	public void OnPressDownSkillIcon(){
		// Both canPress and pressTime are set here, and OnPressSkillIcon needs both of them to
		// start a hold.
		canPress = true;
		// Time.time is scaled game time, so while Time.timeScale is zero the elapsed time stays
		// zero and a hold never passes the threshold.
		pressTime = Time.time;
	}

	/// <summary>
	/// 释放技能Icon
	/// </summary>
	public void OnPressUpSkillIcon(){
		// Cleared before notifying pageHero, so later OnPressSkillIcon calls do nothing until the
		// next press-down.
		canPress = false;
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressUpSkillIcon ();
	}

	/// <summary>
	/// 按下技能Icon
	/// </summary>
	public void OnPressSkillIcon(){
		// With a press-down at 10.0, a call at 10.1 gives 0.1, which is not above 0.2, so nothing
		// happens; a call at 10.25 gives 0.25 and fires. canPress is not cleared here, so every
		// later call while held fires again.
		if (Time.time - pressTime > needPressTime && canPress) {
			MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressDownSkillIcon (this);
		}
	}

	public void OnDragSkillIcon(){
		// A drag counts as a release: it cancels the hold and sends the same release notice to
		// pageHero.
		OnPressUpSkillIcon ();
	}

	public void RewardOnPressUp() {
		// Only clears IsSkill; unlike the skill icon handlers, this pair never calls pageHero.
		IsSkill = false;
	}
	
	public void RewardOnPressDown() {
		// Only sets IsSkill to true, for whatever view binds to that flag.
		IsSkill = true;
	}
}

/* 
 *
 * 派系Context
 *
 */
public class CampTipContext : EZData.Context {
	
	
	/// <summary>
	/// A title and three fixed description slots are held as separate strings rather than a list,
	/// so a fourth line would need a new property.
	/// </summary>
	private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
	
	private readonly EZData.Property<string> _privateDescript1Property = new EZData.Property<string>();
	
	private readonly EZData.Property<string> _privateDescript2Property = new EZData.Property<string>();
	
	private readonly EZData.Property<string> _privateDescript3Property = new EZData.Property<string>();
	
	/// <summary>
	/// Created once and readonly, so faction head entries are changed on this same collection
	/// instance that the view binds to.
	/// </summary>
	private readonly EZData.Collection<CampHead>    _privateCampHeadCollection = new EZData.Collection<CampHead>(false);
	
	public Property<string> TitleProperty {
		get {
			return _privateTitleProperty;
		}
	}
	
	public string Title {
		get {
			return TitleProperty.GetValue();
		}
		
		set {
			TitleProperty.SetValue(value);
		}
	}
	
	public Property<string> Descript1Property {
		get {
			return _privateDescript1Property;
		}
	}
	
	public string Descript1 {
		get {
			return Descript1Property.GetValue();
		}
		
		set {
			Descript1Property.SetValue(value);
		}
	}
	
	public Property<string> Descript2Property {
		get {
			return _privateDescript2Property;
		}
	}
	
	public string Descript2 {
		get {
			return Descript2Property.GetValue();
		}
		
		set {
			Descript2Property.SetValue(value);
		}
	}
	
	public Property<string> Descript3Property {
		get {
			return _privateDescript3Property;
		}
	}
	
	public string Descript3 {
		get {
			return Descript3Property.GetValue();
		}
		
		set {
			Descript3Property.SetValue(value);
		}
	}
	
	public EZData.Collection<CampHead> CampHeadCollection {
		get {
			return _privateCampHeadCollection;
		}
	}

}

/* 
 *
 * 派系队友Item
 *
 */
public class CampHead : EZData.Context {
	
	/// <summary>
	/// Each entry is just a visibility flag and an icon name, so an entry can stay in the
	/// collection while hidden.
	/// </summary>
	private readonly EZData.Property<bool>    _privateIsShowProperty = new EZData.Property<bool>();
	
	private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
	
	public Property<bool> IsShowProperty {
		get {
			return _privateIsShowProperty;
		}
	}
	
	public bool IsShow {
		get {
			return IsShowProperty.GetValue();
		}
		
		set {
			IsShowProperty.SetValue(value);
		}
	}
	
	public Property<string> IconProperty {
		get {
			return _privateIconProperty;
		}
	}
	
	public string Icon {
		get {
			return IconProperty.GetValue();
		}
		
		set {
			IconProperty.SetValue(value);
		}
	}
}
