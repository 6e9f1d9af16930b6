/*
 * Holds the bindable state of an equipment soul-forging panel and passes its button and press
 * events to the blacksmith page. SetEid fills the Property fields from the user-equipment,
 * equipment, user-role and role managers for one equipment, or clears them when no id is given. It
 * then has pageBlacksmith refresh the item count, hero list and probabilities. GotoAddStone and
 * BackList switch between the add-stone list and the main list. The add and reduce press handlers
 * share one set of hold-to-repeat fields.
 */
using System;
using EZData;
using UnityEngine;

public class EquipSoulContext : Context
{
	/// <summary>
	/// Scans the collection in order and returns the first item that is shown and whose heroId
	/// matches. Hidden items are skipped even when they match; null comes back when nothing matches
	/// or the collection is empty.
	/// </summary>
	public EquipSoulItem GetSoulStoneItem(string heroId)
	{
		for (int i = 0; i < EquipSoulItemCollection.Count; i++)
		{
			EquipSoulItem item = EquipSoulItemCollection.GetItem(i);
			if (item.IsShow)
			{
				if (heroId == item.heroId)
				{
					return item;
				}
			}
		}
		return null;
	}

	public void SetEid(string eid)
	{
		// This runs before the empty check, so the blacksmith tab state is set even when the
		// selection is being cleared.
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmithCtx.TabState = 3;
		if (String.IsNullOrEmpty(eid))
		{
			// Clearing path: the text fields are reset, IsEmpty is raised and the title is set
			// from a localization key. The page refresh calls at the end of the method are not
			// made.
			this.eid = string.Empty;
			Title = DataSingleton<LocalizationMgr>.instance.GetValue("武器铸魂");
			IsEmpty = true;
			IsShowAddStoneList = false;
			EquipName = string.Empty;
			SoulEffect = string.Empty;
			EffectSoulActive = string.Empty;
			HeroName = string.Empty;
			return;
		}
		this.eid = eid;
		IsEmpty = false;
		// GetStarLv's result is cast to float because StarLv is a Property<float>.
		StarLv = (float)DataSingleton<UserEquipMgr>.instance.GetStarLv(eid, false);
		// equipId is the equipment's cid from the user record. It keys the EquipMgr lookups for
		// profNeed and icon and is also passed to RefreshHeroList.
		string equipId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
		string soulNumStr = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.soul.ToString());
		string profNeedStr = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(equipId, EquipKey.profNeed.ToString());
		Icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(equipId, EquipKey.icon.ToString());
		EquipName = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, false);
		// EffectSoulActive is a string flag for binding: "1" when the soul is active, empty
		// otherwise.
		if (DataSingleton<UserEquipMgr>.instance.IsActiveSoul(eid, false))
		{
			EffectSoulActive = "1";
		}
		else
		{
			EffectSoulActive = string.Empty;
		}
		EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
		// Two-step lookup: the equipment's rid gives hid, and that user role's cid gives heroId.
		// When heroId is empty, HeroName is cleared instead of showing a name.
		string hid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString());
		string heroId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, string.Concat(UserRolesKey.cid));
		if (!String.IsNullOrEmpty(heroId))
		{
			// The role name is coloured with Tools.TargetColorText and placed into the localized
			// format string.
			HeroName = DataSingleton<LocalizationMgr>.instance.GetValue("{0}已装备", Tools.TargetColorText(Constant.newOrange3, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroId, string.Concat(RoleKey.name))));
		}
		else
		{
			HeroName = string.Empty;
		}
		// The bag count for the fixed id "121996" goes to RefreshSoulItemCount. OnClickSoulItem
		// opens info for the same id.
		int ctnBag = DataSingleton<UserMgr>.instance.GetItemCtn("121996");
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshSoulItemCount(ctnBag);
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshHeroList(equipId, false, profNeedStr);
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshSoulHeroProb(false);
		// Both branches leave the add-stone list hidden, so choosing an equipment always returns
		// the panel to its main view.
		IsShowAddStoneList = false;
	}

	public void OnClickSoulItem()
	{
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo("121996", string.Empty, true);
	}

	public void OnClickAddSoul()
	{
		// The audio broadcast comes first, then the page handles the add.
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.EquipEnchant, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickAddSoul();
	}

	/// <summary>
	/// Starts a hold only on the first call of a press. Later calls while the button is held keep
	/// beginTime and beginIndex, so timing runs from the start of the hold. The OnPressUp handlers
	/// clear the flag.
	/// </summary>
	private void ResetPress()
	{
		if (!isBeginPress)
		{
			isBeginPress = true;
			beginTime = Time.realtimeSinceStartup;
			beginIndex = 0;
		}
	}

	public void OnPressAddSoulItem()
	{
		ResetPress();
		// Called repeatedly while held. beginIndex is passed by ref, so any change
		// Tools.OnPressAdd makes carries into the next call. The callback is the page's
		// AddSoulItem.
		Tools.OnPressAdd(ref beginIndex, beginTime, 0.1f, new Action(MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.AddSoulItem));
	}

	public void OnPressUpAddSoulItem()
	{
		// Releasing ends the hold, so the next press restarts timing and resets beginIndex to 0.
		// Add and reduce share these fields.
		isBeginPress = false;
	}

	public void OnPressReduceSoulItem()
	{
		ResetPress();
		Tools.OnPressAdd(ref beginIndex, beginTime, 0.1f, new Action(MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.ReduceSoulItem));
	}

	public void OnPressUpReduceSoulItem()
	{
		isBeginPress = false;
	}

	public void OnClickAddSoulItem()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.AddSoulItem(true);
	}

	public void OnClickReduceSoulItem()
	{
		// The reduce click goes through AddSoulItem with false, not through ReduceSoulItem, which
		// only the press path uses.
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.AddSoulItem(false);
	}

	public void OnClickEquip()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(true, 1, 0, "0");
	}

	/// <summary>
	/// GotoAddStone and BackList mirror each other. Each sets a title and IsShowAddStoneList, then
	/// calls RefreshSoulHeroProb with the same bool it stored in the flag.
	/// </summary>
	public void GotoAddStone()
	{
		Title = DataSingleton<LocalizationMgr>.instance.GetValue("添加魂石");
		IsShowAddStoneList = true;
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshSoulHeroProb(true);
	}

	public void BackList()
	{
		Title = DataSingleton<LocalizationMgr>.instance.GetValue("专属列表");
		IsShowAddStoneList = false;
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshSoulHeroProb(false);
	}

	public void OnClickInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickInfo(6);
	}

	public int soulCount;

	/// <summary>
	/// The currently selected equipment id, which SetEid writes. It is empty when nothing is
	/// selected.
	/// </summary>
	public string eid = string.Empty;

	/// <summary>
	/// Hold-to-repeat state shared by the add and reduce press handlers.
	/// </summary>
	private bool isBeginPress;

	private float beginTime;

	private int beginIndex;

	/// <summary>
	/// Each backing Property below is exposed twice further down: once as the Property object
	/// itself for binding, and once as a plain value whose getter and setter call GetValue and
	/// SetValue.
	/// </summary>
	private readonly Property<string> _privateEffectSoulActiveProperty = new Property<string>();

	private readonly Property<string> _privateEquipTagProperty = new Property<string>();

	private readonly Property<bool> _privateIsShowAddStoneListProperty = new Property<bool>();

	private readonly Property<string> _privateTitleProperty = new Property<string>();

	private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();

	private readonly Property<string> _privateIconProperty = new Property<string>();

	private readonly Property<string> _privateSuccessRatioProperty = new Property<string>();

	private readonly Property<string> _privateSoulCtnProperty = new Property<string>();

	/// <summary>
	/// The items GetSoulStoneItem searches by heroId.
	/// </summary>
	private readonly Collection<EquipSoulItem> _privateEquipSoulItemCollection = new Collection<EquipSoulItem>(false);

	private readonly Property<string> _privateSoulEffectProperty = new Property<string>();

	private readonly Property<string> _privateEquipNameProperty = new Property<string>();

	private readonly Property<string> _privateHeroNameProperty = new Property<string>();

	private readonly Property<float> _privateStarLvProperty = new Property<float>();

	private readonly Property<bool> _privateIsCantSoulProperty = new Property<bool>();

	private readonly Property<string> _privateIsCantSoulTipProperty = new Property<string>();

	private readonly Property<string> _privateTipProperty = new Property<string>();

	public Property<string> EffectSoulActiveProperty
	{
		get
		{
			return _privateEffectSoulActiveProperty;
		}
	}

	public string EffectSoulActive
	{
		get
		{
			return EffectSoulActiveProperty.GetValue();
		}
		set
		{
			EffectSoulActiveProperty.SetValue(value);
		}
	}

	public Property<string> EquipTagProperty
	{
		get
		{
			return _privateEquipTagProperty;
		}
	}

	public string EquipTag
	{
		get
		{
			return EquipTagProperty.GetValue();
		}
		set
		{
			EquipTagProperty.SetValue(value);
		}
	}

	public Property<bool> IsShowAddStoneListProperty
	{
		get
		{
			return _privateIsShowAddStoneListProperty;
		}
	}

	public bool IsShowAddStoneList
	{
		get
		{
			return IsShowAddStoneListProperty.GetValue();
		}
		set
		{
			IsShowAddStoneListProperty.SetValue(value);
		}
	}

	public Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}

	public string Title
	{
		get
		{
			return TitleProperty.GetValue();
		}
		set
		{
			TitleProperty.SetValue(value);
		}
	}

	public Property<bool> IsEmptyProperty
	{
		get
		{
			return _privateIsEmptyProperty;
		}
	}

	public bool IsEmpty
	{
		get
		{
			return IsEmptyProperty.GetValue();
		}
		set
		{
			IsEmptyProperty.SetValue(value);
		}
	}

	public Property<string> IconProperty
	{
		get
		{
			return _privateIconProperty;
		}
	}

	public string Icon
	{
		get
		{
			return IconProperty.GetValue();
		}
		set
		{
			IconProperty.SetValue(value);
		}
	}

	public Property<string> SuccessRatioProperty
	{
		get
		{
			return _privateSuccessRatioProperty;
		}
	}

	public string SuccessRatio
	{
		get
		{
			return SuccessRatioProperty.GetValue();
		}
		set
		{
			SuccessRatioProperty.SetValue(value);
		}
	}

	public Property<string> SoulCtnProperty
	{
		get
		{
			return _privateSoulCtnProperty;
		}
	}

	public string SoulCtn
	{
		get
		{
			return SoulCtnProperty.GetValue();
		}
		set
		{
			SoulCtnProperty.SetValue(value);
		}
	}

	public Collection<EquipSoulItem> EquipSoulItemCollection
	{
		get
		{
			return _privateEquipSoulItemCollection;
		}
	}

	public Property<string> SoulEffectProperty
	{
		get
		{
			return _privateSoulEffectProperty;
		}
	}

	public string SoulEffect
	{
		get
		{
			return SoulEffectProperty.GetValue();
		}
		set
		{
			SoulEffectProperty.SetValue(value);
		}
	}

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

	public Property<string> HeroNameProperty
	{
		get
		{
			return _privateHeroNameProperty;
		}
	}

	public string HeroName
	{
		get
		{
			return HeroNameProperty.GetValue();
		}
		set
		{
			HeroNameProperty.SetValue(value);
		}
	}

	public Property<float> StarLvProperty
	{
		get
		{
			return _privateStarLvProperty;
		}
	}

	/// <summary>
	/// Float-typed to match the cast applied in SetEid.
	/// </summary>
	public float StarLv
	{
		get
		{
			return StarLvProperty.GetValue();
		}
		set
		{
			StarLvProperty.SetValue(value);
		}
	}

	public Property<bool> IsCantSoulProperty
	{
		get
		{
			return _privateIsCantSoulProperty;
		}
	}

	public bool IsCantSoul
	{
		get
		{
			return IsCantSoulProperty.GetValue();
		}
		set
		{
			IsCantSoulProperty.SetValue(value);
		}
	}

	public Property<string> IsCantSoulTipProperty
	{
		get
		{
			return _privateIsCantSoulTipProperty;
		}
	}

	public string IsCantSoulTip
	{
		get
		{
			return IsCantSoulTipProperty.GetValue();
		}
		set
		{
			IsCantSoulTipProperty.SetValue(value);
		}
	}

	public Property<string> TipProperty
	{
		get
		{
			return _privateTipProperty;
		}
	}

	/// <summary>
	/// Same wrapper pattern as the properties above.
	/// </summary>
	public string Tip
	{
		get
		{
			return TipProperty.GetValue();
		}
		set
		{
			TipProperty.SetValue(value);
		}
	}
}
