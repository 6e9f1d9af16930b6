// Stand-in for the game server: the team (positions), equipment put on and quick sold, and the blacksmith.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The team kinds a role holds a position in (src's PosType, one role field each).
		static readonly string[] PosKeys = { "pos", "defpos", "relicPos", "huntPos", "guildPos", "bountyPos", "godPvpPos", "activityPos", "hugemoneyPos", "robPos", "robPos1", "worldFightPointPos", "worldFightGoHomePos", "attackPos" };

		// 2005 {roles [{id, <posType>: n}]} -> HttpCallBack.SendUserRolesData: UserRolesMgr.SaveTeam's positions of one team kind.
		[Cmd("2005")]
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
	}
}
