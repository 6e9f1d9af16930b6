// Stand-in for the game server: talents, hero skins, fetters and the gallery, hero stones and the 30-day hero.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// A talent's currency: awake talents (3-character ids) are paid in magicka, the others in talent points (PageTalent.SetTalentLeaf).
		static string TalentCurrency(string id) { return id.Length == 3 ? "magicka" : "talpot"; }

		int TalentLevel(Player p, string id)
		{
			Dictionary<string, object> t;
			return p.Talents.TryGetValue(id, out t) ? Int(t["lv"]) : 0;
		}

		// The cost of each level of a talent: type_talent upLvNeed, five costs indexed by the current level (TalentMgr.GetUpLevelNeedStar).
		string[] TalentCosts(string id) { return T["talent"].Get(id, "upLvNeed").Split(','); }

		// 2028 {id} -> HttpCallBack.UpLevelTalent: one level for the cost of upLvNeed at the current level, once each talent of
		// preId is at level 5.
		[Cmd("2028")]
		object LearnTalent(Request r)
		{
			Player p = r.Player;
			string id = r.Str("id");
			string[] costs = TalentCosts(id);
			if (!T["talent"].Rows.ContainsKey(id) || costs.Length != 5) return Info("param_error");
			int lv = TalentLevel(p, id);
			if (lv >= 5) return Info("talent_level_max");
			foreach (string pre in T["talent"].Get(id, "preId", "0").Split('&'))
				if (pre != "0" && TalentLevel(p, pre) < 5) return Info("不满足学习条件");
			string currency = TalentCurrency(id);
			int cost = Int(costs[lv]);
			if (p.Num(currency) < cost) return Info(currency + "_not_enough");
			p.Set(currency, p.Num(currency) - cost);
			Dictionary<string, object> talent;
			if (!p.Talents.TryGetValue(id, out talent))
				p.Talents[id] = talent = Obj("cid", id, "lv", 0, "enabled", 0, "type", T["talent"].Get(id, "type"));
			talent["lv"] = lv + 1;
			return Ok(Obj("talentObj", new Dictionary<string, object>(talent), currency, p.Num(currency)));
		}

		// 2031 -> HttpCallBack.ResetTalent: for one reset potion (121999) every talent is forgotten and the costs of its levels come back.
		[Cmd("2031")]
		object ResetTalents(Request r)
		{
			Player p = r.Player;
			if (ItemCount(p, "121999") < 1) return Info("天赋药水不足");
			if (p.Talents.Count == 0) return Info("没有学习天赋，无法重置");
			foreach (var t in p.Talents.Values)
			{
				string id = t["cid"].ToString(), currency = TalentCurrency(id);
				string[] costs = TalentCosts(id);
				int back = 0;
				for (int i = 0; i < Int(t["lv"]) && i < costs.Length; i++) back += Int(costs[i]);
				p.Set(currency, p.Num(currency) + back);
			}
			p.Talents.Clear();
			p.Items["121999"] = ItemCount(p, "121999") - 1;
			return Ok(Obj("talpot", p.Num("talpot"), "magicka", p.Num("magicka"), "res", Obj("121999", p.Items["121999"])));
		}

		// 2110 {select, cid} -> HttpCallBack.TalentSelectTeamSkill: a learned team-skill talent is taken into the team (1) or out (0).
		[Cmd("2110")]
		object SelectTeamSkill(Request r)
		{
			Dictionary<string, object> talent;
			if (!r.Player.Talents.TryGetValue(r.Str("cid"), out talent)) return Info("talent_not_learned");
			talent["enabled"] = r.Str("select") == "1" ? 1 : 0;
			return Ok(new Dictionary<string, object>(talent));
		}

		// 2065 {skinId} -> HttpCallBack.MakeHeroSkin: a skin made from the pieces of its type_heroSkin chipCost ("item&count").
		[Cmd("2065")]
		object MakeSkin(Request r)
		{
			Player p = r.Player;
			string id = r.Str("skinId");
			string[] cost = T["heroSkin"].Get(id, "chipCost", "0").Split('&');
			if (cost.Length != 2) return Info("param_error");
			if (p.Skins.Exists(s => s["cid"].ToString() == id)) return Info("skin_owned");
			if (ItemCount(p, cost[0]) < Int(cost[1])) return Info("skin_chip_not_enough");
			p.Items[cost[0]] = ItemCount(p, cost[0]) - Int(cost[1]);
			var skin = Obj("id", id, "uid", p.Uid, "cid", id, "ownTime", Store.Now());
			p.Skins.Add(skin);
			var shown = new Dictionary<string, object>(skin);
			// The hero the reward card shows: the player's hero of the skin's heroId, else its first quality.
			string heroId = T["heroSkin"].Get(id, "heroId");
			shown["h3id"] = "10" + heroId + "1";
			foreach (var role in p.Roles) if (T["hero"].Get(role["cid"].ToString(), "heroId") == heroId) shown["h3id"] = role["cid"];
			return Ok(Obj("skins", new List<object> { shown }, "res", Obj(cost[0], p.Items[cost[0]])));
		}

		// 2066 {cid, rid} -> HttpCallBack.UseHeroSkin: a hero wears a skin of its heroId that the player owns, or one that its quality
		// (the cid's last digit) unlocks (unlockLv, HeroSkinMgr.GetSkinIdByCid).
		[Cmd("2066")]
		object WearSkin(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			string id = r.Str("cid");
			if (role == null || T["heroSkin"].Get(id, "heroId") != T["hero"].Get(role["cid"].ToString(), "heroId")) return Info("param_error");
			string cid = role["cid"].ToString();
			int unlock = Int(T["heroSkin"].Get(id, "unlockLv", "0"));
			if (unlock == 0 ? !p.Skins.Exists(s => s["cid"].ToString() == id) : Int(cid.Substring(cid.Length - 1)) < unlock) return Info("skin_not_owned");
			role["skinId"] = id;
			return Ok(Obj("id", role["id"], "skinId", id));
		}

		// 2033 -> HttpCallBack.GetEquipPictureInfo: the gallery's equipment seen, each piece the player holds (cid -> "1").
		[Cmd("2033")]
		object Gallery(Request r)
		{
			var seen = new Dictionary<string, object>();
			foreach (var e in r.Player.Equips) seen[e["cid"].ToString()] = "1";
			return Ok(seen);
		}

		int SummonStones(string cid)
		{
			int need = 0;
			for (int i = 1; i <= Int(T["hero"].Get(cid, "star", "1")); i++) need += Int(T["starlevel"].Get(i.ToString(), "stone", "0"));
			return need;
		}

		// 6000 {cid} -> HttpCallBack.GetNewHero: a hero not yet held is summoned for the soul stones ("122" + heroId) of the
		// type_starlevel rows up to its star (RoleStarMgr.GetNeedStone).
		[Cmd("6000")]
		object SummonHero(Request r)
		{
			Player p = r.Player;
			string cid = r.Str("cid"), heroId = T["hero"].Get(cid, "heroId");
			if (heroId.Length == 0) return Info("param_error");
			if (p.Roles.Exists(role => T["hero"].Get(role["cid"].ToString(), "heroId") == heroId)) return Info("hero_exist");
			string stone = "122" + heroId;
			int need = SummonStones(cid);
			if (ItemCount(p, stone) < need) return Info("英雄魂石不足");
			p.Items[stone] = ItemCount(p, stone) - need;
			var added = store.AddRole(p, cid, 0);
			return Ok(Obj("roles", new List<object> { new Dictionary<string, object>(added) }, "res", Obj(stone, p.Items[stone])));
		}

		static bool SameDay(long a, long b) { return new DateTime(1970, 1, 1).AddMilliseconds(a).ToLocalTime().Date == new DateTime(1970, 1, 1).AddMilliseconds(b).ToLocalTime().Date; }

		// 8011 {isGet "0"} -> HttpCallBack.Get30Hero: the days taken (fetchDays) and the last claim's time; {day, isGet "1"}: the
		// rewards of that day's type_thirtydailySign hero30Reward ("id&count,..."), once a day (Page30GetHero.Init).
		[Cmd("8011")]
		object ThirtyDayHero(Request r)
		{
			Player p = r.Player;
			// Nothing taken yet reads as a last claim a day before the player's first day, so the first claim is open that day.
			long last = p.Num("lastFetchTime") > 0 ? p.Num("lastFetchTime") : p.RegTime - DayMs;
			if (r.Str("isGet") != "1") return Ok(Obj("fetchDays", p.Num("fetchDays"), "lastFetchTime", last));
			int day = Int(r.Str("day"));
			string rewards = T["thirtydailySign"].Get(day.ToString(), "hero30Reward");
			if (day <= p.Num("fetchDays") || rewards.Length == 0) return Info("param_error");
			if (SameDay(last, Store.Now())) return Info("今天已经领取了，明天再来吧！");
			var got = new Dictionary<string, object>();
			var res = new Dictionary<string, object>();
			var roles = new List<object>();
			foreach (string pair in rewards.Split(','))
			{
				string[] kv = pair.Split('&');
				string id = kv[0];
				int n = Int(kv[1]);
				if (T["hero"].Rows.ContainsKey(id))
				{
					// A hero already held comes as the soul stones of its summon.
					string heroId = T["hero"].Get(id, "heroId");
					if (!p.Roles.Exists(role => T["hero"].Get(role["cid"].ToString(), "heroId") == heroId)) roles.Add(new Dictionary<string, object>(store.AddRole(p, id, 0)));
					else res["122" + heroId] = p.Items["122" + heroId] = ItemCount(p, "122" + heroId) + SummonStones(id);
				}
				else if (T["resources"].Rows.ContainsKey(id))
				{
					string field = T["resources"].Get(id, "userField");
					p.Set(field, p.Num(field) + n);
					got[field] = p.Num(field);
				}
				else
					res[id] = p.Items[id] = ItemCount(p, id) + n;
			}
			// res holds the new totals of the items given only: the client makes a reward card of each id it sends.
			got["res"] = res;
			if (roles.Count > 0) got["roles"] = roles;
			p.Set("fetchDays", day);
			p.Set("lastFetchTime", Store.Now());
			return Ok(Obj("rewards", got, "fetchDays", day, "lastFetchTime", p.Num("lastFetchTime")));
		}

		// Today's exchange list: each hero's stones ("122" + heroId) with how many were taken (Player.Exchanged). Heroes of
		// 2-digit ids are left out: their 5-character stone ids read as money on the client (Tools.GetDataIdType).
		Dictionary<string, object> ExchangeList(Player p)
		{
			var items = new List<object>();
			var seen = new List<string>();
			foreach (string cid in T["hero"].Ids)
			{
				string stone = "122" + T["hero"].Get(cid, "heroId");
				if (stone.Length != 6 || seen.Contains(stone)) continue;
				seen.Add(stone);
				int taken;
				p.Exchanged.TryGetValue(stone, out taken);
				items.Add(Obj("hunshiId", stone, "exchangeLimitNum", T.ConstantInt("exchange_stone_limit", 0), "exchangeNum", taken));
			}
			long left = Math.Max(0, T.ConstantInt("exchange_stone_refresh_times", 0) - p.Num("hunshiExchangeNum"));
			return Obj("items", items, "exchangeRefreshTimes", left);
		}

		// 6003 -> HttpCallBack.GetConvertStoneData: the exchange page with today's list.
		[Cmd("6003")]
		object ExchangeStones(Request r) { return Ok(ExchangeList(r.Player)); }

		// 6001 {num, stoneid} -> HttpCallBack.ToConvertStone: num of a listed hero's stones for exchange_stone_rate common soul
		// stones (122999) each, up to exchange_stone_limit a day.
		[Cmd("6001")]
		object ConvertStones(Request r)
		{
			Player p = r.Player;
			string stone = r.Str("stoneid");
			int num = Int(r.Str("num")), cost = num * T.ConstantInt("exchange_stone_rate", 0), taken;
			p.Exchanged.TryGetValue(stone, out taken);
			if (num <= 0 || stone.Length != 6 || !stone.StartsWith("122") || !T["hero"].Ids.Exists(c => "122" + T["hero"].Get(c, "heroId") == stone)) return Info("param_error");
			if (taken + num > T.ConstantInt("exchange_stone_limit", 0)) return Info("exchange_stone_info5");
			if (ItemCount(p, "122999") < cost) return Info("exchange_stone_info1");
			p.Items["122999"] = ItemCount(p, "122999") - cost;
			p.Items[stone] = ItemCount(p, stone) + num;
			p.Exchanged[stone] = taken + num;
			return Ok(Obj("user", p.UserData()));
		}

		// 6004 -> HttpCallBack.ConvertStoneRefresh: for hunshiExchangeRefreshCostDiam diamonds, a fresh list (today's counts back
		// to 0), exchange_stone_refresh_times a day (hunshiExchangeNum counts them).
		[Cmd("6004")]
		object RefreshExchange(Request r)
		{
			Player p = r.Player;
			int diam = T.ConstantInt("hunshiExchangeRefreshCostDiam", 0);
			if (p.Num("hunshiExchangeNum") >= T.ConstantInt("exchange_stone_refresh_times", 0)) return Info("param_error");
			if (p.Num("diam") < diam) return Info("diam_not_enough");
			p.Set("diam", p.Num("diam") - diam);
			p.Set("hunshiExchangeNum", p.Num("hunshiExchangeNum") + 1);
			p.Exchanged.Clear();
			var reply = ExchangeList(p);
			reply["diam"] = p.Num("diam");
			reply["hunshiExchangeNum"] = p.Num("hunshiExchangeNum");
			return Ok(reply);
		}
	}
}
