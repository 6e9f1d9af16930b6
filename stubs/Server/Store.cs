// Stand-in for the game server: the in-memory records (login-server accounts, SMS codes, one player record per account and server).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public class Account
	{
		public string Name;
		public string Password;
		public string Phone = string.Empty;
		public string PlatformId;
		public string Device = string.Empty;
		public bool Sdk;
	}

	public class Player
	{
		public string Uid;
		public string PlatformId;
		public string ServerId;
		public string Token = string.Empty;
		public bool Created = true;
		// UserKey fields, as UserMgr.ApplyDataBase stores them (res is rebuilt from Items).
		public readonly Dictionary<string, object> User = new Dictionary<string, object>();
		public readonly Dictionary<string, int> Items = new Dictionary<string, int>();
		public readonly List<Dictionary<string, object>> Roles = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> Equips = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> Ckpot = new List<Dictionary<string, object>>();
		public readonly List<Dictionary<string, object>> Skins = new List<Dictionary<string, object>>();
		public readonly Dictionary<string, object> Modules = new Dictionary<string, object>();
		// Learned talents by talent id (UserTalentKey: cid, lv, enabled, type).
		public readonly Dictionary<string, Dictionary<string, object>> Talents = new Dictionary<string, Dictionary<string, object>>();
		// Hero stones taken today from the exchange (6001) by stone id.
		public readonly Dictionary<string, int> Exchanged = new Dictionary<string, int>();
		// The monster hunt (UserHuntKey fields), made on first use by Handlers.Hunt.
		public readonly Dictionary<string, object> Hunt = new Dictionary<string, object>();
		public readonly List<string> Steps = new List<string>();
		public readonly List<Dictionary<string, object>> Pushes = new List<Dictionary<string, object>>();
		public int Sword, PvpSword;
		public long RegTime;

		public string Str(string key) { object v; return User.TryGetValue(key, out v) && v != null ? v.ToString() : string.Empty; }
		public long Num(string key) { long v; return long.TryParse(Str(key), out v) ? v : 0; }
		public void Set(string key, object value) { User[key] = value; }

		// The user object of replies (1001 "data", battle "user"): every UserKey field with res as JSON text.
		public Dictionary<string, object> UserData()
		{
			var d = new Dictionary<string, object>(User);
			d["res"] = MiniJSON.Json.Serialize(Items);
			return d;
		}

		public string FirstRoleCid()
		{
			return Roles.Count > 0 ? Roles[0]["cid"].ToString() : string.Empty;
		}
	}

	public class Store
	{
		public readonly object Lock = new object();
		public readonly Tables Tables;
		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
		public readonly Dictionary<string, Player> PlayersByUid = new Dictionary<string, Player>();
		readonly Dictionary<string, Player> playersByLogin = new Dictionary<string, Player>();
		// phone -> code sent by 994 (printed to the log: there is no SMS gateway).
		public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
		readonly string secret = Guid.NewGuid().ToString("N");
		readonly Random random = new Random();
		// Players' uids start at 10000000: the client names a lower uid (a robot) from type_rankRewards.
		int nextUid = 10000001, nextPlatform = 1, nextRole = 1, nextEquip = 1;
		public int InitLevel = 1;
		public string InitCkpot;
		public string InitStep;

		public Store(Tables tables) { Tables = tables; }

		// The stand-in's clock (timed rules, the replies' systime): real time, moved forward by --clock (Program.cs) for the jobs of
		// a weekday's hours, and from the start ClockRate times as fast (--clock-rate N).
		public static long ClockAhead;
		public static double ClockRate = 1;
		static readonly long clockStart = RealNow();
		static long RealNow() { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds; }
		public static long Now() { return clockStart + ClockAhead + (long)((RealNow() - clockStart) * ClockRate); }

		public string RandomDigits(int n)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < n; i++) sb.Append((char)('0' + random.Next(10)));
			return sb.ToString();
		}

		public int Roll(int n) { return random.Next(n); }

		public string RandomLetters(int n)
		{
			const string chars = "abcdefghijkmnpqrstuvwxyz23456789";
			var sb = new StringBuilder();
			for (int i = 0; i < n; i++) sb.Append(chars[random.Next(chars.Length)]);
			return sb.ToString();
		}

		public Account AddAccount(string name, string password, bool sdk)
		{
			var a = new Account { Name = name, Password = password, Sdk = sdk };
			a.PlatformId = sdk ? name : "p" + (nextPlatform++).ToString("D6");
			Accounts[name] = a;
			return a;
		}

		public Account FindByPhone(string phone)
		{
			foreach (var a in Accounts.Values) if (a.Phone == phone) return a;
			return null;
		}

		public Account FindByPlatform(string platformId)
		{
			foreach (var a in Accounts.Values) if (a.PlatformId == platformId) return a;
			return null;
		}

		// The login proof the game server checks in 1001: MD5 of platformId, time and this server's secret.
		public string Sign(string platformId, string time)
		{
			using (var md5 = MD5.Create())
			{
				byte[] h = md5.ComputeHash(Encoding.UTF8.GetBytes(platformId + "&" + time + "&" + secret));
				return BitConverter.ToString(h).Replace("-", string.Empty).ToLowerInvariant();
			}
		}

		// The login payload 998-995 and 20001 hand back (HttpCallBack.sys* copy it into sdkLoginData).
		public Dictionary<string, object> LoginPayload(Account a)
		{
			string time = Now().ToString();
			var d = new Dictionary<string, object>();
			d["account"] = a.Name;
			d["password"] = a.Password;
			d["platformId"] = a.PlatformId;
			d["device"] = a.Device;
			d["time"] = time;
			d["sign"] = Sign(a.PlatformId, time);
			return d;
		}

		public List<string> ServersOf(string platformId)
		{
			var list = new List<string>();
			foreach (var p in playersByLogin.Values) if (p.PlatformId == platformId && !list.Contains(p.ServerId)) list.Add(p.ServerId);
			return list;
		}

		public IEnumerable<Player> PlayersOn(string serverId)
		{
			foreach (var p in PlayersByUid.Values) if (p.ServerId == serverId) yield return p;
		}

		public Player GetOrCreatePlayer(string platformId, string serverId)
		{
			Player p;
			string key = platformId + "@" + serverId;
			if (playersByLogin.TryGetValue(key, out p))
			{
				p.Created = false;
				return p;
			}
			p = NewPlayer(platformId, serverId);
			playersByLogin[key] = p;
			PlayersByUid[p.Uid] = p;
			return p;
		}

		// A new player, seeded from the tables: starting resources and tutorial step from type_constant, power from
		// type_level, and the starting heroes (type_constant "init_heros", else the first type_hero row).
		Player NewPlayer(string platformId, string serverId)
		{
			var t = Tables;
			var p = new Player { Uid = (nextUid++).ToString(), PlatformId = platformId, ServerId = serverId, RegTime = Now() };
			foreach (string key in UserKeys) p.Set(key, 0);
			p.Set("uid", p.Uid);
			p.Set("devicetype", "android");
			p.Set("nickname", "player" + p.Uid);
			p.Set("gold", t.ConstantInt("init_gold", 0));
			p.Set("diam", t.ConstantInt("init_diam", 0));
			long exp = 0;
			for (int lv = 1; lv < InitLevel; lv++) exp += int.Parse(t["level"].Get(lv.ToString(), "userExp", "0"));
			p.Set("exp", exp);
			p.Set("spar", t.ConstantInt("init_spar", 0));
			p.Set("talpot", t.ConstantInt("init_talpot", 0));
			string firstLevel = t["level"].Ids.Count > 0 ? t["level"].Ids[0] : "1";
			p.Set("power", int.Parse(t["level"].Get(firstLevel, "manual", "0")));
			p.Set("regtime", p.RegTime);
			p.Set("powtims", p.RegTime);
			p.Set("logintime", p.RegTime);
			p.Set("activity", "{}");
			p.Set("guildName", string.Empty);
			p.Set("titleId", string.Empty);
			// The tutorial step the player starts at (the intro, steps 0_1..0_3, is done when it reads "0_3").
			p.Set("step", InitStep ?? t.Constant("init_step", string.Empty));
			p.Set("idcard", string.Empty);
			string heroList = t.Constant("init_heros", t["hero"].Ids.Count > 0 ? t["hero"].Ids[0] : string.Empty);
			int slot = 1;
			foreach (string cid in heroList.Split(new[] { ',', '&', '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!t["hero"].Rows.ContainsKey(cid)) continue;
				AddRole(p, cid, slot <= 3 ? slot : 0);
				slot++;
			}
			if (p.Roles.Count > 0) p.Set("head", t["hero"].Get(p.FirstRoleCid(), "icon", string.Empty));
			foreach (string pair in t.Constant("init_items", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				int n;
				if (kv.Length == 2 && int.TryParse(kv[1], out n)) p.Items[kv[0]] = n;
			}
			// The dice board's dice (type_constant relicDiceCount: the count a board starts with).
			p.Items["123001"] = t.ConstantInt("relicDiceCount", 0);
			foreach (string cid in t.Constant("init_equips", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				if (t["equipment"].Rows.ContainsKey(cid)) AddEquip(p, cid);
			// The stages a new player has won already (type_constant "init_ckpot": the lobby tutorial's fight, 1-0).
			foreach (string ckid in (InitCkpot ?? t.Constant("init_ckpot", string.Empty)).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				Ckpot(p, ckid)["passed"] = 1;
			SetPvpBoxes(p);
			p.Set("battleCount", t.ConstantInt("godpvp_battle_count", 0));
			return p;
		}

		// The arena team's cells (PagePvpTeam's grids, the fight's BornPosition children): type_constant init_pvpCorpsBox for the three
		// in the field, init_pvpSuperiseCorpsBox for the two reinforcements.
		public void SetPvpBoxes(Player p)
		{
			string[] boxes = Tables.Constant("init_pvpCorpsBox", string.Empty).Split(','), extra = Tables.Constant("init_pvpSuperiseCorpsBox", string.Empty).Split(',');
			for (int i = 0; i < 3 && i < boxes.Length; i++) p.Set("pvpCorpsBox" + (i + 1), boxes[i]);
			for (int i = 0; i < 2 && i < extra.Length; i++) p.Set("pvpSuperiseCorpsBox" + (i + 1), extra[i]);
		}

		// The player's record of a stage (UserCkpotKey columns), made on first use.
		public Dictionary<string, object> Ckpot(Player p, string ckid)
		{
			foreach (var c in p.Ckpot) if (c["ckid"].ToString() == ckid) return c;
			var r = new Dictionary<string, object> { { "id", ckid }, { "uid", p.Uid }, { "ckid", ckid }, { "count", 0 }, { "star", 0 }, { "passed", 0 }, { "resetCount", 0 }, { "rewards", 0 } };
			p.Ckpot.Add(r);
			return r;
		}

		public Dictionary<string, object> AddRole(Player p, string cid, int pos)
		{
			var t = Tables;
			var r = new Dictionary<string, object>();
			r["id"] = (nextRole++).ToString();
			r["uid"] = p.Uid;
			r["cid"] = cid;
			r["exp"] = 0;
			r["starlv"] = t["hero"].Get(cid, "star", "1");
			r["pos"] = pos;
			r["defpos"] = pos;
			var skills = new List<object>();
			for (int i = 1; i <= 6; i++) if (t["hero"].Get(cid, "skill" + i).Length > 0) skills.Add(1);
			r["skills"] = MiniJSON.Json.Serialize(skills);
			r["node"] = 1;
			r["proexp"] = 0;
			foreach (string k in new[] { "relicPos", "huntPos", "huntEp", "guildPos", "protossPos", "hugemoneyPos", "activityPos", "robPos", "sword" }) r[k] = 0;
			r["huntHpRate"] = 1;
			r["skinId"] = string.Empty;
			r["washAtt"] = "{}";
			r["washTempAtt"] = "{}";
			// Each reroll attribute of the hero's career (type_changeBorn) starts at limit tier 1 (PageHero.RefreshDetailWash reads it).
			var limits = new Dictionary<string, object>();
			string career = t["hero"].Get(cid, "career");
			for (int i = 1; i <= 5; i++) if (t["changeBorn"].Get(career, "att" + i + "Type").Length > 0) limits[t["changeBorn"].Get(career, "att" + i + "Type")] = 1;
			r["washLimits"] = MiniJSON.Json.Serialize(limits);
			r["washTempLimits"] = "{}";
			r["lv"] = 1;
			r["star"] = r["starlv"];
			p.Roles.Add(r);
			return r;
		}

		// A piece of equipment in the bag (the columns of src's UserEquipKey; rid 0: worn by no hero).
		public Dictionary<string, object> AddEquip(Player p, string cid)
		{
			var e = new Dictionary<string, object>();
			e["id"] = (nextEquip++).ToString();
			e["uid"] = p.Uid;
			e["cid"] = cid;
			foreach (string k in new[] { "rid", "exp", "pos", "soul", "suit", "star", "lossAddRate" }) e[k] = 0;
			p.Equips.Add(e);
			return e;
		}

		// The columns of src's UserKey enum.
		public static readonly string[] UserKeys =
		{
			"uid", "devicetype", "nickname", "head", "gold", "diam", "online", "logintime", "onlinecount", "res", "spar", "exp",
			"power", "powtims", "pvpcount", "pvptims", "regtime", "coin", "battleCoin", "ComucopiaKey", "maxrank", "rankrewards",
			"pvpcd", "skillpots", "skillpotcd", "modifyNameCount", "talpot", "refreshStoreCount", "activity", "relicKey",
			"relicResetCount", "recharge", "buyPowerCount", "buyGoldCount", "huntCoin", "refreshGuildStoreCount",
			"refreshHuntStoreCount", "refreshAreanStoreCount", "guildCoin", "recedPowerCount", "guildName", "titleId",
			"pvpCorpsBox1", "pvpCorpsBox2", "pvpCorpsBox3", "pvpSuperiseCorpsBox1", "pvpSuperiseCorpsBox2", "buypvpCount",
			"isBuyGrowupFund", "step", "baseProtoss", "lootProtoss", "protossLootCount", "protossLootStamp", "protossBrushStamp",
			"lootRevengeCount", "buyProtossLootCount", "buyLootRevengeCount", "protossCorpsBox1", "protossCorpsBox2",
			"protossCorpsBox3", "buySkillPointCount", "buyVipPackageState", "lastFetchTime", "fetchDays", "xlRewdPot",
			"battleCount", "buyBattleCount", "magicka", "glamour", "elixir", "idcard", "hunshiExchangeNum",
			"worldFightFirstOpenTime", "equipAdvanceFailureRate", "exchangeCoin", "skinTransfDiam",
		};
	}
}
