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
	}
}
