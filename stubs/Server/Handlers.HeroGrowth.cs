// Stand-in for the game server: hero growth (quality nodes and evolution, one-key equip, wash, reset).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// type_hero pointPro<n> "heroLevel;energy;attr&val,...": the nodes a quality has (RoleMgr.GetCurrentTotalPoint) and one's energy.
		int NodeCount(string cid)
		{
			int n = 0;
			for (int i = 1; i <= 6; i++) { string v = T["hero"].Get(cid, "pointPro" + i); if (v.Length > 0 && v != "0") n++; }
			return n;
		}

		int NodeEnergy(string cid, int node)
		{
			string[] f = T["hero"].Get(cid, "pointPro" + node).Split(';');
			return f.Length > 1 ? Int(f[1]) : 0;
		}

		// 2008 {rid, proexp (the energy injected), node} -> HttpCallBack.SendQualityExp: crystals (spar) go into the node
		// up to its energy; a full node that is not the quality's last opens the next one at 0.
		[Cmd("2008")]
		object QualityExp(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			int add = Int(r.Str("proexp"));
			if (role == null || add <= 0) return Info("param_error");
			string cid = role["cid"].ToString();
			int node = Math.Max(1, Int(role["node"])), pro = Int(role["proexp"]), need = NodeEnergy(cid, node);
			if (LevelOf(Int(role["exp"]), "heroExp") < Int(T["hero"].Get(cid, "pointPro" + node).Split(';')[0])) return Info("hero_level_not_enough");
			add = Math.Min(add, need - pro);
			if (add <= 0) return Info("hero_node_full");
			if (p.Num("spar") < add) return Info("魔晶不足！");
			p.Set("spar", p.Num("spar") - add);
			pro += add;
			if (pro >= need && node < NodeCount(cid)) { node++; pro = 0; }
			role["node"] = node;
			role["proexp"] = pro;
			var reply = Ok(Obj("role", new Dictionary<string, object>(role)));
			reply["spar"] = p.Num("spar");
			return reply;
		}

		// 2007 {role} -> HttpCallBack.HeroQualityUpgrade: with every node full and the hero at nextLv, nextGold and the
		// nextItem items ("id&n;...") turn the hero into its nextId (the next quality), whose nodes start over.
		[Cmd("2007")]
		object QualityUpgrade(Request r)
		{
			Player p = r.Player;
			var sent = r.Body.ContainsKey("role") ? r.Body["role"] as Dictionary<string, object> : null;
			var role = sent == null ? null : RoleOf(p, sent["id"].ToString());
			if (role == null) return Info("param_error");
			string cid = role["cid"].ToString(), next = T["hero"].Get(cid, "nextId");
			int last = NodeCount(cid), gold = Int(T["hero"].Get(cid, "nextGold", "0"));
			if (!T["hero"].Rows.ContainsKey(next)) return Info("hero_quality_max");
			if (LevelOf(Int(role["exp"]), "heroExp") < Int(T["hero"].Get(cid, "nextLv", "0"))) return Info("hero_level_not_enough");
			if (Int(role["node"]) != last || Int(role["proexp"]) < NodeEnergy(cid, last)) return Info("hero_node_not_full");
			var items = new List<string[]>();
			foreach (string pair in T["hero"].Get(cid, "nextItem").Split(';')) if (pair.Contains("&")) items.Add(pair.Split('&'));
			foreach (var it in items) if (ItemCount(p, it[0]) < Int(it[1])) return Info("props_not_enough");
			if (p.Num("gold") < gold) return Info("gold_not_enough");
			foreach (var it in items) p.Items[it[0]] = ItemCount(p, it[0]) - Int(it[1]);
			p.Set("gold", p.Num("gold") - gold);
			role["cid"] = next;
			role["node"] = 1;
			role["proexp"] = 0;
			return Ok(Obj("role", new Dictionary<string, object>(role), "user", p.UserData(), "obtains", new Dictionary<string, object>()));
		}

		// 2006 {rid, op} -> HttpCallBack.OneKeyEquip: op 1 puts on, in each slot (type_equipment component 1-6), the best
		// bag piece the hero may wear (profNeed, wearNeedStar) when it beats the worn one: a higher color, then more exp
		// (UserEquipMgr.HasBetterEquip); op 0 takes every piece off.
		[Cmd("2006")]
		object OneKeyEquip(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			if (role == null) return Info("param_error");
			string rid = role["id"].ToString(), career = T["hero"].Get(role["cid"].ToString(), "career");
			var changed = new List<object>();
			Func<Dictionary<string, object>, int> color = e => Int(T["equipment"].Get(e["cid"].ToString(), "color"));
			Func<Dictionary<string, object>, Dictionary<string, object>, bool> better = (a, b) => b == null || color(a) > color(b) || color(a) == color(b) && Int(a["exp"]) > Int(b["exp"]);
			for (int slot = 1; slot <= 6; slot++)
			{
				var worn = p.Equips.Find(e => e["rid"].ToString() == rid && Int(e["pos"]) == slot);
				if (r.Str("op") != "1")
				{
					if (worn != null) { worn["rid"] = 0; worn["pos"] = 0; changed.Add(worn); }
					continue;
				}
				Dictionary<string, object> best = null;
				foreach (var e in p.Equips)
				{
					string cid = e["cid"].ToString(), need = T["equipment"].Get(cid, "profNeed", "0");
					if (Int(e["rid"]) != 0 || Int(T["equipment"].Get(cid, "component")) != slot) continue;
					if (need != "0" && need != career) continue;
					if (Int(role["starlv"]) < Int(T["equipConsume"].Get(color(e).ToString(), "wearNeedStar", "0"))) continue;
					if (better(e, best)) best = e;
				}
				if (best == null || !better(best, worn)) continue;
				if (worn != null) { worn["rid"] = 0; worn["pos"] = 0; changed.Add(worn); }
				best["rid"] = rid;
				best["pos"] = slot;
				changed.Add(best);
			}
			return Ok(Obj("roles", new List<object> { role }, "equis", changed));
		}

		static readonly Random washRandom = new Random();

		static Dictionary<string, object> JsonObj(object v) { return MiniJSON.Json.Deserialize(v == null ? "{}" : v.ToString()) as Dictionary<string, object> ?? new Dictionary<string, object>(); }

		// type_changeBorn of the hero's career: the five wash attributes and each one's caps per limit tier ("D&C&B&A&S").
		List<string> WashTypes(Dictionary<string, object> role)
		{
			var list = new List<string>();
			string career = T["hero"].Get(role["cid"].ToString(), "career");
			for (int i = 1; i <= 5; i++) if (T["changeBorn"].Get(career, "att" + i + "Type").Length > 0) list.Add(T["changeBorn"].Get(career, "att" + i + "Type"));
			return list;
		}

		int WashCap(Dictionary<string, object> role, string att, int tier)
		{
			string career = T["hero"].Get(role["cid"].ToString(), "career");
			for (int i = 1; i <= 5; i++)
				if (T["changeBorn"].Get(career, "att" + i + "Type") == att)
				{
					string[] caps = T["changeBorn"].Get(career, "att" + i + "limit").Split('&');
					return Int(caps[Math.Max(0, Math.Min(caps.Length - 1, tier - 1))]);
				}
			return 0;
		}

		// The user fields and items a wash reply hands back (UserMgr.UpdateUserProperty reads them beside the role).
		Dictionary<string, object> WashReply(Player p, Dictionary<string, object> role, params object[] kv)
		{
			var d = Obj(kv);
			d["role"] = new Dictionary<string, object>(role);
			d["gold"] = p.Num("gold");
			d["diam"] = p.Num("diam");
			var res = new Dictionary<string, object>();
			foreach (var it in p.Items) res[it.Key] = it.Value;
			d["res"] = res;
			return Ok(d);
		}

		// 2073 {rid, washType, washTimes} -> HttpCallBack.RequestWash: type_heroWash's row of the wash type costs its
		// matirals ("id&n") and cost (1 gold, 2 the hero's soul stones, 3 diamonds); each attribute then moves up by
		// 1..upRange (upRate %) or down by 1..downRange, within 0 and its cap, into washTempAtt until saved.
		[Cmd("2073")]
		object Wash(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			string type = r.Str("washType");
			if (role == null || !T["heroWash"].Rows.ContainsKey(type)) return Info("param_error");
			int cost = Int(T["heroWash"].Get(type, "cost", "0"));
			string[] mat = T["heroWash"].Get(type, "matirals").Split('&');
			string stone = "122" + T["hero"].Get(role["cid"].ToString(), "heroId");
			if (mat.Length == 2 && ItemCount(p, mat[0]) < Int(mat[1])) return Info("props_not_enough");
			if (type == "1" && p.Num("gold") < cost) return Info("gold_not_enough");
			if (type == "2" && ItemCount(p, stone) < cost) return Info("英雄魂石不足");
			if (type == "3" && p.Num("diam") < cost) return Info("diam_not_enough");
			if (mat.Length == 2) p.Items[mat[0]] = ItemCount(p, mat[0]) - Int(mat[1]);
			if (type == "1") p.Set("gold", p.Num("gold") - cost);
			if (type == "2") p.Items[stone] = ItemCount(p, stone) - cost;
			if (type == "3") p.Set("diam", p.Num("diam") - cost);
			var att = JsonObj(role["washAtt"]);
			var limits = JsonObj(role["washLimits"]);
			var temp = new Dictionary<string, object>();
			int upRate = Int(T["heroWash"].Get(type, "upRate", "50")), up = Int(T["heroWash"].Get(type, "upRange", "1")), down = Int(T["heroWash"].Get(type, "downRange", "1"));
			foreach (string a in WashTypes(role))
			{
				int cur = att.ContainsKey(a) ? Int(att[a]) : 0, cap = WashCap(role, a, limits.ContainsKey(a) ? Int(limits[a]) : 1);
				int delta = washRandom.Next(100) < upRate ? washRandom.Next(1, up + 1) : -washRandom.Next(1, down + 1);
				temp[a] = Math.Max(0, Math.Min(cap, cur + delta)) - cur;
			}
			role["washTempAtt"] = MiniJSON.Json.Serialize(temp);
			return WashReply(p, role);
		}

		// 2074 {rid, save} -> HttpCallBack.SaveWash: save 1 adds washTempAtt to washAtt, 0 drops it.
		[Cmd("2074")]
		object SaveWash(Request r)
		{
			var role = RoleOf(r.Player, r.Str("rid"));
			if (role == null) return Info("param_error");
			var temp = JsonObj(role["washTempAtt"]);
			if (temp.Count == 0) return Info("wash_nothing_to_save");
			if (r.Str("save") == "1")
			{
				var att = JsonObj(role["washAtt"]);
				foreach (var kv in temp) att[kv.Key] = (att.ContainsKey(kv.Key) ? Int(att[kv.Key]) : 0) + Int(kv.Value);
				role["washAtt"] = MiniJSON.Json.Serialize(att);
			}
			role["washTempAtt"] = "{}";
			return WashReply(r.Player, role, "save", r.Str("save"));
		}

		// 2072 {rid} -> HttpCallBack.GetWashResult: a limit break costs type_changeBorn costBoneNum bones (125121), or
		// costDiamRate diamonds when the player holds too few, and draws each attribute a new tier 1-5 into
		// washTempLimits; while one waits to be saved it is only sent again.
		[Cmd("2072")]
		object WashLimit(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			if (role == null) return Info("param_error");
			if (JsonObj(role["washTempLimits"]).Count != 0) return WashReply(p, role);
			string career = T["hero"].Get(role["cid"].ToString(), "career");
			int bones = Int(T["changeBorn"].Get(career, "costBoneNum", "0")), diam = Int(T["changeBorn"].Get(career, "costDiamRate", "0"));
			if (ItemCount(p, "125121") >= bones) p.Items["125121"] = ItemCount(p, "125121") - bones;
			else if (p.Num("diam") >= diam) p.Set("diam", p.Num("diam") - diam);
			else return Info("diam_not_enough");
			var temp = new Dictionary<string, object>();
			foreach (string a in WashTypes(role)) temp[a] = washRandom.Next(1, 6);
			role["washTempLimits"] = MiniJSON.Json.Serialize(temp);
			return WashReply(p, role);
		}

		// 2075 {rid, save} -> HttpCallBack.SaveWashLimit: save 1 makes washTempLimits the hero's limits, 0 drops them.
		[Cmd("2075")]
		object SaveWashLimit(Request r)
		{
			var role = RoleOf(r.Player, r.Str("rid"));
			if (role == null) return Info("param_error");
			var temp = JsonObj(role["washTempLimits"]);
			if (temp.Count == 0) return Info("wash_nothing_to_save");
			if (r.Str("save") == "1") role["washLimits"] = MiniJSON.Json.Serialize(temp);
			role["washTempLimits"] = "{}";
			return WashReply(r.Player, role, "save", r.Str("save"));
		}

		// 6002 {rid, isGet, isKeepStar} -> HttpCallBack.GetHeroResetData: a rebirth (the hero at type_constant
		// hero_bornagain_limit or above) takes the hero back to level 1, its skills to 1 and, unless the star is kept, to its
		// first star. It gives back the exp as exp potions (type_expadd, largest first), the gold of the skill levels
		// (type_level costGoldRule columns) and type_starlevel returnStone soul stones of each star above the first; it
		// costs a rebirth potion (121995) or hero_bornagain_diam diamonds. isGet 0 only shows gains and costs.
		[Cmd("6002")]
		object HeroReset(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			if (role == null) return Info("param_error");
			string cid = role["cid"].ToString(), stone = "122" + T["hero"].Get(cid, "heroId");
			if (LevelOf(Int(role["exp"]), "heroExp") < T.ConstantInt("hero_bornagain_limit", 0)) return Info("hero_level_not_enough");
			bool keepStar = r.Str("isKeepStar") == "1";
			int firstStar = Int(T["hero"].Get(cid, "star", "1")), star = Int(role["starlv"]), diam = T.ConstantInt("hero_bornagain_diam", 0);
			var gains = new Dictionary<string, object>();
			long exp = Int(role["exp"]);
			var potions = new List<string>(T["expadd"].Ids);
			potions.Sort((a, b) => Int(T["expadd"].Get(b, "exp")).CompareTo(Int(T["expadd"].Get(a, "exp"))));
			foreach (string med in potions)
			{
				int each = Int(T["expadd"].Get(med, "exp"));
				if (each > 0 && exp / each > 0) { gains[med] = (int)(exp / each); exp %= each; }
			}
			int stones = 0;
			for (int s = firstStar + 1; !keepStar && s <= star; s++) stones += Int(T["starlevel"].Get(s.ToString(), "returnStone", "0"));
			if (stones > 0) gains[stone] = stones;
			var levels = MiniJSON.Json.Deserialize(role["skills"].ToString()) as List<object>;
			int gold = 0;
			for (int slot = 0; slot < levels.Count; slot++)
			{
				string rule = T["skill"].Get(T["hero"].Get(cid, "skill" + (slot + 1)), "costGoldRule");
				for (int lv = 1; lv < Int(levels[slot]); lv++) gold += Int(T["level"].Get(lv.ToString(), rule, "0"));
			}
			if (gold > 0) gains["1"] = gold;
			int water = ItemCount(p, "121995");
			if (r.Str("isGet") != "1") return Ok(Obj("gains", gains, "costDiam", diam, "bornWaterNum", water));
			if (water < 1 && p.Num("diam") < diam) return Info("diam_not_enough");
			if (water >= 1) p.Items["121995"] = water - 1; else p.Set("diam", p.Num("diam") - diam);
			var res = new Dictionary<string, object>();
			foreach (var g in gains)
			{
				if (g.Key == "1") continue;
				p.Items[g.Key] = ItemCount(p, g.Key) + (int)g.Value;
				res[g.Key] = p.Items[g.Key];
			}
			if (water >= 1) res["121995"] = p.Items["121995"];
			p.Set("gold", p.Num("gold") + gold);
			role["exp"] = 0;
			role["lv"] = 1;
			for (int slot = 0; slot < levels.Count; slot++) levels[slot] = 1;
			role["skills"] = MiniJSON.Json.Serialize(levels);
			if (!keepStar) { role["starlv"] = firstStar; role["star"] = firstStar; }
			return Ok(Obj("role", new Dictionary<string, object>(role), "diam", p.Num("diam"), "rewards", Obj("res", res, "gold", p.Num("gold"))));
		}
	}
}
