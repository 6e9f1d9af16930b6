// Stand-in for the game server: the stage map's requests (chapter chests, sweeps, elite resets, first-pass rewards), from type_scene,
// type_sceneReward and type_buyPower on the player's stage records (Store.Ckpot).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Each player's chapter chests (UserCkstarRewardKey: chapter = type_sceneReward id, idxN = 1 once box N is taken), by uid.
		readonly Dictionary<string, List<Dictionary<string, object>>> chapterChests = new Dictionary<string, List<Dictionary<string, object>>>();

		Dictionary<string, object> ChapterChest(Player p, string chapter)
		{
			List<Dictionary<string, object>> list;
			if (!chapterChests.TryGetValue(p.Uid, out list)) chapterChests[p.Uid] = list = new List<Dictionary<string, object>>();
			foreach (var c in list) if (c["chapter"].ToString() == chapter) return c;
			var chest = new Dictionary<string, object> { { "id", chapter }, { "uid", p.Uid }, { "chapter", chapter }, { "idx1", 0 }, { "idx2", 0 }, { "idx3", 0 } };
			list.Add(chest);
			return chest;
		}

		// The stars the player holds in a chapter of a stage type, as UserCkpotMgr.GetStarByChapter sums them.
		int ChapterStars(Player p, string type, string chapter)
		{
			int stars = 0;
			foreach (var c in p.Ckpot)
			{
				string id = c["ckid"].ToString();
				if (T["scene"].Get(id, "type") == type && T["scene"].Get(id, "chapter1") == chapter) stars += Convert.ToInt32(c["star"]);
			}
			return stars;
		}

		// 2047 -> GetUserMissionChapterReward: the chapter chests.
		[Cmd("2047")]
		object ChapterRewards(Request r)
		{
			List<Dictionary<string, object>> list;
			return Ok(chapterChests.TryGetValue(r.Player.Uid, out list) ? new List<object>(list) : new List<object>());
		}

		// 2046 {chapter (type_sceneReward id: stage type, "0", chapter), idx 1-3} -> GetMissionChapterReward: box idx of the chapter's
		// chest gives its rewardN once the player's stars in the chapter reach its starN.
		[Cmd("2046")]
		object OpenChapterChest(Request r)
		{
			Player p = r.Player;
			string chapter = r.Str("chapter"), idx = r.Str("idx");
			if (!T["sceneReward"].Rows.ContainsKey(chapter) || chapter.Length < 3 || (idx != "1" && idx != "2" && idx != "3")) return Info("reward_not_exist");
			var chest = ChapterChest(p, chapter);
			if (chest["idx" + idx].ToString() == "1") return Info("reward_already_get");
			if (ChapterStars(p, chapter.Substring(0, 1), chapter.Substring(2)) < int.Parse(T["sceneReward"].Get(chapter, "star" + idx, "0"))) return Info("star_not_enough");
			chest["idx" + idx] = 1;
			var obtains = new Dictionary<string, object>();
			string[] reward = T["sceneReward"].Get(chapter, "reward" + idx).Split('&');
			if (reward.Length == 2) GiveItem(p, reward[0], int.Parse(reward[1]), obtains);
			return Ok(Obj("obtains", obtains, "info", chest));
		}

		// 2034 {id, count} -> GetMopUpResult: count sweeps of a stage won with three stars, within its type_scene times a day: each
		// takes its cost in stamina and a sweep ticket (121998; for a missing one, pve_sweep_diam_cost diamonds) and gives the
		// stage's dropItem columns ("id&chance in 100&count") as rolled, then dropGold and userExp for all. "every" holds each
		// sweep's items and, last, the gold and exp; "totals" the new values.
		[Cmd("2034")]
		object Sweep(Request r)
		{
			Player p = r.Player;
			string id = r.Str("id");
			int n;
			if (!T["scene"].Rows.ContainsKey(id) || !int.TryParse(r.Str("count"), out n) || n < 1 || n > 10) return Info("scene_not_exist");
			var ckpot = store.Ckpot(p, id);
			if (Convert.ToInt32(ckpot["star"]) < 3) return Info("star_not_enough");
			if (Convert.ToInt32(ckpot["count"]) + n > int.Parse(T["scene"].Get(id, "times", "0"))) return Info("times_not_enough");
			long cost = long.Parse(T["scene"].Get(id, "cost", "0")) * n;
			if (p.Num("power") < cost) return Info("power_not_enough");
			int tickets;
			p.Items.TryGetValue("121998", out tickets);
			tickets = Math.Min(tickets, n);
			var totals = new Dictionary<string, object>();
			if (!Pay(p, "2&" + (n - tickets) * T.ConstantInt("pve_sweep_diam_cost", 1), totals)) return Info("diam_not_enough");
			p.Set("power", p.Num("power") - cost);
			if (tickets > 0) GiveItem(p, "121998", -tickets, totals);
			ckpot["count"] = Convert.ToInt32(ckpot["count"]) + n;
			var every = new List<object>();
			for (int i = 0; i < n; i++)
			{
				var res = new Dictionary<string, object>();
				for (int k = 1; k <= 5; k++)
				{
					string[] drop = T["scene"].Get(id, "dropItem" + k).Split('&');
					if (drop.Length < 3 || store.Roll(100) >= int.Parse(drop[1])) continue;
					GiveItem(p, drop[0], int.Parse(drop[2]), totals);
					res[drop[0]] = int.Parse(drop[2]);
				}
				every.Add(Obj("res", res));
			}
			int gold = int.Parse(T["scene"].Get(id, "dropGold", "0")) * n, exp = int.Parse(T["scene"].Get(id, "userExp", "0")) * n;
			GiveItem(p, "1", gold, totals);
			GiveItem(p, "4", exp, totals);
			every.Add(Obj("gold", gold, "exp", exp));
			totals["power"] = p.Num("power");
			return Ok(Obj("ckpot", ckpot, "totals", totals, "every", every));
		}

		// 2048 {ckid} -> OnResetElitMission: an elite stage's fights of the day start again, for type_buyPower's eliteResetCost (the
		// row of this reset) in diamonds, as often a day as the VIP row's jyMission.
		[Cmd("2048")]
		object ResetElite(Request r)
		{
			Player p = r.Player;
			string id = r.Str("ckid");
			if (T["scene"].Get(id, "type") != "2") return Info("scene_not_exist");
			var ckpot = store.Ckpot(p, id);
			int resets = Convert.ToInt32(ckpot["resetCount"]);
			if (resets >= VipLimit(p, "jyMission")) return Info("reset_count_limit");
			int cost = BuyRows(resets, 1, "eliteResetCost");
			if (cost < 0 || !Pay(p, "2&" + cost, new Dictionary<string, object>())) return Info("diam_not_enough");
			ckpot["resetCount"] = resets + 1;
			ckpot["count"] = 0;
			return Ok(Obj("diam", p.Num("diam"), "info", ckpot));
		}

		// 8010 {id} -> FirstPassReward: a won stage's firstPassDrop ("id&count"), once.
		[Cmd("8010")]
		object FirstPassReward(Request r)
		{
			Player p = r.Player;
			string id = r.Str("id");
			string[] drop = T["scene"].Get(id, "firstPassDrop").Split('&');
			if (drop.Length != 2) return Info("reward_not_exist");
			var ckpot = store.Ckpot(p, id);
			if (ckpot["passed"].ToString() != "1") return Info("scene_not_pass");
			if (ckpot["rewards"].ToString() == "1") return Info("reward_already_get");
			ckpot["rewards"] = 1;
			var rewards = new Dictionary<string, object>();
			GiveItem(p, drop[0], int.Parse(drop[1]), rewards);
			return Ok(Obj("rewards", rewards, "id", id, "ckpot", ckpot));
		}
	}
}
