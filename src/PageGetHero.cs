/*
 * Drives the lobby popups for a newly won hero or skin, an item and hero detail page, a stamina
 * claim and purchase panel, and red bag reward lists. Each page fills an EZData context, and each
 * context wraps its values in Property objects whose GetValue and SetValue back plain accessors.
 * PageGetHero and PageGetInfo register themselves in MainPageMgr's shared Context in Awake and
 * take their context from it. Callers set fields or call Init(cid, id, ...) first, then
 * OnPreBringIn fills the context from the data singletons. Clicks go back through MainPageMgr,
 * Messenger events or HttpRequestControl requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Callers set getRoleType, heroID, state and the optional overrides before the page is brought in.
/// OnPreBringIn then runs one of two coroutines, which fill the shared context and then assign the
/// model.
/// </summary>
public class PageGetHero : TweenPage 
{
	public Transform showModel;
	/// <summary>
	/// Comes from MainPageMgr's shared Context, so the values written here reach the views bound to
	/// that shared context.
	/// </summary>
	private PageGetHeroContext context;
	public GetRoleType getRoleType;
	public string heroID;
	/// <summary>
	/// The show coroutines handle only 0, 1 and 3. Any other value is still copied to
	/// context.State, but no tip is written.
	/// </summary>
	public int state;
	/// <summary>
	/// An optional star level as text. If it is null or empty, DelayShowHero uses the star value
	/// from the role table instead.
	/// </summary>
	public string starLv;
	/// <summary>
	/// An optional stone count for the state 0 tip. If it is null or empty, the count is looked up
	/// in RoleStarMgr by star level.
	/// </summary>
	public string soulNum;

	private Dictionary<GameObject, GameObject> HeroDic = new Dictionary<GameObject, GameObject>();
	private bool isShowHero = false;
	public string skinCid;
	/// <summary>
	/// Formatted into the skin tips for states 0 and 3. OnClickMask resets it to null.
	/// </summary>
	public string skinToDiamand;

	protected override void Awake ()
	{
		base.Awake ();
		// Registers this page before reading the context, so MainPageMgr can reach the page as
		// well as its context.
		MonoSingleton<MainPageMgr>.instance.Context.pageGetHero = this;

		context = MonoSingleton<MainPageMgr>.instance.Context.pageGetHeroCtx;
		// UpText is set once per page instance, not on each show.
		context.UpText = DataSingleton<LocalizationMgr>.instance.GetValue ("获得了该英雄的高星状态,原英雄按比例返还魂石!");
	}

	protected override void OnPreBringIn ()
	{
		base.OnPreBringIn ();
		// Only Hero and Skin start a coroutine, and both are started by name. Hero sets
		// IsShowRight at once, while the skin coroutine sets it per state. GetAwardType is written
		// for every value.
		switch (getRoleType)
		{
		case GetRoleType.Hero:
			StartCoroutine ("DelayShowHero");
			context.IsShowRight = true;
			break;
		case GetRoleType.Skin:
			StartCoroutine ("DelayShowSkin");
			break;
		}

		context.GetAwardType = (int)getRoleType;

	}
	
	IEnumerator DelayShowHero () 
	{
		Messenger<LobbyAudioType, bool>.Broadcast ("PlayLobbyAudio", LobbyAudioType.SpecialAward, true);

		// Writing an empty string before "1" makes the effect value change on each show, even when
		// the last show left it at "1".
		isShowHero = false;
		context.GetNewHeroEffect = string.Empty;
		context.GetNewHeroEffect = "1";
		
		context.Hcid = heroID;
		context.Name = DataSingleton<RoleMgr>.instance._GetValueByPropertyName (heroID, RoleKey.name);
		// Builds the icon name by appending the career value. For example, career "3" gives
		// "profession_03".
		context.CareerIcon = "profession_0" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName (heroID, RoleKey.career);		
		context.Career = DataSingleton<LocalizationMgr>.instance.GetValue ("职业：{0}", DataSingleton<LocalizationMgr>.instance.GetValue ("career" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName (heroID, RoleKey.career)));
		// int.Parse throws a FormatException if the table's star value is not an integer.
		int starLevel = int.Parse (DataSingleton<RoleMgr>.instance._GetValueByPropertyName (heroID, RoleKey.star));
		// Example: starLv is null and the table star is 4, so StarLv becomes "4". A non-empty
		// starLv such as "6" wins over the table.
		context.StarLv = string.IsNullOrEmpty (starLv) ? starLevel + string.Empty : starLv;
		// Stars up to 5 map to their own label, so "3" gives "label_03". Anything above 5 is
		// clamped, so "7" gives "label_05". StarLv must parse as an integer.
		context.StarNames = int.Parse (context.StarLv) <= 5 ? "label_0" + context.StarLv : "label_05";
		// This heroId comes from the role table and differs from the heroID field. It keys both
		// the ability table and the stone item id below.
		string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName (heroID, RoleKey.heroId);
		context.Feature = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName (heroId, HeroAbilityKey.feature);		
		context.State = state;
		if (state == 0)
		{
			// The stone item id is "122" with heroId appended, so heroId "05" gives "12205". Its
			// name fills the second slot of the tip.
			string stoneID = "122" + heroId;
			context.Tip = DataSingleton<LocalizationMgr>.instance.GetValue (
				"已拥有此英雄，将自动转换为{0}个{1}",
				string.IsNullOrEmpty (soulNum) ? DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName (context.StarLv, RoleStarKey.returnStone) : soulNum,
				DataSingleton<ItemMgr>.instance._GetValueByPropertyName (stoneID, ItemKey.name)
				);
		}
		else if (state == 1)
		{
			// The tip shows the owned role count (the size of UserRolesMgr.IdDataDic) against the
			// total from RoleMgr. GetDiam shows the "hero_reward" constant.
			context.Tip = DataSingleton<LocalizationMgr>.instance.GetValue ("英雄收集：{0}/{1}", DataSingleton<UserRolesMgr>.instance.IdDataDic.Count, DataSingleton<RoleMgr>.instance.GetAllHeroNumber ());

			context.GetDiam = DataSingleton<LocalizationMgr>.instance.GetValue("额外获得：{0}",DataSingleton<ConstantMgr>.instance.GetValue("hero_reward"));

			List<string> FettersData =  DataSingleton<FettersMgr>.instance.GetFetterData(heroID, false);

			// Fetter popups run only when ModuleMgr reports module "34" as open. They run on their
			// own coroutine, so this one is not held up.
			if (DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene ("34"))
			{
				StartCoroutine (ShowHeroFetterInfor (FettersData));
			}
		}
		else if (state == 3)
		{
			Debug.Log ("获得跟高星级的英雄");
		}

		// The model is assigned 0.2 s after the texts. "PlayHeroPos" goes out 0.4 s after that,
		// about 0.6 s after the show starts.
		yield return new WaitForSeconds (0.2f);

		context.IsAwakeState = false;
		// IsAwakeState is cleared before HeroModel is assigned, so the model is shown with it
		// already false.
		context.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel (heroID, false, false);

		StartCoroutine ("DelayShowPos", 0.4f);
	}

	/// <summary>
	/// Waits the given seconds, then broadcasts "PlayHeroPos" with no arguments to whatever
	/// listeners are registered.
	/// </summary>
	IEnumerator DelayShowPos(float time)
	{
		yield return new WaitForSeconds (time);
		Messenger.Broadcast ("PlayHeroPos");
	}

	/// <summary>
	/// Follows the hero path, but takes the name, attributes and model from HeroSkinMgr keyed by
	/// skinCid, and sets IsShowRight per state.
	/// </summary>
	IEnumerator DelayShowSkin () 
	{
		Messenger<LobbyAudioType, bool>.Broadcast ("PlayLobbyAudio", LobbyAudioType.SpecialAward, true);

		isShowHero = false;
		context.GetNewHeroEffect = string.Empty;
		context.GetNewHeroEffect = "1";
		
		context.Hcid = heroID;
		context.Name = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName (skinCid, HeroSkinKey.name);		

		// Splits the attribute text on commas and writes each converted part on its own line. For
		// example, "a,b" gives two lines, each ending in "\n". An empty attribute string still
		// yields one empty part.
		string[] attriTemp = DataSingleton<HeroSkinMgr>.instance.GetSkinAttriByCid(skinCid).Split(new char[]{','});
		context.SkinAttir = string.Empty;
		for (int i = 0; i < attriTemp.Length; i ++)
		{
			context.SkinAttir += DataSingleton<HeroSkinMgr>.instance.ChangeAttriToNormal(attriTemp[i]) + "\n";
		}
		// Skins get a fixed StarNames value instead of a star-level label.
		context.StarNames = "AAACCC";
		string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName (heroID, RoleKey.heroId);
		context.Feature = DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName (heroId, HeroAbilityKey.feature);		
		context.State = state;
		Debug.Log ("state:" + state);
		// States 0 and 3 format skinToDiamand into their tip and show the right panel. State 1
		// only hides the right panel.
		if (state == 0)
		{
			string stoneID = "122" + heroId;
			context.Tip = DataSingleton<LocalizationMgr>.instance.GetValue (
				"已拥有此时装，将自动转换为{0}个钻石",
				skinToDiamand
				);
			context.IsShowRight = true;
		}
		else if (state == 1)
		{
			context.IsShowRight = false;
		}
		else if (state == 3)
		{
			string stoneID = "122" + heroId;
			context.Tip = DataSingleton<LocalizationMgr>.instance.GetValue (
				"多余碎片转换为{0}钻石",
				skinToDiamand
				);
			context.IsShowRight = true;
		}

		yield return new WaitForSeconds (0.2f);

		context.IsAwakeState = false;
		// The skin model name is read directly from the skin table's model column, unlike the hero
		// path, which goes through GetHeroSkinModel.
		context.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName (skinCid, HeroSkinKey.model);

		StartCoroutine ("DelayShowPos", 0.4f);
	}

	/// <summary>
	/// Each entry must hold two '&amp;'-separated parts. For example, "x&amp;y" calls
	/// BringFetterInfor("x", "y"). An entry without '&amp;' throws at index 1. Popups are spaced
	/// 2.8 s apart, so three entries take about 8.4 s.
	/// </summary>
	IEnumerator ShowHeroFetterInfor( List<string> FettersData)
	{

		for(int i = 0 ; i < FettersData.Count ; i ++)
		{
			
			MonoSingleton<CommonPageMgr>.instance.BringFetterInfor(FettersData[i].Split('&')[0],FettersData[i].Split('&')[1]);
			yield return new WaitForSeconds(2.8f);
		}
		
		
	}

	/// <summary>
	/// Clears HeroModel and skinToDiamand so the next show starts empty. It then broadcasts
	/// "HideGetHero", closes the page through MainPageMgr and returns the base result.
	/// </summary>
	public override bool OnClickMask ()
	{
		StopCoroutine ("DelayShow");
		context.HeroModel = string.Empty;
		skinToDiamand = null;
		Messenger.Broadcast ("HideGetHero");
		MonoSingleton<MainPageMgr>.instance.BringGetHeroPage (false);
		return base.OnClickMask ();
	}
}

/// <summary>
/// A list item context with an icon and an owned flag. Clicking it passes the Icon value to
/// MainPageMgr.GotoGetInfo.
/// </summary>
public class GetInfoHeroItem : BaseUnitContext 
{
	/// <summary>
	/// Each value follows the same pattern: a readonly EZData.Property field, a public getter that
	/// exposes the Property object, and a plain accessor that calls GetValue or SetValue.
	/// </summary>
	private readonly EZData.Property<string>	_privateIconProperty	= new EZData.Property<string>();
	private readonly EZData.Property<bool>	_privateIsHaveProperty	= new EZData.Property<bool>();
	public	    EZData.Property<string>	IconProperty	{ get { return _privateIconProperty; } }
	public		string	Icon	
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

	public	    EZData.Property<bool>	IsHaveProperty	{ get { return _privateIsHaveProperty; } }
	public		bool	IsHave	
	{
		get
		{
			return IsHaveProperty.GetValue();
		}
		set
		{
			IsHaveProperty.SetValue(value);
		}
	}


	/// <summary>
	/// Copies the base fields first and then this item's two values. A source of any other type
	/// throws InvalidCastException at the cast.
	/// </summary>
	public override void Copy (BaseUnitContext source)
	{
		base.Copy (source);
		GetInfoHeroItem tmpSource = (GetInfoHeroItem)source;
		IsHave = tmpSource.IsHave;
		Icon = tmpSource.Icon;
	}

	public void OnClick()
	{
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo (Icon);
	}
}


/// <summary>
/// ItemType picks the panel that PageGetInfo.Init builds: 1 for equipment, 2 for a prop and 3 for a
/// hero stone with tabs.
/// </summary>
public class PageGetInfoContext : EZData.Context
{
	private readonly EZData.Property<int>	_privateItemTypeProperty	= new EZData.Property<int>();
	private readonly EZData.Property<bool>	_privateHaveSkinProperty	= new EZData.Property<bool>();
	private readonly EZData.Collection<HeroSkinItem>		_privateSkins				= new EZData.Collection<HeroSkinItem>(false);
	public	    EZData.Property<int>	ItemTypeProperty	{ get { return _privateItemTypeProperty; } }
	public		int	ItemType	
	{
		get
		{
			return ItemTypeProperty.GetValue();
		}
		set
		{
			ItemTypeProperty.SetValue(value);
		}
	}

	public	    EZData.Property<bool>	HaveSkinProperty	{ get { return _privateHaveSkinProperty; } }
	public		bool	HaveSkin	
	{
		get
		{
			return HaveSkinProperty.GetValue();
		}
		set
		{
			HaveSkinProperty.SetValue(value);
		}
	}


	public EZData.Collection<HeroSkinItem>	Skins				{ get { return _privateSkins; } }

	/// <summary>
	/// Forwards the click to the PageGetInfo instance that registered itself in
	/// MainPageMgr.Context.
	/// </summary>
	public void OnClickBack ()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageGetInfo.OnClickBack ();
	}
}
/// <summary>
/// Init(cid, id, itemType, isOnlyShow) stores the request. Bringing the page in then builds one
/// panel from it, and the tab and skin handlers act on the stone context built for type 3.
/// </summary>
public class PageGetInfo : TweenPage {

	private PageGetInfoContext pageGetInfoContext;
	public NguiItemDataContext equip;
	public NguiItemDataContext prop;
	public NguiItemDataContext stone;
	public NguiItemDataContext skins;
	public Transform showModel;
	public HeroDiagram heroD;
	public UIScrollView skinScroll;
	/// <summary>
	/// Replaced on every Init that matches an ItemType, and null before the first one. The tab and
	/// skin handlers cast it to BaseStoneContext, so they expect a type 3 page.
	/// </summary>
	private BaseItemContext context;
	private string id;
	private string cid;
	/// <summary>
	/// When true, the panel shows Confirm in place of GetWay.
	/// </summary>
	private bool IsOnlyShow = false;

	/// <summary>
	/// Each title becomes one tab, and tab i passes i + 1 to OnClickTab, so the four tabs send 1 to
	/// 4.
	/// </summary>
	private string[] titles = new string[]{"简介","技能","羁绊","时装"};
	
	private string[] heroSteps = new string[]{"白阶","绿阶","蓝阶","紫阶","橙阶"};

	protected override void Awake ()
	{
		base.Awake ();
		MonoSingleton<MainPageMgr>.instance.Context.pageGetInfo = this;
		pageGetInfoContext = MonoSingleton<MainPageMgr>.instance.Context.pageGetInfoContext;
		// Both listeners are added here and removed in OnDestroy, so a destroyed page gets no
		// further events.
		Messenger<string, bool>.AddListener ("UseHeroSkin", UseHeroSkin);
		Messenger.AddListener ("PageGetInfoRefresh", PageGetInfoRefresh);
	}

	void OnDestroy ()
	{
		Messenger<string, bool>.RemoveListener ("UseHeroSkin", UseHeroSkin);
		Messenger.RemoveListener ("PageGetInfoRefresh", PageGetInfoRefresh);
	}

	protected override void OnPreBringIn ()
	{
		base.OnPreBringIn ();
		Init ();
	}
	
	protected override void OnPreBringOut ()
	{
		base.OnPreBringOut ();
		// Hides the model on the way out. Init turns it on again only for ItemType 3.
		showModel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Refreshes the current context when a page opened above this one closes. For a stone context
	/// it also refreshes the hero data and its fetters. It needs a prior Init, since context must
	/// not be null.
	/// </summary>
	public override void OnCloseHigherPage (TweenPage higherPage)
	{
		base.OnCloseHigherPage (higherPage);

		context.Init ();
		if (context is BaseStoneContext)
		{
			// This local variable hides the field, so the calls below act on the cast stone
			// context.
			BaseStoneContext context = (BaseStoneContext)this.context;
			context.HeroData.Init ();
			context.HeroData.FetersData.Init ();
		}
	}
	
	void Init ()
	{
		// Clears the tabs first so tabs from an earlier show do not pile up. Any ItemType other
		// than 1, 2 or 3, such as the default -1, builds nothing and keeps the previous context.
		ClearTab ();

		if (pageGetInfoContext.ItemType == 1)
		{
			context = new BaseEquipContext ();
			// A non-empty id wins. cid is used only when id is null or empty.
			if (!string.IsNullOrEmpty (id))
			{
				context.ID = id;
			}
			else
			{
				context.CID = cid;
			}
			equip.SetContext (context);
			// The child paths are found by name, so renaming ScrollView, GetWay or Confirm makes
			// Find return null and the next call throw.
			if (IsOnlyShow)
			{
				equip.transform.Find ("ScrollView/GetWay").gameObject.SetActive(false);
				equip.transform.Find ("ScrollView/Confirm").gameObject.SetActive(true);
			}
			else
			{
				equip.transform.Find ("ScrollView/GetWay").gameObject.SetActive(true);
				equip.transform.Find ("ScrollView/Confirm").gameObject.SetActive(false);
			}
		}
		else if (pageGetInfoContext.ItemType == 2)
		{
			context = new BaseItemContext ();
			context.CID = cid;
			prop.SetContext (context);
			Debuger.Log("isProp");
			if (IsOnlyShow)
			{
				Debuger.Log("1");
				prop.transform.Find ("ScrollView/GetWay").gameObject.SetActive(false);
				prop.transform.Find ("ScrollView/Confirm").gameObject.SetActive(true);
			}
			else
			{
				Debuger.Log("2");
				prop.transform.Find ("ScrollView/GetWay").gameObject.SetActive(true);
				prop.transform.Find ("ScrollView/Confirm").gameObject.SetActive(false);
			}
		}
		else if (pageGetInfoContext.ItemType == 3)
		{
			showModel.gameObject.SetActive (true);
			context = new BaseStoneContext ();
			TweenPage page = MonoSingleton<MainPageMgr>.instance.GetCurLayerPage ();
			BaseStoneContext stoneContext = (BaseStoneContext)this.context;
			// CanShowAllHero is set before CID is assigned and before the context is bound.
			stoneContext.CanShowAllHero = true;

			context.CID = cid;
			stone.SetContext (context);
			for (int i = 0; i < titles.Length; i ++)
			{
				TabButtonInfo tabInfo = new TabButtonInfo ();
				tabInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue (titles [i]);
				// Binds to OnClickTab by method name and fills its single int parameter. For
				// example, i = 0 gives 1 and i = 3 gives 4.
				EventDelegate clickEvent = new EventDelegate (this, "OnClickTab");
				EventDelegate.Parameter[] paramers = clickEvent.parameters;
				paramers[0].value = i + 1;
				tabInfo.eventDelegate = clickEvent;
				tabButtons.Add (tabInfo);
			}
			CreateTab ();
			// Clicking the first tab makes the stone context start in State 1.
			tabButtons [0].tabButton.OnClick ();
		}
		Debug.Log("itemType:" + pageGetInfoContext.ItemType);
	}

	/// <summary>
	/// Stores the request for the next bring-in. OnPreBringIn calls Init(), which reads these
	/// values, so this must be called first. The default itemType of -1 builds no panel.
	/// </summary>
	public void Init (string cid, string id, int itemType = -1, bool isOnlyShow = false)
	{
		pageGetInfoContext.ItemType = itemType;
		this.cid = cid;
		this.id = id;
		IsOnlyShow = isOnlyShow;
	}

	public override void OnClickBack ()
	{
		base.OnClickBack ();
		MonoSingleton<MainPageMgr>.instance.BringPageGetInfo (false);
	}

	public void OnClickTab(int index)
	{
		// The cast assumes the type 3 stone context, which is the only one that creates tabs.
		BaseStoneContext context = (BaseStoneContext)(this.context);
		context.State = index;
		Debug.Log ("OnClickTab:" + index);
	}

	void PageGetInfoRefresh ()
	{
		// Does nothing when no skin scroll view is assigned.
		if (skinScroll == null)
			return;
		skinScroll.ResetPosition ();
	}

	/// <summary>
	/// Sends request "2066" with the skin cid and the current hero's id. The hero id comes from the
	/// stone context's HeroData.
	/// </summary>
	public void OnClickUpSkin (HeroSkinItem hsi)
	{
		Dictionary<string, object> postData = new Dictionary<string, object> ();
		postData.Add ("cid", hsi.CID);
		postData.Add("rid", (this.context as BaseStoneContext).HeroData.ID);
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("2066", postData, true);
	}
	
	/// <summary>
	/// Opens the info flow for the skin's CID with an empty id, passing true as the third argument.
	/// </summary>
	public void OnClickGetSkin (HeroSkinItem hsi)
	{
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo (hsi.CID, string.Empty, true);
	}

	/// <summary>
	/// Changes only the displayed model name, taken from the skin table's model column. Nothing is
	/// sent to the server.
	/// </summary>
	public void OnClickPreviewSkin (HeroSkinItem hsi)
	{
		if (context == null)
			return;
		(this.context as BaseStoneContext).HeroData.HeroModelName = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName (hsi.CID + string.Empty, HeroSkinKey.model + string.Empty);
	}

	/// <summary>
	/// Handles the "UseHeroSkin" event by setting the model name for hid and refreshing the skin
	/// list. It returns early while no context exists.
	/// </summary>
	void UseHeroSkin (string hid, bool resetPosition)
	{
		if (context == null)
			return;
		(context as BaseStoneContext).HeroData.HeroModelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel (hid, true);
		(context as BaseStoneContext).HeroData.SkinData.RefreshSkins (hid, true);
	}
}
/// <summary>
/// Refresh sets State to 1 when the stamina reward can be claimed and 2 otherwise. OnClickGetReward
/// sends request "2051" with isGet = 1.
/// </summary>
public class PageGetPowerContext : EZData.Context
{
	private readonly EZData.Property<int>	_privateStateProperty	= new EZData.Property<int>();
	private readonly EZData.Property<string>	_privateRemainTimeProperty	= new EZData.Property<string>();
	private readonly EZData.Property<bool>	_privateShowNextTimeProperty	= new EZData.Property<bool>();
	private readonly EZData.Property<bool>	_privateBuyStateProperty	= new EZData.Property<bool>();
	private readonly EZData.Property<string>	_privateBuyTipProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateCostGoldProperty	= new EZData.Property<string>();
	public	    EZData.Property<int>	StateProperty	{ get { return _privateStateProperty; } }
	public		int	State	
	{
		get
		{
			return StateProperty.GetValue();
		}
		set
		{
			StateProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	RemainTimeProperty	{ get { return _privateRemainTimeProperty; } }
	public		string	RemainTime	
	{
		get
		{
			return RemainTimeProperty.GetValue();
		}
		set
		{
			RemainTimeProperty.SetValue(value);
		}
	}

	public	    EZData.Property<bool>	ShowNextTimeProperty	{ get { return _privateShowNextTimeProperty; } }
	public		bool	ShowNextTime	
	{
		get
		{
			return ShowNextTimeProperty.GetValue();
		}
		set
		{
			ShowNextTimeProperty.SetValue(value);
		}
	}

	public	    EZData.Property<bool>	BuyStateProperty	{ get { return _privateBuyStateProperty; } }
	public		bool	BuyState	
	{
		get
		{
			return BuyStateProperty.GetValue();
		}
		set
		{
			BuyStateProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	BuyTipProperty	{ get { return _privateBuyTipProperty; } }
	public		string	BuyTip	
	{
		get
		{
			return BuyTipProperty.GetValue();
		}
		set
		{
			BuyTipProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	CostGoldProperty	{ get { return _privateCostGoldProperty; } }
	public		string	CostGold	
	{
		get
		{
			return CostGoldProperty.GetValue();
		}
		set
		{
			CostGoldProperty.SetValue(value);
		}
	}

	public void OnClickGetReward ()
	{
		Dictionary<string, object> postData = new Dictionary<string, object> ();
		postData.Add ("isGet", 1);
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("2051", postData, true);
	}

	/// <summary>
	/// When IAP "15" has type "5" and is already active, a tip is shown and nothing is bought. For
	/// every other case the purchase is started.
	/// </summary>
	public void OnClickBuyPower ()
	{
		string iapType = DataSingleton<IAPMgr>.instance._GetValueByPropertyName ("15", IAPKey.type.ToString ());
		if (iapType == "5")
		{
			bool suc = DataSingleton<UserIAPMgr>.instance.IsIAPActive("15");
			if(suc)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经购买过了"));
				return;
			}
		}
		MonoSingleton<IAPFactory>.instance.Purchase("15");
	}
}
/// <summary>
/// Unlike the other pages, this one makes its own context in OnAwake instead of using MainPageMgr's
/// shared one.
/// </summary>
public class PageGetPower : ChildTweenPage 
{
	private PageGetPowerContext context;
	public FloatText ft;

	public override void OnAwake ()
	{
		context = new PageGetPowerContext ();

		itemData.SetContext (context);
		Messenger.AddListener ("GetPowerData", GetPowerData);
		Messenger.AddListener ("UpdatedailyReward", UpdatedailyReward);
	}

	void OnDestroy ()
	{
		Messenger.RemoveListener ("GetPowerData", GetPowerData);
		Messenger.RemoveListener ("UpdatedailyReward", UpdatedailyReward);
	}

	void UpdatedailyReward ()
	{
		// Recomputed on the "UpdatedailyReward" event from the user's IAP records. On bring-in it
		// comes from OneBuyPowerState instead.
		context.BuyState = NobuyEquip ("15");
	}

	/// <summary>
	/// Returns true when no user IAP record has a cid equal to ids, and also when there are no
	/// records. A record missing the cid key throws KeyNotFoundException.
	/// </summary>
	bool NobuyEquip (string ids)
	{
		bool NolocalIDs = true;
		foreach (KeyValuePair<string, Dictionary<string, string>> kv in DataSingleton<UserIAPMgr>.instance.IdDataDic)
		{
			if (kv.Value [UserIAPKey.cid.ToString ()] == ids)
			{
				NolocalIDs = false;
			}
		}
		return NolocalIDs;
	}

	public override void OnPreBringIn ()
	{
		base.OnPreBringIn ();
		GetPowerData ();

		context.BuyState = DataSingleton<ActivityRewardMgr>.instance.OneBuyPowerState == "1";
	}

	void GetPowerData ()
	{
		context.BuyTip = DataSingleton<LocalizationMgr>.instance.GetValue ("tl_1rmb");
		Refresh ();
	}

	/// <summary>
	/// Refreshes every frame while the page is shown, so the countdown text stays current.
	/// </summary>
	void Update ()
	{
		if (!isShow)
			return;
		Refresh ();
	}

	void Refresh ()
	{
		// A one-shot flag: clearing it right after the tip makes the tip appear only once per
		// claim.
		if (DataSingleton<GetPowerMgr>.instance.getPower)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip (DataSingleton<LocalizationMgr>.instance.GetValue ("领取成功，获得体力：60"));
			DataSingleton<GetPowerMgr>.instance.getPower = false;
		}

		// Converts the Unix epoch to local time and adds millisecond times to it. The TotalDays
		// values below count days from the epoch's local date, so their ceilings act as day
		// numbers.
		DateTime timeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));

		DateTime curDataTime = timeStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
		DateTime lastDataTime = timeStart.AddMilliseconds(DataSingleton<GetPowerMgr>.instance.lastGetTime);

		TimeSpan curTime = curDataTime - timeStart.Date;
		TimeSpan lastTime = timeStart.AddMilliseconds(DataSingleton<GetPowerMgr>.instance.lastGetTime) - timeStart.Date;

		context.State = 2;
		context.ShowNextTime = true;
		// Takes the second '&'-separated part of IAP "15"'s dailyReward, so "a&b" gives "b". A
		// value without '&' throws.
		context.CostGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName ("15", IAPKey.dailyReward).Split ('&') [1];

		// On a different day, any of the windows 12–14, 17–19 and 21–22 local time allows a claim.
		// On the same day, the last claim must be earlier than the window's start. For example, at
		// 13:30 a claim made at 10:00 allows State 1, but one made at 12:30 keeps State 2.
		if (Mathf.Ceil ((float)curTime.TotalDays) - Mathf.Ceil ((float)lastTime.TotalDays) >= 1)
		{
			if ((curDataTime.Hour >= 12 && curDataTime.Hour < 14) || (curDataTime.Hour >= 17 && curDataTime.Hour < 19) || (curDataTime.Hour >= 21 && curDataTime.Hour < 22))
			{
				context.State = 1;
			}

		}
		else
		{
			if ((curDataTime.Hour >= 12 && curDataTime.Hour < 14 && lastDataTime.Hour < 12) || 
				(curDataTime.Hour >= 17 && curDataTime.Hour < 19 && lastDataTime.Hour < 17) || 
				(curDataTime.Hour >= 21 && curDataTime.Hour < 22 && lastDataTime.Hour < 21))
			{
				context.State = 1;
			}
		}

		if (context.State == 1)
		{
			context.ShowNextTime = false;
		}
		else
		{
			// Picks the start of the next window: before 12 gives 12:00, before 17 gives 17:00,
			// before 21 gives 21:00, and otherwise 12:00 the next day. For example, at 19:30 the
			// text is "01:30:00". The gap is always under a day, so Hours is enough.
			DateTime nextTime = (DateTime.MinValue);
			if (curDataTime.Hour < 12)
			{
				nextTime = new DateTime (curDataTime.Year, curDataTime.Month, curDataTime.Day, 12, 0, 0);
			}
			else if (curDataTime.Hour < 17)
			{
				nextTime = new DateTime (curDataTime.Year, curDataTime.Month, curDataTime.Day, 17, 0, 0);
			}
			else if (curDataTime.Hour < 21)
			{
				nextTime = new DateTime (curDataTime.Year, curDataTime.Month, curDataTime.Day, 21, 0, 0);
			}
			else
			{
				DateTime next = curDataTime.AddDays (1);
				nextTime = new DateTime (next.Year, next.Month, next.Day, 12, 0, 0);
			}
			TimeSpan timeRemain = nextTime - curDataTime;
			context.RemainTime = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeRemain.Hours, timeRemain.Minutes, timeRemain.Seconds);

		}

		// The red point is shown exactly when the reward can be claimed.
		DataSingleton<UserPayActivityMgr>.instance.SetRedPoint ("type_getPower", context.State == 1);
	}
}
/// <summary>
/// Holds the red bag activity texts and a list of entries. ClosePlane closes the page through
/// MainPageMgr.
/// </summary>
public class GetRedBagContext : EZData.Context 
{
	private readonly EZData.Property<string>	_privateActivityInforProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateDayInforProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateDayNumberProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateDistanceDayProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateDiamousNumberProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateUpdateTimeProperty	= new EZData.Property<string>();
	private readonly EZData.Property<bool>	_privateShowBtnProperty	= new EZData.Property<bool>();
	private readonly EZData.Property<string>	_privateBtnNameProperty	= new EZData.Property<string>();
	private readonly EZData.Collection<RedBagInfor>		_privateRedBagList				= new EZData.Collection<RedBagInfor>(false);
	public	    EZData.Property<string>	ActivityInforProperty	{ get { return _privateActivityInforProperty; } }
	public		string	ActivityInfor	
	{
		get
		{
			return ActivityInforProperty.GetValue();
		}
		set
		{
			ActivityInforProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	DayInforProperty	{ get { return _privateDayInforProperty; } }
	public		string	DayInfor	
	{
		get
		{
			return DayInforProperty.GetValue();
		}
		set
		{
			DayInforProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	DayNumberProperty	{ get { return _privateDayNumberProperty; } }
	public		string	DayNumber	
	{
		get
		{
			return DayNumberProperty.GetValue();
		}
		set
		{
			DayNumberProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	DistanceDayProperty	{ get { return _privateDistanceDayProperty; } }
	public		string	DistanceDay	
	{
		get
		{
			return DistanceDayProperty.GetValue();
		}
		set
		{
			DistanceDayProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	DiamousNumberProperty	{ get { return _privateDiamousNumberProperty; } }
	public		string	DiamousNumber	
	{
		get
		{
			return DiamousNumberProperty.GetValue();
		}
		set
		{
			DiamousNumberProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	UpdateTimeProperty	{ get { return _privateUpdateTimeProperty; } }
	public		string	UpdateTime	
	{
		get
		{
			return UpdateTimeProperty.GetValue();
		}
		set
		{
			UpdateTimeProperty.SetValue(value);
		}
	}

	public	    EZData.Property<bool>	ShowBtnProperty	{ get { return _privateShowBtnProperty; } }
	public		bool	ShowBtn	
	{
		get
		{
			return ShowBtnProperty.GetValue();
		}
		set
		{
			ShowBtnProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	BtnNameProperty	{ get { return _privateBtnNameProperty; } }
	public		string	BtnName	
	{
		get
		{
			return BtnNameProperty.GetValue();
		}
		set
		{
			BtnNameProperty.SetValue(value);
		}
	}

	public EZData.Collection<RedBagInfor>	RedBagList			{ get { return _privateRedBagList; } }
	public void ClosePlane ()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageGetRedBag (false);
	}


	public void OnClickGetReward ()
	{
		// Sends request "8910" only when RedBagDay is "8" and RedBagState is "0". Otherwise the
		// click does nothing.
		if (DataSingleton<ActivityRewardMgr>.instance.RedBagDay == "8" && DataSingleton<ActivityRewardMgr>.instance.RedBagState == "0")
		{
			Dictionary<string, object> postData = new Dictionary<string, object> ();
			postData.Add ("isGet", 1);
			MonoSingleton<HttpRequestControl>.instance.SendRequest ("8910", postData, true);
		}
	}
}
/// <summary>
/// One red bag entry, with a diamond amount and a status tip, kept in GetRedBagContext.RedBagList.
/// </summary>
public class RedBagInfor : EZData.Context 
{
	private readonly EZData.Property<string>	_privateDiamousNumberProperty	= new EZData.Property<string>();
	private readonly EZData.Property<string>	_privateStateTipProperty	= new EZData.Property<string>();
	public	    EZData.Property<string>	DiamousNumberProperty	{ get { return _privateDiamousNumberProperty; } }
	public		string	DiamousNumber	
	{
		get
		{
			return DiamousNumberProperty.GetValue();
		}
		set
		{
			DiamousNumberProperty.SetValue(value);
		}
	}

	public	    EZData.Property<string>	StateTipProperty	{ get { return _privateStateTipProperty; } }
	public		string	StateTip	
	{
		get
		{
			return StateTipProperty.GetValue();
		}
		set
		{
			StateTipProperty.SetValue(value);
		}
	}
}
