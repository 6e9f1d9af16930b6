/*
 * Static helpers for a game UI and battle layer, sharing the partial class Tools. Most of them
 * order lists of row dictionaries by parsed numeric columns, either sorting the caller's list in
 * place or returning a filtered, sorted copy. The others turn data ids into a category, an icon or
 * a name, format seconds and large numbers for display, and record second-awake heroes in shared
 * InitPlayer lists that later lookups read back. One pair DES-decrypts Base64 text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public partial class Tools {

	/// <summary>
	/// Maps skill slots 1 to 6 onto SummonerSkillType values and broadcasts the
	/// "PlayerReleaseSummonSkill" event with the side flag. Any other index broadcasts nothing.
	/// </summary>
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

	/// <summary>
	/// Copies each row of the guild member table and orders it by "job", largest first. Dictionary
	/// enumeration order is not defined, so rows with equal values may come out in any order.
	/// </summary>
	public static List<object> GetMemberList() {
		Dictionary<string, Dictionary<string, string>> idDataDic = DataSingleton<GuildMemberMgr>.instance.IdDataDic;
		List<object> rows = new List<object>();
		foreach (KeyValuePair<string, Dictionary<string, string>> de in idDataDic) {
			rows.Add(de.Value);
		}
		// The rows are Dictionary<string,string>, so the comparer takes its second branch. Every
		// row must hold an integer "job" value, or int.Parse throws.
		rows = GetOrderListObjct(rows,"job");
		return rows;
	}

	/// <summary>
	/// Same pattern as GetMemberList, ordered by the numeric id column, largest first.
	/// </summary>
	public static List<object> GetProtossRewardList() {
		Dictionary<string, Dictionary<string, string>> idDataDic = DataSingleton<GuildprotossReachMgr>.instance.IdDataDic;
		List<object> rows = new List<object>();
		foreach (KeyValuePair<string, Dictionary<string, string>> de in idDataDic) {
			rows.Add(de.Value);
		}
		rows = GetOrderListObjct(rows, GuildprotossReachKey.id.ToString());
		return rows;
	}

	/// <summary>
	/// Same pattern, ordered by the gprotoss column, largest first.
	/// </summary>
	public static List<object> GetGuildProtossList() {
		Dictionary<string, Dictionary<string, string>> idDataDic = DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic;
		List<object> rows = new List<object>();
		foreach (KeyValuePair<string, Dictionary<string, string>> de in idDataDic) {
			rows.Add(de.Value);
		}
		rows = GetOrderListObjct(rows, Guild_battle_rankKey.gprotoss.ToString());
		return rows;
	}

	/// <summary>
	/// Same pattern, ordered by the bossHurt column, largest first.
	/// </summary>
	public static List<object> GetMemberHurtList() {
		List<object> rows = new List<object>();
		Dictionary<string, Dictionary<string, string>> idDataDic = DataSingleton<Guild_fb_dekMgr>.instance.IdDataDic;
		foreach (KeyValuePair<string, Dictionary<string, string>> de in idDataDic) {
			rows.Add(de.Value);
		}
		rows = GetOrderListObjct(rows,Guild_fb_dekKey.bossHurt.ToString());
		return rows;
	}

	/// <summary>
	/// Sorts the given list in place and returns that same instance, so the caller's list changes
	/// too. With Types "asc" the comparer returns 1 when value1 &lt; value2, which puts larger
	/// values first. Any other Types value puts smaller values first. Rows of any other type
	/// compare as 0 and 0 (equal).
	/// </summary>
	public static List<object> GetOrderList(List<object> Obj,string ColoumName = "state",string Types = "asc" ) {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			int value1 = 0,value2 = 0;
			// The type of obj1 decides how obj2 is read, so all rows are expected to share one
			// dictionary type. Each must hold ColoumName as an int string.
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
				value1 = int.Parse(row1[ColoumName].ToString());
				value2 = int.Parse(row2[ColoumName].ToString());
			} else if(obj1 is Dictionary<string,string>) {
				Dictionary<string,string> row1 = obj1 as Dictionary<string,string>;
				Dictionary<string,string> row2 = obj2 as Dictionary<string,string>;
				value1 = int.Parse(row1[ColoumName].ToString());
				value2 = int.Parse(row2[ColoumName].ToString());
			}          
			if(Types == "asc") {
				if(value1<value2) {
					return 1;
				}else if(value1>value2) {
					return -1;
				}
			}else {
				if(value1>value2) {
					return 1;
				}else if(value1<value2) {
					return -1;
				}
			}
			return 0;
		});
		return ListObj;
	}

	/// <summary>
	/// Reads ColoumName as epoch milliseconds, added to UnixEpoch to make a DateTime, and sorts in
	/// place. "asc" puts earlier times first and any other value puts later times first. Only
	/// Dictionary&lt;string,object&gt; rows are parsed; other rows stay at the default DateTime and
	/// compare equal.
	/// </summary>
	public static List<object> GetOrderListByLong(List<object> Obj,string ColoumName = "state",string Types = "asc" ) {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			DateTime value1 = new DateTime(),
			value2 = new DateTime();
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
				value1 = UnixEpoch.AddMilliseconds(long.Parse(row1[ColoumName].ToString()));
				value2 = UnixEpoch.AddMilliseconds(long.Parse(row2[ColoumName].ToString()));
			}
			if(Types == "asc") {
				if(DateTime.Compare(value1,value2)>0) {
					return 1;
				}else if(DateTime.Compare(value1,value2)<0) {
					return -1;
				}
			}else {
				if(value1>value2) {
					return -1;
				}else if(value1<value2) {
					return 1;
				}
			}
			return 0;
		});
		return ListObj;
	}

	/// <summary>
	/// Sorts in place, ascending by ColoumName. Ties are broken by ColoumName1, with the larger
	/// second value first. Example: progress 3/prayTime 100 and progress 3/prayTime 200 give the
	/// 200 row first, while progress 2 precedes both.
	/// </summary>
	public static List<object> GetWishMoreOrderList(List<object> Obj,string ColoumName = "progress",string ColoumName1 = "prayTime") {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			long value1 = 0,value2 = 0,secondValue1 = 0,secondValue2 = 0;
			// Only Dictionary<string,object> rows are read, and all four values are parsed before
			// any comparison, so both columns must exist in every such row.
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
				value1 = long.Parse(row1[ColoumName].ToString());
				value2 = long.Parse(row2[ColoumName].ToString());
				secondValue1 = long.Parse(row1[ColoumName1].ToString());
				secondValue2 = long.Parse(row2[ColoumName1].ToString());
			}     
			if(value1 > value2) {
				return 1;
			}else if(value1 < value2) {
				return -1;
			}else {
				if(!string.IsNullOrEmpty(ColoumName1)) {
					if(value1 == value2) {
						if(secondValue1 < secondValue2) {
							return 1;
						}else if(secondValue1 > secondValue2) {
							return -1;
						}
					}
				}
			}
			return 0;
		});
		return ListObj;
	}
	/// <summary>
	/// Descending integer sort in place, used by the table list getters above. List.Sort is not
	/// stable, so rows with equal values may be reordered.
	/// </summary>
	public static List<object> GetOrderListObjct(List<object> Obj,string ColoumName = "job") {
		List<object> ListObj = Obj;
		ListObj.Sort(delegate(object obj1, object obj2) {
			int value1 = 0,value2 = 0;
			if(obj1 is  Dictionary<string,object>) {
				Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
				Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
				value1 = int.Parse(row1[ColoumName].ToString());
				value2 = int.Parse(row2[ColoumName].ToString());
			}else if(obj1 is Dictionary<string,string>) {
				Dictionary<string,string> row1 = obj1 as Dictionary<string,string>;
				Dictionary<string,string> row2 = obj2 as Dictionary<string,string>;
				value1 = int.Parse(row1[ColoumName].ToString());
				value2 = int.Parse(row2[ColoumName].ToString());
			}             
			if(value1<value2) {
				return 1;
			}else if(value1>value2) {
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
		// Decodes the Base64 text to bytes, decrypts them through DecryptBytesToBytes and reads
		// the result as UTF-8. Malformed Base64 makes Convert.FromBase64String throw
		// FormatException.
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();

		byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);

		byte[] rgbbyte = DecryptBytesToBytes(inputByteArray, sKey);

		return Encoding.UTF8.GetString(rgbbyte);
	}



	/// <summary>
	/// DES in CBC mode, using the UTF-8 bytes of sKey as both key and IV. DES takes an 8-byte key,
	/// so sKey must encode to exactly 8 bytes or the Key setter throws.
	/// </summary>
	public static byte[] DecryptBytesToBytes(byte[] inputByteArray, string sKey) {
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();

		des.Mode = CipherMode.CBC;

		des.Key = Encoding.UTF8.GetBytes(sKey);

		des.IV = Encoding.UTF8.GetBytes(sKey);

		MemoryStream ms = new MemoryStream();

		// The decryptor writes its plaintext into the MemoryStream as ciphertext is pushed through
		// the CryptoStream.
		CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);



		cs.Write(inputByteArray, 0, inputByteArray.Length);

		// Processes the last block and removes the default PKCS7 padding. Input with a wrong
		// length or wrong padding throws CryptographicException here.
		cs.FlushFinalBlock();


		// Reading the MemoryStream contents is only complete after the final block has been
		// flushed above.
		return ms.ToArray();
	}

	/// <summary>
	/// Instance method that formats whole seconds as zero-padded "hh:mm:ss" or "mm:ss". The
	/// fraction is cut by splitting the invariant-culture text at '.'. Example: 3725.6 gives
	/// "3725", so hour 1, minute 2, second 5, giving "01:02:05", or "02:05" without hours. Hours
	/// are dropped, not folded into minutes.
	/// </summary>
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

	/// <summary>
	/// Splits Ctime into hours, minutes and seconds. Zero parts are skipped and each remaining part
	/// goes through its localization key with the number as the argument. Example: 3665 gives parts
	/// 1, 1 and 5, and all three are appended in hour, minute, second order. An input of 0 returns
	/// an empty string.
	/// </summary>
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

	/// <summary>
	/// Maps quality 1 to 5 to localized names through fixed keys. Any other number returns an empty
	/// string.
	/// </summary>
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

	/// <summary>
	/// Gives each page level a band of 30 depth values: level 1 gives 1, level 2 gives 31, level 3
	/// gives 61. A level below 1 is only logged, and the formula still runs, so level 0 returns
	/// -29.
	/// </summary>
	public static int GetPageDepth(int level) {
		if(level < 1) {
			Debuger.LogError("Page Depth Error");
		}
		return (30 * (level - 1)) + 1;
	}
	/// <summary>
	/// Classifies an id by its length and leading digits. Any id shorter than 6 characters is
	/// Money, whatever its digits. The prefix checks run in order, and an unmatched prefix returns
	/// None. A null cid throws on Length.
	/// </summary>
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
			// "122" ids become Stone only when getStone is set. Otherwise "122001" stays Prop like
			// any "12" id.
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

	/// <summary>
	/// Registers a spawned hero as second-awakened when its side's talent list marks its career.
	/// List index i stands for career i+1, and a value above 0 means awakened. Because a career
	/// matches at most one index, each call adds at most one entry. Repeated calls for the same
	/// object add duplicates.
	/// </summary>
	public static void AddSecondAwake(GameObject Cgo,bool IsPlayer) {

		AI Ai = Cgo.GetComponentInChildren<AI>();
		List<int> PlayerCareers = DataSingleton<UserMgr>.instance.GetTalentState(false, string.Empty).TalentSecondAwakeDic;
		List<int> MonsterCareers = new List<int>();
		// The opponent's talent list is loaded only in PvP, that is when pvpUserId is set.
		// Otherwise it stays empty.
		if(!string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.pvpUserId)) {
			MonsterCareers = DataSingleton<UserMgr>.instance.GetTalentState(true, MonoSingleton<GameControl>.instance.pvpUserId).TalentSecondAwakeDic;
		}
		if(Ai) {
			if(IsPlayer) {
				for(int i = 0; i < PlayerCareers.Count; i ++) {
					if(Ai.data.heroCareer == i+1 && Ai.data.heroCareer != 0 && PlayerCareers[i] > 0) {
						// Player heroes go into both PlayerSecondAwake and InitPlayerSecondAwake.
						// PlayerStudySecondAwakeSkill reads the second list.
						MonoSingleton<InitPlayer>.instance.PlayerSecondAwake.Add(Cgo.name);
						MonoSingleton<InitPlayer>.instance.InitPlayerSecondAwake.Add(Cgo.name);
						SummonSkillData SummonSkillDataTempPlayer = new SummonSkillData();
						SummonSkillDataTempPlayer.PlayerAI = Ai;
						SummonSkillDataTempPlayer.PlayerName = Cgo.name;
						SummonSkillDataTempPlayer.NoSummon = true;
						SummonSkillDataTempPlayer.heroCareer = Ai.data.heroCareer;
						SummonSkillDataTempPlayer.PlayerIndex = GetPlayerIndex(Cgo.name);
						// Summon data is queued only when the object name contains 1, 2 or 3,
						// because GetPlayerIndex returns 0 otherwise.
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
							// Monster-side heroes go only into MonsterSecondAwake, not into the
							// Init list.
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

	/// <summary>
	/// Later checks override earlier ones, so a name containing several of the digits gets the
	/// highest. "Hero12" gives 2, and a name with none gives 0.
	/// </summary>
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

	/// <summary>
	/// Values above 10000 lose their last four digits, truncated rather than rounded, and gain "W":
	/// "123456" gives "12W". Exactly 10000 stays "10000". The input must parse as an int.
	/// </summary>
	public static string NumToW(string num) {
		int NumberTemp = int.Parse(num);
		if(NumberTemp > 10000) {
			string NumNew = NumberTemp + string.Empty;
			return NumNew.Substring(0, NumNew.Length -4) + "W";
		}else {
			return NumberTemp + string.Empty;
		}
	}

	/// <summary>
	/// Returns true when any recorded name on the chosen side ends with the PlayerIndex character,
	/// or equals PlayerIndex in full. It returns false for an empty list.
	/// </summary>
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

	/// <summary>
	/// Same match as NoReleasedSecondAwakeSkill, but only over InitPlayerSecondAwake, which only
	/// player heroes fill.
	/// </summary>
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

	/// <summary>
	/// Resolves an icon by category, using GetDataIdType with stones split out. Hero ids are their
	/// own icon, and None gives an empty string.
	/// </summary>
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
			// HeroSpecify ids always have at least 6 characters, since shorter ids are Money, so
			// Substring(2, 3) is in range. It takes characters 2 to 4 between "10" and "1":
			// "140051" gives "100051".
			return string.Format("10{0}1", cid.Substring(2, 3));
		default:
			return icon;
		}
	}

	/// <summary>
	/// Remaining guild prayers equal the contribution-based allowance plus the VIP bonus, minus the
	/// server's used count, floored at 0. Example: 5 + 2 - 3 gives 4, and a used count of 9 gives
	/// 0.
	/// </summary>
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


	/// <summary>
	/// At one million or more, scales by 0.0001 as a float and keeps the text before '.', then
	/// appends "W". Example: 1234567 gives about 123.4567, so "123W". Smaller values are printed as
	/// they are.
	/// </summary>
	public static string ExchangeNumber(int OldNumber) {
		string NewNumber = string.Empty;
		if(OldNumber >= 1000000) {
			NewNumber = (OldNumber*0.0001f).ToString().Split('.')[0] + "W";
		}else {
			NewNumber = OldNumber.ToString();
		}
		return NewNumber;
	}

	/// <summary>
	/// Picks a random point within Radius of CurrentPostion on the horizontal XZ plane, with Y
	/// unchanged. The Vector3.one start value is always overwritten.
	/// </summary>
	public static Vector3 GetRangePosition(Vector3 CurrentPostion,float Radius) {
		Vector3 Position = Vector3.one;
		Vector2 AttackPosition = UnityEngine.Random.insideUnitCircle * Radius;
		Position = CurrentPostion + new Vector3(AttackPosition.x,0.0f,AttackPosition.y); 
		return Position;
	}

	/// <summary>
	/// Builds a new list, so the input keeps its order. It keeps only rows that have a "rank" key
	/// and orders them by rank, smallest first.
	/// </summary>
	public static List<object> GetOrderRankData(List<object> lists) {
		List<object> sorted = new List<object>();
		for(int i = 0; i < lists.Count; i ++) {
			Dictionary<string,object> row = lists[i]as Dictionary<string,object>;
			if(row.ContainsKey("rank")) {
				sorted.Add(lists[i]);
			}
		}
		sorted.Sort(delegate(object obj1, object obj2) {
			int rank1 = 0,rank2 = 0;
			Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
			rank1 = int.Parse(row1["rank"].ToString());
			rank2 = int.Parse(row2["rank"].ToString());                
			int result = rank1.CompareTo(rank2);
			return result;
		});
		return sorted;
	}

	/// <summary>
	/// Keeps rows with both protoss keys and orders them by their sum, largest first. A row with
	/// base 10 and loot 5 (15) comes before one totalling 12.
	/// </summary>
	public static List<object> GetOrderPersonPRankData(List<object> lists) {
		List<object> sorted = new List<object>();
		for(int i = 0; i < lists.Count; i ++) {
			Dictionary<string,object> row = lists[i]as Dictionary<string,object>;
			if(row.ContainsKey("baseProtoss") && row.ContainsKey("lootProtoss")) {
				sorted.Add(lists[i]);
			}
		}
		sorted.Sort(delegate(object obj1, object obj2) {
			int protoss1 = 0,protoss2 = 0;
			Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
			protoss1 = int.Parse(row1["baseProtoss"].ToString()) + int.Parse(row1["lootProtoss"].ToString());
			protoss2 = int.Parse(row2["baseProtoss"].ToString()) + int.Parse(row2["lootProtoss"].ToString());                
			int result = protoss2.CompareTo(protoss1);
			return result;
		});
		return sorted;
	}

	/// <summary>
	/// Keeps rows with a "protoss" key and orders them by that value, largest first, in a new list.
	/// </summary>
	public static List<object> GetOrderProtossTotalRankData(List<object> lists) {
		List<object> sorted = new List<object>();
		for(int i = 0; i < lists.Count; i ++) {
			Dictionary<string,object> row = lists[i]as Dictionary<string,object>;
			if(row.ContainsKey("protoss")) {
				sorted.Add(lists[i]);
			}
		}
		sorted.Sort(delegate(object obj1, object obj2) {
			int protoss1 = 0,protoss2 = 0;
			Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
			protoss1 = int.Parse(row1["protoss"].ToString()) ;
			protoss2 = int.Parse(row2["protoss"].ToString()) ;                
			int result = protoss2.CompareTo(protoss1);
			return result;
		});
		return sorted;
	}

	/// <summary>
	/// Typed version of GetOrderRankData: filters on "rank" and sorts ascending into a new list.
	/// </summary>
	public static List<Dictionary<string,object>> GetOrderRanDic(List<Dictionary<string,object>> lists) {
		List<Dictionary<string,object>> sorted = new List<Dictionary<string, object>>();
		for(int i = 0; i < lists.Count; i ++) {
			if(lists[i].ContainsKey("rank")) {
				sorted.Add(lists[i]);
			}
		}
		sorted.Sort(delegate(Dictionary<string,object> obj1, Dictionary<string,object> obj2) {
			int rank1 = 0,rank2 = 0;
			rank1 = int.Parse(obj1["rank"].ToString());
			rank2 = int.Parse(obj2["rank"].ToString());                
			int result = rank1.CompareTo(rank2);
			return result;
		});
		return sorted;
	}

	/// <summary>
	/// Copies the list and orders by TotalKill, highest first. Ties are broken by LXKill, also
	/// highest first.
	/// </summary>
	public static List<GuildTotalKillData> GetGuildKillData(List<GuildTotalKillData> lists) {
		List<GuildTotalKillData> sorted = new List<GuildTotalKillData>();
		for(int i = 0; i < lists.Count; i ++) {
			sorted.Add(lists[i]);
		}
		sorted.Sort(delegate(GuildTotalKillData x, GuildTotalKillData y) {
			int result = y.TotalKill.CompareTo(x.TotalKill);
			if(result == 0) {
				result = y.LXKill.CompareTo(x.LXKill);
			}
			return result;
		});
		return sorted;
	}

	/// <summary>
	/// Copies the list and orders it by defpos, ascending.
	/// </summary>
	public static List<DefRankData> GetHeroDefData(List<DefRankData> lists) {
		List<DefRankData> sorted = new List<DefRankData>();
		for(int i = 0; i < lists.Count; i ++) {
			sorted.Add(lists[i]);
		}
		sorted.Sort(delegate(DefRankData x, DefRankData y) {
			int result = x.defpos.CompareTo(y.defpos);
			return result;
		});
		return sorted;
	}

	/// <summary>
	/// Every row needs a "state" key. Rows whose state text is "1" are set aside in their original
	/// order and appended last. The rest are sorted by numeric state, ascending. Example: states 1,
	/// 3, 0, 2 come out as 0, 2, 3, 1.
	/// </summary>
	public static List<object> GetOrderListByState(List<object> lists) {
		List<object> ordered = new List<object>();
		List<object> otherRows = new List<object>();
		List<object> stateOneRows = new List<object>();
		for(int i = 0;i < lists.Count; i ++) {
			Dictionary<string,object> row = lists[i]as Dictionary<string,object>;
			if(row["state"].ToString() != "1") {
				otherRows.Add(lists[i]);
			}else {
				stateOneRows.Add(lists[i]);
			}
		}
		otherRows.Sort(delegate(object obj1,object obj2) {
			int state1 = 0;int state2 = 0;
			Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
			state1 = int.Parse(row1["state"].ToString());
			state2 = int.Parse(row2["state"].ToString());
			int result = state1.CompareTo(state2);
			if(result == 0) {
				int order1 = 0;
				int order2 = 0;
				// Ties on state fall back to "id", and "day" overrides "id" when present. Only
				// row1 is checked for the key, so rows are expected to share one shape. A row with
				// neither key compares equal.
				if(row1.ContainsKey("id")) {
					order1 = int.Parse(row1["id"].ToString());
					order2 = int.Parse(row2["id"].ToString());
				}
				if(row1.ContainsKey("day")) {
					order1 = int.Parse(row1["day"].ToString());
					order2 = int.Parse(row2["day"].ToString());
				}
				
				result = order1.CompareTo(order2);
			}
			return result;
		});
		for(int i = 0; i < otherRows.Count; i ++) {
			ordered.Add(otherRows[i]);
		}
		if(stateOneRows.Count >= 1) {
			for(int j = 0; j < stateOneRows.Count; j++) {
				ordered.Add(stateOneRows[j]);
			}
		}
		return ordered;
	}

	/// <summary>
	/// Same as GetOrderListByState, but ties on state fall back only to "id".
	/// </summary>
	public static List<object> GetOrderListByState01(List<object> lists) {
		List<object> ordered = new List<object>();
		List<object> otherRows = new List<object>();
		List<object> stateOneRows = new List<object>();
		for(int i = 0;i < lists.Count; i ++) {
			Dictionary<string,object> row = lists[i]as Dictionary<string,object>;
			if(row["state"].ToString() != "1") {
				otherRows.Add(lists[i]);
			}else {
				stateOneRows.Add(lists[i]);
			}
		}
		otherRows.Sort(delegate(object obj1,object obj2) {
			int state1 = 0;int state2 = 0;
			Dictionary<string,object> row1 = obj1 as Dictionary<string,object>;
			Dictionary<string,object> row2 = obj2 as Dictionary<string,object>;
			state1 = int.Parse(row1["state"].ToString());
			state2 = int.Parse(row2["state"].ToString());
			int result = state1.CompareTo(state2);
			if(result == 0) {
				int order1 = 0;
				int order2 = 0;
				if(row1.ContainsKey("id")) {
					order1 = int.Parse(row1["id"].ToString());
					order2 = int.Parse(row2["id"].ToString());
				}
				result = order1.CompareTo(order2);
			}
			return result;
		});
		for(int i = 0; i < otherRows.Count; i ++) {
			ordered.Add(otherRows[i]);
		}
		if(stateOneRows.Count >= 1) {
			for(int j = 0; j < stateOneRows.Count; j++) {
				ordered.Add(stateOneRows[j]);
			}
		}
		return ordered;
	}

	/// <summary>
	/// Scans the whole list, so the last entry whose Ids matches wins. No match gives an empty
	/// string.
	/// </summary>
	public static string GetIndexByIds(List<OrderIndexData> lists,string Ids) {
		string index = string.Empty;
		for(int i = 0; i < lists.Count; i ++) {
			if(lists[i].Ids == Ids) {
				index = lists[i].Indexs.ToString();
			}
		}
		return index;
	}

	/// <summary>
	/// Like ExchangeNumber, but the "W" form starts at 10000: 25000 gives 2.5, so "2W".
	/// </summary>
	public static string ExchangeNumberWWW(int OldNumber) {
		string NewNumber = string.Empty;
		if(OldNumber >= 10000) {
			NewNumber = (OldNumber*0.0001f).ToString().Split('.')[0] + "W";
		}else {
			NewNumber = OldNumber.ToString();
		}
		return NewNumber;
	}
	
	/// <summary>
	/// Parses both times with DateTime.Parse, which depends on the current culture. It outputs each
	/// as month-day, joined by " ～ ".
	/// </summary>
	public static string GetActivityTime(string BeginTime,string EndTime) {
		string Time = string.Empty;
		DateTime dtb = DateTime.Parse (BeginTime);
		DateTime dte = DateTime.Parse (EndTime);
		Time = string.Format ("{0:MM-dd}",dtb) + " ～ " +string.Format ("{0:MM-dd}",dte);
		return Time;
	}

	/// <summary>
	/// Looks up names only for Money ids, that is ids shorter than 6 characters. Every other id
	/// returns an empty string.
	/// </summary>
	public static string GetGoodNameByID(string Cid) {
		string CidName = string.Empty;
		DataIdType type = Tools.GetDataIdType(Cid, false);
		if (type == DataIdType.Money) {
			CidName = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(Cid, ResourcesKey.name.ToString());
		} 
		return CidName;
	}
}
