// Stand-in for the game server: the team (positions), equipment put on and quick sold, and the blacksmith.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The team kinds a role holds a position in (src's PosType, one role field each).
		static readonly string[] PosKeys = { "pos", "defpos", "relicPos", "huntPos", "guildPos", "bountyPos", "godPvpPos", "activityPos", "hugemoneyPos", "robPos", "robPos1", "worldFightPointPos", "worldFightGoHomePos", "attackPos" };

		// 2005 {roles [{id, <posType>: n}]} -> HttpCallBack.SendUserRolesData: UserRolesMgr.SaveTeam's positions of one team kind;
		// 2004 {roles, equis} -> HttpCallBack.SendUserRolesEquiptData: UserRolesMgr.SaveDataWithEquip's full rows, of which the
		// positions are kept the same way (what a piece is worn by changes only through 2025).
		[Cmd("2005"), Cmd("2004")]
		object SaveTeam(Request r)
		{
			var list = r.Body.ContainsKey("roles") ? r.Body["roles"] as List<object> : null;
			if (list == null) return Info("param_error");
			var roles = new List<Dictionary<string, object>>();
			foreach (object o in list)
			{
				var entry = o as Dictionary<string, object>;
				var role = entry == null ? null : RoleOf(r.Player, entry.ContainsKey("id") ? entry["id"].ToString() : string.Empty);
				if (role == null) return Info("param_error");
				roles.Add(role);
			}
			for (int i = 0; i < roles.Count; i++)
				foreach (var kv in (Dictionary<string, object>)list[i])
					if (Array.IndexOf(PosKeys, kv.Key) >= 0) roles[i][kv.Key] = Int(kv.Value);
			return Ok(new Dictionary<string, object>());
		}

		Dictionary<string, object> EquipOf(Player p, string eid) { return p.Equips.Find(e => e["id"].ToString() == eid); }

		// 2025 {rid, eid, op} -> HttpCallBack.EquipSuccess: op 1 puts the piece on the hero in the slot of its type_equipment
		// component (the piece there comes off; a piece worn by another hero moves), op 0 takes it off. The hero's career
		// must match profNeed (0: any) and its star reach type_equipConsume wearNeedStar of the piece's color.
		[Cmd("2025")]
		object PutOnEquip(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			var equip = EquipOf(p, r.Str("eid"));
			if (role == null || equip == null) return Info("param_error");
			string cid = equip["cid"].ToString(), color = T["equipment"].Get(cid, "color");
			int slot = Int(T["equipment"].Get(cid, "component"));
			var changed = new List<object> { equip };
			var roles = new List<object> { role };
			if (r.Str("op") != "1")
			{
				if (equip["rid"].ToString() != role["id"].ToString()) return Info("param_error");
				equip["rid"] = 0;
				equip["pos"] = 0;
				return Ok(Obj("roles", roles, "equis", changed));
			}
			string need = T["equipment"].Get(cid, "profNeed", "0");
			if (slot < 1 || slot > 6) return Info("param_error");
			if (need != "0" && need != T["hero"].Get(role["cid"].ToString(), "career")) return Info("equip_career_error");
			if (Int(role["starlv"]) < Int(T["equipConsume"].Get(color, "wearNeedStar", "0"))) return Info("hero_star_not_enough");
			var worn = p.Equips.Find(e => e != equip && e["rid"].ToString() == role["id"].ToString() && Int(e["pos"]) == slot);
			if (worn != null)
			{
				worn["rid"] = 0;
				worn["pos"] = 0;
				changed.Add(worn);
			}
			var owner = RoleOf(p, equip["rid"].ToString());
			if (owner != null && owner != role) roles.Add(owner);
			equip["rid"] = role["id"];
			equip["pos"] = slot;
			return Ok(Obj("roles", roles, "equis", changed));
		}

		static readonly string[] ColorNames = { "white", "green", "blue", "purple", "orange" };

		// ExpMgr.GetEquipExpKey: the type_level column of a piece's exp (weapons, component 1, have their own).
		string EquipExpColumn(string cid)
		{
			int color = Math.Max(1, Math.Min(5, Int(T["equipment"].Get(cid, "color", "1"))));
			string name = ColorNames[color - 1];
			return T["equipment"].Get(cid, "component") == "1" ? "weapon" + char.ToUpper(name[0]) + name.Substring(1) + "Exp" : name + "Exp";
		}

		// ExpMgr.GetMaxExpByType: the exp of the rows below the first 0 cell (the top level).
		int EquipMaxExp(string cid)
		{
			string column = EquipExpColumn(cid);
			int total = 0;
			for (int i = 1; T["level"].Rows.ContainsKey(i.ToString()); i++)
			{
				int need = Int(T["level"].Get(i.ToString(), column, "0"));
				if (need == 0) break;
				total += need;
			}
			return total;
		}

		// UserEquipMgr.GetEquipMaterialExp: strengthen stones give their type_constant exp, other pieces their color's
		// type_equipConsume strengthenExp and the exp put into them.
		int MaterialExp(Dictionary<string, object> e)
		{
			string cid = e["cid"].ToString();
			if (cid == "119997" || cid == "119998" || cid == "119999") return T.ConstantInt(cid, 0);
			return Int(T["equipConsume"].Get(T["equipment"].Get(cid, "color"), "strengthenExp", "0")) + Int(e["exp"]);
		}

		// Pieces used up as material: each in the bag, worn by no hero, not the main piece and named once.
		List<Dictionary<string, object>> Materials(Player p, Dictionary<string, object> main, IEnumerable<object> ids)
		{
			var list = new List<Dictionary<string, object>>();
			foreach (object id in ids)
			{
				var e = EquipOf(p, id == null ? string.Empty : id.ToString());
				if (e == null || e == main || list.Contains(e) || Int(e["rid"]) != 0) return null;
				list.Add(e);
			}
			return list;
		}

		// 2021 {tid, stuff [eid]} -> HttpCallBack.EquipStrengthenSuccess: the materials' exp goes to the piece (up to its top
		// level); each material costs the type_equipConsume strengthen gold of the piece's color.
		[Cmd("2021")]
		object Strengthen(Request r)
		{
			Player p = r.Player;
			var main = EquipOf(p, r.Str("tid"));
			var ids = r.Body.ContainsKey("stuff") ? r.Body["stuff"] as List<object> : null;
			var stuff = main == null || ids == null ? null : Materials(p, main, ids);
			if (stuff == null || stuff.Count == 0) return Info("param_error");
			string cid = main["cid"].ToString();
			int max = EquipMaxExp(cid), exp = Int(main["exp"]);
			if (exp >= max) return Info("当前强化的装备经验已满");
			long gold = (long)stuff.Count * Int(T["equipConsume"].Get(T["equipment"].Get(cid, "color"), "strengthen", "0"));
			if (p.Num("gold") < gold) return Info("gold_not_enough");
			foreach (var e in stuff)
			{
				exp += MaterialExp(e);
				p.Equips.Remove(e);
			}
			main["exp"] = Math.Min(max, exp);
			p.Set("gold", p.Num("gold") - gold);
			return Ok(Obj("id", main["id"], "exp", main["exp"], "stuff", ids, "gold", p.Num("gold")));
		}

		// 2022 {tid, stuff, keepSoul} -> HttpCallBack.EquipAdvanceSuccess: a free piece of the same color, at its top level or
		// an advance stone (component 8), is used up with the type_equipConsume advance gold of the color; with the color's
		// rate (plus the player's equipAdvanceFailureRate bonus for it) the piece becomes one of its type_equipment advance
		// pieces. keepSoul 1 keeps a soul for keepSoulPrice diamonds.
		[Cmd("2022")]
		object Advance(Request r)
		{
			Player p = r.Player;
			var main = EquipOf(p, r.Str("tid"));
			var stuff = main == null ? null : Materials(p, main, new object[] { r.Str("stuff") });
			if (stuff == null) return Info("param_error");
			string cid = main["cid"].ToString(), color = T["equipment"].Get(cid, "color"), scid = stuff[0]["cid"].ToString();
			string[] next = T["equipment"].Get(cid, "advance", "0").Split('&');
			if (next[0] == "0") return Info("equip_advance_max");
			if (T["equipment"].Get(scid, "color") != color || (Int(stuff[0]["exp"]) < EquipMaxExp(scid) && T["equipment"].Get(scid, "component") != "8"))
				return Info("param_error");
			long gold = Int(T["equipConsume"].Get(color, "advance", "0"));
			long diam = r.Str("keepSoul") == "1" && Int(main["soul"]) != 0 ? Int(T["equipConsume"].Get(color, "keepSoulPrice", "0")) : 0;
			if (p.Num("gold") < gold) return Info("gold_not_enough");
			if (p.Num("diam") < diam) return Info("diam_not_enough");
			p.Set("gold", p.Num("gold") - gold);
			p.Set("diam", p.Num("diam") - diam);
			p.Equips.Remove(stuff[0]);
			var bonus = MiniJSON.Json.Deserialize(p.Str("equipAdvanceFailureRate")) as Dictionary<string, object>;
			int rate = Int(T["equipConsume"].Get(color, "rate", "0")) + (bonus != null && bonus.ContainsKey(color) ? Int(bonus[color]) : 0);
			bool success = store.Roll(100) < rate;
			if (success)
			{
				main["cid"] = next[store.Roll(next.Length)];
				if (diam == 0) main["soul"] = 0;
			}
			return Ok(Obj("isSuccess", success ? "1" : "0", "equi", main, "stuff", stuff[0]["id"], "gold", p.Num("gold"), "diam", p.Num("diam"),
				"equipAdvanceFailureRate", p.Str("equipAdvanceFailureRate")));
		}

		static double Dbl(object v) { double d; return double.TryParse(v == null ? string.Empty : v.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0; }

		// 2071 {tid[, autoUp, autoStarLv, autoBuyMatiral]} -> HttpCallBack.EquipUpStar: the next star's type_equipStar
		// materials are used up (auto-buy pays a missing one with its type_item dailyPurchaseCost in diamonds); with upRate
		// (plus the piece's lossAddRate) the piece gains the star, else with downRate it loses one.
		[Cmd("2071")]
		object UpStarEquip(Request r)
		{
			Player p = r.Player;
			var main = EquipOf(p, r.Str("tid"));
			if (main == null) return Info("param_error");
			int star = Int(main["star"]);
			string next = (star + 1).ToString();
			if (Int(T["equipment"].Get(main["cid"].ToString(), "color")) < 4 || !T["equipStar"].Rows.ContainsKey(next)) return Info("该装备已升到最大星级");
			bool buy = r.Str("autoBuyMatiral").ToLowerInvariant() == "true";
			long diam = 0;
			var need = new Dictionary<string, int>();
			foreach (string pair in T["equipStar"].Get(next, "matiral", "0").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				if (kv.Length != 2) continue;
				need[kv[0]] = Int(kv[1]);
				int missing = Math.Max(0, Int(kv[1]) - ItemCount(p, kv[0]));
				if (missing > 0 && !buy) return Info("props_not_enough");
				diam += (long)missing * Int(T["item"].Get(kv[0], "dailyPurchaseCost", "0"));
			}
			if (p.Num("diam") < diam) return Info("diam_not_enough");
			foreach (var kv in need) p.Items[kv.Key] = Math.Max(0, ItemCount(p, kv.Key) - kv.Value);
			p.Set("diam", p.Num("diam") - diam);
			double roll = store.Roll(10000) / 10000.0;
			if (roll < Dbl(T["equipStar"].Get(next, "upRate", "0")) + Dbl(main["lossAddRate"])) main["star"] = star + 1;
			else if (roll < Dbl(T["equipStar"].Get(next, "downRate", "0")) && star > 0) main["star"] = star - 1;
			return Ok(Obj("res", MiniJSON.Json.Serialize(p.Items), "equis", new List<object> { main }, "diam", p.Num("diam")));
		}

		// 2049 {equipIds [eid]} -> HttpCallBack.OnQuickSellEquip: pieces worn by no hero sell at once for their type_equipment
		// prices (a price of 0: not for sale).
		[Cmd("2049")]
		object QuickSell(Request r)
		{
			Player p = r.Player;
			var ids = r.Body.ContainsKey("equipIds") ? r.Body["equipIds"] as List<object> : null;
			var sold = ids == null ? null : Materials(p, null, ids);
			if (sold == null || sold.Count == 0) return Info("param_error");
			long gold = 0;
			foreach (var e in sold)
			{
				int price = Int(T["equipment"].Get(e["cid"].ToString(), "price", "0"));
				if (price <= 0) return Info("item_cannot_sell");
				gold += price;
			}
			foreach (var e in sold) p.Equips.Remove(e);
			p.Set("gold", p.Num("gold") + gold);
			return Ok(Obj("gold", p.Num("gold"), "equipIds", ids));
		}

		// 2053 {equid, suitid} -> HttpCallBack.OnEquipAddSuit: a piece of color 3 or more in slot 2-6 takes the suit; the suit's
		// type_suit ticket for that slot (property{slot-1}_id) is used up with its stuffs{slot-1} costs ("resource&n;item&n").
		[Cmd("2053")]
		object AddSuit(Request r)
		{
			Player p = r.Player;
			var equip = EquipOf(p, r.Str("equid"));
			string suit = r.Str("suitid");
			if (equip == null || !T["suit"].Rows.ContainsKey(suit)) return Info("param_error");
			string cid = equip["cid"].ToString();
			int pos = Int(T["equipment"].Get(cid, "component")) - 1;
			if (pos < 1 || pos > 5 || Int(T["equipment"].Get(cid, "color")) < 3 || equip["suit"].ToString() == suit) return Info("param_error");
			var items = new Dictionary<string, int> { { T["suit"].Get(suit, "property" + pos + "_id"), 1 } };
			string field = null;
			long price = 0;
			foreach (string cost in T["suit"].Get(suit, "stuffs" + pos).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = cost.Split('&');
				if (kv.Length != 2) continue;
				if (field == null) { field = T["resources"].Get(kv[0], "userField", "gold"); price = Int(kv[1]); }
				else items[kv[0]] = (items.ContainsKey(kv[0]) ? items[kv[0]] : 0) + Int(kv[1]);
			}
			foreach (var kv in items) if (ItemCount(p, kv.Key) < kv.Value) return Info("props_not_enough");
			if (field != null && p.Num(field) < price) return Info(field + "_not_enough");
			var res = new Dictionary<string, object>();
			foreach (var kv in items) res[kv.Key] = p.Items[kv.Key] = ItemCount(p, kv.Key) - kv.Value;
			if (field != null) p.Set(field, p.Num(field) - price);
			equip["suit"] = Int(suit);
			var data = Obj("res", res, "equis", new List<object> { equip });
			if (field != null) data[field] = p.Num(field);
			return Ok(data);
		}

		// 2050 {equid, soulTicket, soulStones {stone: n}} -> HttpCallBack.OnEquipAddSoul: a weapon (component 1) of color 3 or
		// more uses up the soul tickets (121996) and stones; it succeeds with tickets / type_equipConsume soulNeed, and then
		// takes the soul of a type_equipSoul hero of its profNeed career, each weighing 1 plus the stones ("122" + heroId)
		// put on it.
		[Cmd("2050")]
		object AddSoul(Request r)
		{
			Player p = r.Player;
			var equip = EquipOf(p, r.Str("equid"));
			int tickets = Int(r.Str("soulTicket"));
			var stones = r.Body.ContainsKey("soulStones") ? r.Body["soulStones"] as Dictionary<string, object> : new Dictionary<string, object>();
			if (equip == null || stones == null || tickets <= 0) return Info("param_error");
			string cid = equip["cid"].ToString(), color = T["equipment"].Get(cid, "color");
			if (T["equipment"].Get(cid, "component") != "1" || Int(color) < 3) return Info("param_error");
			var heroes = new List<string>();
			foreach (string id in T["equipSoul"].Ids)
				foreach (var row in T["hero"].Rows.Values)
					if (row["heroId"] == id) { if (row["career"] == T["equipment"].Get(cid, "profNeed")) heroes.Add(id); break; }
			var use = new Dictionary<string, int> { { "121996", tickets } };
			foreach (var kv in stones)
			{
				if (!heroes.Contains(kv.Key.Length > 3 ? kv.Key.Substring(3) : string.Empty) || Int(kv.Value) < 0) return Info("param_error");
				use[kv.Key] = Int(kv.Value);
			}
			if (heroes.Count == 0) return Info("param_error");
			foreach (var kv in use) if (ItemCount(p, kv.Key) < kv.Value) return Info("props_not_enough");
			var res = new Dictionary<string, object>();
			foreach (var kv in use) res[kv.Key] = p.Items[kv.Key] = ItemCount(p, kv.Key) - kv.Value;
			int need = Math.Max(1, Int(T["equipConsume"].Get(color, "soulNeed", "1")));
			bool success = store.Roll(need) < tickets;
			if (success)
			{
				int total = 0;
				foreach (string h in heroes) total += 1 + (use.ContainsKey("122" + h) ? use["122" + h] : 0);
				int roll = store.Roll(total);
				foreach (string h in heroes)
				{
					roll -= 1 + (use.ContainsKey("122" + h) ? use["122" + h] : 0);
					if (roll < 0) { equip["soul"] = h; break; }
				}
			}
			return Ok(Obj("result", success ? "1" : "0", "res", res, "equis", new List<object> { equip }));
		}
	}
}
