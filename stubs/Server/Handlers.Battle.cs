// Stand-in for the game server: the story stages' fights (2011 pays a stage's stamina, 2009 gives its rewards), from type_scene.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// 2011 {cpid} -> HttpCallBack.ReducePowerSuccess: the stage's stamina (type_scene cost) is taken, refused when short, or when the
		// stage's fights of the day (type_scene times, when above 0) are used.
		[Cmd("2011")]
		object ReducePower(Request r)
		{
			string cpid = r.Str("cpid");
			if (!T["scene"].Rows.ContainsKey(cpid)) return Info("scene_not_exist");
			long cost = long.Parse(T["scene"].Get(cpid, "cost", "0"));
			int times = int.Parse(T["scene"].Get(cpid, "times", "0"));
			if (times > 0 && Convert.ToInt32(store.Ckpot(r.Player, cpid)["count"]) >= times) return Info("times_not_enough");
			if (r.Player.Num("power") < cost) return Info("power_not_enough");
			r.Player.Set("power", r.Player.Num("power") - cost);
			var reply = Ok(Obj("power", r.Player.Num("power"), "powtims", r.Player.Num("powtims")));
			reply["missionId"] = cpid;
			return reply;
		}

		// 2009 {id, type (1 won, 2 lost), result {items {id: count}, star}} -> HttpCallBack.UpdateUserGetEquipments. A win gives the
		// stage's type_scene rewards: dropGold gold, userExp to the player, heroExp to each hero in the field (pos 1-3), and of the
		// items the client says dropped, those its dropItem columns ("id&chance&count") name, up to their count; the stage's record
		// counts the win and keeps its best stars.
		[Cmd("2009")]
		object FightResult(Request r)
		{
			string id = r.Str("id");
			if (!T["scene"].Rows.ContainsKey(id)) return Info("scene_not_exist");
			Player p = r.Player;
			var data = new Dictionary<string, object>();
			var result = r.Body.ContainsKey("result") ? r.Body["result"] as Dictionary<string, object> : null;
			if (r.Str("type") == "1" && result != null)
			{
				int star;
				int.TryParse(Convert.ToString(result.ContainsKey("star") ? result["star"] : null), out star);
				Dictionary<string, object> ckpot = store.Ckpot(p, id);
				ckpot["count"] = Convert.ToInt32(ckpot["count"]) + 1;
				ckpot["passed"] = 1;
				ckpot["star"] = Math.Max(Convert.ToInt32(ckpot["star"]), Math.Min(3, Math.Max(0, star)));
				data["ckpot"] = ckpot;
				p.Set("gold", p.Num("gold") + long.Parse(T["scene"].Get(id, "dropGold", "0")));
				AddExp(p, long.Parse(T["scene"].Get(id, "userExp", "0")), null);
				var upRoles = new Dictionary<string, object>();
				foreach (Dictionary<string, object> role in p.Roles)
				{
					int pos = Convert.ToInt32(role["pos"]);
					if (pos < 1 || pos > 3) continue;
					role["exp"] = Convert.ToInt64(role["exp"]) + long.Parse(T["scene"].Get(id, "heroExp", "0"));
					upRoles[role["id"].ToString()] = role["exp"];
				}
				data["upRoles"] = upRoles;
				var items = result.ContainsKey("items") ? result["items"] as Dictionary<string, object> : null;
				for (int i = 1; i <= 5 && items != null; i++)
				{
					string[] drop = T["scene"].Get(id, "dropItem" + i).Split('&');
					int count;
					if (drop.Length < 3 || !items.ContainsKey(drop[0]) || !int.TryParse(Convert.ToString(items[drop[0]]), out count)) continue;
					int have;
					p.Items.TryGetValue(drop[0], out have);
					p.Items[drop[0]] = have + Math.Min(count, int.Parse(drop[2]));
					items.Remove(drop[0]);
				}
			}
			data["user"] = p.UserData();
			return Ok(data);
		}
	}
}
