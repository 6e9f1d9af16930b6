// Stand-in for the game server: the climb tower (2170-2178), from type_climbTower; the record keeps the floor to fight, the
// buffs chosen and the floors passed. A team is a player in the tower, at the floor it has reached; others join its fight.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// towerInfo as PageClimbTower and the callbacks read it: the floor to fight, resets offered once a floor is passed, the
		// buffs chosen ({floor: type_halo id}) as JSON text; in a team's fight, with the buff chosen in it.
		Dictionary<string, object> TowerInfo(Player p)
		{
			long level = Math.Max(1, p.Num("towerLevel"));
			string buffs = p.Str("towerBuffs");
			if (p.Str("towerTeamLevel").Length > 0 && p.Str("towerTeamBuff").Length > 0)
			{
				var all = MiniJSON.Json.Deserialize(buffs.Length > 0 ? buffs : "{}") as Dictionary<string, object>;
				all[p.Str("towerTeamLevel")] = p.Str("towerTeamBuff");
				buffs = MiniJSON.Json.Serialize(all);
			}
			return Obj("level", level, "resetCount", level > 1 ? 1 : 0, "buffs", buffs.Length > 0 ? buffs : "{}");
		}

		// The floors passed, one entry a floor from floor 1 (LoopSelectClimbTower shows who passed it: head, lv, nickName, passFp).
		Dictionary<string, object> TowerPage(Player p)
		{
			var passed = new List<object>();
			for (long i = 1; i < Math.Max(1, p.Num("towerLevel")); i++)
				passed.Add(Obj("head", p.Str("head"), "lv", LevelOf(p.Num("exp"), "userExp"), "nickName", p.Str("nickname"), "passFp", p.Sword));
			return Obj("towerInfo", TowerInfo(p), "fastPassInfos", passed);
		}

		// 2170 {length} -> HttpCallBack.OpenClimbTower.
		[Cmd("2170")]
		object OpenClimbTower(Request r) { return Ok(TowerPage(r.Player)); }

		// 2176 {length} -> HttpCallBack.ResetClimbTowerData: back to floor 1, the buffs gone.
		[Cmd("2176")]
		object ResetClimbTower(Request r)
		{
			if (r.Player.Num("towerLevel") <= 1) return Info("climb_no_reset");
			r.Player.Set("towerLevel", 1);
			r.Player.Set("towerBuffs", string.Empty);
			return Ok(TowerPage(r.Player));
		}

		// The teams (PageSerachTeam): the other players of p's server who have opened the tower, each at the floor it reached.
		List<object> TowerTeams(Player p)
		{
			var teams = new List<object>();
			foreach (Player o in store.PlayersOn(p.ServerId))
				if (o != p && o.Num("towerLevel") > 0)
					teams.Add(Obj("teamId", o.Uid, "level", o.Num("towerLevel"), "memberInfos", new List<object> {
						Obj("uid", o.Uid, "head", o.Str("head"), "userLv", LevelOf(o.Num("exp"), "userExp"), "nickname", o.Str("nickname")) }));
			return teams;
		}

		// 2177 -> HttpCallBack.OpenSerachTeam: the floor p reached and the teams.
		[Cmd("2177")]
		object OpenSerachTeam(Request r)
		{
			return Ok(Obj("curLevel", Math.Max(1, r.Player.Num("towerLevel")), "teamInfos", TowerTeams(r.Player)));
		}

		// 2178 -> HttpCallBack.OpenInviteTeam: the invitations page; no request invites, so p's floor alone.
		[Cmd("2178")]
		object OpenInviteTeam(Request r) { return Ok(Obj("curLevel", Math.Max(1, r.Player.Num("towerLevel")))); }

		// 2171 {level, teamId} -> HttpCallBack.EnterClimbTower: a floor up to the one reached, or a team's floor (the team's player
		// still at it), for climb_tower_enter_cost_power stamina.
		[Cmd("2171")]
		object EnterClimbTower(Request r)
		{
			Player p = r.Player, team;
			string level = r.Str("level");
			bool teamFloor = store.PlayersByUid.TryGetValue(r.Str("teamId"), out team) && team != p && team.ServerId == p.ServerId && team.Num("towerLevel").ToString() == level;
			if (!T["climbTower"].Rows.ContainsKey(level) || Int(level) > Math.Max(1, p.Num("towerLevel")) && !teamFloor) return Info("climb_level_locked");
			int cost = T.ConstantInt("climb_tower_enter_cost_power", 0);
			if (p.Num("power") < cost) return Info("power_not_enough");
			p.Set("power", p.Num("power") - cost);
			p.Set("towerToken", store.RandomLetters(8));
			p.Set("towerTeamLevel", teamFloor ? level : string.Empty);
			p.Set("towerTeamBuff", string.Empty);
			var info = TowerInfo(p);
			info["level"] = level;
			return Ok(Obj("power", p.Num("power"), "validateToken", p.Str("towerToken"), "towerInfo", info));
		}

		// 2172 {level, buffId} -> HttpCallBack.ClimbSaveBuffData: one of the floor's type_climbTower buffs, kept for the climb (in a
		// team's fight, for that fight alone: the player's own floor keeps its own choice).
		[Cmd("2172")]
		object ClimbSaveBuff(Request r)
		{
			Player p = r.Player;
			string level = r.Str("level"), buff = r.Str("buffId");
			if (Array.IndexOf(T["climbTower"].Get(level, "buffs").Split('&'), buff) < 0) return Info("climb_buff_not_exist");
			if (p.Str("towerTeamLevel") == level) p.Set("towerTeamBuff", buff);
			else
			{
				var buffs = MiniJSON.Json.Deserialize(p.Str("towerBuffs").Length > 0 ? p.Str("towerBuffs") : "{}") as Dictionary<string, object>;
				buffs[level] = buff;
				p.Set("towerBuffs", MiniJSON.Json.Serialize(buffs));
			}
			return Ok(Obj("towerInfo", TowerInfo(p)));
		}

		// 2173 {lastUpdateTime} -> HttpCallBack.ClimbUpdatePower: staying in the tower costs climb_tower_update_cost_power.
		[Cmd("2173")]
		object ClimbUpdatePower(Request r)
		{
			Player p = r.Player;
			int cost = T.ConstantInt("climb_tower_update_cost_power", 0);
			if (p.Num("power") < cost) return Info("power_not_enough");
			p.Set("power", p.Num("power") - cost);
			return Ok(Obj("power", p.Num("power")));
		}

		// 2174 {items {id: count}, level, validateToken} -> HttpCallBack.GetClimbRewards: of the drops the client names, those the
		// floor's drop columns ("kind&chance&count", comma-separated) hold, up to their count for each monster of the column's
		// kind (xiaoguaiId, jingyingId, bossId: "id&id"), for the fight's token.
		[Cmd("2174")]
		object GetClimbRewards(Request r)
		{
			Player p = r.Player;
			string level = r.Str("level");
			if (r.Str("validateToken") != p.Str("towerToken") || !T["climbTower"].Rows.ContainsKey(level)) return Info("climb_token_failure");
			var items = r.Body["items"] as Dictionary<string, object>;
			var changed = new Dictionary<string, object>();
			foreach (string column in new[] { "xiaoguai_drop", "jingying_drop", "boss_drop" })
				foreach (string drop in T["climbTower"].Get(level, column).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] d = drop.Split('&');
					if (d.Length < 3 || items == null || !items.ContainsKey(d[0])) continue;
					int monsters = T["climbTower"].Get(level, column.Replace("_drop", "Id")).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Length;
					GiveItem(p, d[0], Math.Min(Int(items[d[0]]), Int(d[2]) * Math.Max(1, monsters)), changed);
					items.Remove(d[0]);
				}
			return Ok(Obj("rewards", changed, "validateToken", p.Str("towerToken")));
		}

		// 2175 {level, passTime} -> HttpCallBack.ClimbTowerOverData: a floor fought is passed; the floor reached opens the next (a
		// team's floor above it opens none); a team fight's buff ends with it.
		[Cmd("2175")]
		object ClimbTowerOver(Request r)
		{
			Player p = r.Player;
			long level = Int(r.Str("level"));
			if (level > Math.Max(1, p.Num("towerLevel")) && p.Str("towerTeamLevel") != r.Str("level") || p.Str("towerToken").Length == 0) return Info("climb_level_locked");
			p.Set("towerToken", string.Empty);
			p.Set("towerTeamBuff", string.Empty);
			if (level == Math.Max(1, p.Num("towerLevel")) && T["climbTower"].Rows.ContainsKey((level + 1).ToString())) p.Set("towerLevel", level + 1);
			return Ok(Obj("towerInfo", TowerInfo(p)));
		}
	}
}
