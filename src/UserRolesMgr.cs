/*
 * Keeps the player's owned hero rows, each a column-name-to-string-value dictionary held by the
 * inherited row table, and answers questions about them: which heroes are owned, their quality,
 * star level, skins, skills, level and team slots. Many lookups work on the hero cid text: a
 * leading "10", a three-character role id at index 2, and a final quality digit, which the code
 * reads with Substring(2,3) and the last character. Team and equipment methods change position
 * columns in the cached rows in place, and SaveTeam or SaveDataWithEquip later sends those rows to
 * the server. Methods with an isPvp flag, and a few fallbacks, read PvpUserRolesMgr's rows
 * instead, so opponent heroes can be queried the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using MiniJSON;
using UnityEngine;

/// <summary>
/// UserRoles表格数据 仅仅是缓存了一份原始数据
/// </summary>
public class UserRolesMgr : DataSingleton<UserRolesMgr>{
	/// <summary>
	/// Shared result buffer for GetAllHeroIds: each call clears and refills it, so every caller
	/// gets the same list instance back.
	/// </summary>
	public List<string> RolesList = new List<string>();
	public Dictionary<string,string> OldAttrData = new Dictionary<string, string>();
	/// <summary>
	/// Shared result buffer for GetAllHeroStarLv, cleared and refilled on each call.
	/// </summary>
	public List<int> HeroStar = new List<int>();

	/// <summary>
	/// Runs base initialization first, then sends request "2001".
	/// </summary>
	public override void InitData()
	{
		base.InitData();

		HttpRequestControl.instance.SendRequest("2001", null, true);
	}
	
	/// <summary>
	/// Returns the distinct hero ids of owned heroes first, with each owned cid mapped to RoleMgr's
	/// heroId column, then every other heroId found in RoleMgr's table; Contains keeps each id
	/// once.
	/// </summary>
	public List<string> GetAllHeroIds()
	{
		RolesList.Clear();
		foreach (KeyValuePair<string, Dictionary<string, string>> keyValueOne in IdDataDic)
		{
			string cids = RoleMgr.instance._GetValueByPropertyName(keyValueOne.Value[UserRolesKey.cid.ToString()], RoleKey.heroId);
			if (!RolesList.Contains(cids))
			{
				RolesList.Add(cids);
			}
		}
		
		foreach (KeyValuePair<string, Dictionary<string, string>> keyValueOne in RoleMgr.instance.IdDataDic)
		{
			if (!RolesList.Contains(keyValueOne.Value[RoleKey.heroId.ToString()]))
			{
				RolesList.Add(keyValueOne.Value[RoleKey.heroId.ToString()]);
			}
		}
		return RolesList;
	}
	/// <summary>
	/// Adds one star level per owned row, in dictionary enumeration order, with no dedup; int.Parse
	/// throws if a starlv value is not numeric.
	/// </summary>
	public List<int> GetAllHeroStarLv()
	{
		HeroStar.Clear();
		foreach (KeyValuePair<string, Dictionary<string, string>> keyValueOne in IdDataDic)
		{
			HeroStar.Add(int.Parse(keyValueOne.Value[UserRolesKey.starlv.ToString()]));
		}
		return HeroStar;
	}
	public string _GetValueByPropertyName(string id, string propertyName, bool isPvp)
	{
		if (!isPvp)
		{ 
			return _GetValueByPropertyName(id, propertyName);
		}
		return PvpUserRolesMgr.instance._GetValueByPropertyName(id, propertyName);
	}
	/// <summary>
	/// Maps each owned cid to its heroId through RoleMgr and returns the cid of the last matching
	/// row in enumeration order, or an empty string when none match.
	/// </summary>
	public string GetCidByRoleID(string RoleID)
	{
		string Cid = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
	    {
	       string CidOne = keyValue.Value[UserRolesKey.cid.ToString()];
		    string CurRoleId = RoleMgr.instance._GetValueByPropertyName(CidOne, RoleKey.heroId.ToString());
		    // The empty check stops an empty RoleID from matching rows whose heroId lookup
		    // returned empty.
		    if (RoleID == CurRoleId && !string.IsNullOrEmpty(CurRoleId))
		    {
			    Cid = CidOne;
		    }
	    }	
		return Cid;
	}
	/// <summary>
	/// 根据def获得hcid
	/// </summary>
	/// <param name="def"></param>
	/// <returns></returns>
	public string GetHeroIdByDef(string def)
	{
		string hcid = string.Empty;
		foreach (KeyValuePair<string, Dictionary<string, string>> keyvalueone in IdDataDic)
		{
			if (keyvalueone.Value[UserRolesKey.defpos.ToString()] == def)
			{
				hcid = keyvalueone.Value[UserRolesKey.cid.ToString()];
			}
		}
		return hcid;
	}
	/// <summary>
	/// 获取该英雄的品质
	/// </summary>
	public int GetHeroQuByRoleId( string RoleId)
	{
		// A quality of 1 is returned when no owned cid starts with "10" + RoleId.
		int heroqu = 1;
		foreach (KeyValuePair<string, Dictionary<string, string>> keyvalue in IdDataDic)
		{
			// Prefix match on the cid; the quality is its last character, e.g. RoleId "201"
			// matches cid "102013" and yields 3. When several rows match, the last one enumerated
			// wins, not the highest.
			if (keyvalue.Value[UserRolesKey.cid.ToString()].IndexOf("10"+RoleId) == 0)
			{
				heroqu = int.Parse(keyvalue.Value[UserRolesKey.cid.ToString()].Substring(keyvalue.Value[UserRolesKey.cid.ToString()].Length-1,1));
			}
		}
		return heroqu;
	}
	/// <summary>
	/// 清空活动上阵信息 第二天
	/// </summary>
	public void ResetActivityPos()
	{
		// Only changes the local cache; no request is sent here.
		foreach(KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
		{
			keyValue.Value[UserRolesKey.activityPos.ToString()] = "0";
		}
	}
	/// <summary>
	/// Types 1 returns the owned cid with the highest final quality digit for the role; Types 2
	/// returns that row's skinId; any other Types value returns an empty string.
	/// </summary>
	public string GetHeroInforByHeroID(string RoleID,int Types)
	{ 
		string HeroCid = string.Empty;
		int LastStar = 0;
         foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
	    {
		    if (keyValue.Value[UserRolesKey.cid.ToString()].IndexOf("10"+ RoleID) == 0)
	        {
	            string CidOne= keyValue.Value[UserRolesKey.cid.ToString()];
				// The strict comparison keeps the first row on ties, and because LastStar starts
				// at 0, a final digit of 0 is never picked. Example: cids "102012" and "102014"
				// leave LastStar at 4 and return "102014".
				if (int.Parse(CidOne.Substring(CidOne.Length-1,1))>LastStar)
	            {
					LastStar = int.Parse(CidOne.Substring(CidOne.Length-1,1));
					if (Types==1)
					{
						HeroCid = CidOne;
					}
					if (Types==2)
					{
						HeroCid = keyValue.Value[UserRolesKey.skinId.ToString()];
					}
					
			    }
            }
	    }	
	    // Defaults when the role is not owned: for RoleID "201", Types 1 gives "102011" and Types
	    // 2 gives "2020101".
	    if (string.IsNullOrEmpty(HeroCid))
	    {
			if (Types==1)
			{
				HeroCid = "10"+ RoleID + "1";
			}
			if (Types==2)
			{
				HeroCid = "20"+ RoleID + "01";
			}
		}
		return HeroCid;
	}
    /// <summary>
    /// True when any owned cid starts with "10" + RoleID; the loop does not stop early.
    /// </summary>
    public bool IsOwnHeroByRoleID(string RoleID)
    {
	    bool state = false;
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
        {
	        if (keyValue.Value[UserRolesKey.cid.ToString()].IndexOf("10"+ RoleID) == 0)
	        {
		        state = true;
	        }
        }	
	    return state;
    }
	/// <summary>
	/// 判断是不是拥有英雄通过英雄Cid
	/// </summary>
	public bool IsOwnHeroByHid(string Hid)
	{
		bool state = false;
		foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
		{
            if (keyValue.Value[UserRolesKey.cid.ToString()] == Hid)
	        {
		        state = true;
	        }
		}
		return state;
	}
	/// <summary>
	/// Compares the argument with the cid column and returns the skinId of the last matching row,
	/// or an empty string.
	/// </summary>
	public string GetHeroSkinByHid(string Hid)
	{
		string HeroSkin = string.Empty;
		foreach(KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
		{
            if (keyValue.Value[UserRolesKey.cid.ToString()] == Hid)
	        {
				HeroSkin = keyValue.Value[UserRolesKey.skinId.ToString()].ToString();
	        }
		}
		return HeroSkin;
	}
	/// <summary>
	/// 通过英雄Cid 获得英雄Skin详细信息 不保证Skin一定解锁
	/// </summary>
	/// <param name="cid"></param>
	/// <param name="hkey"></param>
	/// <returns></returns>
	public string GetSkinInforByCid(string cid, HeroSkinKey hkey)
	{
		string SkinInfor = string.Empty;
		// An empty skin id skips the HeroSkinMgr lookup and returns an empty string.
		string SkinId = GetHeroSkinByHid(cid);
		if (!string.IsNullOrEmpty(SkinId))
		{
			SkinInfor =  HeroSkinMgr.instance._GetValueByPropertyName(SkinId, hkey);
		}		
		return SkinInfor;
	}
	/// <summary>
	/// 通过英雄Cid获得该英雄的武魂 没有传1
	/// </summary>
	/// <param name="Cid"></param>
	/// <returns></returns>
	public string GetHeroStarLvByCid(string Cid)
	{
		string StarLv  = "1";
		foreach(KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
		{
			// Substring(2,3) throws on any cid shorter than five characters.
			if (keyValue.Value[UserRolesKey.cid.ToString()].ToString().Substring(2,3) == Cid)
			{
				StarLv = keyValue.Value[UserRolesKey.starlv.ToString()].ToString();
			}
		}
		return StarLv;
	}
    /// <summary>
    /// 判断是不是拥有英雄
    /// </summary>
    /// <param name="SkinId"></param>
    /// <returns></returns>
    public bool IsOwnHeroByHeroSkin(string SkinId)
    {
		bool state = false;  
        // Maps the skin to its heroId, then uses the same "10" + role id prefix test as
        // IsOwnHeroByRoleID.
        string RoleId = HeroSkinMgr.instance._GetValueByPropertyName(SkinId, HeroSkinKey.heroId);
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
        {
            if (keyValue.Value[UserRolesKey.cid.ToString()].IndexOf("10" + RoleId) == 0)
            {
                state = true;
            }

        }
        return state;

    }
	/// <summary>
	/// 保存阵容
	/// </summary>
	/// <param name="posType"></param>
	public void SaveTeam(PosType posType)
	{
		Dictionary<string, object> sendDic = new Dictionary<string, object>();
		List<object> roleList = new List<object>();
		
		foreach (var roleData in idDataDic.Values)
		{
			Dictionary<string, string> roleOne = new Dictionary<string, string>();
			roleOne.Add("id", roleData[UserRolesKey.id.ToString()]);
			// posType.ToString() is used as the column name, so each PosType name must also be a
			// column key in every row.
			roleOne.Add(posType.ToString(), roleData[posType.ToString()]);
			
			roleList.Add(roleOne);
		}
		sendDic.Add("roles", roleList);
		
		var jsonArr = Json.Serialize(sendDic);
		
		// The dictionary itself is passed to SendRequest; the fight value is recalculated after
		// the request is sent.
		HttpRequestControl.instance.SendRequest("2005", sendDic, true);
		UserMgr.instance.SetFightVal();
	}
	/// <summary>
	/// Sends every role row in full under "roles" and every equipment row under "equis" with
	/// request "2004".
	/// </summary>
	public void SaveDataWithEquip()
	{
		Dictionary<string, object> senddic = new Dictionary<string, object>();
		List<Dictionary<string, string>> rolelist = new List<Dictionary<string, string>>();
		Dictionary<string, Dictionary<string, string>> rolemapdic = idDataDic;
		// AddRange copies references to the live row dictionaries, not copies of them.
		rolelist.AddRange(rolemapdic.Values);
		senddic.Add("roles", rolelist);
		List<Dictionary<string, string>> equiplist = new List<Dictionary<string, string>>();
		Dictionary<string, Dictionary<string, string>> equipmapdic = UserEquipMgr.instance.IdDataDic;
		equiplist.AddRange(equipmapdic.Values);
		senddic.Add("equis", equiplist);
		HttpRequestControl.instance.SendRequest("2004", senddic, true);
		
	}
	//Fetterst,fretterstar1,2,3
	public string GetFetterStar(string cid,int Number,string RoleIDs= "")
	{
		//cid 是其中一个英雄
		string FetterStar = string.Empty;
		string RoleId = string.Empty;
		// RoleIDs is used only when cid is empty; otherwise the role id is read from cid
		// characters 2 to 4.
		if (string.IsNullOrEmpty(cid))
		{
			RoleId = RoleIDs;
		}
		else
		{
			RoleId = cid.Substring(2,3); 
		}
		if (string.IsNullOrEmpty(RoleId))
		{
			return string.Empty;
		}
		//检查该英雄是否在缘分英雄中
	    string fetterId = string.Empty; 
		// The fetter table row is keyed by the role id; an empty partner id makes the loop find
		// nothing and the result stay empty.
		fetterId = FettersMgr.instance._GetValueByPropertyName(RoleId, "roleId"+Number);
		// The first owned row whose role-id part equals the partner id supplies the star level; an
		// empty string means the partner is not owned.
		foreach(KeyValuePair<string, Dictionary<string, string>> keyvalue in IdDataDic)
		{
			string CidOne = keyvalue.Value["cid"];
			string OutRoleId = CidOne.Substring(2,3);
			if (!string.IsNullOrEmpty(fetterId)&&OutRoleId == fetterId)
			{
				FetterStar = keyvalue.Value["starlv"];
				break;
			}
		}	
		return FetterStar;
	}
	/// <summary>
	/// Apply服务器返回的一条数据
	/// </summary>
	/// <param name="data"></param>
	public void ApplyOneData(Dictionary<string,string> data)
	{
		// Replaces a row only if its id is already cached; unknown ids are logged and not added.
		string id = data[(UserRolesKey.id + string.Empty)];
		if(idDataDic.ContainsKey(id))
		{
			// The whole dictionary is swapped, so a row reference fetched earlier (e.g. from
			// GetValuesByPos) keeps its old values.
			idDataDic[id] = data;
		}
		else
		{
			Debuger.LogError("ApplyOneData Error");
		}
	}
	/// <summary>
	/// Exact cid match; unlike GetHeroStarLvByCid, an empty string is returned when nothing
	/// matches.
	/// </summary>
	public string GetHeroStarLevelByCid(string Cids)
	{
		string StarLevel = string.Empty;
		foreach (KeyValuePair<string, Dictionary<string, string>> keyvalue in IdDataDic)
		{
            if (keyvalue.Value[UserRolesKey.cid.ToString()] == Cids)
	        {
				StarLevel = keyvalue.Value[UserRolesKey.starlv.ToString()];
	        }
		}
		return StarLevel;
	}
	/// <summary>
	/// 指定阵容获取已经上阵的数据
	/// </summary>
	/// <param name="posType"></param>
	/// <returns></returns>
	public Dictionary<string,string> GetValuesByPos(int pos , PosType posType = PosType.pos)
	{
		try
		{
			// Single throws when no row or more than one row holds this position, and the catch
			// returns null in both cases, so a slot held twice reads the same as an empty slot. A
			// missing column also ends in null.
			Dictionary<string,string> posDic = idDataDic.Where(i=>i.Value[posType.ToString()] == pos.ToString()).Select(i=>i.Value).Single();

	        return posDic;
		}
		catch
		{
			return null;
		}
	}
    /// <summary>
    /// 根据指定字段查询并返回该条数据
    /// </summary>
    /// <param name="userRoleKey"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetValuesColoumName(UserRolesKey userRoleKey, int pos)
    {
        try
        {
            // Same lookup as GetValuesByPos but on any column; zero or duplicate matches both
            // return null.
            Dictionary<string, string> posDic = idDataDic.Where(i => i.Value[userRoleKey.ToString()] == pos.ToString()).Select(i => i.Value).Single();

            return posDic;
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// 设置任何指定字段的信息  支持同时修改多个字段
    /// </summary>
    /// <param name="userRoleKey"></param>
    /// <returns></returns>
    public Dictionary<string, string> SetValueColoumName(UserRolesKey userRoleKey, int pos, List<string> ColoumNames,List<string> Values)
    {
		// Changes the matching row in place, so edits show directly in the cache; only columns
		// that already exist are written.
		Dictionary<string, string> posDic =new Dictionary<string, string>();
		posDic = GetValuesColoumName(userRoleKey, pos);
		if (posDic == null)
		{
			return null;
		}
		for (int i = 0; i < ColoumNames.Count;i++)
		{
			if (posDic.ContainsKey(ColoumNames[i].ToString()))
			{
				// Values is read by the same index as ColoumNames, so it must hold at least as
				// many entries.
				posDic[ColoumNames[i].ToString()] = Values[i].ToString();
			}
		}
		return posDic;
    }

	/// <summary>
	/// Thin wrappers that read a column of the hero placed at pos in a given team type.
	/// </summary>
	public string GetValueByRelicPos(int pos, string propertyName)
	{
		return GetValueByPos(pos, propertyName, PosType.relicPos);
	}
	public string GetValueByhuntPos(int pos,string propertyName)
	{
		return GetValueByPos(pos, propertyName, PosType.huntPos);
	}
	public string GetValueByGuildBossPos(int pos,string propertyName)
	{
		return GetValueByPos(pos,propertyName,PosType.guildPos);
	}
	/// <summary>
	/// 获得用户拥有的card
	/// </summary>
	/// <returns></returns>
	public Dictionary<string,Dictionary<string,string>> GetOwnedHero()
	{  
		return idDataDic;
	}
	public int GetOwnHeroNumberByUserID(string UserID)
	{
	   int Number = 0;
        // Counts rows whose uid column equals UserID.
        foreach(KeyValuePair<string,Dictionary<string,string>> keyvalue in idDataDic)
	    {
		    if (keyvalue.Value[UserRolesKey.uid.ToString()] == UserID.ToString())
		    {
                Number += 1;
		    }
	    }	
        return Number;
	}
	/// <summary>
	/// 获取指定阵容信息
	/// </summary>
	/// <param name="posType"></param>
	/// <returns></returns>
	public string GetValueByPos(int pos, string propertyName, PosType posType = PosType.pos)
	{
		Dictionary<string,string> posDic = GetValuesByPos(pos,posType);
		if (posDic != null)
		{
			return posDic[propertyName];
		}
		return null;
	}
	//查找指定位置的英雄的hid
	public string GetHidByPos(int pos, string posType, bool isPvp = false)
	{
		string hid = string.Empty;

        Dictionary<string, Dictionary<string, string>>.ValueCollection dicValue = IdDataDic.Values;

		// isPvp switches the scan to the opponent's rows.
		if (isPvp)
		{
			dicValue = PvpUserRolesMgr.instance.IdDataDic.Values;
		}
		foreach(var roleData in dicValue)
        {
            if(roleData[posType] == (pos + string.Empty))
            {
                hid = roleData[UserRolesKey.id + string.Empty];
            }
        }
        return hid;
	}
	/// <summary>
	/// 卸载装备
	/// </summary>
	/// <param name="eid"></param>
	public void UnLoadEquipment(string eid)
	{
		// Clears the equipment row's hero and slot to "0" in the local cache only; nothing is sent
		// here.
		Dictionary<string,string> eidDic = UserEquipMgr.instance.GetValuesById(eid);
		
		if (eidDic == null)
		{
			return;
		}
		string oldhid = eidDic[UserEquipKey.rid + string.Empty];
		
		eidDic[UserEquipKey.rid + string.Empty] = "0";
		eidDic[UserEquipKey.pos.ToString()] = "0";
	}
	/// <summary>
	/// 装备
	/// </summary>
	/// <param name="hid"></param>
	/// <param name="eid"></param>
	/// <param name="pos"></param>
	public void Equip(string hid,string eid,string pos)
	{
		// CanEquipUp decides whether the move is allowed; when it refuses, nothing changes.
		if (!UserEquipMgr.instance.CanEquipUp(eid, hid, pos))
		{
			return;
		}
		
		// The item is detached first, then its row is fetched again and bound to the new hero and
		// slot.
		UnLoadEquipment(eid);
		Dictionary<string,string> eidDic = UserEquipMgr.instance.GetValuesById(eid);
		eidDic[UserEquipKey.rid + string.Empty] = hid;
		eidDic[UserEquipKey.pos.ToString()] = pos;
	}
	/// <summary>
	/// 更换英雄
	/// 同一个位置一个人上阵
	/// </summary>
	/// <param name="hid"></param>
	/// <param name="position"></param>
	/// <param name="posType"></param>
	public void UpHero(string hid, int position, PosType posType = PosType.pos)
	{
		string oldhid = GetValueByPos(position, UserRolesKey.id + string.Empty, posType);
		
		DownHero(oldhid, posType);
		
		Dictionary<string,string> hidDic = GetValuesById(hid);
		hidDic[posType + string.Empty] = (position + string.Empty);
	}
    /// <summary>
    /// 设置队员 由战术布局界面点击英雄出现的界面点击队列英雄进入主阵容.其他调用UphHero
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="posType"></param>
    public bool UpTeamHero(string hid, PosType posType = PosType.pos)
    {
        //1号位有英雄继续找2号位，有去找3号位直到找到空为止
        string oldhid = GetValueByPos(1, UserRolesKey.id + string.Empty, posType);
        // A null result from GetValueByPos also covers a slot held twice, which is treated as free
        // here.
        if (string.IsNullOrEmpty(oldhid))
        {
            Dictionary<string, string> hidDic = GetValuesById(hid);
            hidDic[posType + string.Empty] = (1 + string.Empty);
            return true;
        }
        oldhid = GetValueByPos(2, UserRolesKey.id + string.Empty, posType);
        if (string.IsNullOrEmpty(oldhid))
        {
            Dictionary<string, string> hidDic = GetValuesById(hid);
            hidDic[posType + string.Empty] = (2 + string.Empty);
            return true;
        }
        oldhid = GetValueByPos(3, UserRolesKey.id + string.Empty, posType);
        if (string.IsNullOrEmpty(oldhid))
        {
            Dictionary<string, string> hidDic = GetValuesById(hid);
            hidDic[posType + string.Empty] = (3 + string.Empty);
            return true;
        }
		return false;
    }
    /// <summary>
    /// 与上边的同理区别是位置在4 5号 主武魂只有5个位置
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="posType"></param>
    public bool UpSuperiseHero(string hid, PosType posType = PosType.pos)
    {
        string oldhid = GetValueByPos(4, UserRolesKey.id + string.Empty, posType);
        if (string.IsNullOrEmpty(oldhid))
        {
            Dictionary<string, string> hidDic = GetValuesById(hid);
            hidDic[posType + string.Empty] = (4 + string.Empty);
            return true;
        }
        oldhid = GetValueByPos(5, UserRolesKey.id + string.Empty, posType);
        if (string.IsNullOrEmpty(oldhid))
        {
            Dictionary<string, string> hidDic = GetValuesById(hid);
            hidDic[posType + string.Empty] = (5 + string.Empty);
            return true;
        }
        return false;
    }
	/// <summary>
	/// 交换队员
	/// </summary>
	/// <param name="hid1"></param>
	/// <param name="hid2"></param>
	/// <param name="posType"></param>
	public void SwitchTeamMember(string hid1, string hid2, PosType posType)
	{
		if (string.IsNullOrEmpty(hid1)||string.IsNullOrEmpty(hid2))
		{
			return ;
		}
		Dictionary<string,string> firstDic = GetValuesById(hid1);
		Dictionary<string,string> secondDic = GetValuesById(hid2);
		
		string firstValue = firstDic[posType + string.Empty];
		string secondValue = secondDic[posType + string.Empty];
		Debuger.Log("1 : "+"------------------------- " + firstValue + "   " + secondValue);
		firstDic[posType + string.Empty] = secondValue;
		secondDic[posType + string.Empty] = firstValue;
		Debuger.Log("2: "+"-------------------------" + firstDic[posType + string.Empty] + "   " + secondDic[posType + string.Empty]);
	}
	/// <summary>
	/// 获得阵容上英雄个数
	/// </summary>
	/// <param name="posType"></param>
	/// <returns></returns>
	public int GetTeamMemberNum(PosType posType, bool isPvp = false)
	{
		int memberCount = 0;
		for (int i = 1; i <= 3; i++)
		{
			string hid = GetHidByPos(i, posType.ToString(), isPvp);
			if (!string.IsNullOrEmpty(hid))
			{
				memberCount++;
			}
		}
		return memberCount;
	}
	/// <summary>
	/// 获取pvp阵容信息
	/// </summary>
	/// <returns></returns>
	public List<string> GetUserTeamInfo()
	{
		List<string> hids = new List<string>();
		for (int i = 1; i <= 3; i++)
		{
			string hid = GetHidByPos(i, PosType.pos.ToString(), false);
				
			hids.Add(hid);
		}
		return hids;
	}
	/// <summary>
	/// 下阵英雄
	/// </summary>
	/// <param name="hid"></param>
	/// <param name="posType"></param>
	public void DownHero(string hid, PosType posType = PosType.pos)
	{
		Dictionary<string,string> hidDic = GetValuesById(hid);
		if (hidDic != null)
		{
			hidDic[posType + string.Empty] = "0";
		}
	}
	/// <summary>
	/// Reads the hero's cid and swaps its last digit for "5", e.g. "102013" becomes "102015", then
	/// reads that RoleMgr row's skill columns.
	/// </summary>
	public string GetOpenSkillName(string hid,int starLv)
	{
		string skillName = string.Empty;
		string cid = UserRolesMgr.instance._GetValueByPropertyName(hid,UserRolesKey.cid.ToString());
		
		List<string> skillIds = new List<string>();
		string gyCid = cid.Substring(0, cid.Length - 1) + "5";
		// Empty skill columns are skipped, so list indexes refer to the packed list; skill99 is
		// appended last and reaches index 6 only when all six columns are filled.
		for(int i = 1;i <= 6;i++)
		{
			if(!string.IsNullOrEmpty(RoleMgr.instance._GetValueByPropertyName(gyCid,"skill" + i)))
			{
				skillIds.Add(RoleMgr.instance._GetValueByPropertyName(gyCid,"skill" + i));
			}
		}
		skillIds.Add(RoleMgr.instance._GetValueByPropertyName(gyCid, "skill99"));
		// Star level picks an index: 2 uses index 3 and 4 uses index 4 from the skill table, while
		// 3, 5 and above 5 use indexes 2, 5 and 6 from the halo table. Star level 1 or below
		// returns empty; a short list makes the indexer throw.
		if (starLv == 2)
		{
			skillName = SkillDataMgr.instance._GetValueByPropertyName(skillIds[3],SkillDataKey.name);
		}
		else if (starLv == 3)
		{
			skillName = HaloMgr.instance._GetValueByPropertyName(skillIds[2], SkillDataKey.name);
		}
		else if (starLv == 4)
		{
			skillName = SkillDataMgr.instance._GetValueByPropertyName(skillIds[4], SkillDataKey.name);
		}
		else if (starLv == 5)
		{
			skillName = HaloMgr.instance._GetValueByPropertyName(skillIds[5], SkillDataKey.name);
		}
		else if (starLv > 5)
		{
			skillName = HaloMgr.instance._GetValueByPropertyName(skillIds[6], SkillDataKey.name);
		}
		return skillName;
	}
	
	/// <summary>
	/// Same index selection as GetOpenSkillName but takes a cid directly and returns the id; ids
	/// for star levels 3, 5 and above are the ones GetOpenSkillName reads from the halo table.
	/// </summary>
	public string GetOpenSkillId(string cid,int starLv)
	{
		string skillid = string.Empty;
		
		List<string> skillIds = new List<string>();
		string gyCid = cid.Substring(0, cid.Length - 1) + "5";
		for(int i = 1;i <= 6;i++)
		{
			if(!string.IsNullOrEmpty(RoleMgr.instance._GetValueByPropertyName(gyCid,"skill" + i)))
			{
				skillIds.Add(RoleMgr.instance._GetValueByPropertyName(gyCid,"skill" + i));
			}
		}
		skillIds.Add(RoleMgr.instance._GetValueByPropertyName(gyCid, "skill99"));
		if (starLv == 2)
		{
			skillid = skillIds[3];
		}
		else if (starLv == 3)
		{
			skillid = skillIds[2];
		}
		else if (starLv == 4)
		{
			skillid = skillIds[4];
		}
		else if (starLv == 5)
		{
			skillid = skillIds[5];
		}
		else if (starLv > 5)
		{
			skillid = skillIds[6];
		}
		return skillid;
		
	}
	/// <summary>
	/// 获得技能等级
	/// </summary>
	/// <param name="hid"></param>
	/// <param name="isPvp"></param>
	/// <returns></returns>
	public int[] GetSkillLevels(string hid, bool isPvp)
	{
		
		int[] levels = null;
		List<object> skillsObj = null;
		string skillJson = string.Empty;
		
		if (!isPvp)
		{
			skillJson = _GetValueByPropertyName(hid,UserRolesKey.skills + string.Empty);
		}
		else
		{
			skillJson = PvpUserRolesMgr.instance._GetValueByPropertyName(hid,UserRolesKey.skills + string.Empty);
		}
		
		// A value that does not deserialize to a list leaves skillsObj null, and the Count read
		// below throws.
		skillsObj = MiniJSON.Json.Deserialize(skillJson) as List<object>;
		
		levels = new int[skillsObj.Count + 1];
		
		for (int i = 0;i < skillsObj.Count;i ++)
		{
			// Each element is turned into text and parsed as an int.
			levels[i] = int.Parse(skillsObj[i] + string.Empty);
		}
		
		int starLv = isPvp ? int.Parse(PvpUserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty)) : int.Parse(_GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
		
		// The extra entry is star level minus 5 from star 6 up, and 0 below: skills "[3,2,1]" at
		// star 7 give [3,2,1,2].
		if (starLv < 6)
		{
			levels[levels.Length - 1] = 0;
		}
		else
		{
			levels[levels.Length - 1] = starLv - 5;
		}
		
		return levels;
	}

    /// <summary>
    /// 因为卡偶尔获取不了PVP数据 未修改获取不到的BUG 用powerpoint拼出来了，当前方法仅限战斗过程中使用
    /// </summary>
    /// <param name="hid"></param>
    /// <returns></returns>
    public int[] GetSkillLevels01(string hid)
    {

        int[] levels = null;
        List<object> skillsObj = null;
        string skillJson = string.Empty;

        skillJson = _GetValueByPropertyName(hid, UserRolesKey.skills + string.Empty);

        // The skills fallback runs only on null, while the star level fallback below runs on null
        // or empty.
        if (skillJson == null)
        {
            skillJson = PvpUserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.skills + string.Empty);
        }
        UnityEngine.Debug.Log("skillJson:" + skillJson);
        skillsObj = MiniJSON.Json.Deserialize(skillJson) as List<object>;

        levels = new int[skillsObj.Count + 1];

        for (int i = 0; i < skillsObj.Count; i++)
        {
            levels[i] = int.Parse(skillsObj[i] + string.Empty);
        }

        int starLv;
        if (string.IsNullOrEmpty(_GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty)))
        {
            starLv = int.Parse(PvpUserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
        }
        else
        {
            starLv = int.Parse(_GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
        }
        if (starLv < 6)
        {
            levels[levels.Length - 1] = 0;
        }
        else
        {
            levels[levels.Length - 1] = starLv - 5;
        }

        return levels;
    }
	/// <summary>
	/// 普通攻击技能不升级是2技能 否则是1技能 所以要判断是不是2技能
	/// </summary>
	/// <param name="isPvp"></param>
	/// <returns></returns>
	public int getSkillLvBySAttack2(int[] skillLvs, string hid, bool isPvp)
	{
		int lv = 0;
		string cid = string.Empty;
		
		if (!isPvp)
		{
			cid = _GetValueByPropertyName(hid, UserRolesKey.cid);
		}
		else
		{
			cid = PvpUserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
		}
		
		if (!string.IsNullOrEmpty(cid))
		{
			int index = -1;
			// Checks skill1 up to skillN where N is skillLvs.Length, so the extra star entry from
			// GetSkillLevels adds one more column to check.
			for (int j = 0; j < skillLvs.Length; j ++)
			{
				string skillId = RoleMgr.instance._GetValueByPropertyName(cid, "skill" + (j + 1));
				if (!string.IsNullOrEmpty(skillId))
				{
					// The last two characters of the skill id, read as a number, must be at most
					// 10; when several skills match, the last one wins.
					string skillLvStr = skillId.Substring(skillId.Length - 2, 2);
					if (int.Parse(skillLvStr) <= 10 && SkillDataMgr.instance._GetValueByPropertyName(skillId, SkillDataKey.aniName) == "s_attack2")
					{
						index = j;
					}
				}
			}
			
			if (index != -1)
			{
				lv = skillLvs[index];
			}
		}
		return lv;
	}
	
	/// <summary>
	/// Uses the quality-5 variant of the cid, made by replacing the last character with "5", and
	/// always returns six entries, keeping empty ones.
	/// </summary>
	public List<string> GetSkillIds(string hid)
	{
		string cid = _GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
		string newCid = cid.Substring(0, cid.Length - 1);
		newCid += 5;
		
		List<string> skills = new List<string>();
		for (int i = 1; i <= 6; i ++)
		{
			string skill = RoleMgr.instance._GetValueByPropertyName(newCid, "skill" + i);
			skills.Add(skill);
		}
		
		return skills;
	}
	/// <summary>
	/// 根据成长心情有的技能
	/// </summary>
	/// <param name="hid"></param>
	/// <returns></returns>
	public List<string> GetAvaliableSkills(string hid)
	{
		string cid = _GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
		List<string> skills = new List<string>();
		for (int i = 1; i <= 6; i ++)
		{
			string skill = RoleMgr.instance._GetValueByPropertyName(cid, "skill" + i);

			skills.Add(skill);

		}
		
		return skills;
	}


	public int GetHeroLevel(string hid)
	{
        //缓存
        object cachedLevel = GetCacheData("GetHeroLevel", hid);
        if (cachedLevel != null)
        {
            return (int)cachedLevel;
        }


        // GetUserRoleData also looks in PvP rows, so opponent heroes get levels too; a null row
        // throws on the next line.
        Dictionary<string,string> heroDic = GetUserRoleData(hid);

        string expStr = heroDic[UserRolesKey.exp + string.Empty];
        int level = 0;
        if (!string.IsNullOrEmpty(expStr))
        {
            int exp = int.Parse(expStr);
            int tLevel = ExpMgr.instance.GetHeroLevel(exp);
            level = tLevel;
            PutCacheData(level, "GetHeroLevel", hid);
            return level;
        }


        // An empty exp stores and returns level 0.
        PutCacheData(level, "GetHeroLevel", hid);
        return 0;
	}
	
	public int GetExp(string hid)
	{
		// Only this table is checked; a hid not found gives 0.
		if (HasID(hid))
		{
			int exp = int.Parse(_GetValueByPropertyName(hid, UserRolesKey.exp + string.Empty));
			return exp;
		}
		return 0;
	}
	
	/// <summary>
	/// Exact cid match; returns as soon as one row matches.
	/// </summary>
	public bool HaveHero(string cid)
	{
		foreach (Dictionary<string, string> dic in idDataDic.Values)
		{
			if (dic[UserRolesKey.cid + string.Empty] == cid)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 拥有某个heroid的英雄，如100,101,102都是201的英雄
	/// </summary>
	/// <param name="heroID"></param>
	public bool HaveHeroID(string heroID)
	{
		// heroID must be exactly three characters; each owned cid is mapped to a heroId through
		// RoleMgr and compared.
		if (heroID.Length != 3)
		{
			Debuger.LogError("HasHeroID 输入错误");
			return false;
		}
		foreach (Dictionary<string, string> dic in idDataDic.Values)
		{
			string cid = dic[UserRolesKey.cid.ToString()];
			if (RoleMgr.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString()) == heroID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 获得该品质英雄
	/// </summary>
	/// <param name="hid"></param>
	public string GetHcidByQuality(string hid, int quality)
	{
		// Replaces the last character of the hero's cid with quality, e.g. "102013" with 5 gives
		// "102015"; a multi-digit quality makes the string longer.
		string cid = UserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
		if (string.IsNullOrEmpty(cid))
		{
			Debuger.LogError("GetHcidByQuality hid error:" + hid);
			return string.Empty;
		}
		string hcid = cid.Substring(0, cid.Length - 1) + quality;
		return hcid;
	}

	public int GetQuality(string hid, bool isPvp = false)
	{
		
		string hcid = UserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString(), isPvp);
		if (string.IsNullOrEmpty(hcid))
		{
			Debuger.LogError("GetQuality error,hid:" + hid);
			return 0;
		}
		// The quality is the last character of the cid; 0 is returned when no cid is found.
		string qus = hcid.Substring(hcid.Length - 1);
		return int.Parse(qus);
	}
	/// <summary>
	/// Looks in this table first, then in PvP rows, and returns null with a log when neither holds
	/// hid.
	/// </summary>
	public Dictionary<string,string> GetUserRoleData(string hid)
	{
		if (IdDataDic.ContainsKey(hid))
		{
			return IdDataDic[hid];
		}
		if (PvpUserRolesMgr.instance.IdDataDic.ContainsKey(hid))
		{
			return PvpUserRolesMgr.instance.IdDataDic[hid];
		}
		Debuger.LogError("GetUserRoleData Error,hid:" + hid);
		return null;
	}

	/// <summary>
	/// Starts from 0 and needs a strictly higher value, so null is returned when the table is empty
	/// or no fight value is above 0; ties keep the first id.
	/// </summary>
	public string GetMaxFightValHeroId()
	{
		string maxId = null;
		int maxFightVal = 0;
		foreach(string id in IdDataDic.Keys)
		{
			int fightVal = RoleMgr.instance.GetFightVal(id);
			if (fightVal > maxFightVal)
			{
				maxFightVal = fightVal;
				maxId = id;
			}
		}
		return maxId;
	}
	/// <summary>
	/// 获得heroID 
	/// </summary>
	/// <param name="stoneID"></param>
	/// <param name="heroID"></param>
	/// <returns></returns>
	public bool GetHeroId(string stoneID, ref string heroID)
	{
		bool hasGetHeroId= false;
		foreach(KeyValuePair<string,Dictionary<string,string>> keyOne in DataSingleton<UserRolesMgr>.instance.IdDataDic)
		{
			string hid = keyOne.Value[UserRolesKey.id + string.Empty];
			string cidOne = keyOne.Value[UserRolesKey.cid + string.Empty];
			// 122 + string concatenates, so heroId "201" gives stone id "122201".
			string heroId = 122 + RoleMgr.instance._GetValueByPropertyName(cidOne, RoleKey.heroId + string.Empty);
			if (stoneID == heroId)
			{
				hasGetHeroId = true;
				heroID = hid;
				return hasGetHeroId;
			}
		}
		
		foreach(KeyValuePair<string,Dictionary<string,string>> keyOne in  RoleMgr.instance.IdDataDic )
		{
			string roleOne = keyOne.Value[RoleKey.id + string.Empty];
			string heroId = 122 + keyOne.Value[RoleKey.heroId + string.Empty];
			// Only RoleMgr rows whose id ends in 1 are considered.
			int qus = int.Parse(roleOne.Substring(roleOne.Length-1));
			if (qus == 1 && stoneID == heroId)
			{
				heroID = roleOne;
				hasGetHeroId = false;
				return hasGetHeroId;
			}
		}
		return hasGetHeroId;
	}
    /// <summary>
    /// 转换PVP位置 
    /// </summary>
    /// <param name="hid"></param>
    /// <param name="posType"></param>
    /// <param name="isPvp"></param>
    /// <param name="uid"></param>
    /// <returns></returns>
    public int GetHeroPvpPos(string hid, PosType posType, bool isPvp, string uid = "")
	{
		Dictionary<string,Dictionary<string,string>> roleDic = isPvp ? PvpUserRolesMgr.instance.IdDataDic : IdDataDic;
		Dictionary<string,string> userTeamDataDic = null;
		
		if (!isPvp)
		{
			// Own team data comes from UserMgr; opponent data is keyed by uid in PvpUserMgr.
			userTeamDataDic = UserMgr.instance.DataDic;
		}
		else
		{
			if (!PvpUserMgr.instance.IdDataDic.ContainsKey(uid))
			{
				Debuger.LogError("GetHeroPvpPos  error,uid:" + uid);
			}
			userTeamDataDic = PvpUserMgr.instance.IdDataDic[uid];
		}
		
		string teamPosKey = string.Empty;
		string value = string.Empty;
		if (roleDic.ContainsKey(hid))
		{
			string posValue = roleDic[hid][posType.ToString()];//主阵容位置
			
			//主阵容
			if (posValue == "1" || posValue == "2" || posValue == "3")
			{
				teamPosKey = "pvpCorpsBox" + posValue;
				value = userTeamDataDic[teamPosKey];
				return int.Parse(value);
			}
			else if(posValue== "4" || posValue == "5")//主武魂
			{
				int superisePos = int.Parse(posValue) - 3;
				teamPosKey = "pvpSuperiseCorpsBox" + superisePos;
				Debuger.Log("teamPosKey : "+teamPosKey);
				value = userTeamDataDic[teamPosKey];
				return int.Parse(value);
			}
			// A known hero outside slots 1 to 5, such as "0", returns 2; an unknown hid returns 0.
			return 2;
		}	
		Debuger.LogError("GetHeroPos id Error:" + hid);
		return 0;
	}
	/// <summary>
	/// 根据英雄id获得英雄Cid
	/// </summary>
	/// <param name="hid"></param>
	/// <returns></returns>
	public string GetHcid(string hid)
	{
		return _GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
	} 
	/// <summary>
	/// 判断选择等级是否在英雄等级范围内
	/// </summary>
	public bool IsSkillLevelInHeroLevel(int skillIndex, string hid, int skillLevel, string skillId)
	{
		int perLv = 0;
		if (Tools.isHaloSkill(skillId))
		{
			perLv = int.Parse(HaloMgr.instance._GetValueByPropertyName(skillId, HaloKey.heroPerLv + string.Empty));
		}
		else
		{
			perLv = int.Parse(SkillDataMgr.instance._GetValueByPropertyName(skillId,SkillDataKey.heroPerLv + string.Empty));
		}
		int heroLevel = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid);	
		int lvLimit = (int)Math.Ceiling((heroLevel * 1.0f) / perLv);
		if (skillLevel >= lvLimit)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获得角色的头像图片路径 考虑到该角色的皮肤问题 如果有皮肤显示获得皮肤的头像图片路径
	/// </summary>
	/// <param name="Hid"></param>
	/// <returns></returns>
	public string GetSkinIconByHeroID(string Hid)
	{
		string SkinIconPath = string.Empty;
		string SkinId = string.Empty;
		foreach(KeyValuePair<string, Dictionary<string, string>> keyValue in IdDataDic)
		{
            string CidCur = keyValue.Value[UserRolesKey.cid.ToString()];
            if (keyValue.Value[UserRolesKey.cid.ToString()] == Hid&&!string.IsNullOrEmpty(Hid))
	        {
				SkinId = keyValue.Value[UserRolesKey.skinId.ToString()];
	        }
		}
		if (!string.IsNullOrEmpty(SkinId))
		{
			SkinIconPath = HeroSkinMgr.instance._GetValueByPropertyName(SkinId, HeroSkinKey.icon );
		}
		else
		{
			SkinIconPath = HeroSkinMgr.instance.GetHeroIconByHeroId(Hid);
		}		
		return SkinIconPath;
	}
	/// <summary>
	/// 获得Cid对应的英雄
	/// </summary>
	/// <param name="hid"></param>
	/// <param name="isPvp"></param>
	/// <returns></returns>
	public string GetHeroId(string hid, bool isPvp)
	{
		string cid = null;
		if (isPvp)
		{
			cid = PvpUserRolesMgr.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
		}
		else
		{
			cid = _GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
		}
		if (string.IsNullOrEmpty(cid))
		{
			return string.Empty;
		}
		string heroId = RoleMgr.instance._GetValueByPropertyName(cid, RoleKey.heroId.ToString());
		return heroId;
	}
	
	public bool IsPvp(string hid)
	{
		// Only the PvP table is checked, whatever this table holds.
		if (PvpUserRolesMgr.instance.HasID(hid))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns every owned row id sorted by fight value from high to low.
	/// </summary>
	public List<string> GetHerosByFightVal()
	{ 
		List<string> retList = new List<string>();
		foreach(Dictionary<string, string> dic in idDataDic.Values)
		{
			string hid = dic[UserRolesKey.id + string.Empty];
			
			retList.Add(hid);
			
		}
		
		retList.Sort(HerosCompareByFightVal);
		return retList;
	}
	
	/// <summary>
	/// Higher fight value comes first; equal values fall back to ascending numeric cid, e.g.
	/// "102013" before "102021". int.Parse needs numeric cids, and fight values are read again on
	/// each comparison.
	/// </summary>
	private int HerosCompareByFightVal(string hid1,string hid2)
	{
		int fight1 = RoleMgr.instance.GetFightVal(hid1);
		int fight2 = RoleMgr.instance.GetFightVal(hid2);
		if (fight1 > fight2)
		{
			return -1;
		}
		else if (fight2 > fight1)
		{
			return 1;
		}
		else
		{
			string cid1 = _GetValueByPropertyName(hid1,UserRolesKey.cid + string.Empty);
			string cid2 = _GetValueByPropertyName(hid2,UserRolesKey.cid + string.Empty);
			
			if (int.Parse(cid1) < int.Parse(cid2))
			{
				return -1;
			}
			else if (int.Parse(cid2) < int.Parse(cid1))
			{
				return 1;
			}
			return 0;
		}
	}
	
	public int MaxHeroStar()
	{
		// The constant is cast to int.
		return (int)ConstantMgr.instance.GetValue("maxHeroStar");
	}
}
