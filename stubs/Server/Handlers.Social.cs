// Stand-in for the game server: rankings of the players of a server (1014 level, 1015 and 1017 fight value).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The players of p's server, best first by key (ties: the earlier player first), as LeaderboardKey rows with their place.
		List<object> Ranking(Player p, Func<Player, long> key)
		{
			var players = new List<Player>(store.PlayersOn(p.ServerId));
			players.Sort((a, b) => a == b ? 0 : key(a) != key(b) ? key(b).CompareTo(key(a)) : a.RegTime != b.RegTime ? a.RegTime.CompareTo(b.RegTime) : string.CompareOrdinal(a.Uid, b.Uid));
			var list = new List<object>();
			for (int i = 0; i < players.Count; i++)
			{
				Player o = players[i];
				list.Add(Obj("rank", i + 1, "uid", o.Uid, "name", o.Str("nickname"), "nickname", o.Str("nickname"), "head", o.Str("head"),
					"lv", Level(o), "sword", o.Sword));
			}
			return list;
		}

		// 1014 -> GetLevelRankingData; 1015 -> GerPowerRankingData; 1017 -> GetMaxPowerData (the lobby's ranking button: the
		// first four by fight value). data is the list.
		[Cmd("1014")]
		object LevelRanking(Request r) { return Ok(Ranking(r.Player, o => o.Num("exp"))); }

		[Cmd("1015")]
		object PowerRanking(Request r) { return Ok(Ranking(r.Player, o => o.Sword)); }

		[Cmd("1017")]
		object MaxPowerRanking(Request r)
		{
			List<object> list = Ranking(r.Player, o => o.Sword);
			return Ok(list.GetRange(0, Math.Min(4, list.Count)));
		}
	}
}
