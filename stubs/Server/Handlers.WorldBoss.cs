// Stand-in for the game server: the world boss (11001-11012). The boss (type_monster 300010) comes when the server starts and
// stays auctionWorldBoss_duration seconds; its hit points are shared by all records and go down by each fight's damage; each
// record keeps its points (the damage it did) and the time of its last fight (worldboss_cd_time seconds between fights). A
// player robs another's points in a fight with its defence team: a win takes 8% of them (what the rob list shows); the robber
// waits worldboss_rob_cd_time seconds, the robbed is safe for worldboss_rob_protect_time.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		long worldBossHp = -1;
		readonly List<object> worldBossNotices = new List<object>();

		long WorldBossHp()
		{
			if (worldBossHp < 0) worldBossHp = Int(T["monster"].Get("300010", "hpBase", "0"));
			return worldBossHp;
		}

		bool WorldBossOver()
		{
			return WorldBossHp() <= 0 || Store.Now() - settings.StartTime > T.ConstantInt("auctionWorldBoss_duration", 0) * 1000L;
		}

		// A rank row (WorldBossItemKey); head is "icon&skin" (the skin of the player's first hero).
		Dictionary<string, object> WorldBossRow(Player p)
		{
			string cid = p.FirstRoleCid();
			string skin = T["heroSkin"].Ids.Find(id => T["heroSkin"].Get(id, "heroId") == T["hero"].Get(cid, "heroId")) ?? string.Empty;
			return Obj("id", p.Uid, "uid", p.Uid, "gid", string.Empty, "head", p.Str("head") + "&" + skin, "nickname", p.Str("nickname"),
				"guildname", p.Str("guildName"), "exp", p.Num("exp"), "point", p.Num("wbPoint"), "num", 1, "sword", p.Sword, "version", 0);
		}

		long WorldBossCd(Player p) { return Wait(p, "wbTime", "worldboss_cd_time"); }

		// 11001 -> HttpCallBack.GetSelfWorldBossRank: the players' ranking by points, the player's place (from 0), the boss's
		// start, the seconds before the player's next fight.
		[Cmd("11001")]
		object WorldBossRank(Request r)
		{
			Player p = r.Player;
			var ranked = RankedBy(p, "wbPoint");
			var rows = new List<object>();
			foreach (Player q in ranked) rows.Add(WorldBossRow(q));
			int mine = ranked.IndexOf(p);
			return Ok(Obj("myRank", mine < 0 ? ranked.Count : mine, "myGRank", 0, "starttime", settings.StartTime, "wb_cdtime", WorldBossCd(p),
				"hunt_cdtime", Wait(p, "wbRobTime", "worldboss_rob_cd_time"), "totalSize", rows.Count, "page", 1, "rankData", rows, "myData", WorldBossRow(p),
				"myGData", Obj("gid", string.Empty, "head", "&", "guildname", p.Str("guildName"), "point", 0, "num", 0)));
		}

		// 11002 -> HttpCallBack.GetGuildWorldBossRank: no guild ranking yet.
		[Cmd("11002")]
		object WorldBossGuildRank(Request r)
		{
			return Ok(Obj("totalSize", 0, "page", 1, "myGRank", 0, "rankData", new List<object>(),
				"myGData", Obj("gid", string.Empty, "head", "&", "guildname", r.Player.Str("guildName"), "point", 0, "num", 0)));
		}

		// 11003 -> HttpCallBack.StartWorldBossFight: refused while the boss is gone or the player's wait is not over.
		[Cmd("11003")]
		object WorldBossStart(Request r)
		{
			if (WorldBossOver()) return Info("补给之战事件已经结束");
			if (WorldBossCd(r.Player) > 0) return Info("worldboss_chanllenge_cd");
			r.Player.Set("wbTime", Store.Now());
			return Ok(Obj("hp", WorldBossHp()));
		}

		// 11004 {damage} -> HttpCallBack.WorldBossTotalSettle: the damage (up to the hit points left) comes off the boss and is
		// the player's points; once the boss is gone, "isEnd".
		[Cmd("11004")]
		object WorldBossSettle(Request r)
		{
			Player p = r.Player;
			if (WorldBossOver()) return Ok(Obj("isEnd", 1));
			long damage = Math.Min(WorldBossHp(), Math.Max(0, Int(r.Str("damage"))));
			worldBossHp -= damage;
			p.Set("wbPoint", p.Num("wbPoint") + damage);
			worldBossNotices.Add(Obj("time", Store.Now(), "content", p.Str("nickname") + " " + damage));
			return Ok(Obj("userdata", Obj("point", p.Num("wbPoint")), "huntPoints", damage, "hp", worldBossHp));
		}

		// 11005 -> HttpCallBack.GetWorldBossNotices: the fights' notices.
		[Cmd("11005")]
		object WorldBossNotices(Request r) { return Ok(Obj("notices", worldBossNotices)); }

		// Seconds left of the wait (constant, in seconds) from the record's time stamp.
		long Wait(Player p, string stamp, string constant)
		{
			long left = p.Num(stamp) + T.ConstantInt(constant, 0) * 1000L - Store.Now();
			return Math.Max(0, (left + 999) / 1000);
		}

		// 11006 -> HttpCallBack.WorldBossTotalSettlement: once the boss is gone, the three players of most points, the player's place
		// (from 0) and row; no guild ranking yet (as 11002).
		[Cmd("11006")]
		object WorldBossTotal(Request r)
		{
			Player p = r.Player;
			var ranked = RankedBy(p, "wbPoint");
			var top = new List<object>();
			foreach (Player q in ranked.GetRange(0, Math.Min(3, ranked.Count))) top.Add(WorldBossRow(q));
			int mine = ranked.IndexOf(p);
			return Ok(Obj("myRank", mine < 0 ? ranked.Count : mine, "myGuildRank", 0, "top3UserData", top, "top3GuildData", new List<object>(),
				"myData", WorldBossRow(p), "myGuildData", Obj("gid", string.Empty, "head", "&", "guildname", p.Str("guildName"), "point", 0, "num", 0)));
		}

		// 11010 -> HttpCallBack.GetWorldBossIntegralRank: the players with points to rob (rank rows with their PvP fields), the
		// seconds each is still safe, their defending heroes.
		[Cmd("11010")]
		object WorldBossRobList(Request r)
		{
			Player p = r.Player;
			if (WorldBossOver()) return Info("补给之战事件已经结束");
			var users = new List<object>();
			var safe = new Dictionary<string, object>();
			var roles = new List<object>();
			foreach (Player o in RankedBy(p, "wbPoint"))
			{
				if (o == p) continue;
				var row = ProtossUser(o);
				foreach (string k in new[] { "guildname", "sword", "point" }) row[k] = WorldBossRow(o)[k];
				users.Add(row);
				safe[o.Uid] = Wait(o, "wbRobbedTime", "worldboss_rob_protect_time");
				foreach (var role in o.Roles) if (Int(role["defpos"]) > 0) roles.Add(new Dictionary<string, object>(role));
			}
			return Ok(Obj("users", users, "cdTime", safe, "roles", roles, "talents", new List<object>()));
		}

		// 11011 {tuid} -> HttpCallBack.StartWorldBossRobIntegral: a rob of a player with points, not safe, once the robber's wait is over.
		[Cmd("11011")]
		object WorldBossRobStart(Request r)
		{
			Player p = r.Player, o;
			if (WorldBossOver()) return Info("补给之战事件已经结束");
			if (!store.PlayersByUid.TryGetValue(r.Str("tuid"), out o) || o == p || o.Num("wbPoint") <= 0) return Info("user_not_exist");
			if (Wait(p, "wbRobTime", "worldboss_rob_cd_time") > 0) return Info("worldboss_rob_cd");
			if (Wait(o, "wbRobbedTime", "worldboss_rob_protect_time") > 0) return Info("worldboss_norob");
			p.Set("wbRobTime", Store.Now());
			p.Set("wbRobTarget", o.Uid);
			return Ok(Obj("tuid", o.Uid));
		}

		// 11012 {tuid, result} -> HttpCallBack.WorldBossRobIntegralSettle: a won rob moves 8% of the other's points to the player's, who
		// is then safe for a while; once the boss is gone, "isEnd".
		[Cmd("11012")]
		object WorldBossRobSettle(Request r)
		{
			Player p = r.Player, o;
			if (p.Str("wbRobTarget") != r.Str("tuid") || !store.PlayersByUid.TryGetValue(r.Str("tuid"), out o)) return Info("worldboss_rob_not_fight");
			p.Set("wbRobTarget", string.Empty);
			if (WorldBossOver()) return Ok(Obj("isEnd", 1));
			long got = r.Str("result") == "1" ? o.Num("wbPoint") * 8 / 100 : 0;
			o.Set("wbPoint", o.Num("wbPoint") - got);
			p.Set("wbPoint", p.Num("wbPoint") + got);
			if (got > 0)
			{
				o.Set("wbRobbedTime", Store.Now());
				worldBossNotices.Add(Obj("time", Store.Now(), "content", p.Str("nickname") + " " + o.Str("nickname") + " " + got));
			}
			return Ok(Obj("myData", Obj("vPoint", got, "point", p.Num("wbPoint"))));
		}
	}
}
