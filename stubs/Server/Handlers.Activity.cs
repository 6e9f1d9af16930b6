// Stand-in for the game server: the activity dungeons (2032 enters one, 2036 pays its fight, from type_activityfb and
// type_scene) and the monster hunt (7020 its floors, 7021 a fight's end, 7022 a reset, 7028 a sweep, from type_hunt_rewards).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
	public partial class Handlers
	{
		// 2032 {aid, dif} -> HttpCallBack.GotoActivityFb: the activity's scene of that difficulty (type_activityfb scene<dif>)
		// takes its stamina (type_scene cost) and one of the day's tries (type_activityfb times), counted in the user's
		// "activity" ({aid: tries used}); refused when no try or too little stamina is left.
		[Cmd("2032")]
		object EnterActivity(Request r)
		{
			string aid = r.Str("aid"), scene = T["activityfb"].Get(aid, "scene" + r.Str("dif"), "0");
			if (!T["scene"].Rows.ContainsKey(scene)) return Info("scene_not_exist");
			Player p = r.Player;
			var used = MiniJSON.Json.Deserialize(p.Str("activity")) as Dictionary<string, object> ?? new Dictionary<string, object>();
			int count = used.ContainsKey(aid) ? Int(used[aid]) : 0, times = Int(T["activityfb"].Get(aid, "times"));
			if (count >= times) return Info("挑战次数不足");
			long cost = long.Parse(T["scene"].Get(scene, "cost", "0"));
			if (p.Num("power") < cost) return Info("power_not_enough");
			p.Set("power", p.Num("power") - cost);
			used[aid] = count + 1;
			p.Set("activity", MiniJSON.Json.Serialize(used));
			return Ok(Obj("power", p.Num("power"), "aid", aid, "count", times - count - 1));
		}

		// 2036 {id (the scene), type, result {items {id: count}}} -> HttpCallBack.UpdateActivityGetEquipments: the activity whose
		// scene it is pays the item of its rewards1 ("id&base;id&most extra") the client counted, up to base + most extra.
		[Cmd("2036")]
		object ActivityResult(Request r)
		{
			string aid = null, id = r.Str("id");
			foreach (string a in T["activityfb"].Ids)
				for (int i = 1; i <= 5; i++) if (T["activityfb"].Get(a, "scene" + i) == id) aid = a;
			if (aid == null) return Info("scene_not_exist");
			Player p = r.Player;
			var rewards = new Dictionary<string, object>();
			var result = r.Body.ContainsKey("result") ? r.Body["result"] as Dictionary<string, object> : null;
			var items = result != null && result.ContainsKey("items") ? result["items"] as Dictionary<string, object> : null;
			string[] tiers = T["activityfb"].Get(aid, "rewards1").Split(';');
			if (r.Str("type") == "1" && items != null && tiers.Length == 2)
			{
				string cid = tiers[1].Split('&')[0];
				int most = Int(tiers[0].Split('&')[1]) + Int(tiers[1].Split('&')[1]);
				int n = Math.Min(most, items.ContainsKey(cid) ? Int(items[cid]) : 0);
				if (n > 0) GiveItem(p, cid, n, rewards);
			}
			return Ok(Obj("user", p.UserData(), "rewards", rewards));
		}

		// The player's hunt (UserHuntKey), made at floor 1 on first use: "bosses" (JSON) the floors' beaten bosses, "monsterStars"
		// ("{id:stars,...}") each boss's best stars.
		Dictionary<string, object> Hunt(Player p)
		{
			if (p.Hunt.Count > 0) return p.Hunt;
			p.Hunt["uid"] = p.Uid;
			p.Hunt["resetCount"] = 0;
			p.Hunt["monsterStars"] = "{}";
			ToFloor(p.Hunt, 1, new List<object>());
			return p.Hunt;
		}

		// A floor's boss: the floor-th of the type_monster rows with a hunt text (huntTxt1), at full hit points.
		void ToFloor(Dictionary<string, object> hunt, int floor, List<object> bosses)
		{
			var ids = new List<string>();
			foreach (string id in T["monster"].Ids) if (T["monster"].Get(id, "huntTxt1").Length > 0) ids.Add(id);
			hunt["floor"] = floor;
			hunt["bosses"] = MiniJSON.Json.Serialize(bosses);
			hunt["bossId"] = ids[(floor - 1) % ids.Count];
			hunt["bossHpRate"] = 1;
		}

		Dictionary<string, int> HuntStars(Dictionary<string, object> hunt)
		{
			var stars = new Dictionary<string, int>();
			foreach (string kv in hunt["monsterStars"].ToString().Trim('{', '}').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				stars[kv.Split(':')[0]] = Int(kv.Split(':')[1]);
			return stars;
		}

		int BossStar(Dictionary<string, object> hunt)
		{
			int star;
			HuntStars(hunt).TryGetValue(hunt["bossId"].ToString(), out star);
			return star;
		}

		// The floor's boss is beaten: its type_hunt_rewards propReward1-4 ("id&-&count") are given, and the next floor (up to the
		// table's last) brings its boss. Returns the rewards as "id&count".
		List<object> BeatFloor(Player p, Dictionary<string, object> hunt, Dictionary<string, object> changed)
		{
			string floor = hunt["floor"].ToString();
			var show = new List<object>();
			for (int i = 1; i <= 4; i++)
			{
				string[] reward = T["hunt_rewards"].Get(floor, "propReward" + i).Split('&');
				if (reward.Length < 3) continue;
				GiveItem(p, reward[0], Int(reward[2]), changed);
				show.Add(reward[0] + "&" + reward[2]);
			}
			var bosses = (List<object>)MiniJSON.Json.Deserialize(hunt["bosses"].ToString());
			bosses.Add(hunt["bossId"]);
			ToFloor(hunt, Math.Min(Int(floor) + 1, T["hunt_rewards"].Ids.Count), bosses);
			return show;
		}

		// 7020 -> HttpCallBack.GetHunt: the hunt, and its boss's best stars ("star", outside "data").
		[Cmd("7020")]
		object GetHunt(Request r)
		{
			var reply = Ok(Hunt(r.Player));
			reply["star"] = BossStar(r.Player.Hunt);
			return reply;
		}

		// 7021 {monsterId, result (1 won, 2 lost), star, crops [{id, huntHpRate, huntEp}], bossHpRate} -> MonsterHuntingGetData:
		// the heroes keep the hit points they end with (all lost: none) for the next fight; a win keeps the boss's best stars
		// and beats the floor, a loss keeps the boss's hit points.
		[Cmd("7021")]
		object HuntResult(Request r)
		{
			Player p = r.Player;
			var hunt = Hunt(p);
			if (r.Str("monsterId") != hunt["bossId"].ToString() || ((List<object>)MiniJSON.Json.Deserialize(hunt["bosses"].ToString())).Count >= T["hunt_rewards"].Ids.Count)
				return Info("hunt_monster_error");
			var crops = new List<object>();
			var obtains = new Dictionary<string, object>();
			var data = Obj("crops", crops, "hunt", hunt, "obtains", obtains);
			if (r.Str("result") == "1")
			{
				foreach (object o in r.Body.ContainsKey("crops") ? (List<object>)r.Body["crops"] : new List<object>())
				{
					var crop = (Dictionary<string, object>)o;
					var role = RoleOf(p, crop["id"].ToString());
					if (role == null || Int(role["huntPos"]) <= 0) continue;
					role["huntHpRate"] = Math.Max(0, Math.Min(1, double.Parse(crop["huntHpRate"].ToString(), CultureInfo.InvariantCulture)));
					role["huntEp"] = Int(crop["huntEp"]);
					crops.Add(role);
				}
				var stars = HuntStars(hunt);
				int old;
				stars.TryGetValue(hunt["bossId"].ToString(), out old);
				stars[hunt["bossId"].ToString()] = Math.Max(old, Math.Min(3, Int(r.Str("star"))));
				var text = new List<string>();
				foreach (var kv in stars) text.Add(kv.Key + ":" + kv.Value);
				hunt["monsterStars"] = "{" + string.Join(",", text.ToArray()) + "}";
				data["show"] = BeatFloor(p, hunt, obtains);
			}
			else
			{
				foreach (var role in p.Roles)
					if (Int(role["huntPos"]) > 0)
					{
						role["huntHpRate"] = 0;
						crops.Add(role);
					}
				double rate;
				if (double.TryParse(r.Str("bossHpRate"), NumberStyles.Float, CultureInfo.InvariantCulture, out rate)) hunt["bossHpRate"] = Math.Max(0, Math.Min(1, rate));
			}
			return Ok(data);
		}

		// 7022 -> HttpCallBack.ResestHunt: back to floor 1 with every hero at full hit points, as many times a day as the VIP
		// level's huntLimit (type_vip).
		[Cmd("7022")]
		object ResetHunt(Request r)
		{
			Player p = r.Player;
			var hunt = Hunt(p);
			if (Int(hunt["resetCount"]) >= VipLimit(p, "huntLimit")) return Info("hunt_reset_count_not_enough");
			hunt["resetCount"] = Int(hunt["resetCount"]) + 1;
			ToFloor(hunt, 1, new List<object>());
			foreach (var role in p.Roles)
			{
				role["huntHpRate"] = 1;
				role["huntEp"] = 0;
			}
			return Ok(Obj("star", BossStar(hunt), "roles", new List<object>(p.Roles), "hunt", hunt));
		}

		// 7028 {monsterId} -> HttpCallBack.HuntNYData: a boss beaten with three stars before is beaten again without a fight, for
		// the floor's rollerCost sweep tickets (121998); those missing cost pve_sweep_diam_cost diamonds each.
		[Cmd("7028")]
		object SweepHunt(Request r)
		{
			Player p = r.Player;
			var hunt = Hunt(p);
			if (r.Str("monsterId") != hunt["bossId"].ToString() || BossStar(hunt) < 3) return Info("hunt_star_not_enough");
			int cost = Int(T["hunt_rewards"].Get(hunt["floor"].ToString(), "rollerCost")), tickets;
			p.Items.TryGetValue("121998", out tickets);
			var changed = new Dictionary<string, object>();
			if (tickets < cost && !Pay(p, "2&" + (cost - tickets) * T.ConstantInt("pve_sweep_diam_cost", 1), changed)) return Info("diam_not_enough");
			p.Items["121998"] = Math.Max(0, tickets - cost);
			var rewards = new Dictionary<string, object>();
			BeatFloor(p, hunt, rewards);
			return Ok(Obj("hunt", hunt, "diam", p.Num("diam"), "star", BossStar(hunt), "sweepTicketNum", p.Items["121998"], "rewards", rewards));
		}
	}
}
