// Stand-in for the game server: the draw (7000/7001, PageLucky) and the stores' (PageStore: normal 3000-3003, hunter
// 7023-7025, PvP 2040-2042, guild 7216-7218, God PvP 2062/2063) requests.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Draw counters of a player, as PageLucky reads them (7000 data, 7001 changed.raffle).
		class RaffleState
		{
			public int UsedCount, DiamTenCount, OpenedCount3, DiamTenCount1;
			public long[] OpenTimestamp = new long[3];
			public bool DiamOpened;
		}

		// A store of a player: the rows on sale, those bought, and the refreshes used today.
		class ShopState
		{
			public List<string> Rows = new List<string>();
			public HashSet<string> Bought = new HashSet<string>();
			public long RolledAt;
			public int Refreshes;
			public long RefreshDay;
		}

		readonly Dictionary<Player, RaffleState> raffles = new Dictionary<Player, RaffleState>();
		readonly Dictionary<string, ShopState> shops = new Dictionary<string, ShopState>();
		readonly Random drawRandom = new Random();
		const long DayMs = 24L * 3600 * 1000;

		RaffleState Raffle(Player p)
		{
			RaffleState s;
			if (!raffles.TryGetValue(p, out s)) raffles[p] = s = new RaffleState();
			// Free single draws (slot 1) are counted per day.
			if (s.OpenTimestamp[0] / DayMs != Store.Now() / DayMs) s.UsedCount = 0;
			return s;
		}

		Dictionary<string, object> RaffleData(RaffleState s)
		{
			return Obj("diamOpenFlag", s.DiamOpened ? "1" : "0", "usedCount", s.UsedCount, "diamTenCount", s.DiamTenCount,
				"openedCount3", s.OpenedCount3, "diamTenCount1", s.DiamTenCount1, "openTimestamp1", s.OpenTimestamp[0],
				"openTimestamp2", s.OpenTimestamp[1], "openTimestamp3", s.OpenTimestamp[2]);
		}

		// The player's level from exp, as ExpMgr.GetLevelByExp counts it over type_level's userExp column.
		int Level(Player p)
		{
			long exp = p.Num("exp"), total = 0;
			Table t = T["level"];
			for (int i = 1; i <= t.Ids.Count; i++)
			{
				int cost;
				int.TryParse(t.Get(i.ToString(), "userExp", "0"), out cost);
				total += cost;
				if (total > exp || cost == 0) return i;
			}
			return 1;
		}

		// Exp for the player: each level it passes adds that type_level row's talentPoint to the talent points (talpot), the sum
		// PageSummonerLevelUp shows (ExpMgr.GetTalpotByLevelUp).
		void AddExp(Player p, long n, Dictionary<string, object> changed)
		{
			int from = Level(p);
			p.Set("exp", p.Num("exp") + n);
			for (int lv = from + 1; lv <= Level(p); lv++) p.Set("talpot", p.Num("talpot") + Int(T["level"].Get(lv.ToString(), "talentPoint", "0")));
			if (changed != null) changed["talpot"] = p.Num("talpot");
		}

		// Pays "resourceId&amount" (type_resources: 1 gold, 2 diamonds, ...) from the user field; false when short.
		bool Pay(Player p, string price, Dictionary<string, object> changed)
		{
			string[] pr = price.Split('&');
			int amount;
			if (pr.Length < 2 || !int.TryParse(pr[1], out amount) || amount <= 0) return true;
			string field = T["resources"].Get(pr[0], "userField");
			if (field.Length == 0 || p.Num(field) < amount) return false;
			p.Set(field, p.Num(field) - amount);
			changed[field] = p.Num(field);
			if (field == "diam") Spent(p, amount);
			return true;
		}

		static string ShortCode(Table resources, string price)
		{
			string field = resources.Get(price.Split('&')[0], "userField", "res");
			return field + "_not_enough";
		}

		// Gives "cid&amount": a resource (type_resources) to its user field, else an item to res; heroes are Grant's.
		void GiveItem(Player p, string cid, int n, Dictionary<string, object> changed)
		{
			string field = T["resources"].Get(cid, "userField");
			if (field.Length > 0)
			{
				if (field == "exp") AddExp(p, n, changed);
				else p.Set(field, p.Num(field) + n);
				changed[field] = p.Num(field);
				return;
			}
			int have;
			p.Items.TryGetValue(cid, out have);
			p.Items[cid] = have + n;
			var res = changed.ContainsKey("res") ? (Dictionary<string, object>)changed["res"] : new Dictionary<string, object>();
			res[cid] = p.Items[cid];
			changed["res"] = res;
		}

		// One drop of a draw, in the form PageLucky.DelayShowLucky reads: a hero not owned yet (same heroId) joins the
		// roles; an owned one turns into its soul stones ("122" + heroId, type_starlevel returnStone, else stone).
		Dictionary<string, object> Grant(Player p, string item, Dictionary<string, object> changed)
		{
			string[] kv = item.Split('&');
			int n = kv.Length > 1 ? int.Parse(kv[1]) : 1;
			string cid = kv[0];
			if (!T["hero"].Rows.ContainsKey(cid))
			{
				GiveItem(p, cid, n, changed);
				return Obj("res", cid + "&" + n);
			}
			string heroId = T["hero"].Get(cid, "heroId"), star = T["hero"].Get(cid, "star", "1");
			bool owned = false;
			foreach (var role in p.Roles) if (T["hero"].Get(role["cid"].ToString(), "heroId") == heroId) owned = true;
			if (!owned)
			{
				var role = store.AddRole(p, cid, 0);
				var roles = changed.ContainsKey("roles") ? (List<object>)changed["roles"] : new List<object>();
				roles.Add(role);
				changed["roles"] = roles;
				return Obj("roles", Obj("cid", cid, "starLv", star));
			}
			int souls;
			if (!int.TryParse(T["starlevel"].Get(star, "returnStone", "0"), out souls) || souls <= 0)
				int.TryParse(T["starlevel"].Get(star, "stone", "1"), out souls);
			GiveItem(p, "122" + heroId, souls, changed);
			return Obj("roles", Obj("soulId", "122" + heroId, "cid", cid, "soulNum", souls, "starLv", star));
		}

		// A weighted pick (rate) among the type_raffleitem rows of a bag; null when the bag is empty.
		string PickFromBag(string bag)
		{
			Table t = T["raffleitem"];
			var rows = new List<string>();
			int total = 0;
			foreach (string id in t.Ids)
				if (t.Get(id, "bags") == bag) { rows.Add(id); total += int.Parse(t.Get(id, "rate", "0")); }
			if (total <= 0) return null;
			int roll = drawRandom.Next(total);
			foreach (string id in rows)
			{
				roll -= int.Parse(t.Get(id, "rate", "0"));
				if (roll < 0) return t.Get(id, "item");
			}
			return null;
		}

		// 7000 -> HttpCallBack.GetLuckyData: the draw counters and free-draw times of the three boxes.
		[Cmd("7000")]
		object LuckyData(Request r)
		{
			return Ok(RaffleData(Raffle(r.Player)));
		}

		// 7001 {id} -> HttpCallBack.ShowLucky. type_raffle: odd id = one draw of box (id+1)/2, even id = ten draws.
		// A one draw is free when the box's wait ("count&minutes" in free) has passed since its last free draw
		// (box 1 also counts free draws per day); else price is paid ("resId&amount"), refused when short.
		// Each pick is from bags1; the last pick of a ten draw from bags2 when set (the page's promised hero).
		// The level's gift (gift1 to level 20, gift2 to 40, gift3 above) comes with every draw.
		[Cmd("7001")]
		object Lucky(Request r)
		{
			Player p = r.Player;
			string id = r.Str("id");
			Table t = T["raffle"];
			int n;
			if (!t.Rows.ContainsKey(id) || !int.TryParse(id, out n) || n < 1) return Info("raffle_not_exist");
			RaffleState s = Raffle(p);
			bool one = n % 2 == 1;
			int box = (n - 1) / 2;
			long now = Store.Now();
			var changed = new Dictionary<string, object>();
			bool free = false;
			if (one)
			{
				string[] f = t.Get(id, "free", "0&0").Split('&');
				int count, minutes;
				int.TryParse(f[0], out count);
				int.TryParse(f.Length > 1 ? f[1] : "0", out minutes);
				free = now - s.OpenTimestamp[box] >= minutes * 60000L && (box != 0 || s.UsedCount < count);
			}
			if (!free && !Pay(p, t.Get(id, "price"), changed)) return Info(ShortCode(T["resources"], t.Get(id, "price")));
			if (free)
			{
				s.OpenTimestamp[box] = now;
				if (box == 0) s.UsedCount++;
			}
			if (box == 1) s.DiamOpened = true;
			if (box == 1 && !one) s.DiamTenCount++;
			if (box == 2) { s.OpenedCount3++; if (!one) s.DiamTenCount1++; }

			var drops = new List<object>();
			int picks = one ? 1 : 10;
			for (int i = 0; i < picks; i++)
			{
				string bag = !one && i == picks - 1 && t.Get(id, "bags2").Length > 0 ? t.Get(id, "bags2") : t.Get(id, "bags1");
				string item = PickFromBag(bag);
				if (item != null) drops.Add(Grant(p, item, changed));
			}
			if (box > 0) TimeLuckyPoints(p, picks);
			int level = Level(p);
			string gift = t.Get(id, level <= 20 ? "gift1" : level <= 40 ? "gift2" : "gift3");
			string[] g = gift.Split('&');
			int gn;
			if (g.Length == 2 && int.TryParse(g[1], out gn)) GiveItem(p, g[0], gn, changed);
			changed["raffle"] = RaffleData(s);
			Log.Write("7001: uid " + p.Uid + " drew box " + id + (free ? " free" : " paid") + ", " + drops.Count + " drops");
			var data = RaffleData(s);
			data["drop"] = drops;
			data["changed"] = changed;
			return Ok(data);
		}

		// ---- the stores (PageStore) ----
		// type_store: block = slot on the shelf, dataTable = store (StoreType + 1: 1 normal, 2 PvP, 3 guild, 4 hunter,
		// 5 God PvP), item = "cid&num", sale = "resId&price", lverq = "minLevel&maxLevel", rate = weight among the slot's rows.
		// Each store restocks at its local hours (PageStore: the normal one at 9/12/18/21, the others at 5) and pays a
		// refresh with its coin (type_resources id, as PageStore.ShowDiffStoreData shows it) at the type_buyPower column's
		// price for the refresh's ordinal; the normal store also takes a refresh ticket (121997).
		class StoreKind
		{
			public string DataTable, CostColumn, Coin;
			public int[] Hours;
		}

		static readonly StoreKind NormalStore = new StoreKind { DataTable = "1", Hours = new[] { 9, 12, 18, 21 }, CostColumn = "storeCost", Coin = "2" };
		static readonly Dictionary<string, StoreKind> StoreKinds = new Dictionary<string, StoreKind>
		{
			{ "3", NormalStore },
			{ "2", new StoreKind { DataTable = "2", Hours = new[] { 5 }, CostColumn = "pvpStoreCost", Coin = "10" } },
			{ "72", new StoreKind { DataTable = "3", Hours = new[] { 5 }, CostColumn = "guildStoreCost", Coin = "16" } },
			{ "70", new StoreKind { DataTable = "4", Hours = new[] { 5 }, CostColumn = "huntStoreCost", Coin = "14" } },
			{ "20", new StoreKind { DataTable = "5", Hours = new[] { 5 }, Coin = "29" } },
		};

		// The store a request is for: 300x normal, 702x hunter, 204x PvP, 721x guild, 206x God PvP.
		static StoreKind StoreOf(string cmd)
		{
			if (cmd.StartsWith("206")) return StoreKinds["20"];
			if (cmd.StartsWith("20")) return StoreKinds["2"];
			return StoreKinds[cmd.StartsWith("3") ? "3" : cmd.Substring(0, 2)];
		}

		// The last restock time (the store's local hours, as PageStore counts them) at or before t.
		static long LastRestock(long t, int[] hours)
		{
			DateTime local = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(t).ToLocalTime();
			DateTime best = local.Date.AddDays(-1).AddHours(hours[hours.Length - 1]);
			foreach (int h in hours) if (local >= local.Date.AddHours(h)) best = local.Date.AddHours(h);
			return (long)(best.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		}

		void Restock(Player p, ShopState s, StoreKind kind)
		{
			Table t = T["store"];
			int level = Level(p);
			var slots = new SortedDictionary<int, List<string>>();
			foreach (string id in t.Ids)
			{
				if (t.Get(id, "dataTable") != kind.DataTable) continue;
				string[] lv = t.Get(id, "lverq", "0&999").Split('&');
				int lo, hi;
				if (!int.TryParse(lv[0], out lo)) lo = 0;
				if (lv.Length < 2 || !int.TryParse(lv[1], out hi)) hi = 999;
				if (level < lo || level > hi) continue;
				int block;
				int.TryParse(t.Get(id, "block", "0"), out block);
				if (!slots.ContainsKey(block)) slots[block] = new List<string>();
				slots[block].Add(id);
			}
			s.Rows.Clear();
			s.Bought.Clear();
			foreach (var slot in slots.Values)
			{
				int total = 0;
				foreach (string id in slot) total += int.Parse(t.Get(id, "rate", "0"));
				if (total <= 0) continue;
				int roll = drawRandom.Next(total);
				foreach (string id in slot)
				{
					roll -= int.Parse(t.Get(id, "rate", "0"));
					if (roll < 0) { s.Rows.Add(id); break; }
				}
			}
			s.RolledAt = Store.Now();
		}

		ShopState Shop(Player p, StoreKind kind)
		{
			ShopState s;
			if (!shops.TryGetValue(p.Uid + "/" + kind.DataTable, out s)) shops[p.Uid + "/" + kind.DataTable] = s = new ShopState();
			long now = Store.Now();
			if (s.RefreshDay != now / DayMs) { s.RefreshDay = now / DayMs; s.Refreshes = 0; }
			if (s.Rows.Count == 0 || LastRestock(now, kind.Hours) > s.RolledAt) Restock(p, s, kind);
			return s;
		}

		int MaxRefreshes() { return T.ConstantInt("store_refresh_max", 10); }

		// The shelf; a store other than the normal one also sends its coin (PageStore.GetStoreData reads huntCoin, coin, ...).
		Dictionary<string, object> ShopData(Player p, ShopState s, StoreKind kind)
		{
			var items = new List<object>();
			foreach (string id in s.Rows)
			{
				string[] item = T["store"].Get(id, "item").Split('&');
				items.Add(Obj("id", id, "item", item[0], "num", item.Length > 1 ? item[1] : "1", "buy", s.Bought.Contains(id) ? "1" : "0"));
			}
			var data = Obj("items", items, "refreshStoreCount", s.Refreshes, "maxRefreshStoreCount", MaxRefreshes());
			string coin = T["resources"].Get(kind.Coin, "userField");
			if (kind != NormalStore && coin.Length > 0) data[coin] = p.Num(coin);
			return data;
		}

		// 3001, 7023, 2040, 7216, 2062 -> HttpCallBack.GetStoreData, GetHunterStoreData, GetPVPStoreData,
		// GetSocietyStoreData, GetGodPvpStoreData: the shelf (restocked at each restock hour passed); the guild store
		// only for a guild's member.
		[Cmd("3001"), Cmd("7023"), Cmd("2040"), Cmd("7216"), Cmd("2062")]
		object StoreData(Request r)
		{
			StoreKind kind = StoreOf(r.Cmd);
			if (kind == StoreKinds["72"] && r.Player.Str("guildName").Length == 0) return Info("not_in_guild");
			return Ok(ShopData(r.Player, Shop(r.Player, kind), kind));
		}

		// 3003 -> HttpCallBack.GetRefreshTimes: refreshes used today and the day's maximum.
		[Cmd("3003")]
		object StoreRefreshTimes(Request r)
		{
			ShopState s = Shop(r.Player, NormalStore);
			return Ok(Obj("refreshStoreCount", s.Refreshes, "maxRefreshStoreCount", MaxRefreshes()));
		}

		// 3000, 7025, 2041, 7218 -> HttpCallBack.RefreshStoreData, RefreshHunterStoreData, RefreshPVPStoreData,
		// RefreshSocietyStoreData: a new shelf for a refresh ticket (121997, normal store) or the store's coin at the
		// price of the refresh's ordinal, while refreshes remain today.
		[Cmd("3000"), Cmd("7025"), Cmd("2041"), Cmd("7218")]
		object StoreRefresh(Request r)
		{
			Player p = r.Player;
			StoreKind kind = StoreOf(r.Cmd);
			ShopState s = Shop(p, kind);
			if (s.Refreshes >= MaxRefreshes()) return Info("refresh_count_not_enough");
			var changed = new Dictionary<string, object>();
			int tickets;
			p.Items.TryGetValue("121997", out tickets);
			string price = kind.Coin + "&" + T["buyPower"].Get((s.Refreshes + 1).ToString(), kind.CostColumn, "0");
			if (kind == NormalStore && tickets > 0) p.Items["121997"] = tickets - 1;
			else if (!Pay(p, price, changed)) return Info(ShortCode(T["resources"], price));
			s.Refreshes++;
			Restock(p, s, kind);
			var data = ShopData(p, s, kind);
			Log.Write(r.Cmd + ": uid " + p.Uid + " refreshed store " + kind.DataTable + " (refresh " + s.Refreshes + ")");
			if (kind != NormalStore) return Ok(data);
			data["diam"] = p.Num("diam");
			int left;
			p.Items.TryGetValue("121997", out left);
			data["res"] = Obj("121997", left);
			return Ok(data);
		}

		// 3002, 7024, 2042, 7217, 2063 {item: store row} -> HttpCallBack.BuyStoreItem, BuyHunterStoreItem, BuyPVPStoreItem,
		// BuySocietyStoreItem, BuyGodPvpStoreItem: a row on the shelf not bought yet, paid with its sale price (refused
		// with <field>_not_enough when short); the reply is the changed user fields and res.
		[Cmd("3002"), Cmd("7024"), Cmd("2042"), Cmd("7217"), Cmd("2063")]
		object StoreBuy(Request r)
		{
			Player p = r.Player;
			ShopState s = Shop(p, StoreOf(r.Cmd));
			string id = r.Str("item");
			if (!s.Rows.Contains(id)) return Info("store_item_not_exist");
			if (s.Bought.Contains(id)) return Info("store_item_sold");
			var changed = new Dictionary<string, object>();
			string sale = T["store"].Get(id, "sale");
			if (!Pay(p, sale, changed)) return Info(ShortCode(T["resources"], sale));
			string[] item = T["store"].Get(id, "item").Split('&');
			int n;
			if (item.Length < 2 || !int.TryParse(item[1], out n)) n = 1;
			if (T["hero"].Rows.ContainsKey(item[0])) Grant(p, item[0] + "&" + n, changed);
			else GiveItem(p, item[0], n, changed);
			s.Bought.Add(id);
			Log.Write(r.Cmd + ": uid " + p.Uid + " bought store row " + id + " (" + item[0] + " x" + n + ") for " + sale);
			return Ok(changed);
		}
	}
}
