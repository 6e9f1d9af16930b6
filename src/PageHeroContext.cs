/*
 * Holds the data-binding state and button handlers for a hero detail page. Each displayed value is
 * an EZData Property<T> with a typed wrapper, and each list is an EZData Collection that bound
 * views read. Most click and press handlers forward to the page controller at
 * MonoSingleton<MainPageMgr>.instance.Context.pageHero, or open other pages through MainPageMgr
 * and CommonPageMgr. The wash and star handlers check the player's items, gold and diamonds
 * against table costs from DataSingleton managers, then send HTTP requests with the current hero
 * id as "rid". CurHeroId should therefore be set before those handlers run, and a few setters keep
 * related flags in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EZData;

/// <summary>
/// Derives from the EZData Context base. Most members are bindable Properties or Collections,
/// nested child contexts, or parameterless handlers a view can invoke. A few plain fields
/// (CurPreHeroSkin, cid, curPoint, currentShowHid and the CurHeroId backing field) are not wrapped
/// in a Property.
/// </summary>
public class PageHeroContext : Context
{
	/// <summary>
	/// Both fetter-hero lists are readonly Collection instances created with the context. Code
	/// elsewhere fills and clears them in place, so a view bound to the Collection object keeps
	/// working across refreshes.
	/// </summary>
	private readonly Collection<BaseHeroFeterContext> _privateSortFeterHeroList = new Collection<BaseHeroFeterContext>();
	public Collection<BaseHeroFeterContext> SortFeterHeroList { get { return _privateSortFeterHeroList; } }
	/// <summary>
	/// Kept apart from SortFeterHeroList, so the two lists can hold the same BaseHeroFeterContext
	/// items in different orders without affecting each other.
	/// </summary>
	private readonly Collection<BaseHeroFeterContext> _privateFeterHeroList = new Collection<BaseHeroFeterContext>();
	public Collection<BaseHeroFeterContext> FeterHeroList { get { return _privateFeterHeroList; } }

	/// <summary>
	/// Each bindable value has three parts: a readonly Property&lt;T&gt; created once per context,
	/// a getter that exposes the Property itself for binding, and a typed wrapper that reads
	/// through GetValue and writes through SetValue. Because the Property object never changes,
	/// views bound to it stay attached, and only the stored value is replaced.
	/// </summary>
	private readonly Property<string> _privateHeroHeadIconProperty = new Property<string>();
	public Property<string> HeroHeadIconProperty { get { return _privateHeroHeadIconProperty; } }
	
	/// <summary>
	/// Typed wrapper over HeroHeadIconProperty. Code should write through this wrapper or the
	/// Property; either way the same single stored value is updated.
	/// </summary>
	public string HeroHeadIcon 
	{
		get
		{
			return this.HeroHeadIconProperty.GetValue();
		}
		set
		{
			this.HeroHeadIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateHeroInjectStarLvProperty = new Property<string>();
	public Property<string> HeroInjectStarLvProperty { get { return _privateHeroInjectStarLvProperty; } }
	
	public string HeroInjectStarLv 
	{
		get
		{
			return this.HeroInjectStarLvProperty.GetValue();
		}
		set
		{
			this.HeroInjectStarLvProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateHeroHeadBgProperty = new Property<string>();
	public Property<string> HeroHeadBgProperty { get { return _privateHeroHeadBgProperty; } }
	
	public string HeroHeadBg 
	{
		get
		{
			return this.HeroHeadBgProperty.GetValue();
		}
		set
		{
			this.HeroHeadBgProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateHeroHeadBoxProperty = new Property<string>();
	public Property<string> HeroHeadBoxProperty { get { return _privateHeroHeadBoxProperty; } }
	
	public string HeroHeadBox 
	{
		get
		{
			return this.HeroHeadBoxProperty.GetValue();
		}
		set
		{
			this.HeroHeadBoxProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateHeroInjectNameProperty = new Property<string>();
	public Property<string> HeroInjectNameProperty { get { return _privateHeroInjectNameProperty; } }
	
	public string HeroInjectName 
	{
		get
		{
			return this.HeroInjectNameProperty.GetValue();
		}
		set
		{
			this.HeroInjectNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateBagIconProperty = new Property<string>();
	public Property<string> BagIconProperty { get { return _privateBagIconProperty; } }
	
	public string BagIcon 
	{
		get
		{
			return this.BagIconProperty.GetValue();
		}
		set
		{
			this.BagIconProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Shows whether the bag view is open. OnClickBag sets it to true and ResetHintBagView sets it
	/// to false. The CurHeroId setter reads it to decide whether to recompute IsShowUpAttack.
	/// </summary>
	private readonly Property<bool> _privateIsShowBagProperty = new Property<bool>();
	public Property<bool> IsShowBagProperty { get { return _privateIsShowBagProperty; } }
	
	public bool IsShowBag 
	{
		get
		{
			return this.IsShowBagProperty.GetValue();
		}
		set
		{
			this.IsShowBagProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Not refreshed on its own. It is recomputed from UserEquipMgr.IsCanUpAttack in the CurHeroId
	/// setter (only while the bag is hidden) and in ResetHintBagView, and it is forced to false
	/// when OnClickBag opens the bag.
	/// </summary>
	private readonly Property<bool> _privateIsShowUpAttackProperty = new Property<bool>();
	public Property<bool> IsShowUpAttackProperty { get { return _privateIsShowUpAttackProperty; } }
	
	public bool IsShowUpAttack 
	{
		get
		{
			return this.IsShowUpAttackProperty.GetValue();
		}
		set
		{
			this.IsShowUpAttackProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateInfoTitleProperty = new Property<string>();
	public Property<string> InfoTitleProperty { get { return _privateInfoTitleProperty; } }
	
	public string InfoTitle 
	{
		get
		{
			return this.InfoTitleProperty.GetValue();
		}
		set
		{
			this.InfoTitleProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateInfoContentProperty = new Property<string>();
	public Property<string> InfoContentProperty { get { return _privateInfoContentProperty; } }
	
	public string InfoContent 
	{
		get
		{
			return this.InfoContentProperty.GetValue();
		}
		set
		{
			this.InfoContentProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateShowResetProperty = new Property<bool>();
	public Property<bool> ShowResetProperty { get { return _privateShowResetProperty; } }
	
	public bool ShowReset 
	{
		get
		{
			return this.ShowResetProperty.GetValue();
		}
		set
		{
			this.ShowResetProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateSaveEffectProperty = new Property<string>();
	public Property<string> SaveEffectProperty { get { return _privateSaveEffectProperty; } }
	
	public string SaveEffect 
	{
		get
		{
			return this.SaveEffectProperty.GetValue();
		}
		set
		{
			this.SaveEffectProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Written by the detail handlers further down. OnClickOpenDetail sets it to true, and
	/// OnClickCloseDetail sets it from the module check in ModuleMgr.IsOpenModuleByFightScene.
	/// </summary>
	private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();
	public Property<bool> IsOpenProperty { get { return _privateIsOpenProperty; } }
	
	public bool IsOpen 
	{
		get
		{
			return this.IsOpenProperty.GetValue();
		}
		set
		{
			this.IsOpenProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// WashLimitTip and WashName are plain bindable strings. Nothing in this class assigns them, so
	/// whatever fills the wash view must set them.
	/// </summary>
	private readonly Property<string> _privateWashLimitTipProperty = new Property<string>();
	public Property<string> WashLimitTipProperty { get { return _privateWashLimitTipProperty; } }
	
	public string WashLimitTip 
	{
		get
		{
			return this.WashLimitTipProperty.GetValue();
		}
		set
		{
			this.WashLimitTipProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashNameProperty = new Property<string>();
	public Property<string> WashNameProperty { get { return _privateWashNameProperty; } }

	/// <summary>
	/// When empty or null, SwitchHeroModel takes the hero's own skin model from HeroSkinMgr.
	/// Otherwise it treats this value as a HeroSkinMgr row key and reads that row's model and
	/// awakeModel columns.
	/// </summary>
	public string CurPreHeroSkin;
	/// <summary>
	/// Plain public fields, so writing them does not go through a Property. The OnClickWash method
	/// declares a local named cid that hides this field inside that method only.
	/// </summary>
	public string cid;
	public PointAddAttrCtx curPoint;
	
	public string WashName 
	{
		get
		{
			return this.WashNameProperty.GetValue();
		}
		set
		{
			this.WashNameProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Forwards the press to the page controller. No hero id is passed, so the controller must use
	/// its own state to decide what to show.
	/// </summary>
	public void OnPressFeters()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressFeters();
	}
	
	/// <summary>
	/// Handles release by calling CommonPageMgr.BringPressShowTips directly with false, an empty
	/// text, the Top direction and the Custom type. It does not go through pageHero as the press
	/// handler does.
	/// </summary>
	public void OnPressUpFeters()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, String.Empty, PressDirection.Top, PressShowType.Custom);
	}
	
	/// <summary>
	/// OnClickCloseInfo, OnClickWashInfo and CloseEquipInfo only delegate to pageHero. This context
	/// holds no state for these info panels beyond its bound properties.
	/// </summary>
	public void OnClickCloseInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickCloseInfo();
	}
	
	public void OnClickWashInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickWashInfo();
	}
	
	/// <summary>
	/// Opens the get-info page through GotoGetInfo with the id "1". OnClickGold passes the same id
	/// "1" to BringPageNewGetInfo when gold runs short.
	/// </summary>
	public void OnGoldCoinPath()
	{
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo("1");
	}
	
	public void CloseEquipInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.HintSelectEquipInfo();
	}

	/// <summary>
	/// Plain backing field, not a Property, so views cannot bind to the hero id itself. Changes
	/// reach views only through the side effect in the setter below.
	/// </summary>
	private string _curHeroId;
	public string CurHeroId
	{
		get
		{
			return _curHeroId;
		}
		// Stores the id first, because the IsCanUpAttack call reads CurHeroId back. While the bag
		// is open the recompute is skipped, so the false value set by OnClickBag holds. For
		// example, switching heroes with the bag open leaves IsShowUpAttack false until
		// ResetHintBagView runs.
		set
		{
			_curHeroId = value;
			if (!IsShowBag)
				IsShowUpAttack = DataSingleton<UserEquipMgr>.instance.IsCanUpAttack(CurHeroId);
		}
	}

	private readonly Property<bool> _privateIsMaxStarProperty = new Property<bool>();
	public Property<bool> IsMaxStarProperty { get { return _privateIsMaxStarProperty; } }
	
	public bool IsMaxStar 
	{
		get
		{
			return this.IsMaxStarProperty.GetValue();
		}
		set
		{
			this.IsMaxStarProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Skin list for the skin view. HaveSkin, SkinButtonName and the SkinName fields next to it are
	/// set independently, so nothing here keeps them in step with the number of items in Skins.
	/// </summary>
	private readonly Collection<HeroSkinItem> _privateSkins = new Collection<HeroSkinItem>();
	public Collection<HeroSkinItem> Skins { get { return _privateSkins; } }
	
	private readonly Property<bool> _privateHaveSkinProperty = new Property<bool>();
	public Property<bool> HaveSkinProperty { get { return _privateHaveSkinProperty; } }
	
	public bool HaveSkin 
	{
		get
		{
			return this.HaveSkinProperty.GetValue();
		}
		set
		{
			this.HaveSkinProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateSkinButtonNameProperty = new Property<string>();
	public Property<string> SkinButtonNameProperty { get { return _privateSkinButtonNameProperty; } }
	
	public string SkinButtonName 
	{
		get
		{
			return this.SkinButtonNameProperty.GetValue();
		}
		set
		{
			this.SkinButtonNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateStarCountProperty = new Property<string>();
	public Property<string> StarCountProperty { get { return _privateStarCountProperty; } }
	
	public string StarCount 
	{
		get
		{
			return this.StarCountProperty.GetValue();
		}
		set
		{
			this.StarCountProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateLevelLabelProperty = new Property<string>();
	public Property<string> LevelLabelProperty { get { return _privateLevelLabelProperty; } }
	
	public string LevelLabel 
	{
		get
		{
			return this.LevelLabelProperty.GetValue();
		}
		set
		{
			this.LevelLabelProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Float value for a progress bar, unlike StarCount and LevelLabel, which hold ready-formatted
	/// strings. The code that assigns it chooses the scale.
	/// </summary>
	private readonly Property<float> _privateStarBarValProperty = new Property<float>();
	public Property<float> StarBarValProperty { get { return _privateStarBarValProperty; } }
	
	public float StarBarVal 
	{
		get
		{
			return this.StarBarValProperty.GetValue();
		}
		set
		{
			this.StarBarValProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateStoneTextProperty = new Property<string>();
	public Property<string> StoneTextProperty { get { return _privateStoneTextProperty; } }
	
	public string StoneText 
	{
		get
		{
			return this.StoneTextProperty.GetValue();
		}
		set
		{
			this.StoneTextProperty.SetValue(value);
		}
	}

	/// <summary>
	/// OnClickItem reads StoneID at click time, so it must hold the item id that GotoGetInfo
	/// expects before the view becomes clickable.
	/// </summary>
	private readonly Property<string> _privateStoneIDProperty = new Property<string>();
	public Property<string> StoneIDProperty { get { return _privateStoneIDProperty; } }
	
	public string StoneID 
	{
		get
		{
			return this.StoneIDProperty.GetValue();
		}
		set
		{
			this.StoneIDProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// NeedStoneCtn and NeedGoldCtn are ints for display only. ClickUpStar does not read them and
	/// reads its costs again from RoleStarMgr.
	/// </summary>
	private readonly Property<int> _privateNeedStoneCtnProperty = new Property<int>();
	public Property<int> NeedStoneCtnProperty { get { return _privateNeedStoneCtnProperty; } }
	
	public int NeedStoneCtn 
	{
		get
		{
			return this.NeedStoneCtnProperty.GetValue();
		}
		set
		{
			this.NeedStoneCtnProperty.SetValue(value);
		}
	}
	
	private readonly Property<int> _privateNeedGoldCtnProperty = new Property<int>();
	public Property<int> NeedGoldCtnProperty { get { return _privateNeedGoldCtnProperty; } }
	
	public int NeedGoldCtn 
	{
		get
		{
			return this.NeedGoldCtnProperty.GetValue();
		}
		set
		{
			this.NeedGoldCtnProperty.SetValue(value);
		}
	}
	
	private readonly Property<int> _privateLvProperty = new Property<int>();
	public Property<int> LvProperty { get { return _privateLvProperty; } }
	
	public int Lv 
	{
		get
		{
			return this.LvProperty.GetValue();
		}
		set
		{
			this.LvProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateIconNameProperty = new Property<string>();
	public Property<string> IconNameProperty { get { return _privateIconNameProperty; } }
	
	public string IconName 
	{
		get
		{
			return this.IconNameProperty.GetValue();
		}
		set
		{
			this.IconNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateStepBorderProperty = new Property<string>();
	public Property<string> StepBorderProperty { get { return _privateStepBorderProperty; } }
	
	public string StepBorder 
	{
		get
		{
			return this.StepBorderProperty.GetValue();
		}
		set
		{
			this.StepBorderProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateStepBgProperty = new Property<string>();
	public Property<string> StepBgProperty { get { return _privateStepBgProperty; } }
	
	public string StepBg 
	{
		get
		{
			return this.StepBgProperty.GetValue();
		}
		set
		{
			this.StepBgProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// The constructor fills this with exactly six EquipBoxCtx slots. Code that updates equipment
	/// should change the slots in place rather than add to the collection, or the slot count will
	/// grow past six.
	/// </summary>
	private readonly Collection<EquipBoxCtx> _privateEquipBoxCollection = new Collection<EquipBoxCtx>();
	public Collection<EquipBoxCtx> EquipBoxCollection { get { return _privateEquipBoxCollection; } }

	private readonly Property<string> _privateSkinNameProperty = new Property<string>();
	public Property<string> SkinNameProperty { get { return _privateSkinNameProperty; } }
	
	public string SkinName 
	{
		get
		{
			return this.SkinNameProperty.GetValue();
		}
		set
		{
			this.SkinNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateSkinNameTipProperty = new Property<string>();
	public Property<string> SkinNameTipProperty { get { return _privateSkinNameTipProperty; } }
	
	public string SkinNameTip 
	{
		get
		{
			return this.SkinNameTipProperty.GetValue();
		}
		set
		{
			this.SkinNameTipProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateShowSkinNameProperty = new Property<bool>();
	public Property<bool> ShowSkinNameProperty { get { return _privateShowSkinNameProperty; } }
	
	public bool ShowSkinName 
	{
		get
		{
			return this.ShowSkinNameProperty.GetValue();
		}
		set
		{
			this.ShowSkinNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsInFightProperty = new Property<bool>();
	public Property<bool> IsInFightProperty { get { return _privateIsInFightProperty; } }
	
	public bool IsInFight 
	{
		get
		{
			return this.IsInFightProperty.GetValue();
		}
		set
		{
			this.IsInFightProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsPosOneProperty = new Property<bool>();
	public Property<bool> IsPosOneProperty { get { return _privateIsPosOneProperty; } }
	
	public bool IsPosOne 
	{
		get
		{
			return this.IsPosOneProperty.GetValue();
		}
		set
		{
			this.IsPosOneProperty.SetValue(value);
		}
	}
	
	private readonly Property<float> _privateExpBarProperty = new Property<float>();
	public Property<float> ExpBarProperty { get { return _privateExpBarProperty; } }
	
	public float ExpBar 
	{
		get
		{
			return this.ExpBarProperty.GetValue();
		}
		set
		{
			this.ExpBarProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateExpTextProperty = new Property<string>();
	public Property<string> ExpTextProperty { get { return _privateExpTextProperty; } }
	
	public string ExpText 
	{
		get
		{
			return this.ExpTextProperty.GetValue();
		}
		set
		{
			this.ExpTextProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsAwakeStateProperty = new Property<bool>();
	public Property<bool> IsAwakeStateProperty { get { return _privateIsAwakeStateProperty; } }
	
	public bool IsAwakeState 
	{
		get
		{
			return this.IsAwakeStateProperty.GetValue();
		}
		set
		{
			this.IsAwakeStateProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateCareerIconProperty = new Property<string>();
	public Property<string> CareerIconProperty { get { return _privateCareerIconProperty; } }
	
	public string CareerIcon 
	{
		get
		{
			return this.CareerIconProperty.GetValue();
		}
		set
		{
			this.CareerIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateCareerTxtProperty = new Property<string>();
	public Property<string> CareerTxtProperty { get { return _privateCareerTxtProperty; } }
	
	public string CareerTxt 
	{
		get
		{
			return this.CareerTxtProperty.GetValue();
		}
		set
		{
			this.CareerTxtProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Int selector whose meaning is set by the views and controller that read it. It starts at the
	/// Property's default value.
	/// </summary>
	private readonly Property<int> _privateSelectShowProperty = new Property<int>();
	public Property<int> SelectShowProperty { get { return _privateSelectShowProperty; } }
	
	public int SelectShow 
	{
		get
		{
			return this.SelectShowProperty.GetValue();
		}
		set
		{
			this.SelectShowProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Five separate attribute collections of the same HeroAttrCtx type. Each is readonly and bound
	/// on its own, so filling one does not affect the others.
	/// </summary>
	private readonly Collection<HeroAttrCtx> _privateHeroAttrCollection = new Collection<HeroAttrCtx>();
	public Collection<HeroAttrCtx> HeroAttrCollection { get { return _privateHeroAttrCollection; } }
	private readonly Collection<HeroAttrCtx> _privateHeroProductAttr = new Collection<HeroAttrCtx>();
	public Collection<HeroAttrCtx> HeroProductAttr { get { return _privateHeroProductAttr; } }
	private readonly Collection<HeroAttrCtx> _privateHeroShorAttrCollection = new Collection<HeroAttrCtx>();
	public Collection<HeroAttrCtx> HeroShorAttrCollection { get { return _privateHeroShorAttrCollection; } }
	private readonly Collection<HeroAttrCtx> _privateHeroShortUpAttrList = new Collection<HeroAttrCtx>();
	public Collection<HeroAttrCtx> HeroShortUpAttrList { get { return _privateHeroShortUpAttrList; } }
	private readonly Collection<HeroAttrCtx> _privateHeroRateAttsList = new Collection<HeroAttrCtx>();
	public Collection<HeroAttrCtx> HeroRateAttsList { get { return _privateHeroRateAttsList; } }
	
	/// <summary>
	/// Auto-properties with private setters that are assigned only in the constructor. Outside code
	/// can change their contents but cannot replace the object, so bindings to their inner
	/// properties stay attached. OneKeyEquip and SwitchHeroModel read HeroInfo.heroId.
	/// </summary>
	public HeroCtx HeroInfo
	{
		get;
		private set;
	}

	public SkillContext SkillInfo
	{
		get;
		private set;
	}
	
	public BaseHeroFetersContext heroFetersContext
	{
		get;
		private set;
	}

	/// <summary>
	/// Field initializers run before this body, so EquipBoxCollection already exists when the loop
	/// adds to it. The child contexts are created here rather than on first use, so code that reads
	/// them after construction finds an object already in place.
	/// </summary>
	public PageHeroContext()
	{
		HeroInfo = new HeroCtx();
		SkillInfo = new SkillContext();
		// Adds six placeholder boxes, each with IconName "equip", a null eid and both flags false.
		// The loop count fixes the number of equipment slots the view can show.
		for (int i = 0; i < 6; ++i)
		{
			var equip = new EquipBoxCtx();
			equip.IconName = "equip";
			equip.eid = null;
			equip.HasBetterEquip = false;
			equip.IsShowRedPoint = false;
			EquipBoxCollection.Add(equip);
		}
		// campTipContext is declared later in the TabCamp region. It is still assigned here,
		// because the position of a property in the class does not affect when the constructor
		// sets it.
		campTipContext = new CampTipContext();
		heroFetersContext = new BaseHeroFetersContext();
		pageUpStarInfoContext = new PageUpStarInfoContext();
		pageUpLevelCtx = new PageUpLevelContext();
	}
	
	/// <summary>
	/// Created once in the constructor and never replaced, like pageUpLevelCtx below. OnClickUpStar
	/// passes this whole context (not the child) to BringUpStarInfoPage.
	/// </summary>
	public PageUpStarInfoContext pageUpStarInfoContext
	{
		get;
		private set;
	}
	
	public PageUpLevelContext pageUpLevelCtx
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Point-item and consume lists, alongside the scalar MoJing and inject properties that follow.
	/// OnPressPointItem and OnPressUpPointItem are empty, so presses on point items change none of
	/// these.
	/// </summary>
	private readonly Collection<PointAddAttrCtx> _privatePointItemCollection = new Collection<PointAddAttrCtx>();
	public Collection<PointAddAttrCtx> PointItemCollection { get { return _privatePointItemCollection; } }
	private readonly Collection<ConsumePointCtx> _privateConsumCollection = new Collection<ConsumePointCtx>();
	public Collection<ConsumePointCtx> ConsumCollection { get { return _privateConsumCollection; } }
	
	private readonly Property<int> _privateTotalMoJingProperty = new Property<int>();
	public Property<int> TotalMoJingProperty { get { return _privateTotalMoJingProperty; } }
	
	public int TotalMoJing 
	{
		get
		{
			return this.TotalMoJingProperty.GetValue();
		}
		set
		{
			this.TotalMoJingProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateAddAttrIconProperty = new Property<string>();
	public Property<string> AddAttrIconProperty { get { return _privateAddAttrIconProperty; } }
	
	public string AddAttrIcon 
	{
		get
		{
			return this.AddAttrIconProperty.GetValue();
		}
		set
		{
			this.AddAttrIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateActiveStrProperty = new Property<string>();
	public Property<string> ActiveStrProperty { get { return _privateActiveStrProperty; } }
	
	public string ActiveStr 
	{
		get
		{
			return this.ActiveStrProperty.GetValue();
		}
		set
		{
			this.ActiveStrProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateCanInjectProperty = new Property<bool>();
	public Property<bool> CanInjectProperty { get { return _privateCanInjectProperty; } }
	
	public bool CanInject 
	{
		get
		{
			return this.CanInjectProperty.GetValue();
		}
		set
		{
			this.CanInjectProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateCanEvolutionProperty = new Property<bool>();
	public Property<bool> CanEvolutionProperty { get { return _privateCanEvolutionProperty; } }
	
	public bool CanEvolution 
	{
		get
		{
			return this.CanEvolutionProperty.GetValue();
		}
		set
		{
			this.CanEvolutionProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateInjectNeedHeroLevelProperty = new Property<string>();
	public Property<string> InjectNeedHeroLevelProperty { get { return _privateInjectNeedHeroLevelProperty; } }
	
	public string InjectNeedHeroLevel 
	{
		get
		{
			return this.InjectNeedHeroLevelProperty.GetValue();
		}
		set
		{
			this.InjectNeedHeroLevelProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateShowInjectBtnProperty = new Property<bool>();
	public Property<bool> ShowInjectBtnProperty { get { return _privateShowInjectBtnProperty; } }
	
	public bool ShowInjectBtn 
	{
		get
		{
			return this.ShowInjectBtnProperty.GetValue();
		}
		set
		{
			this.ShowInjectBtnProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateHasConsumProperty = new Property<bool>();
	public Property<bool> HasConsumProperty { get { return _privateHasConsumProperty; } }
	
	public bool HasConsum 
	{
		get
		{
			return this.HasConsumProperty.GetValue();
		}
		set
		{
			this.HasConsumProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateAddAttrNameProperty = new Property<string>();
	public Property<string> AddAttrNameProperty { get { return _privateAddAttrNameProperty; } }
	
	public string AddAttrName 
	{
		get
		{
			return this.AddAttrNameProperty.GetValue();
		}
		set
		{
			this.AddAttrNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateAddAttrActiveStrProperty = new Property<string>();
	public Property<string> AddAttrActiveStrProperty { get { return _privateAddAttrActiveStrProperty; } }
	
	public string AddAttrActiveStr 
	{
		get
		{
			return this.AddAttrActiveStrProperty.GetValue();
		}
		set
		{
			this.AddAttrActiveStrProperty.SetValue(value);
		}
	}

	private readonly Property<int> _privateConsumeMoJingProperty = new Property<int>();
	public Property<int> ConsumeMoJingProperty { get { return _privateConsumeMoJingProperty; } }
	
	public int ConsumeMoJing 
	{
		get
		{
			return this.ConsumeMoJingProperty.GetValue();
		}
		set
		{
			this.ConsumeMoJingProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateEvolutionGoldProperty = new Property<string>();
	public Property<string> EvolutionGoldProperty { get { return _privateEvolutionGoldProperty; } }
	
	public string EvolutionGold 
	{
		get
		{
			return this.EvolutionGoldProperty.GetValue();
		}
		set
		{
			this.EvolutionGoldProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Typed as string, like IsShowGetNewPointEffect, so bound views get text values rather than a
	/// bool.
	/// </summary>
	private readonly Property<string> _privateIsShowInjectEffectProperty = new Property<string>();
	public Property<string> IsShowInjectEffectProperty { get { return _privateIsShowInjectEffectProperty; } }
	
	public string IsShowInjectEffect 
	{
		get
		{
			return this.IsShowInjectEffectProperty.GetValue();
		}
		set
		{
			this.IsShowInjectEffectProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateIsShowGetNewPointEffectProperty = new Property<string>();
	public Property<string> IsShowGetNewPointEffectProperty { get { return _privateIsShowGetNewPointEffectProperty; } }
	
	public string IsShowGetNewPointEffect 
	{
		get
		{
			return this.IsShowGetNewPointEffectProperty.GetValue();
		}
		set
		{
			this.IsShowGetNewPointEffectProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Two separate float progress values plus a text label. Each is set independently, and no
	/// setter here derives one from another.
	/// </summary>
	private readonly Property<float> _privateOtherProgressValProperty = new Property<float>();
	public Property<float> OtherProgressValProperty { get { return _privateOtherProgressValProperty; } }
	
	public float OtherProgressVal 
	{
		get
		{
			return this.OtherProgressValProperty.GetValue();
		}
		set
		{
			this.OtherProgressValProperty.SetValue(value);
		}
	}
	
	private readonly Property<float> _privateProgressValProperty = new Property<float>();
	public Property<float> ProgressValProperty { get { return _privateProgressValProperty; } }
	
	public float ProgressVal 
	{
		get
		{
			return this.ProgressValProperty.GetValue();
		}
		set
		{
			this.ProgressValProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateProgressStrProperty = new Property<string>();
	public Property<string> ProgressStrProperty { get { return _privateProgressStrProperty; } }
	
	public string ProgressStr 
	{
		get
		{
			return this.ProgressStrProperty.GetValue();
		}
		set
		{
			this.ProgressStrProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsShowGoldProperty = new Property<bool>();
	public Property<bool> IsShowGoldProperty { get { return _privateIsShowGoldProperty; } }
	
	public bool IsShowGold 
	{
		get
		{
			return this.IsShowGoldProperty.GetValue();
		}
		set
		{
			this.IsShowGoldProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateShowInfoProperty = new Property<bool>();
	public Property<bool> ShowInfoProperty { get { return _privateShowInfoProperty; } }
	
	public bool ShowInfo 
	{
		get
		{
			return this.ShowInfoProperty.GetValue();
		}
		set
		{
			this.ShowInfoProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsHighestQualityProperty = new Property<bool>();
	public Property<bool> IsHighestQualityProperty { get { return _privateIsHighestQualityProperty; } }
	
	public bool IsHighestQuality 
	{
		get
		{
			return this.IsHighestQualityProperty.GetValue();
		}
		set
		{
			this.IsHighestQualityProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsHighestProperty = new Property<bool>();
	public Property<bool> IsHighestProperty { get { return _privateIsHighestProperty; } }
	
	public bool IsHighest 
	{
		get
		{
			return this.IsHighestProperty.GetValue();
		}
		set
		{
			this.IsHighestProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateAddSkillDescriptProperty = new Property<string>();
	public Property<string> AddSkillDescriptProperty { get { return _privateAddSkillDescriptProperty; } }
	
	public string AddSkillDescript 
	{
		get
		{
			return this.AddSkillDescriptProperty.GetValue();
		}
		set
		{
			this.AddSkillDescriptProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateHeroModelProperty = new Property<string>();
	public Property<string> HeroModelProperty { get { return _privateHeroModelProperty; } }
	
	public string HeroModel 
	{
		get
		{
			return this.HeroModelProperty.GetValue();
		}
		set
		{
			this.HeroModelProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Holds a whole PageEquipContext as one bindable value. Assigning a new context replaces the
	/// reference, while changes made inside the current one do not go through this Property.
	/// </summary>
	private readonly Property<PageEquipContext> _privateSelectEquipInfoProperty = new Property<PageEquipContext>();
	public Property<PageEquipContext> SelectEquipInfoProperty { get { return _privateSelectEquipInfoProperty; } }
	
	public PageEquipContext SelectEquipInfo 
	{
		get
		{
			return this.SelectEquipInfoProperty.GetValue();
		}
		set
		{
			this.SelectEquipInfoProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsShowSelectInfoProperty = new Property<bool>();
	public Property<bool> IsShowSelectInfoProperty { get { return _privateIsShowSelectInfoProperty; } }
	
	public bool IsShowSelectInfo 
	{
		get
		{
			return this.IsShowSelectInfoProperty.GetValue();
		}
		set
		{
			this.IsShowSelectInfoProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Keeps IsShowBaseInfoRedPoint equal to IsCanUpStar OR IsCanUpLevel. The setter uses the new
	/// value of this flag and the current value of the other one.
	/// </summary>
	private readonly Property<bool> _privateIsCanUpStarProperty = new Property<bool>();
	public Property<bool> IsCanUpStarProperty { get { return _privateIsCanUpStarProperty; } }
	
	public bool IsCanUpStar 
	{
		get
		{
			return this.IsCanUpStarProperty.GetValue();
		}
		set
		{
			this.IsCanUpStarProperty.SetValue(value);
			// Example: if IsCanUpLevel is true and this is set to false, the red point stays true.
			// It turns false only once both flags are false.
			IsShowBaseInfoRedPoint = value || IsCanUpLevel;
		}
	}
	
	private readonly Property<bool> _privateIsCanUpLevelProperty = new Property<bool>();
	public Property<bool> IsCanUpLevelProperty { get { return _privateIsCanUpLevelProperty; } }
	
	public bool IsCanUpLevel 
	{
		get
		{
			return this.IsCanUpLevelProperty.GetValue();
		}
		set
		{
			this.IsCanUpLevelProperty.SetValue(value);
			// Mirror of the rule in IsCanUpStar, so the red point is correct whichever of the two
			// flags changes last.
			IsShowBaseInfoRedPoint = value || IsCanUpStar;
		}
	}
	
	/// <summary>
	/// Derived flag. A direct write is overwritten the next time IsCanUpStar or IsCanUpLevel is
	/// set, so code should change those two flags instead.
	/// </summary>
	private readonly Property<bool> _privateIsShowBaseInfoRedPointProperty = new Property<bool>();
	public Property<bool> IsShowBaseInfoRedPointProperty { get { return _privateIsShowBaseInfoRedPointProperty; } }
	
	public bool IsShowBaseInfoRedPoint 
	{
		get
		{
			return this.IsShowBaseInfoRedPointProperty.GetValue();
		}
		set
		{
			this.IsShowBaseInfoRedPointProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsCanUpQualityProperty = new Property<bool>();
	public Property<bool> IsCanUpQualityProperty { get { return _privateIsCanUpQualityProperty; } }
	
	public bool IsCanUpQuality 
	{
		get
		{
			return this.IsCanUpQualityProperty.GetValue();
		}
		set
		{
			this.IsCanUpQualityProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsCanUpSkillProperty = new Property<bool>();
	public Property<bool> IsCanUpSkillProperty { get { return _privateIsCanUpSkillProperty; } }
	
	public bool IsCanUpSkill 
	{
		get
		{
			return this.IsCanUpSkillProperty.GetValue();
		}
		set
		{
			this.IsCanUpSkillProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Unlike the base-info red point, no setter here derives this from IsCanUpQuality or
	/// IsCanUpSkill. Callers must set it themselves.
	/// </summary>
	private readonly Property<bool> _privateIsShowDetailInfoRedPointProperty = new Property<bool>();
	public Property<bool> IsShowDetailInfoRedPointProperty { get { return _privateIsShowDetailInfoRedPointProperty; } }
	
	public bool IsShowDetailInfoRedPoint 
	{
		get
		{
			return this.IsShowDetailInfoRedPointProperty.GetValue();
		}
		set
		{
			this.IsShowDetailInfoRedPointProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateIsHeroSkinCanMakeProperty = new Property<bool>();
	public Property<bool> IsHeroSkinCanMakeProperty { get { return _privateIsHeroSkinCanMakeProperty; } }
	
	public bool IsHeroSkinCanMake 
	{
		get
		{
			return this.IsHeroSkinCanMakeProperty.GetValue();
		}
		set
		{
			this.IsHeroSkinCanMakeProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateInjectIconProperty = new Property<string>();
	public Property<string> InjectIconProperty { get { return _privateInjectIconProperty; } }
	
	public string InjectIcon 
	{
		get
		{
			return this.InjectIconProperty.GetValue();
		}
		set
		{
			this.InjectIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateInjectNameProperty = new Property<string>();
	public Property<string> InjectNameProperty { get { return _privateInjectNameProperty; } }
	
	public string InjectName 
	{
		get
		{
			return this.InjectNameProperty.GetValue();
		}
		set
		{
			this.InjectNameProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateNeedMoJingProperty = new Property<string>();
	public Property<string> NeedMoJingProperty { get { return _privateNeedMoJingProperty; } }
	
	public string NeedMoJing 
	{
		get
		{
			return this.NeedMoJingProperty.GetValue();
		}
		set
		{
			this.NeedMoJingProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateEvolutionLevelProperty = new Property<string>();
	public Property<string> EvolutionLevelProperty { get { return _privateEvolutionLevelProperty; } }
	
	public string EvolutionLevel 
	{
		get
		{
			return this.EvolutionLevelProperty.GetValue();
		}
		set
		{
			this.EvolutionLevelProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateInjectDescriptProperty = new Property<string>();
	public Property<string> InjectDescriptProperty { get { return _privateInjectDescriptProperty; } }
	
	public string InjectDescript 
	{
		get
		{
			return this.InjectDescriptProperty.GetValue();
		}
		set
		{
			this.InjectDescriptProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateEvolutionSkillIconProperty = new Property<string>();
	public Property<string> EvolutionSkillIconProperty { get { return _privateEvolutionSkillIconProperty; } }
	
	public string EvolutionSkillIcon 
	{
		get
		{
			return this.EvolutionSkillIconProperty.GetValue();
		}
		set
		{
			this.EvolutionSkillIconProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// OnPressDownSkillIcon passes this id to pageHero, so it must be set to the skill shown before
	/// the icon can be pressed.
	/// </summary>
	private readonly Property<string> _privateEvolutionSkillIdProperty = new Property<string>();
	public Property<string> EvolutionSkillIdProperty { get { return _privateEvolutionSkillIdProperty; } }
	
	public string EvolutionSkillId 
	{
		get
		{
			return this.EvolutionSkillIdProperty.GetValue();
		}
		set
		{
			this.EvolutionSkillIdProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateEvolutionSkillNameProperty = new Property<string>();
	public Property<string> EvolutionSkillNameProperty { get { return _privateEvolutionSkillNameProperty; } }
	
	public string EvolutionSkillName 
	{
		get
		{
			return this.EvolutionSkillNameProperty.GetValue();
		}
		set
		{
			this.EvolutionSkillNameProperty.SetValue(value);
		}
	}
	
	public void OnClickEvolution()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickEvolution();
	}
	
	public void OnPressInject()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressInject();
	}
	
	/// <summary>
	/// Forwards the release, then broadcasts LoopPlayLobbyAudio for HeroInjectionEnergy with false.
	/// This ends the loop that OnPressInjectDown starts with true.
	/// </summary>
	public void OnPressInjectUp()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressInjectUp();
		Messenger<LobbyAudioType, bool>.Broadcast("LoopPlayLobbyAudio", LobbyAudioType.HeroInjectionEnergy, false);
	}

	/// <summary>
	/// Only starts the looping inject sound. The inject action itself is forwarded on release in
	/// OnPressInjectUp.
	/// </summary>
	public void OnPressInjectDown()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("LoopPlayLobbyAudio", LobbyAudioType.HeroInjectionEnergy, true);
	}

	/// <summary>
	/// Empty, as is OnPressUpPointItem, so point-item presses bound to them have no effect.
	/// </summary>
	public void OnPressPointItem()
	{
	}
	
	public void OnPressUpPointItem()
	{
	}
	
	/// <summary>
	/// Opens the get-info page for whatever StoneID holds at click time.
	/// </summary>
	public void OnClickItem()
	{
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo(StoneID);
	}
	
	public void OnClickMagicItem()
	{
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo("3");
	}
	
	/// <summary>
	/// Press and release are split. Press passes the current EvolutionSkillId to pageHero, and
	/// release passes nothing, so the controller must remember which skill was pressed.
	/// </summary>
	public void OnPressDownSkillIcon()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressDownSkillIcon(EvolutionSkillId);
	}
	
	public void OnPressUpSkillIcon()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnPressUpSkillIcon();
	}
	
	#region TabCamp
	
	private readonly Property<string> _privateCampIconProperty = new Property<string>();
	public Property<string> CampIconProperty { get { return _privateCampIconProperty; } }
	
	public string CampIcon 
	{
		get
		{
			return this.CampIconProperty.GetValue();
		}
		set
		{
			this.CampIconProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Created in the constructor. The private setter means outside code can fill its contents but
	/// cannot swap in another instance.
	/// </summary>
	public CampTipContext campTipContext
	{
		get;
		private set;
	}
	
	#endregion

	#region TabFetters
	
	/// <summary>
	/// Fetter-tab state. Nothing in this class writes FetterModuleIsOpen or FetterTip, so the
	/// controller has to set them.
	/// </summary>
	private readonly Property<bool> _privateFetterModuleIsOpenProperty = new Property<bool>();
	public Property<bool> FetterModuleIsOpenProperty { get { return _privateFetterModuleIsOpenProperty; } }
	
	public bool FetterModuleIsOpen 
	{
		get
		{
			return this.FetterModuleIsOpenProperty.GetValue();
		}
		set
		{
			this.FetterModuleIsOpenProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateFetterTipProperty = new Property<string>();
	public Property<string> FetterTipProperty { get { return _privateFetterTipProperty; } }
	
	public string FetterTip 
	{
		get
		{
			return this.FetterTipProperty.GetValue();
		}
		set
		{
			this.FetterTipProperty.SetValue(value);
		}
	}
	
	#endregion

	#region TabWash
	
	/// <summary>
	/// Switched by OnClickCloseDetail (to true) and OnClickOpenDetail (to false), always together
	/// with IsOpen.
	/// </summary>
	private readonly Property<bool> _privateWashIsOpenProperty = new Property<bool>();
	public Property<bool> WashIsOpenProperty { get { return _privateWashIsOpenProperty; } }
	
	public bool WashIsOpen 
	{
		get
		{
			return this.WashIsOpenProperty.GetValue();
		}
		set
		{
			this.WashIsOpenProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashANumProperty = new Property<string>();
	public Property<string> WashANumProperty { get { return _privateWashANumProperty; } }
	
	public string WashANum 
	{
		get
		{
			return this.WashANumProperty.GetValue();
		}
		set
		{
			this.WashANumProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashAIconProperty = new Property<string>();
	public Property<string> WashAIconProperty { get { return _privateWashAIconProperty; } }
	
	public string WashAIcon 
	{
		get
		{
			return this.WashAIconProperty.GetValue();
		}
		set
		{
			this.WashAIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashBIconProperty = new Property<string>();
	public Property<string> WashBIconProperty { get { return _privateWashBIconProperty; } }
	
	public string WashBIcon 
	{
		get
		{
			return this.WashBIconProperty.GetValue();
		}
		set
		{
			this.WashBIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashStoneIconProperty = new Property<string>();
	public Property<string> WashStoneIconProperty { get { return _privateWashStoneIconProperty; } }
	
	public string WashStoneIcon 
	{
		get
		{
			return this.WashStoneIconProperty.GetValue();
		}
		set
		{
			this.WashStoneIconProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Holds the bag page context as a bindable reference. OnClickBag does not use it and goes
	/// through MainPageMgr.Context.pageBage instead.
	/// </summary>
	private readonly Property<PageBagContext> _privatepageBagCtxProperty = new Property<PageBagContext>();
	public Property<PageBagContext> pageBagCtxProperty { get { return _privatepageBagCtxProperty; } }
	
	public PageBagContext pageBagCtx 
	{
		get
		{
			return this.pageBagCtxProperty.GetValue();
		}
		set
		{
			this.pageBagCtxProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Starts as string.Empty. OnClickStone reads it, not CurHeroId, both to count the player's
	/// stones and to find the stone id for the get-info page, so it must be set to the shown hero
	/// before a stone wash.
	/// </summary>
	public string currentShowHid = string.Empty;
	
	/// <summary>
	/// Sets WashIsOpen to true and derives IsOpen from ModuleMgr.IsOpenModuleByFightScene with
	/// "38". OnClickOpenDetail reverses the wash flag and forces IsOpen to true without the check.
	/// </summary>
	public void OnClickCloseDetail()
	{
		WashIsOpen = true;
		IsOpen = DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("38");
	}
	
	public void OnClickOpenDetail()
	{
		WashIsOpen = false;
		IsOpen = true;
	}

	/// <summary>
	/// Opens the get-info page for item 125122. This is the item that OnClickDiam, OnClickGold and
	/// OnClickStone each require at least one of.
	/// </summary>
	public void OnClickGetWashB()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, "125122");
	}
	
	/// <summary>
	/// Picks one of three paths. If the role's washTempLimits JSON object has any entries, request
	/// 2072 is sent at once with no dialog. Otherwise a confirmation is shown, and its OK button
	/// goes through BringCostLimit with either the item cost or the diamond cost, with
	/// OnClickInnerWash as the callback. Example: with 3 of item 125121 and a costNum of 5, the
	/// diamond branch is used with costDiam.
	/// </summary>
	public void OnClickWash()
	{
		Dictionary<string, string> values = DataSingleton<UserRolesMgr>.instance.GetValuesById(CurHeroId);
		// This local cid hides the field of the same name. It is the role's table cid, used only
		// to look up the career that keys the ChangeBornMgr costs.
		string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(CurHeroId, UserRolesKey.cid);
		string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);

		int boneNum = DataSingleton<UserMgr>.instance.GetItemCtn("125121");
		// int.Parse throws FormatException if the ChangeBornMgr value for this career is not
		// numeric, so a bad table row stops the handler before any dialog appears.
		int costNum = int.Parse(DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, ChangeBornKey.costBoneNum));
		int costDiam = int.Parse(DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(career, ChangeBornKey.costDiamRate));
		// The values dictionary is indexed directly, so a role without a washTempLimits entry
		// throws KeyNotFoundException here. The string.Empty concatenation turns the enum key into
		// its name.
		var temp = MiniJSON.Json.Deserialize(values[UserRolesKey.washTempLimits + string.Empty]) as Dictionary<string, object>;
		// A non-empty limits object skips both cost checks and the confirmation. The same request
		// that OnClickInnerWash sends goes out straight away.
		if (temp.Count != 0)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("rid", CurHeroId);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2072", p);
		}
		else if (boneNum >= costNum)
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(
				DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
				DataSingleton<LocalizationMgr>.instance.GetValue("随机修改英雄属性成长培养上限\n是否进行突破？"),
				delegate() {
					// Nothing is sent until the cost-limit page calls OnClickInnerWash back.
					// Cancelling the first dialog or the cost page sends no request.
					MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.itemLimit, costNum, OnClickInnerWash, "125121");
				},
				DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false, "125121", costNum + string.Empty);
		}
		else 
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(
				DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
				DataSingleton<LocalizationMgr>.instance.GetValue("随机修改英雄属性成长培养上限\n是否进行突破？"),
				delegate() {
					// Diamond fallback. The currency id "2" and costDiam are passed both to
					// BringCostLimit and to the dialog's cost display.
					MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, costDiam, OnClickInnerWash, "2");
				},
				DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false, "2", costDiam + string.Empty);
		}
	}

	/// <summary>
	/// Shared callback for both cost paths in OnClickWash. It sends the same "rid"-only payload as
	/// the immediate branch.
	/// </summary>
	void OnClickInnerWash()
	{
		Dictionary<string, object> p = new Dictionary<string, object>();
		p.Add("rid", CurHeroId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2072", p);
	}

	/// <summary>
	/// All three wash-cost handlers first require at least one of item 125122, and open its
	/// get-info page if the count is below 1. The HeroWashMgr row key matches the washType sent:
	/// row "3" with washType 3 here, "1" with 1 in OnClickGold, and "2" with 2 in OnClickStone.
	/// Each sends washTimes 1.
	/// </summary>
	public void OnClickDiam()
	{
		if (DataSingleton<UserMgr>.instance.GetItemCtn("125122") < 1)
		{
			MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, "125122");
			return;
		}
		int cost = int.Parse(DataSingleton<HeroWashMgr>.instance._GetValueByPropertyName("3", HeroWashKey.cost));
		int curDiam = DataSingleton<UserMgr>.instance.GetDiam();
		// Uses <=, so a cost of 50 with exactly 50 diamonds still sends request 2073.
		if (cost <= curDiam)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("rid", CurHeroId);
			p.Add("washType", 3);
			p.Add("washTimes", 1);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2073", p);
		}
		else
		{
			// On a diamond shortfall nothing is sent. An alert is shown, and its confirm callback
			// opens PageIAP through ModuleGuide.
			MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("当前钻石不足，是否充值？"),
			                                                        delegate() {
			                                                            MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
			                                                        }
			                                                       , "确定", null, "取消");
		}
	}
	
	/// <summary>
	/// Same flow as OnClickDiam, checked against gold. On a shortfall it opens the get-info page
	/// for id "1" instead of an alert.
	/// </summary>
	public void OnClickGold()
	{
		if (DataSingleton<UserMgr>.instance.GetItemCtn("125122") < 1)
		{
			MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, "125122");
			return;
		}
		int cost = int.Parse(DataSingleton<HeroWashMgr>.instance._GetValueByPropertyName("1", HeroWashKey.cost));
		int curGold = DataSingleton<UserMgr>.instance.GetGold();
		if (cost <= curGold)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("rid", CurHeroId);
			p.Add("washType", 1);
			p.Add("washTimes", 1);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2073", p);
		}
		else
		{
			MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, "1");
		}
	}
	
	/// <summary>
	/// Same flow again, but the balance comes from GetHeroStoneNum(currentShowHid). On a shortfall,
	/// GetHeroStoneID(currentShowHid) decides which get-info page opens. The request itself still
	/// uses CurHeroId.
	/// </summary>
	public void OnClickStone()
	{
		if (DataSingleton<UserMgr>.instance.GetItemCtn("125122") < 1)
		{
			MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, "125122");
			return;
		}
		int cost = int.Parse(DataSingleton<HeroWashMgr>.instance._GetValueByPropertyName("2", HeroWashKey.cost));
		int curHeroStoneNum = DataSingleton<UserMgr>.instance.GetHeroStoneNum(currentShowHid);
		if (cost <= curHeroStoneNum)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			p.Add("rid", CurHeroId);
			p.Add("washType", 2);
			p.Add("washTimes", 1);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2073", p);
		}
		else
		{
			string hid = DataSingleton<UserMgr>.instance.GetHeroStoneID(currentShowHid);
			MonoSingleton<MainPageMgr>.instance.BringPageNewGetInfo(true, hid);
		}
	}

	/// <summary>
	/// OnClickSave and OnClickCancel send the same request 2074 for CurHeroId. The only difference
	/// is save 1 versus save 0.
	/// </summary>
	public void OnClickSave()
	{
		Dictionary<string, object> p = new Dictionary<string, object>();
		p.Add("rid", CurHeroId);
		p.Add("save", 1);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2074", p);
	}

	public void OnClickCancel()
	{
		Dictionary<string, object> p = new Dictionary<string, object>();
		p.Add("rid", CurHeroId);
		p.Add("save", 0);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2074", p);
	}

	private readonly Property<string> _privateWashGoldNumProperty = new Property<string>();
	public Property<string> WashGoldNumProperty { get { return _privateWashGoldNumProperty; } }
	
	public string WashGoldNum 
	{
		get
		{
			return this.WashGoldNumProperty.GetValue();
		}
		set
		{
			this.WashGoldNumProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// UnityEngine.Color values are stored directly, one per cost label, so the code that fills the
	/// wash view can color each amount on its own.
	/// </summary>
	private readonly Property<Color> _privateWashGoldNumColorProperty = new Property<Color>();
	public Property<Color> WashGoldNumColorProperty { get { return _privateWashGoldNumColorProperty; } }
	
	public Color WashGoldNumColor 
	{
		get
		{
			return this.WashGoldNumColorProperty.GetValue();
		}
		set
		{
			this.WashGoldNumColorProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashDiamNumProperty = new Property<string>();
	public Property<string> WashDiamNumProperty { get { return _privateWashDiamNumProperty; } }
	
	public string WashDiamNum 
	{
		get
		{
			return this.WashDiamNumProperty.GetValue();
		}
		set
		{
			this.WashDiamNumProperty.SetValue(value);
		}
	}
	
	private readonly Property<Color> _privateWashDiamNumColorProperty = new Property<Color>();
	public Property<Color> WashDiamNumColorProperty { get { return _privateWashDiamNumColorProperty; } }
	
	public Color WashDiamNumColor 
	{
		get
		{
			return this.WashDiamNumColorProperty.GetValue();
		}
		set
		{
			this.WashDiamNumColorProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashStoneNumProperty = new Property<string>();
	public Property<string> WashStoneNumProperty { get { return _privateWashStoneNumProperty; } }
	
	public string WashStoneNum 
	{
		get
		{
			return this.WashStoneNumProperty.GetValue();
		}
		set
		{
			this.WashStoneNumProperty.SetValue(value);
		}
	}
	
	private readonly Property<Color> _privateWashStoneNumColorProperty = new Property<Color>();
	public Property<Color> WashStoneNumColorProperty { get { return _privateWashStoneNumColorProperty; } }
	
	public Color WashStoneNumColor 
	{
		get
		{
			return this.WashStoneNumColorProperty.GetValue();
		}
		set
		{
			this.WashStoneNumColorProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateWashBNumProperty = new Property<string>();
	public Property<string> WashBNumProperty { get { return _privateWashBNumProperty; } }
	
	public string WashBNum 
	{
		get
		{
			return this.WashBNumProperty.GetValue();
		}
		set
		{
			this.WashBNumProperty.SetValue(value);
		}
	}
	
	private readonly Property<Color> _privateWashBNumColorProperty = new Property<Color>();
	public Property<Color> WashBNumColorProperty { get { return _privateWashBNumColorProperty; } }
	
	public Color WashBNumColor 
	{
		get
		{
			return this.WashBNumColorProperty.GetValue();
		}
		set
		{
			this.WashBNumColorProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Plain string for the view. No setter here links it to RiseAttrs or Aptitude.
	/// </summary>
	private readonly Property<string> _privateAddOrReduceProperty = new Property<string>();
	public Property<string> AddOrReduceProperty { get { return _privateAddOrReduceProperty; } }
	
	public string AddOrReduce 
	{
		get
		{
			return this.AddOrReduceProperty.GetValue();
		}
		set
		{
			this.AddOrReduceProperty.SetValue(value);
		}
	}
	
	private readonly Collection<WashItem> _privateRiseAttrs = new Collection<WashItem>();
	public Collection<WashItem> RiseAttrs { get { return _privateRiseAttrs; } }

	private readonly Property<string> _privateAptitudeProperty = new Property<string>();
	public Property<string> AptitudeProperty { get { return _privateAptitudeProperty; } }
	
	public string Aptitude 
	{
		get
		{
			return this.AptitudeProperty.GetValue();
		}
		set
		{
			this.AptitudeProperty.SetValue(value);
		}
	}
	/// <summary>
	/// ShowSave is bindable only. OnClickSave and OnClickCancel send their requests without
	/// changing it, so hiding the save buttons is up to whoever handles the reply.
	/// </summary>
	private readonly Property<bool> _privateShowSaveProperty = new Property<bool>();
	public Property<bool> ShowSaveProperty { get { return _privateShowSaveProperty; } }
	
	public bool ShowSave 
	{
		get
		{
			return this.ShowSaveProperty.GetValue();
		}
		set
		{
			this.ShowSaveProperty.SetValue(value);
		}
	}

	#endregion
	
	/// <summary>
	/// Logs through Debuger, then opens the hero preview page. It sets nothing on this context
	/// first.
	/// </summary>
	public void OnClickHeroPreview()
	{
		Debuger.Log("OnClickheroPreview");
		MonoSingleton<MainPageMgr>.instance.BringHeroPreviewPage(true);
	}
	
	public void OnClickHeroDetail()
	{
		MonoSingleton<MainPageMgr>.instance.BringHeroDetailPage(true);
	}

	#region 皮肤预览信息
	/// <summary>
	/// Flips IsAwakeState first, then picks the normal model: the hero's own skin from HeroSkinMgr
	/// when CurPreHeroSkin is empty, otherwise the model column of that skin row. If the new state
	/// is awake, HeroModel is set again to the awake model. Example: with no preview skin and
	/// IsAwakeState going from false to true, HeroModel ends as GetHeroAwakeSkinModel(heroId, true,
	/// false).
	/// </summary>
	public void SwitchHeroModel()
	{
		IsAwakeState = !IsAwakeState;
		
		if (String.IsNullOrEmpty(CurPreHeroSkin))
		{
			string skinModelID = DataSingleton<HeroSkinMgr>.instance.GetSkinId(CurHeroId);
			string skinNeedLvID = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinModelID, HeroSkinKey.unlockLv);
			HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(HeroInfo.heroId);
		}
		else
		{
			HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(CurPreHeroSkin + string.Empty, HeroSkinKey.model);
		}
		
		// Tests the already-flipped flag, so a call that switches awake off keeps the normal model
		// set just above.
		if (IsAwakeState)
		{
			if (String.IsNullOrEmpty(CurPreHeroSkin))
			{
				HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(HeroInfo.heroId, true, false);
			}
			else
			{
				HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(CurPreHeroSkin + string.Empty, HeroSkinKey.awakeModel);
			}
		}
	}
	#endregion

	/// <summary>
	/// Passes HeroInfo.heroId rather than CurHeroId, so HeroInfo must describe the shown hero.
	/// OnClickDownEquipment relies on the same thing.
	/// </summary>
	public void OneKeyEquip()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OneKeyEquip(HeroInfo.heroId);
	}

	/// <summary>
	/// Reads the hero id through MainPageMgr's shared pageHeroCtx rather than this instance. A star
	/// level of 5 or more shows a text tip and stops, while for example 4 opens the up-star page
	/// with this context. int.Parse throws if the stored starlv is not numeric.
	/// </summary>
	public void OnClickUpStar()
	{
		string heroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
		int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.starlv + string.Empty));
		if (starLv >= 5)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已达到最大星级"));
			return;
		}
		MonoSingleton<MainPageMgr>.instance.BringUpStarInfoPage(true, this);
	}

	/// <summary>
	/// Builds stoneId by putting "122" in front of the role table's heroId. For example, heroId "7"
	/// gives "1227". Costs come from the RoleStarMgr row for the next level, so level 3 reads row
	/// "4". Stones are checked before gold, and only after both pass is request 2010 sent with rid
	/// and stoneid.
	/// </summary>
	private void ClickUpStar()
	{
		string heroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
		string roleCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid + string.Empty);
		string roleHeroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleCid, RoleKey.heroId + string.Empty);
		string stoneId = "122" + roleHeroId;
		int starLv = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.starlv + string.Empty));
		if (starLv >= 5)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已达到最大星级"));
			return;
		}
		int needMoney = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName((starLv + 1) + string.Empty, RoleStarKey.money + string.Empty));
		int needStone = int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName((starLv + 1) + string.Empty, RoleStarKey.stone + string.Empty));
		int curGold = DataSingleton<UserMgr>.instance.GetGold();
		int curStone = DataSingleton<UserMgr>.instance.GetItemCtn(stoneId);
		if (needStone > curStone)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("英雄魂石不足"));
			return;
		}
		// On a gold shortfall, BringCostLimit is called with a null callback. Reaching the limit
		// page therefore never retries the star-up by itself.
		if (needMoney > curGold)
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, needMoney, null, string.Empty);
			return;
		}
		Dictionary<string, object> p = new Dictionary<string, object>();
		p.Add("rid", heroId);
		p.Add("stoneid", stoneId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2010", p);
	}

	public void OnClickUpLv()
	{
		MonoSingleton<MainPageMgr>.instance.BringUpLevelPage(true);
	}

	/// <summary>
	/// Plays the switch sound before opening the quality page with BringQualityPage(true, 2). The
	/// other tab handlers below also play it before forwarding.
	/// </summary>
	public void OnClickQuality()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		MonoSingleton<MainPageMgr>.instance.BringQualityPage(true, 2);
	}

	/// <summary>
	/// Shows a single-button message box with an empty title and a localized text. Nothing else
	/// changes.
	/// </summary>
	public void OnClickNoFunc()
	{
		MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("功能暂未开放"), null, "确定", true, true);
	}

	public void OnClickDownEquipment()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OneKeyDownEquip(HeroInfo.heroId);
	}

	public void OnClickTabBaseAttr()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickTabBaseAttr();
	}

	public void OnClickTabSkillAttr()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickTabSkillAttr();
	}

	/// <summary>
	/// Toggles the bag. Opening sets IsShowBag, swaps the icon to button_bag02, forces
	/// IsShowUpAttack off, simulates a click on the first tab of pageBage and refreshes the bag.
	/// Closing is left entirely to ResetHintBagView.
	/// </summary>
	public void OnClickBag()
	{
		Debug.Log("是否显示背包:" + IsShowBag);
		if (!IsShowBag)
		{
			IsShowBag = true;
			BagIcon = "button_bag02";
			IsShowUpAttack = false;
			// Clicks tab 0 before RefeshBagInfo, so the refresh runs with that first tab already
			// selected. This indexing needs pageBage.tabButtons to have at least one entry.
			MonoSingleton<MainPageMgr>.instance.Context.pageBage.tabButtons[0].tabButton.OnClick();
			Debug.Log("刷新装备");
			MonoSingleton<MainPageMgr>.instance.Context.pageBage.RefeshBagInfo();
		}
		else
		{
			ResetHintBagView();
		}
	}

	/// <summary>
	/// Hides the bag and restores the icon to button_bag01. It recomputes IsShowUpAttack for
	/// CurHeroId, because OnClickBag had forced it to false. This is the same value the CurHeroId
	/// setter would give once the bag is hidden.
	/// </summary>
	public void ResetHintBagView()
	{
		IsShowBag = false;
		IsShowUpAttack = DataSingleton<UserEquipMgr>.instance.IsCanUpAttack(CurHeroId);
		BagIcon = "button_bag01";
	}

	public void OnClickTabAddAttr()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickTabAddAttr();
	}

	public void OnClickTabDetailAttr()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickTabDetailAttr();
	}

	public void OnClickFetters()
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickTabFetersAttr();
	}

	/// <summary>
	/// Empty handlers, so camp press and release currently do nothing.
	/// </summary>
	public void OnPressDownCamp()
	{
	}

	public void OnPressUpCamp()
	{
	}

	/// <summary>
	/// OnClickShowSkin and OnClickReset delegate to pageHero with no arguments and change no state
	/// here.
	/// </summary>
	public void OnClickShowSkin()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickShowSkin();
	}

	public void OnClickReset()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickReset();
	}
}
