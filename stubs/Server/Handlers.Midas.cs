// Stand-in for the game server: the dice board (type_relic squares, dice 123001, keys relicKey) and its wishing boxes (type_raffle 11-13).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Each player's board (UserMidasKey fields: stop is the square the piece stands on, grids the squares used up, as JSON text).
		readonly Dictionary<string, Dictionary<string, object>> relics = new Dictionary<string, Dictionary<string, object>>();
		readonly Random diceRandom = new Random();

		// The board, made on first use with the piece on the start square.
		Dictionary<string, object> Relic(Player p)
		{
			Dictionary<string, object> relic;
			if (relics.TryGetValue(p.Uid, out relic)) return relic;
			string start = T["relic"].Ids.Find(id => T["relic"].Get(id, "eventType") == "start");
			relic = Obj("uid", p.Uid, "prop", "0", "num", 0, "grids", "[]", "stop", start, "target", string.Empty, "state", "0",
				"ulv", 0, "sword", 0, "oppon", string.Empty, "boss", string.Empty, "chest", 0);
			return relics[p.Uid] = relic;
		}

		List<object> Grids(Dictionary<string, object> relic) { return (List<object>)MiniJSON.Json.Deserialize(relic["grids"].ToString()); }

		// 7002 -> HttpCallBack.GetMidasData: the player's board.
		[Cmd("7002")]
		object MidasData(Request r)
		{
			return Ok(Relic(r.Player));
		}

		// 7003 -> HttpCallBack.ThrowDice: one die (123001) is spent for a throw of 1-6; the piece walks that many squares along
		// nextId (stopping at the end square) and the square it stops on acts, unless it is used up: a gain square gives the first
		// of its para1 rewards ("id&_&count", as the board shows it), the end square all of its para1 ("id&count;..."); both are
		// then used up. A fight square waits for its fight (7004). Refused with no die left or while a fight waits.
		[Cmd("7003")]
		object ThrowDice(Request r)
		{
			Player p = r.Player;
			var relic = Relic(p);
			string stop = relic["stop"].ToString();
			List<object> grids = Grids(relic);
			int dice;
			p.Items.TryGetValue("123001", out dice);
			if (dice <= 0) return Info("relic_dice_not_enough");
			if (T["relic"].Get(stop, "eventType") == "pvefight" && !grids.Contains(stop)) return Info("relic_fight_first");
			var changed = new Dictionary<string, object>();
			GiveItem(p, "123001", -1, changed);
			int point = diceRandom.Next(1, 7);
			var events = new List<object>();
			Dictionary<string, object> last = null;
			for (int i = 0; i < point && T["relic"].Get(stop, "eventType") != "end"; i++)
			{
				stop = T["relic"].Get(stop, "nextId");
				events.Add(last = Obj("id", stop));
			}
			string type = T["relic"].Get(stop, "eventType");
			if (last != null && !grids.Contains(stop))
			{
				last["event"] = type;
				if (type == "gain")
				{
					string[] reward = T["relic"].Get(stop, "para1").Split(';')[0].Split('&');
					GiveItem(p, reward[0], int.Parse(reward[2]), changed);
					last["rewards"] = reward[0] + "&" + reward[2];
				}
				else if (type == "end")
					foreach (string reward in T["relic"].Get(stop, "para1").Split(';'))
						GiveItem(p, reward.Split('&')[0], int.Parse(reward.Split('&')[1]), changed);
				if (type == "gain" || type == "end") grids.Add(stop);
			}
			relic["stop"] = stop;
			relic["grids"] = MiniJSON.Json.Serialize(grids);
			return Ok(Obj("events", events, "relic", relic, "point", point, "obtains", changed));
		}

		// 7004 {result} -> HttpCallBack.OnMidasFightOver: a won fight uses up the fight square the piece stands on and gives its
		// para1 reward ("id&_&count", keys); relicKey is the count of keys won, which the settlement shows.
		[Cmd("7004")]
		object MidasFightOver(Request r)
		{
			Player p = r.Player;
			var relic = Relic(p);
			string stop = relic["stop"].ToString();
			List<object> grids = Grids(relic);
			if (T["relic"].Get(stop, "eventType") != "pvefight" || grids.Contains(stop)) return Info("relic_no_fight");
			if (r.Str("result") != "1") return Ok(Obj("relic", relic));
			var changed = new Dictionary<string, object>();
			string[] reward = T["relic"].Get(stop, "para1").Split('&');
			GiveItem(p, reward[0], int.Parse(reward[2]), changed);
			grids.Add(stop);
			relic["grids"] = MiniJSON.Json.Serialize(grids);
			return Ok(Obj("relic", relic, "obtains", changed, "relicKey", reward[2]));
		}

		// 7008 {idx} -> HttpCallBack.OnOpenMidasBox: box idx (1-3, type_raffle 13, 12, 11 as PageMidasRoom names them) is opened for
		// its price ("resId&count", keys) and gives one pick of its bags1; refused when the keys are short.
		[Cmd("7008")]
		object OpenMidasBox(Request r)
		{
			Player p = r.Player;
			string raffle = (14 - Int(r.Str("idx"))).ToString();
			if (raffle != "11" && raffle != "12" && raffle != "13") return Info("param_error");
			string[] price = T["raffle"].Get(raffle, "price").Split('&');
			string field = T["resources"].Get(price[0], "userField");
			if (p.Num(field) < long.Parse(price[1])) return Info(field + "_not_enough");
			var changed = new Dictionary<string, object>();
			GiveItem(p, price[0], -int.Parse(price[1]), changed);
			string[] item = PickFromBag(T["raffle"].Get(raffle, "bags1")).Split('&');
			GiveItem(p, item[0], int.Parse(item[1]), changed);
			return Ok(Obj("relic", Relic(p), "obtains", changed, "show", item[0] + "&" + item[1]));
		}
	}
}
