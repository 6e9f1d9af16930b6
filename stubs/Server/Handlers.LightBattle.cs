// Stand-in for the game server: the light battle (12301-12306), a 3-against-3 fight of six players' teams; the record keeps the
// rank score, the reward score (spent in type_BattleExchange), the fights of the day and the exchanges made.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		Dictionary<string, object> LightRecord(Player p)
		{
			string record = p.Str("lbRecord");
			return (record.Length > 0 ? MiniJSON.Json.Deserialize(record) : null) as Dictionary<string, object> ?? new Dictionary<string, object>();
		}

		// The players of the server with points in the record's field, most first.
		List<Player> RankedBy(Player self, string field)
		{
			var ranked = new List<Player>();
			foreach (Player p in store.PlayersOn(self.ServerId)) if (p.Num(field) > 0) ranked.Add(p);
			ranked.Sort((a, b) => b.Num(field).CompareTo(a.Num(field)));
			return ranked;
		}

		object LightRankRow(Player p) { return Obj("uid", p.Uid, "head", p.Str("head"), "nickname", p.Str("nickname"), "score", p.Num("lbScore")); }

		// 12301 -> HttpCallBack.LightBattleOpenInfo: the ranking (those that scored), the player's scores and fights, the exchanges made.
		[Cmd("12301")]
		object LightBattleOpen(Request r)
		{
			Player p = r.Player;
			var ranked = RankedBy(p, "lbScore");
			var rows = new List<object>();
			foreach (Player q in ranked) rows.Add(LightRankRow(q));
			return Ok(Obj("rankData", rows, "mRank", ranked.IndexOf(p) + 1,
				"mData", Obj("score", p.Num("lbScore"), "rewardScore", p.Num("lbRewardScore"), "battleCount", p.Num("lbCount")),
				"rewardRecord", LightRecord(p)));
		}

		// 12306 -> HttpCallBack.LightBattleRankData: the ranking (PageRanking's light battle tab).
		[Cmd("12306")]
		object LightBattleRank(Request r)
		{
			var rows = new List<object>();
			foreach (Player q in RankedBy(r.Player, "lbScore")) rows.Add(LightRankRow(q));
			return Ok(Obj("rankData", rows));
		}

		// 12302 -> HttpCallBack.LightBattleMatchPlayer: six players with their heroes in the field and talents (PvpUserTalentKey): the player, the
		// other players of the server, and stand-ins (uids below 10000000) with a copy of the player's team for the places left.
		// Refused once the day's shining_battle_init_count fights are fought.
		[Cmd("12302")]
		object LightBattleMatch(Request r)
		{
			Player p = r.Player;
			if (p.Num("lbCount") >= T.ConstantInt("shining_battle_init_count", 0)) return Info("light_battle_no_count");
			var users = new List<object>();
			var roles = new List<object>();
			var talents = new List<object>();
			var fighters = new List<Player> { p };
			foreach (Player q in store.PlayersOn(p.ServerId)) if (q != p && fighters.Count < 6) fighters.Add(q);
			for (int n = 1; fighters.Count + users.Count < 6; n++)
			{
				string uid = n.ToString();
				users.Add(Obj("uid", uid, "nickname", "robot" + uid, "head", p.Str("head"), "pvpSword", p.PvpSword, "lv", 1));
				foreach (var role in FightingRoles(p))
				{
					var copy = new Dictionary<string, object>(role);
					copy["id"] = "r" + uid + "_" + role["id"];
					copy["uid"] = uid;
					roles.Add(copy);
				}
			}
			foreach (Player q in fighters)
			{
				users.Add(Obj("uid", q.Uid, "nickname", q.Str("nickname"), "head", q.Str("head"), "pvpSword", q.PvpSword, "lv", LevelOf(q.Num("exp"), "userExp")));
				roles.AddRange(FightingRoles(q));
				foreach (var t in q.Talents.Values)
				{
					var talent = new Dictionary<string, object>(t);
					talent["uid"] = q.Uid;
					talent["id"] = q.Uid + "_" + t["cid"];
					talents.Add(talent);
				}
			}
			return Ok(Obj("users", users, "roles", roles, "talents", talents));
		}

		// A player's heroes in the field (pos 1-3).
		List<Dictionary<string, object>> FightingRoles(Player p)
		{
			var list = new List<Dictionary<string, object>>();
			foreach (var role in p.Roles) if (Int(role["pos"]) >= 1 && Int(role["pos"]) <= 3) list.Add(role);
			return list;
		}

		// 12303 {score, isVict} -> HttpCallBack.LightBattleSettle: a fight of the day; the fight's score goes to both scores.
		[Cmd("12303")]
		object LightBattleSettle(Request r)
		{
			Player p = r.Player;
			int score = Math.Max(0, Int(r.Str("score")));
			p.Set("lbCount", p.Num("lbCount") + 1);
			p.Set("lbScore", p.Num("lbScore") + score);
			p.Set("lbRewardScore", p.Num("lbRewardScore") + score);
			return Ok(Obj("score", p.Num("lbScore"), "rewardScore", p.Num("lbRewardScore")));
		}

		// 12304 -> HttpCallBack.LighBattleRewards: the exchanges made.
		[Cmd("12304")]
		object LightBattleRewards(Request r) { return Ok(Obj("rewardRecord", LightRecord(r.Player))); }

		// 12305 {rewardId} -> HttpCallBack.LightBattleGetReward: a type_BattleExchange row's rewards for its score, up to its
		// limit (0: no limit).
		[Cmd("12305")]
		object LightBattleGetReward(Request r)
		{
			Player p = r.Player;
			string id = r.Str("rewardId");
			Table t = T["BattleExchange"];
			if (!t.Rows.ContainsKey(id)) return Info("light_reward_not_exist");
			var record = LightRecord(p);
			int taken = record.ContainsKey(id) ? Int(record[id]) : 0, limit = Int(t.Get(id, "limit", "0"));
			if (limit > 0 && taken >= limit) return Info("light_reward_limit");
			long cost = Int(t.Get(id, "score", "0"));
			if (p.Num("lbRewardScore") < cost) return Info("light_score_not_enough");
			p.Set("lbRewardScore", p.Num("lbRewardScore") - cost);
			record[id] = taken + 1;
			p.Set("lbRecord", MiniJSON.Json.Serialize(record));
			var changed = new Dictionary<string, object>();
			string[] reward = t.Get(id, "rewards").Split('&');
			if (reward.Length > 1) GiveItem(p, reward[0], Int(reward[1]), changed);
			return Ok(Obj("rewards", changed, "rewardScore", p.Num("lbRewardScore"), "rewardRecord", record));
		}
	}
}
