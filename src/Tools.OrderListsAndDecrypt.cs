using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public partial class Tools {

	public static void RTeamSkillAndChangeIcon(int SkillIndex,bool IsPlayer) {
		switch(SkillIndex) {
		case(1) :
			Messenger<SummonerSkillType,bool>.Broadcast("PlayerReleaseSummonSkill",SummonerSkillType.treatment,IsPlayer);
			break;
		case(2) :
			Messenger<SummonerSkillType,bool>.Broadcast("PlayerReleaseSummonSkill",SummonerSkillType.inspire,IsPlayer);
			break;
		case(3) :
			Messenger<SummonerSkillType,bool>.Broadcast("PlayerReleaseSummonSkill",SummonerSkillType.guard,IsPlayer);
			break;
		case(4) :
			Messenger<SummonerSkillType,bool>.Broadcast("PlayerReleaseSummonSkill",SummonerSkillType.lightning,IsPlayer);
			break;
		case(5) :
			Messenger<SummonerSkillType,bool>.Broadcast("PlayerReleaseSummonSkill",SummonerSkillType.duwu,IsPlayer);
			break;
		case(6) :
			Messenger<SummonerSkillType,bool>.Broadcast("PlayerReleaseSummonSkill",SummonerSkillType.frozen,IsPlayer);
			break;

		}
	}

	public static List<object> GetMemberList() {
		Dictionary<string, Dictionary<string, string>> list = DataSingleton<GuildMemberMgr>.instance.IdDataDic;
		List<object> TempList = new List<object>();
		foreach (KeyValuePair<string, Dictionary<string, string>> de in list) {
			TempList.Add(de.Value);
		}
		TempList = GetOrderListObjct(TempList,"job");
		return TempList;
	}

	public static List<object> GetProtossRewardList() {
		Dictionary<string, Dictionary<string, string>> list = DataSingleton<GuildprotossReachMgr>.instance.IdDataDic;
		List<object> TempList = new List<object>();
		foreach (KeyValuePair<string, Dictionary<string, string>> de in list) {
			TempList.Add(de.Value);
		}
		TempList = GetOrderListObjct(TempList, GuildprotossReachKey.id.ToString());
		return TempList;
	}

	public static List<object> GetGuildProtossList() {
		Dictionary<string, Dictionary<string, string>> list = DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic;
		List<object> TempList = new List<object>();
		foreach (KeyValuePair<string, Dictionary<string, string>> de in list) {
			TempList.Add(de.Value);
		}
		TempList = GetOrderListObjct(TempList, Guild_battle_rankKey.gprotoss.ToString());
		return TempList;
	}

	public static List<object> GetMemberHurtList() {
		List<object> TempList = new List<object>();
		Dictionary<string, Dictionary<string, string>> list = DataSingleton<Guild_fb_dekMgr>.instance.IdDataDic;
		foreach (KeyValuePair<string, Dictionary<string, string>> de in list) {
			TempList.Add(de.Value);
		}
		TempList = GetOrderListObjct(TempList,Guild_fb_dekKey.bossHurt.ToString());
		return TempList;
	}

	public static List<object> GetOrderList(List<object> Obj,string ColoumName = "state",string Types = "asc" ) {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			int Temp1 = 0,Temp2 = 0;
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
				Temp1 = int.Parse(Go1[ColoumName].ToString());
				Temp2 = int.Parse(Go2[ColoumName].ToString());
			} else if(obj1 is Dictionary<string,string>) {
				Dictionary<string,string> Go1 = obj1 as Dictionary<string,string>;
				Dictionary<string,string> Go2 = obj2 as Dictionary<string,string>;
				Temp1 = int.Parse(Go1[ColoumName].ToString());
				Temp2 = int.Parse(Go2[ColoumName].ToString());
			}          
			if(Types == "asc") {
				if(Temp1<Temp2) {
					return 1;
				}else if(Temp1>Temp2) {
					return -1;
				}
			}else {
				if(Temp1>Temp2) {
					return 1;
				}else if(Temp1<Temp2) {
					return -1;
				}
			}
			return 0;
		});
		return ListObj;
	}

	public static List<object> GetOrderListByLong(List<object> Obj,string ColoumName = "state",string Types = "asc" ) {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			DateTime Temp1 = new DateTime(),
			Temp2 = new DateTime();
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
				Temp1 = UnixEpoch.AddMilliseconds(long.Parse(Go1[ColoumName].ToString()));
				Temp2 = UnixEpoch.AddMilliseconds(long.Parse(Go2[ColoumName].ToString()));
			}
			if(Types == "asc") {
				if(DateTime.Compare(Temp1,Temp2)>0) {
					return 1;
				}else if(DateTime.Compare(Temp1,Temp2)<0) {
					return -1;
				}
			}else {
				if(Temp1>Temp2) {
					return -1;
				}else if(Temp1<Temp2) {
					return 1;
				}
			}
			return 0;
		});
		return ListObj;
	}

	public static List<object> GetWishMoreOrderList(List<object> Obj,string ColoumName = "progress",string ColoumName1 = "prayTime") {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			long Temp1 = 0,Temp2 = 0,lsTemp1 = 0,lsTemp2 = 0;
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
				Temp1 = long.Parse(Go1[ColoumName].ToString());
				Temp2 = long.Parse(Go2[ColoumName].ToString());
				lsTemp1 = long.Parse(Go1[ColoumName1].ToString());
				lsTemp2 = long.Parse(Go2[ColoumName1].ToString());
			}     
			if(Temp1 > Temp2) {
				return 1;
			}else if(Temp1 < Temp2) {
				return -1;
			}else {
				if(!string.IsNullOrEmpty(ColoumName1)) {
					if(Temp1 == Temp2) {
						if(lsTemp1 < lsTemp2) {
							return 1;
						}else if(lsTemp1 > lsTemp2) {
							return -1;
						}
					}
				}
			}
			return 0;
		});
		return ListObj;
	}
	public static List<object> GetOrderListObjct(List<object> Obj,string ColoumName = "job") {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			int Temp1 = 0,Temp2 = 0;
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
				Temp1 = int.Parse(Go1[ColoumName].ToString());
				Temp2 = int.Parse(Go2[ColoumName].ToString());
			}else if(obj1 is Dictionary<string,string>) {
				Dictionary<string,string> Go1 = obj1 as Dictionary<string,string>;
				Dictionary<string,string> Go2 = obj2 as Dictionary<string,string>;
				Temp1 = int.Parse(Go1[ColoumName].ToString());
				Temp2 = int.Parse(Go2[ColoumName].ToString());
			}             
			if(Temp1<Temp2) {
				return 1;
			}else if(Temp1>Temp2) {
				return -1;
			}
			return 0;
		});
		return ListObj;
	}
	/// <summary>
	/// 解密字符串
	/// </summary>
	public static string Decrypt(string pToDecrypt, string sKey) {
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();

		byte[] inputByteArray = Encoding.UTF8.GetBytes(pToDecrypt);

		byte[] rgbbyte = DecryptBytesToBytes(inputByteArray, sKey);

		return Encoding.UTF8.GetString(rgbbyte);
	}



	public static byte[] DecryptBytesToBytes(byte[] inputByteArray, string sKey) {
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();

		des.Mode = CipherMode.CBC;

		des.Key = Encoding.UTF8.GetBytes(sKey);

		des.IV = Encoding.UTF8.GetBytes(sKey);

		MemoryStream ms = new MemoryStream();

		CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);



		cs.Write(inputByteArray, 0, inputByteArray.Length);

		cs.FlushFinalBlock();


		return ms.ToArray();
	}

	public string GetTimesBySecond(float MaxTime,bool IsShowHour = false) {
		string S = MaxTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
		S = S.Split('.')[0];
		string times = string.Empty;
		string hour = int.Parse(S) / 3600 < 10 ? "0" + (int.Parse(S) / 3600) : (int.Parse(S) / 3600) + "";
		string minute = int.Parse(S) % 3600 / 60 < 10 ? "0" + (int.Parse(S) % 3600 / 60) : (int.Parse(S) % 3600 / 60) + "";
		string second = (int.Parse(S) % 3600) % 60 < 10 ? "0" + (int.Parse(S) % 3600) % 60 : (int.Parse(S) % 3600 % 60) + "";
		if(IsShowHour) {
			times = hour + ":" + minute + ":" + second;
		} else {
			times = minute + ":" + second;
		}
		return times;
	}

	public static string GetTimeNameBySecond(int Ctime) {
		string times = string.Empty;
		string S = Ctime.ToString();
		S = S.Split('.')[0];
		string hour = int.Parse(S) / 3600 > 0 ? (int.Parse(S) / 3600) + "" : string.Empty;
		string minute = int.Parse(S) % 3600 / 60 > 0 ? (int.Parse(S) % 3600 / 60) + "" : string.Empty;
		string second = int.Parse(S) % 3600 % 60 > 0 ? (int.Parse(S) % 3600 % 60) + "" : string.Empty;
		if(!string.IsNullOrEmpty(hour)) {
			times += DataSingleton<LocalizationMgr>.instance.GetValue("{0}小时",hour);
		}
		if(!string.IsNullOrEmpty(minute)){
			times += DataSingleton<LocalizationMgr>.instance.GetValue("分",minute);
		}
		if(!string.IsNullOrEmpty(second)) {
			times += DataSingleton<LocalizationMgr>.instance.GetValue("秒",second);
		}

		return times;
	}

	public static string GetQualityNameByNumber(int Quality) {
		string QualityName = string.Empty;
		switch(Quality){
		case 1:
			QualityName = DataSingleton<LocalizationMgr>.instance.GetValue("白");
			break;
		case 2:
			QualityName = DataSingleton<LocalizationMgr>.instance.GetValue("绿");
			break;
		case 3:
			QualityName = DataSingleton<LocalizationMgr>.instance.GetValue("蓝");
			break;
		case 4:
			QualityName = DataSingleton<LocalizationMgr>.instance.GetValue("紫");
			break;
		case 5:
			QualityName = DataSingleton<LocalizationMgr>.instance.GetValue("橙");
			break;
		}
		return QualityName;
	}

	public static int GetPageDepth(int level) {
		if(level < 1) {
			Debuger.LogError("Page Depth Error");
		}
		return (30 * (level - 1)) + 1;
	}
	public static DataIdType GetDataIdType (string cid,bool getStone = false) {
		DataIdType type = DataIdType.None;
		if (cid.Length < 6) {
			type = DataIdType.Money;
		}  else if(cid.IndexOf("10") == 0) {
			type = DataIdType.Hero;
		} else if(cid.IndexOf("11") == 0) {
			type = DataIdType.Equip;
		} else if(cid.IndexOf("12") == 0) {
			type = DataIdType.Prop;
			if(getStone) {
				if(cid.IndexOf("122") == 0) {
					type = DataIdType.Stone;
				}
			}
		} else if(cid.IndexOf("13") == 0) {
			type = DataIdType.Package;
		} else if(cid.IndexOf("20") == 0) {
			type = DataIdType.HeroSkin;
		} else if(cid.IndexOf("14") == 0) {
			type = DataIdType.HeroSpecify;
		}
		return type;
	}

	public static void AddSecondAwake(GameObject Cgo,bool IsPlayer) {

		AI Ai = Cgo.GetComponentInChildren<AI>();
		List<int> PlayerCareers = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty).TalentSecondAwakeDic;
		List<int> MonsterCareers = new List<int>();
		if(!string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.pvpUserId)) {
			MonsterCareers = DataSingleton<UserMgr>.instance.GetTalentState(true, MonoSingleton<GameControl>.instance.pvpUserId).TalentSecondAwakeDic;
		}
		if(Ai) {
			if(IsPlayer) {
				for(int i = 0; i < PlayerCareers.Count; i ++) {
					if(Ai.data.heroCareer == i+1 && Ai.data.heroCareer != 0 && PlayerCareers[i] > 0) {
						MonoSingleton<InitPlayer>.instance.PlayerSecondAwake.Add(Cgo.name);
						MonoSingleton<InitPlayer>.instance.InitPlayerSecondAwake.Add(Cgo.name);
						SummonSkillData SummonSkillDataTempPlayer = new SummonSkillData();
						SummonSkillDataTempPlayer.PlayerAI = Ai;
						SummonSkillDataTempPlayer.PlayerName = Cgo.name;
						SummonSkillDataTempPlayer.NoSummon = true;
						SummonSkillDataTempPlayer.heroCareer = Ai.data.heroCareer;
						SummonSkillDataTempPlayer.PlayerIndex = GetPlayerIndex(Cgo.name);
						if(SummonSkillDataTempPlayer.PlayerIndex != 0) {
							MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Add(SummonSkillDataTempPlayer);
						}
					}
				}
			}else {
				if(!string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.pvpUserId)) {
					for(int i = 0; i < MonsterCareers.Count; i ++) {
						if(Ai.data.heroCareer == i+1 && Ai.data.heroCareer != 0 && MonsterCareers[i] > 0) {
							Debuger.Log(" Monster AddSecondAwake: " + Ai.data.heroCareer + "   MonsterCareers.Count : " + MonsterCareers.Count);
							MonoSingleton<InitPlayer>.instance.MonsterSecondAwake.Add(Cgo.name);
							SummonSkillData SummonSkillDataTempPlayer = new SummonSkillData();
							SummonSkillDataTempPlayer.PlayerAI = Ai;
							SummonSkillDataTempPlayer.PlayerName = Cgo.name;
							SummonSkillDataTempPlayer.NoSummon = true;
							SummonSkillDataTempPlayer.heroCareer = Ai.data.heroCareer;
							SummonSkillDataTempPlayer.PlayerIndex = GetPlayerIndex(Cgo.name);
							if(SummonSkillDataTempPlayer.PlayerIndex != 0) {
								MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Add(SummonSkillDataTempPlayer);
							}
						}
					}
				}
			}
		}
	}

	public static int GetPlayerIndex(string PlayerName) {
		int Index = 0;
		if(PlayerName.Contains("1")) {
			Index = 1;
		}
		if(PlayerName.Contains("2")) {
			Index = 2;
		}
		if(PlayerName.Contains("3")) {
			Index = 3;
		}
		return Index;

	}

	public static string NumToW(string num) {
		int NumberTemp = int.Parse(num);
		if(NumberTemp > 10000) {
			string NumNew = NumberTemp + string.Empty;
			return NumNew.Substring(0, NumNew.Length -4) + "W";
		}else {
			return NumberTemp + string.Empty;
		}
	}

	public static bool NoReleasedSecondAwakeSkill(string PlayerIndex,bool IsPlayer) {
		bool IsRelease = false;
		if(IsPlayer) {
			for (int i = 0; i < MonoSingleton<InitPlayer>.instance.PlayerSecondAwake.Count; i++) {
				string NameTemp = MonoSingleton<InitPlayer>.instance.PlayerSecondAwake[i];
				if(NameTemp.Substring(NameTemp.Length-1,1) == PlayerIndex || NameTemp == PlayerIndex) {
					IsRelease = true;
				}
			}
		}else {
			for (int i = 0; i < MonoSingleton<InitPlayer>.instance.MonsterSecondAwake.Count; i++) {
				string NameTemp = MonoSingleton<InitPlayer>.instance.MonsterSecondAwake[i];
				if(NameTemp.Substring(NameTemp.Length-1,1) == PlayerIndex || NameTemp == PlayerIndex) {
					IsRelease = true;
				}
			}
		}
		return IsRelease;
	}

	public static bool PlayerStudySecondAwakeSkill(string PlayerIndex) {
		bool IsRelease = false;
		for (int i = 0; i < MonoSingleton<InitPlayer>.instance.InitPlayerSecondAwake.Count; i++) {
			string NameTemp = MonoSingleton<InitPlayer>.instance.InitPlayerSecondAwake[i];
			if(NameTemp.Substring(NameTemp.Length-1,1) == PlayerIndex || NameTemp == PlayerIndex) {
				IsRelease = true;
			}
		}
		return IsRelease;
	}

	public static string GetIconByDataId(string cid) {
		DataIdType type = Tools.GetDataIdType(cid, true);
		string icon = string.Empty;
		switch (type) {
		case DataIdType.Equip:
			return DataSingleton <EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.icon.ToString());
		case DataIdType.Hero:
			return cid;
		case DataIdType.Prop:
			return DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.image.ToString());
		case DataIdType.Stone:
			return DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.image.ToString());
		case DataIdType.Package:
			return DataSingleton<PackageMgr>.instance._GetValueByPropertyName(cid, PackageKey.icon.ToString());
		case DataIdType.Money:
			return DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(cid, ResourcesKey.icon.ToString());
		case DataIdType.HeroSkin:
			return DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(cid, HeroSkinKey.icon.ToString());
		case DataIdType.HeroSpecify:
			return string.Format("10{0}1", cid.Substring(2, 3));
		default:
			return icon;
		}
	}

	public static int PrayNumber() {
		int Times = 0;
		int Contribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
		int VipLevel = DataSingleton<VipMgr>.instance.VipLevel();
		int VipBlessTimes = int.Parse(DataSingleton<VipMgr>.instance._GetValueByPropertyName(VipLevel.ToString(), VipKey.guildBlessCount));
		int BlessTimes = int.Parse(DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(Contribution, TypeGuildKey.pray)) + VipBlessTimes;
		int ServerTimes = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.blessCount));
		if(BlessTimes >= ServerTimes) {
			Times =  BlessTimes - ServerTimes;
		}else {
			Times = 0;
		}
		return Times;
	}


	public static string ExchangeNumber(int OldNumber) {
		string NewNumber = string.Empty;
		if(OldNumber >= 1000000) {
			NewNumber = (OldNumber*0.0001f).ToString().Split('.')[0] + "W";
		}else {
			NewNumber = OldNumber.ToString();
		}
		return NewNumber;
	}

	public static Vector3 GetRangePosition(Vector3 CurrentPostion,float Radius) {
		Vector3 Position = Vector3.one;
		Vector2 AttackPosition = UnityEngine.Random.insideUnitCircle * Radius;
		Position = CurrentPostion + new Vector3(AttackPosition.x,0.0f,AttackPosition.y); 
		return Position;
	}

	public static List<object> GetOrderRankData(List<object> lists) {
		List<object> _lists = new List<object>();
		for(int i = 0; i < lists.Count; i ++) {
			Dictionary<string,object> Data = lists[i]as Dictionary<string,object>;
			if(Data.ContainsKey("rank")) {
				_lists.Add(lists[i]);
			}
		}
		_lists.Sort(delegate(object obj1, object obj2) {
			int Temp1 = 0,Temp2 = 0;
			Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
			Temp1 = int.Parse(Go1["rank"].ToString());
			Temp2 = int.Parse(Go2["rank"].ToString());                
			int result = Temp1.CompareTo(Temp2);
			return result;
		});
		return _lists;
	}

	public static List<object> GetOrderPersonPRankData(List<object> lists) {
		List<object> _lists = new List<object>();
		for(int i = 0; i < lists.Count; i ++) {
			Dictionary<string,object> Data = lists[i]as Dictionary<string,object>;
			if(Data.ContainsKey("baseProtoss") && Data.ContainsKey("lootProtoss")) {
				_lists.Add(lists[i]);
			}
		}
		_lists.Sort(delegate(object obj1, object obj2) {
			int Temp1 = 0,Temp2 = 0;
			Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
			Temp1 = int.Parse(Go1["baseProtoss"].ToString()) + int.Parse(Go1["lootProtoss"].ToString());
			Temp2 = int.Parse(Go2["baseProtoss"].ToString()) + int.Parse(Go2["lootProtoss"].ToString());                
			int result = Temp2.CompareTo(Temp1);
			return result;
		});
		return _lists;
	}

	public static List<object> GetOrderProtossTotalRankData(List<object> lists) {
		List<object> _lists = new List<object>();
		for(int i = 0; i < lists.Count; i ++) {
			Dictionary<string,object> Data = lists[i]as Dictionary<string,object>;
			if(Data.ContainsKey("protoss")) {
				_lists.Add(lists[i]);
			}
		}
		_lists.Sort(delegate(object obj1, object obj2) {
			int Temp1 = 0,Temp2 = 0;
			Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
			Temp1 = int.Parse(Go1["protoss"].ToString()) ;
			Temp2 = int.Parse(Go2["protoss"].ToString()) ;                
			int result = Temp2.CompareTo(Temp1);
			return result;
		});
		return _lists;
	}

	public static List<Dictionary<string,object>> GetOrderRanDic(List<Dictionary<string,object>> lists) {
		List<Dictionary<string,object>> _lists = new List<Dictionary<string, object>>();
		for(int i = 0; i < lists.Count; i ++) {
			if(lists[i].ContainsKey("rank")) {
				_lists.Add(lists[i]);
			}
		}
		_lists.Sort(delegate(Dictionary<string,object> obj1, Dictionary<string,object> obj2) {
			int Temp1 = 0,Temp2 = 0;
			Temp1 = int.Parse(obj1["rank"].ToString());
			Temp2 = int.Parse(obj2["rank"].ToString());                
			int result = Temp1.CompareTo(Temp2);
			return result;
		});
		return _lists;
	}

	public static List<GuildTotalKillData> GetGuildKillData(List<GuildTotalKillData> lists) {
		List<GuildTotalKillData> _lists = new List<GuildTotalKillData>();
		for(int i = 0; i < lists.Count; i ++) {
			_lists.Add(lists[i]);
		}
		_lists.Sort(delegate(GuildTotalKillData x, GuildTotalKillData y) {
			int result = y.TotalKill.CompareTo(x.TotalKill);
			if(result == 0) {
				result = y.LXKill.CompareTo(x.LXKill);
			}
			return result;
		});
		return _lists;
	}

	public static List<DefRankData> GetHeroDefData(List<DefRankData> lists) {
		List<DefRankData> _lists = new List<DefRankData>();
		for(int i = 0; i < lists.Count; i ++) {
			_lists.Add(lists[i]);
		}
		_lists.Sort(delegate(DefRankData x, DefRankData y) {
			int result = x.defpos.CompareTo(y.defpos);
			return result;
		});
		return _lists;
	}

	public static List<object> GetOrderListByState(List<object> lists) {
		List<object> ListTemp = new List<object>();
		List<object> ListTemp1 = new List<object>();
		List<object> ListTemp11 = new List<object>();
		for(int i = 0;i < lists.Count; i ++) {
			Dictionary<string,object> Data = lists[i]as Dictionary<string,object>;
			if(Data["state"].ToString() != "1") {
				ListTemp1.Add(lists[i]);
			}else {
				ListTemp11.Add(lists[i]);
			}
		}
		ListTemp1.Sort(delegate(object obj1,object obj2) {
			int x = 0;int y = 0;
			Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
			x = int.Parse(Go1["state"].ToString());
			y = int.Parse(Go2["state"].ToString());
			int result = x.CompareTo(y);
			if(result == 0) {
				int order1 = 0;
				int order2 = 0;
				if(Go1.ContainsKey("id")) {
					order1 = int.Parse(Go1["id"].ToString());
					order2 = int.Parse(Go2["id"].ToString());
				}
				if(Go1.ContainsKey("day")) {
					order1 = int.Parse(Go1["day"].ToString());
					order2 = int.Parse(Go2["day"].ToString());
				}
				
				result = order1.CompareTo(order2);
			}
			return result;
		});
		for(int i = 0; i < ListTemp1.Count; i ++) {
			ListTemp.Add(ListTemp1[i]);
		}
		if(ListTemp11.Count >= 1) {
			for(int j = 0; j < ListTemp11.Count; j++) {
				ListTemp.Add(ListTemp11[j]);
			}
		}
		return ListTemp;
	}

	public static List<object> GetOrderListByState01(List<object> lists) {
		List<object> ListTemp = new List<object>();
		List<object> ListTemp1 = new List<object>();
		List<object> ListTemp11 = new List<object>();
		for(int i = 0;i < lists.Count; i ++) {
			Dictionary<string,object> Data = lists[i]as Dictionary<string,object>;
			if(Data["state"].ToString() != "1") {
				ListTemp1.Add(lists[i]);
			}else {
				ListTemp11.Add(lists[i]);
			}
		}
		ListTemp1.Sort(delegate(object obj1,object obj2) {
			int x = 0;int y = 0;
			Dictionary<string,object> Go1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> Go2 = obj2 as Dictionary<string,object>;
			x = int.Parse(Go1["state"].ToString());
			y = int.Parse(Go2["state"].ToString());
			int result = x.CompareTo(y);
			if(result == 0) {
				int order1 = 0;
				int order2 = 0;
				if(Go1.ContainsKey("id")) {
					order1 = int.Parse(Go1["id"].ToString());
					order2 = int.Parse(Go2["id"].ToString());
				}
				result = order1.CompareTo(order2);
			}
			return result;
		});
		for(int i = 0; i < ListTemp1.Count; i ++) {
			ListTemp.Add(ListTemp1[i]);
		}
		if(ListTemp11.Count >= 1) {
			for(int j = 0; j < ListTemp11.Count; j++) {
				ListTemp.Add(ListTemp11[j]);
			}
		}
		return ListTemp;
	}

	public static string GetIndexByIds(List<OrderIndexData> lists,string Ids) {
		string _Temp = string.Empty;
		for(int i = 0; i < lists.Count; i ++) {
			if(lists[i].Ids == Ids) {
				_Temp = lists[i].Indexs.ToString();
			}
		}
		return _Temp;
	}

	public static string ExchangeNumberWWW(int OldNumber) {
		string NewNumber = string.Empty;
		if(OldNumber >= 10000) {
			NewNumber = (OldNumber*0.0001f).ToString().Split('.')[0] + "W";
		}else {
			NewNumber = OldNumber.ToString();
		}
		return NewNumber;
	}
	
	public static string GetActivityTime(string BeginTime,string EndTime) {
		string Time = string.Empty;
		DateTime dtb = DateTime.Parse (BeginTime);
		DateTime dte = DateTime.Parse (EndTime);
		Time = string.Format ("{0:MM-dd}",dtb) + " ～ " +string.Format ("{0:MM-dd}",dte);
		return Time;
	}

	public static string GetGoodNameByID(string Cid) {
		string CidName = string.Empty;
		DataIdType type = Tools.GetDataIdType(Cid, false);
		if (type == DataIdType.Money) {
			CidName = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(Cid, ResourcesKey.name.ToString());
		} 
		return CidName;
	}
}
