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
			if (p.Num("spar") < add) return Info("spar_not_enough");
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
			foreach (var it in items) if (ItemCount(p, it[0]) < Int(it[1])) return Info("item_not_enough");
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
	}
}
