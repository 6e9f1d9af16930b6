/*
 * Lists the player's equipment for one purpose, chosen by equipType and pos, and binds it to a
 * reusable scroll list. Bringing the page in restarts the DelayRefreshEquipList coroutine. The
 * coroutine hides all items, filters the user equipment rows, sorts them with EquipListCompare and
 * fills item contexts through SetEquipScrollItem and SetAttriData, spreading work over frames. It
 * then attaches a tutorial button. OnClickEquip acts on the chosen row: for equipType 0 it changes
 * gear locally, sends a request and closes only when "OnEquipSuccess" arrives; other types hand
 * the equipment off and close at once.
 */
using System.Collections;
using System.Collections.Generic;
using EZData;
using System.Linq;
using UnityEngine;
using System;

/// <summary>
/// Bound context for the list. Item contexts are kept across refreshes and hidden with IsShow
/// rather than removed.
/// </summary>
public class PageShowEquipListContext : EquipCtx
{
	private readonly EZData.Collection<EquipScrollItemCtx> _privateEquipList = new EZData.Collection<EquipScrollItemCtx>(false);
	
	public EZData.Collection<EquipScrollItemCtx> EquipList
	{
		get
		{
			return _privateEquipList;
		}
	}
	
	private readonly EZData.Property<bool> _privateHaveEquipProperty = new EZData.Property<bool>();
	
	public EZData.Property<bool> HaveEquipProperty
	{
		get
		{
			return _privateHaveEquipProperty;
		}
	}
	
	/// <summary>
	/// Accessor over HaveEquipProperty. It is set on each refresh to whether any row passed the
	/// filter.
	/// </summary>
	public bool HaveEquip
	{
		get
		{
			return HaveEquipProperty.GetValue();
		}
		set
		{
			HaveEquipProperty.SetValue(value);
		}
	}
}

public class PageShowEquipList : TweenPage {

	public PageShowEquipListContext Context;
	public UIScrollView equipScrollView;

	public int equipType;						// 0:英雄装备；1:魂匣装备；2:背包装备

	/// <summary>
	/// Used only when equipType is neither 0 nor 1. pos 0 accepts any component except "1" and "7".
	/// pos n above 0 accepts only component n+1, so pos 2 means component "3".
	/// </summary>
	public int pos;

	/// <summary>
	/// When "1", button state also depends on whether the current hero's star level meets the wear
	/// requirement for the equipment's color.
	/// </summary>
	public string IsHero = string.Empty;
	
	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageShowEquipList = this;
		Context = MonoSingleton<MainPageMgr>.instance.Context.pageShowEquipListCtx;
		
		Messenger.AddListener("OnEquipSuccess", OnEquipSuccess);

	}

	void OnDestroy()
	{
		Messenger.RemoveListener("OnEquipSuccess", OnEquipSuccess);
	}
	
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		RefreshEquipList();
	}

	/// <summary>
	/// 添加锻造装备引导按钮
	/// </summary>
	void AddTeachGUIButton(){
		// Runs only while the tutorial's last step id contains "blacksmith_". It tags the
		// "btn_equip" binding of the template's first child, so the list must already be filled.
		if(MonoSingleton<TeachManager>.instance.lastStepId.Contains("blacksmith_")){
			Transform goTransform = equipScrollView.gameObject.GetComponentInChildren<NguiListItemTemplate>().transform;
			if(goTransform.childCount > 0){
				Transform goChild = goTransform.GetChild(0);
				NguiOnClickBinding[] ncbs = goChild.GetComponentsInChildren<NguiOnClickBinding>();
				for (int i = 0; i < ncbs.Length; i++) {
					if(ncbs[i].name == "btn_equip")
					{
						TeachGUIButton tb = ncbs[i].gameObject.AddComponent<TeachGUIButton>();
						tb.buttonID = "xzzb";
						break;
					}
				}
				
				
				
			}
		}
	}
	
	protected override void OnPreBringOut()
	{
		base.OnPreBringOut();
		// Stops an unfinished fill so it does not keep writing to the list after the page leaves.
		StopCoroutine("DelayRefreshEquipList");
	}

	public void RefreshEquipList()
	{
		// The coroutine is started by name so it can be stopped by name; this restarts any refresh
		// already in progress.
		StopCoroutine("DelayRefreshEquipList");
		StartCoroutine("DelayRefreshEquipList");
	}

	IEnumerator DelayRefreshEquipList ()
	{

		equipScrollView.ResetPosition();

		// Every existing item is hidden first. SetEquipScrollItem shows again only the ones
		// reused, so leftovers from a longer previous list stay hidden.
		for (int i = 0; i < Context.EquipList.Count; i++)
		{
			EquipScrollItemCtx esic = Context.EquipList.GetItem(i);
			esic.IsShow = false;
		}

		List<Dictionary<string, string>> valList = new List<Dictionary<string, string>>();
		valList.AddRange(DataSingleton<UserEquipMgr>.instance.IdDataDic.Values);

		List<Dictionary<string, string>> equipList = new List<Dictionary<string, string>>();
		// Mode 0 keeps rows whose component matches the selected box type and whose profNeed is
		// the hero's career or "0". It drops rows already worn by that hero (rid equal to hid).
		if(equipType == 0){
			string type = MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx.type;
			string hid = MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx.hid;
			string hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid+string.Empty);
			string heroCarrer = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.career + string.Empty);
			IEnumerable<Dictionary<string, string>> valListByType = valList.Where(a => {
				return DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty],EquipKey.component + string.Empty) == type 
					&& (DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty],EquipKey.profNeed + string.Empty) == heroCarrer
						|| DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty],EquipKey.profNeed + string.Empty) == "0") && a[UserEquipKey.rid+string.Empty] != hid;
			});
			equipList.AddRange(valListByType);
			
		} else if(equipType == 1){
			// Mode 1 keeps component "1" with color 3 or more.
			IEnumerable<Dictionary<string, string>> valListByType = valList.Where(a => {
				return DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty], EquipKey.component + string.Empty) == "1" && !(int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty],EquipKey.color.ToString())) < 3);
			});
			
			equipList.AddRange(valListByType);
		}else {
			// Grouping is ((not "1" and not "7" and pos 0) or (component pos+1 and pos not 0)),
			// and then color 3 or more.
			IEnumerable<Dictionary<string, string>> valListByType = valList.Where(a => {
				return 
					(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty], EquipKey.component + string.Empty) != "1" 
						&& DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty], EquipKey.component + string.Empty) != "7" && pos == 0 
							|| DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty], EquipKey.component + string.Empty) == (pos+1).ToString() && pos != 0) 
						&& !(int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(a[UserEquipKey.cid+string.Empty],EquipKey.color.ToString())) < 3);
			});  
			equipList.AddRange(valListByType);
		}
		Context.HaveEquip = equipList.Count != 0;


		if(equipList != null && equipList.Count >= 1)
		{
			// The comparer calls int.Parse on table values, so a non-numeric color, star or cid
			// throws during the sort.
			equipList.Sort((t1, t2) => { return EquipListCompare(t1,t2); });
		}
		// With no current box, boxEid stays empty and the baseline may be null; SetEquipScrollItem
		// replaces a null baseline with an empty one.
		string boxEid = string.Empty;
		if(MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx != null){
			boxEid = MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx.eid;
		}
		Dictionary<string, string> boxEquipValue = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(boxEid);
		int count = 0;
		foreach (Dictionary<string, string> userEquipValue in equipList)
		{
			EquipScrollItemCtx ec = null;
			// Contexts are reused by index and only appended when the list grows.
			if(Context.EquipList.Count > count)
			{
				ec = Context.EquipList.GetItem(count);
			}
			else
			{
				ec = new EquipScrollItemCtx();
				Context.EquipList.Add(ec);
			}

			SetEquipScrollItem(ec, userEquipValue, boxEquipValue, equipType);
			// count is checked before it is incremented. Rows 0–5 are filled in the first frame,
			// and every later row waits one frame, so 10 rows take about five extra frames.
			if (count > 5)
			{
				yield return 1;
			}
			count++;
		}

		// One more frame passes before the tutorial hook looks up the template's children.
		yield return null;

		AddTeachGUIButton();

	}


	void SetEquipScrollItem(EquipScrollItemCtx ec, Dictionary<string, string> userEquipValue, Dictionary<string, string> boxEquipValue, int equipType){
		ec.IsShow = true;

		string curEid = userEquipValue[UserEquipKey.id + string.Empty];
		Dictionary<string, string> equipValue = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(curEid);

		// An empty baseline makes SetAttriData treat every attribute of the box equipment as "0".
		if(boxEquipValue == null){
			boxEquipValue = new Dictionary<string, string>();
		}
		
		ec.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(curEid);
		ec.eid = curEid;
		ec.ecid = userEquipValue[UserEquipKey.cid+string.Empty];
		ec.hid = userEquipValue[UserEquipKey.rid+string.Empty];

		// A non-empty hero cid means another hero wears the item. Its name is shown and the item
		// gets the "take" state below.
		string hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ec.hid, UserRolesKey.cid+string.Empty);
		if(!string.IsNullOrEmpty(hcid)){
			ec.HeroName = Tools.TargetColorText(Constant.newOrange3, DataSingleton<LocalizationMgr>.instance.GetValue("{0}已装备", DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.name + string.Empty)));
		}
		else {
			ec.HeroName = string.Empty;
		}
		
		

		// set btnName
		if(IsHero == "1")
		{
			{
				// Hero mode: an item whose wearNeedStar exceeds the hero's star level gets
				// NoReachStar and LimiteStar. For example, hero star 3 against a need of 4 shows
				// "4". BtnName is left unchanged for such an item.
				string currentHeroId = MainPageMgr.instance.Context.pageHeroCtx.CurHeroId;

				Debuger.Log("currentHeroId : " + currentHeroId);


				int heroStarNum = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(currentHeroId, UserRolesKey.starlv));
				
				string equipColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ec.ecid, EquipKey.color);
				int limiteStar = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(equipColor, EquipConsumeKey.wearNeedStar));
				bool isCanEquip = heroStarNum >= limiteStar;
				if(isCanEquip){
					if(!string.IsNullOrEmpty(hcid)){
						ec.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("抢来穿");
						ec.IsBeEquipt = true;
						ec.CanEquip = false;
					}else{
						ec.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("装备");
						ec.CanEquip = true;
						ec.IsBeEquipt = false;
					}
					ec.NoReachStar = false;
				}else{
					ec.LimiteStar = limiteStar.ToString();
					ec.NoReachStar = true;
					ec.IsBeEquipt = false;
					ec.CanEquip = false;
				}

			} 
		}else{
			// Outside hero mode there is no star check. Only whether the item is worn decides the
			// flags.
			if(!string.IsNullOrEmpty(hcid)){
				ec.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("抢来穿");
				ec.IsBeEquipt = true;
				ec.CanEquip = false;
			}else{
				ec.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("装备");
				ec.CanEquip = true;
				ec.IsBeEquipt = false;
			}
			ec.NoReachStar = false;
		}

		// For equipType 1 and other non-zero types, only the label is overridden. The flags set
		// above still apply.
		if(equipType == 1){
			ec.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("铸魂");
		} else if (equipType != 0){
			ec.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("附魔");
		}


		//显示装备名字
		ec.IconName = equipValue[EquipKey.icon+string.Empty];
		ec.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(curEid);
		ec.Level = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(ec.eid, false);
		ec.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(curEid);
		// Only an exact "Lv30" is shown as MAX.
		if(ec.Level == "Lv30"){
			ec.Level = "MAX";
		}

		//显示装备属性
		Dictionary<string, string> curItem = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(ec.eid, false, true);
		// SetEquipAttrs fills both attribute collections first, and SetAttriData then marks each
		// attribute against the baseline.
		DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(ec.ecid, curItem, ec.EquipAttriCollection, ec.RateAttriCollection);
		SetAttriData(ec.EquipAttriCollection, equipValue, boxEquipValue, equipType);
		SetAttriData(ec.RateAttriCollection, equipValue, boxEquipValue, equipType);
	}


	
	/// <summary>
	/// Only mode 0 compares with the equipment in the selected box. For an attribute of 120 against
	/// 100, IsHigher is set; 80 against 100 sets IsLower; a tie clears both flags. Other modes
	/// always clear both flags. A missing baseline key counts as "0".
	/// </summary>
	void SetAttriData(EZData.Collection<EquipAttriCtx> collection, Dictionary<string, string> equipValue, Dictionary<string, string> boxEquipValue, int equipType){
		for (int attriIndex = 0; attriIndex < collection.Count; attriIndex++)
		{
			EquipAttriCtx eac = collection.GetItem(attriIndex);
			string baseValue2 = equipValue[eac.attri];
			string boxValue;
			if(!boxEquipValue.ContainsKey(eac.attri)){
				boxValue = "0";
			} else {
				boxValue = boxEquipValue[eac.attri];
			}
			if(equipType != 0){
				eac.IsHigher = false;
				eac.IsLower = false;
			}else{
				float rate = (float.Parse(baseValue2) - float.Parse(boxValue));
				if(rate > 0){
					eac.IsHigher = true;
					eac.IsLower = false;
				}else if(rate < 0){
					eac.IsHigher = false;
					eac.IsLower = true;
				}else{
					eac.IsHigher = false;
					eac.IsLower = false;
				}

			}
		}
	}
	
	/// <summary>
	/// A negative result puts t1 first. Cids 119999, 119998 and 119997 sort last, in that order.
	/// Next, when a current hero is set, rows the hero can wear come before rows above its star
	/// level. Then rows whose rid is "0" come first. Ties fall to higher color, higher level,
	/// higher base attribute total and finally lower cid.
	/// </summary>
	public int EquipListCompare(Dictionary<string, string> t1, Dictionary<string, string> t2)
	{

		string r1 = t1[UserEquipKey.rid+string.Empty];
		string r2 = t2[UserEquipKey.rid+string.Empty];
		string c1 = t1[UserEquipKey.id+string.Empty];
		string c2 = t2[UserEquipKey.id+string.Empty];
		string d1 = t1[UserEquipKey.cid+string.Empty];
		string d2 = t2[UserEquipKey.cid+string.Empty];



		int color1 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(d1, EquipKey.color + string.Empty));
		int color2 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(d2, EquipKey.color + string.Empty));
		
		int level1 = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(c1);
		int level2 = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(c2);
		
		int baseAttrTotal1 = GetEquipBaseAttriTotal(c1, d1);
		int baseAttrTotal2 = GetEquipBaseAttriTotal(c2, d2);
		
		if(d1 != "119997" && d2 == "119997"){
			return -1;
		} else if(d1 == "119997" && d2 != "119997"){
			return 1;
		}
		
		if(d1 != "119998" && d2 == "119998"){
			return -1;
		} else if(d1 == "119998" && d2 != "119998"){
			return 1;
		}

		if(d1 != "119999" && d2 == "119999"){
			return -1;
		} else if(d1 == "119999" && d2 != "119999"){
			return 1;
		}

		// Applies only when exactly one side is wearable. For example, hero star 4 with needs of 3
		// and 5 puts t1 first; when both or neither are wearable, the later rules decide.
		if(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId != null){
			Debuger.Log("pageshow ----------------------------- MainPageMgr.instance.Context.pageHeroCtx.CurHeroId : " + MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
			int heroStarNum = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId, UserRolesKey.starlv));
			int limiteStar1 = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color1.ToString(), EquipConsumeKey.wearNeedStar));
			int limiteStar2 = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color2.ToString(), EquipConsumeKey.wearNeedStar));
			if(heroStarNum >= limiteStar1 && heroStarNum < limiteStar2){
				return -1;
			} else if(heroStarNum < limiteStar1 && heroStarNum >= limiteStar2){
				return 1;
			}
		}

		if(r1 != "0" && r2 == "0"){
			return 1;
		} else if (r1 == "0" && r2 != "0"){
			return -1;
		}

		if(color1 > color2)
		{
			return -1;
		}
		else if(color1 < color2)
		{
			return 1;
		}
		else
		{
			if (level1 > level2)
			{
				return -1;
			}
			else if (level1 < level2)
			{
				return 1;
			}
			else{
				if(baseAttrTotal1 > baseAttrTotal2)
				{
					return -1;
				}
				else if(baseAttrTotal1 < baseAttrTotal2)
				{
					return 1;
				}
				else
				{
					if(int.Parse(d1) < int.Parse(d2))
					{
						return -1;
					}
					else if(int.Parse(d1) > int.Parse(d2))
					{
						return 1; 
					}
					else
					{
						return 0;
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Sums the integer values of the '&amp;'-separated show-property keys found in the equipment's
	/// risen config, skipping absent keys. With "atk&amp;def", atk 50 and def 30, the total is 80.
	/// </summary>
	int GetEquipBaseAttriTotal(string eid, string ecid){
		Dictionary<string, string> value = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(eid, false, true);
		string showProperty = DataSingleton<EquipMgr>.instance.GetShowProperty(ecid);
		string[] showProperties = showProperty.Split('&');
		int result = 0;
		foreach (string key in showProperties)
		{
			if(value.ContainsKey(key))
			{
				result += int.Parse(value[key]);
			}
		}
		return result;
	}


	/// <summary>
	/// Mode 0 with an item worn by the current hero unloads it locally and sends op "0". Otherwise
	/// it equips it into the box type and sends op "1". Both are skipped when there is no current
	/// hero or the id is "0". The page then waits for OnEquipSuccess to close.
	/// </summary>
	public void OnClickEquip(EquipScrollItemCtx esic){
		if(equipType == 0){
			string currentHeroId = MainPageMgr.instance.Context.pageHeroCtx.CurHeroId;
			string type = MonoSingleton<MainPageMgr>.instance.Context.pageEquipCtx.currentBoxCtx.type;
			string hid = esic.hid;
			string eid = esic.eid;
			if(hid == currentHeroId){
				if(!string.IsNullOrEmpty(currentHeroId) && currentHeroId != "0"){
					DataSingleton<UserRolesMgr>.instance.UnLoadEquipment(eid);
					RequestEquip(currentHeroId, eid, false);
				}
			} else {
				if(!string.IsNullOrEmpty(currentHeroId) && currentHeroId != "0"){
					DataSingleton<UserRolesMgr>.instance.Equip(currentHeroId, eid, type);
					RequestEquip(currentHeroId, eid, true);
				}
			}
		} else if (equipType == 1){
			Messenger<string>.Broadcast("PutSoulEquip", esic.eid);
			MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(false);
		} else {
			if(MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith != null)
				MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshSuitPage(esic.eid);
			MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(false);
		}
	}
	
	/// <summary>
	/// Linear search by reference equality; returns -1 when the item is absent.
	/// </summary>
	int GetItemIndex(EquipScrollItemCtx bic, EZData.Collection<EquipScrollItemCtx> collection)
	{
		for (int i = 0; i < collection.Count; i++)
		{
			if(collection.GetItem(i) == bic)
			{
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// op is "1" to equip and "0" to unload. rid is the hero and eid the equipment.
	/// </summary>
	void RequestEquip(string hid, string eid, bool isUpOrDown){
		//请求服务器，封装数据
		Dictionary<string, object> param = new Dictionary<string, object>();

		param.Add("rid", hid);
		param.Add("eid", eid);
		param.Add("op", isUpOrDown ? "1" : "0");
		 
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2025", param, true);
	}

	
	void OnEquipSuccess()
	{
		// Without a hero page, nothing is refreshed and this list stays open.
		if(MonoSingleton<MainPageMgr>.instance.Context.pageHero == null) return;
		string curHeroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
		MonoSingleton<MainPageMgr>.instance.Context.pageHero.RefreshHeroInfo(curHeroId);
		MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(false);
	}
}
