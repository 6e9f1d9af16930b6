// Stand-in for the game server: the airship rob (type_airship ships sent out by three heroes, robbed by other players of the server).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// A player's airships: the slots (null when empty), today's counts left, the scale offered for the next ship, the heroes
		// that robbed today (role ids) and the ship being robbed.
		class RobState
		{
			public Dictionary<string, object>[] Slots;
			public int LeftRefresh, LeftOut, LeftLoot, Scale = 1;
			public readonly List<string> RobHeros = new List<string>();
			public string Robbing;
		}

		readonly Dictionary<string, RobState> robs = new Dictionary<string, RobState>();
		int nextShip = 1;

		RobState Rob(Player p)
		{
			RobState s;
			if (!robs.TryGetValue(p.Uid, out s))
				robs[p.Uid] = s = new RobState
				{
					Slots = new Dictionary<string, object>[T.ConstantInt("airship_slot_count", 3)],
					LeftRefresh = T.ConstantInt("init_refresh_list_count", 0),
					LeftOut = T.ConstantInt("airship_out_count", 0),
					LeftLoot = T.ConstantInt("airship_loot_count", 0),
				};
			return s;
		}

		static long ShipEnd(Dictionary<string, object> ship) { return Convert.ToInt64(ship["disappearTime"]); }

		// The ships sailing now of the server's other players.
		List<object> OtherShips(Player p)
		{
			var list = new List<object>();
			foreach (var other in store.PlayersOn(p.ServerId))
				if (other != p)
					foreach (var ship in Rob(other).Slots)
						if (ship != null && ShipEnd(ship) > Store.Now()) list.Add(ship);
			return list;
		}

		Dictionary<string, object> FindShip(string id, out Player owner)
		{
			owner = null;
			foreach (var other in store.PlayersByUid.Values)
				foreach (var ship in Rob(other).Slots)
					if (ship != null && ship["id"].ToString() == id) { owner = other; return ship; }
			return null;
		}

		// 2103 -> HttpCallBack.GetShips: the player's slots ({} when empty; state 2 once a ship's time is up), the others' ships at sea
		// and today's counts.
		[Cmd("2103")]
		object GetShips(Request r)
		{
			RobState s = Rob(r.Player);
			var mine = new List<object>();
			foreach (var ship in s.Slots)
			{
				if (ship != null && ShipEnd(ship) <= Store.Now()) ship["state"] = 2;
				mine.Add(ship ?? new Dictionary<string, object>());
			}
			return Ok(Obj("myShips", mine, "otherShips", OtherShips(r.Player), "leftRefresh", s.LeftRefresh, "leftAirShip", s.LeftOut, "leftLoot", s.LeftLoot));
		}

		// 2100 {type} -> HttpCallBack.RefreshShips: for refresh_airship_scale_cost gold, a scale drawn by type_airship rate among the
		// type's ships. 2101 {type} -> GetHighScaleShips: for top_airship_scale_cost diamonds, the type's largest ship.
		[Cmd("2100")]
		[Cmd("2101")]
		object ShipScale(Request r)
		{
			bool top = r.Cmd == "2101";
			var rows = T["airship"].Ids.FindAll(id => T["airship"].Get(id, "type") == r.Str("type"));
			if (rows.Count == 0) return Info("param_error");
			var cost = new Dictionary<string, object>();
			if (!Pay(r.Player, (top ? "2&" : "1&") + T.ConstantInt(top ? "top_airship_scale_cost" : "refresh_airship_scale_cost", 0), cost))
				return Info(top ? "diam_not_enough" : "gold_not_enough");
			rows.Sort((a, b) => Int(T["airship"].Get(a, "scale")) - Int(T["airship"].Get(b, "scale")));
			string cid = rows[rows.Count - 1];
			if (!top)
			{
				int total = 0;
				foreach (string id in rows) total += Int(T["airship"].Get(id, "rate"));
				int roll = store.Roll(Math.Max(total, 1));
				foreach (string id in rows) if ((roll -= Int(T["airship"].Get(id, "rate"))) < 0) { cid = id; break; }
			}
			Rob(r.Player).Scale = Int(T["airship"].Get(cid, "scale"));
			return Ok(Obj("cid", Int(cid), "cost", cost));
		}

		// 2102 {cid, heros (three role ids), position} -> HttpCallBack.OutShip: a ship of the scale last offered (1 before any) sails
		// from the empty slot for its type_airship hours, carrying its reward ("resId&amount").
		[Cmd("2102")]
		object OutShip(Request r)
		{
			Player p = r.Player;
			RobState s = Rob(p);
			string cid = r.Str("cid");
			int pos = Int(r.Str("position"));
			string[] heros = r.Str("heros").Split(',');
			if (s.LeftOut <= 0) return Info("已经没有派遣次数了！");
			if (!T["airship"].Rows.ContainsKey(cid) || Int(T["airship"].Get(cid, "scale")) != s.Scale || pos < 0 || pos >= s.Slots.Length || s.Slots[pos] != null || heros.Length != 3)
				return Info("param_error");
			var cids = new List<string>();
			int sword = 0;
			foreach (string hid in heros)
			{
				var role = RoleOf(p, hid);
				if (role == null) return Info("param_error");
				cids.Add(role["cid"].ToString());
				sword += Int(role.ContainsKey("sword") ? role["sword"] : null);
			}
			long now = Store.Now();
			int res = Int(T["airship"].Get(cid, "reward").Split('&')[1]);
			// The client's double hours (PageRob.IsDouble: 9, 14 and 19 o'clock of the server's time) carry twice the load.
			int hour = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(now).ToLocalTime().Hour;
			if (hour == 9 || hour == 14 || hour == 19) res *= 2;
			s.Slots[pos] = Obj("id", nextShip++, "cid", Int(cid), "uid", p.Uid, "state", 1, "currentRes", res, "totalRes", res, "startTime", now,
				"disappearTime", now + Int(T["airship"].Get(cid, "hour")) * 3600000L, "isLooting", 0, "heros", string.Join(",", cids), "roles", r.Str("heros"),
				"needView", 0, "head", p.Str("head"), "lv", LevelOf(p.Num("exp"), "userExp"), "position", pos, "lootRecords", new List<object>(),
				"sword", sword, "line", store.Roll(2));
			s.LeftOut--;
			s.Scale = 1;
			return Ok(s.Slots[pos]);
		}

		// 2104 -> HttpCallBack.RefreshOtherShips: the others' ships again, for refresh_airship_list_cost gold times the refreshes made.
		[Cmd("2104")]
		object RefreshOtherShips(Request r)
		{
			RobState s = Rob(r.Player);
			if (s.LeftRefresh <= 0) return Info("refresh_count_not_enough");
			var cost = new Dictionary<string, object>();
			if (!Pay(r.Player, "1&" + T.ConstantInt("refresh_airship_list_cost", 0) * (T.ConstantInt("init_refresh_list_count", 0) - s.LeftRefresh + 1), cost))
				return Info("gold_not_enough");
			s.LeftRefresh--;
			return Ok(Obj("cost", cost, "otherShips", OtherShips(r.Player)));
		}

		// 2108 {shipId} -> HttpCallBack.GetShipInfo: a ship, its owner, and what a rob takes (airship_loot_rate percent of what it holds).
		[Cmd("2108")]
		object ShipInfo(Request r)
		{
			Player owner;
			var ship = FindShip(r.Str("shipId"), out owner);
			if (ship == null) return Info("airship_not_exist");
			var d = new Dictionary<string, object>(ship);
			d["nickname"] = owner.Str("nickname");
			d["level"] = ship["lv"];
			d["roles"] = ship["heros"];
			d["lootRes"] = Convert.ToInt32(ship["currentRes"]) * T.ConstantInt("airship_loot_rate", 0) / 100;
			d["heros"] = string.Join(",", Rob(r.Player).RobHeros);
			return Ok(d);
		}

		// 2109 {shipId, immediatily} -> HttpCallBack.GetShipRes: the player's ship comes home with what it still holds; before its time
		// is up only for compelate_airship_diam diamonds a minute left (immediatily 1).
		[Cmd("2109")]
		object GetShipRes(Request r)
		{
			Player p = r.Player, owner;
			var ship = FindShip(r.Str("shipId"), out owner);
			if (ship == null || owner != p) return Info("airship_not_exist");
			long left = ShipEnd(ship) - Store.Now();
			var rewards = new Dictionary<string, object>();
			if (left > 0)
			{
				if (r.Str("immediatily") != "1") return Info("airship_not_arrived");
				if (!Pay(p, "2&" + T.ConstantInt("compelate_airship_diam", 0) * ((left + 59999) / 60000), rewards)) return Info("diam_not_enough");
			}
			GiveItem(p, T["airship"].Get(ship["cid"].ToString(), "reward").Split('&')[0], Convert.ToInt32(ship["currentRes"]), rewards);
			Rob(p).Slots[Convert.ToInt32(ship["position"])] = null;
			return Ok(Obj("rewards", rewards));
		}

		// 2111 {line} -> HttpCallBack.AddRobShipData: another player's ship at sea comes into view ({} when there is none).
		[Cmd("2111")]
		object AddRobShip(Request r)
		{
			var ships = OtherShips(r.Player);
			if (ships.Count == 0) return Ok(new Dictionary<string, object>());
			return Ok(Obj("refreshShip", new List<object> { ships[store.Roll(ships.Count)] }));
		}

		// 2112 {shipIds} -> HttpCallBack.RefreshRobResources: what each of these ships still holds.
		[Cmd("2112")]
		object RobResources(Request r)
		{
			var list = new List<object>();
			Player owner;
			foreach (string id in r.Str("shipIds").Split(','))
			{
				var ship = FindShip(id, out owner);
				if (ship != null) list.Add(Obj("id", ship["id"], "currentRes", ship["currentRes"]));
			}
			return Ok(Obj("resData", list));
		}

		// 2105 {shipId, heros} -> HttpCallBack.RobShip: another player's ship at sea, with a rob left today and heroes that have not
		// robbed today, is fought (succ 1): its owner and the heroes on it (users, roles) are the other side.
		[Cmd("2105")]
		object RobShip(Request r)
		{
			Player p = r.Player, owner;
			RobState s = Rob(p);
			var ship = FindShip(r.Str("shipId"), out owner);
			bool ok = ship != null && owner != p && ShipEnd(ship) > Store.Now() && s.LeftLoot > 0;
			foreach (string hid in r.Str("heros").Split(',')) ok &= RoleOf(p, hid) != null && !s.RobHeros.Contains(hid);
			var roles = new List<object>();
			if (!ok) return Ok(Obj("succ", 0, "users", new List<object>(), "roles", roles, "enemyUid", string.Empty));
			foreach (string hid in ship["roles"].ToString().Split(',')) roles.Add(RoleOf(owner, hid));
			s.Robbing = ship["id"].ToString();
			return Ok(Obj("succ", 1, "users", new List<object> { owner.UserData() }, "roles", roles, "enemyUid", owner.Uid));
		}

		// 2106 {shipId, heros, success} -> HttpCallBack.SuccessRobGetRes: the rob's end uses up one of today's robs; a won one moves
		// airship_loot_rate percent of what the ship holds to the player (its reward's resource), and its heroes rob no more today.
		[Cmd("2106")]
		object RobEnd(Request r)
		{
			Player p = r.Player, owner;
			RobState s = Rob(p);
			if (s.Robbing == null || s.Robbing != r.Str("shipId")) return Info("param_error");
			s.Robbing = null;
			s.LeftLoot--;
			var ship = FindShip(r.Str("shipId"), out owner);
			if (r.Str("success") != "1" || ship == null) return Ok(Obj("lootAirShipCount", s.LeftLoot));
			int loot = Convert.ToInt32(ship["currentRes"]) * T.ConstantInt("airship_loot_rate", 0) / 100;
			ship["currentRes"] = Convert.ToInt32(ship["currentRes"]) - loot;
			((List<object>)ship["lootRecords"]).Add(p.Str("nickname") + " " + loot);
			s.RobHeros.AddRange(r.Str("heros").Split(','));
			var rewards = new Dictionary<string, object>();
			GiveItem(p, T["airship"].Get(ship["cid"].ToString(), "reward").Split('&')[0], loot, rewards);
			return Ok(Obj("rewards", rewards, "lootAirShipCount", s.LeftLoot));
		}
	}
}
