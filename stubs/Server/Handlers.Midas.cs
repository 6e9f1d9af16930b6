// Stand-in for the game server: the dice board (type_relic squares, dice 123001, keys relicKey) and its wishing boxes (type_raffle 11-13).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Each player's board (UserMidasKey fields: stop is the square the piece stands on, grids the squares used up, as JSON text).
		readonly Dictionary<string, Dictionary<string, object>> relics = new Dictionary<string, Dictionary<string, object>>();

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

		// 7003 -> HttpCallBack.ThrowDice: one die (123001) is spent for a throw of 1-6 (1 while a turtle card is in use, 6 while a
		// speed card is: prop and num, the throws left). Refused with no die left or while a fight waits.
		[Cmd("7003")]
		object ThrowDice(Request r)
		{
			Player p = r.Player;
			var relic = Relic(p);
			int dice;
			p.Items.TryGetValue("123001", out dice);
			if (dice <= 0) return Info("relic_dice_not_enough");
			if (FightWaits(relic)) return Info("relic_fight_first");
			var changed = new Dictionary<string, object>();
			GiveItem(p, "123001", -1, changed);
			string card = relic["prop"].ToString();
			int point = card == "123004" ? 1 : card == "123005" ? 6 : store.Roll(6) + 1;
			if (card != "0" && Convert.ToInt32(relic["num"]) > 0)
			{
				relic["num"] = Convert.ToInt32(relic["num"]) - 1;
				if (Convert.ToInt32(relic["num"]) == 0) relic["prop"] = "0";
			}
			return Ok(Walk(p, relic, point, changed));
		}

		bool FightWaits(Dictionary<string, object> relic)
		{
			string stop = relic["stop"].ToString();
			return T["relic"].Get(stop, "eventType") == "pvefight" && !Grids(relic).Contains(stop);
		}

		// The piece walks point squares along nextId (stopping at the end square) and the square it stops on acts, unless it is used
		// up: a gain square gives the first of its para1 rewards ("id&_&count", as the board shows it), the end square all of its para1
		// ("id&count;..."); both are then used up. A fight square waits for its fight (7004). The reply of a throw.
		Dictionary<string, object> Walk(Player p, Dictionary<string, object> relic, int point, Dictionary<string, object> changed)
		{
			string stop = relic["stop"].ToString();
			List<object> grids = Grids(relic);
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
			return Obj("events", events, "relic", relic, "point", point, "obtains", changed);
		}

		// 7005 {itemType, dicePoint} -> HttpCallBack.MidasUseItem: 1 spends a remote die (123002) for a throw of the chosen point
		// (1-6); 2 a turtle card (123004) and 3 a speed card (123005) make the next three throws 1 or 6 (the page's text), one card at
		// a time. Refused without the item, or while a fight waits.
		[Cmd("7005")]
		object MidasUseItem(Request r)
		{
			Player p = r.Player;
			var relic = Relic(p);
			string type = r.Str("itemType"), item = type == "1" ? "123002" : type == "2" ? "123004" : type == "3" ? "123005" : null;
			int have, point = Int(r.Str("dicePoint"));
			if (item == null || (type == "1" && (point < 1 || point > 6))) return Info("param_error");
			p.Items.TryGetValue(item, out have);
			if (have <= 0) return Info("props_not_enough");
			if (FightWaits(relic)) return Info("relic_fight_first");
			if (type != "1" && relic["prop"].ToString() != "0") return Info("relic_card_in_use");
			var changed = new Dictionary<string, object>();
			GiveItem(p, item, -1, changed);
			Dictionary<string, object> reply;
			if (type == "1") reply = Walk(p, relic, point, changed);
			else
			{
				relic["prop"] = item;
				relic["num"] = 3;
				reply = Obj("relic", relic, "obtains", changed);
			}
			reply["itemId"] = item;
			return Ok(reply);
		}

		// 7328 {item} -> HttpCallBack.BuyMidasItems: one remote die (123002), turtle card (123004) or potion (123003) for the diamonds
		// the page shows (type_constant diam_cost_buyDice, diam_cost_buyCard, diam_cost_buyPotion).
		[Cmd("7328")]
		object BuyMidasItem(Request r)
		{
			Player p = r.Player;
			string item = r.Str("item"), price = item == "123002" ? "diam_cost_buyDice" : item == "123004" ? "diam_cost_buyCard" : item == "123003" ? "diam_cost_buyPotion" : null;
			if (price == null) return Info("param_error");
			var rewards = new Dictionary<string, object>();
			if (!Pay(p, "2&" + T.ConstantInt(price, 0), rewards)) return Info("diam_not_enough");
			rewards.Remove("diam");
			GiveItem(p, item, 1, rewards);
			return Ok(Obj("diam", p.Num("diam"), "rewards", rewards));
		}

		// 7006 -> HttpCallBack.MidasReset: the board starts again (the piece on the start square, no square used, relicDiceCount dice)
		// for type_buyPower relicResetCost diamonds of the reset's ordinal, up to the VIP level's relicLimit resets.
		[Cmd("7006")]
		object MidasReset(Request r)
		{
			Player p = r.Player;
			long count = p.Num("relicResetCount");
			if (count >= VipLimit(p, "relicLimit")) return Info("今日重置次数已用完，提升VIP等级可增加重置次数");
			if (!Pay(p, "2&" + T["buyPower"].Get((count + 1).ToString(), "relicResetCost", "0"), new Dictionary<string, object>())) return Info("diam_not_enough");
			p.Set("relicResetCount", count + 1);
			relics.Remove(p.Uid);
			p.Items["123001"] = T.ConstantInt("relicDiceCount", 0);
			return Ok(Obj("relic", Relic(p), "relicDiceCount", p.Items["123001"], "relicResetCount", count + 1, "diam", p.Num("diam")));
		}

		// 7007 -> HttpCallBack.MidasUseMedic: a potion (123003) wins the waiting fight as 7004 does.
		[Cmd("7007")]
		object MidasUseMedic(Request r)
		{
			Player p = r.Player;
			int have;
			p.Items.TryGetValue("123003", out have);
			if (have <= 0) return Info("props_not_enough");
			if (!FightWaits(Relic(p))) return Info("relic_no_fight");
			var changed = new Dictionary<string, object>();
			GiveItem(p, "123003", -1, changed);
			return Ok(WinFight(p, changed));
		}

		// 7004 {result} -> HttpCallBack.OnMidasFightOver: a won fight uses up the fight square the piece stands on and gives its
		// para1 reward ("id&_&count", keys); relicKey is the count of keys won, which the settlement shows.
		[Cmd("7004")]
		object MidasFightOver(Request r)
		{
			var relic = Relic(r.Player);
			if (!FightWaits(relic)) return Info("relic_no_fight");
			if (r.Str("result") != "1") return Ok(Obj("relic", relic));
			return Ok(WinFight(r.Player, new Dictionary<string, object>()));
		}

		Dictionary<string, object> WinFight(Player p, Dictionary<string, object> changed)
		{
			var relic = Relic(p);
			List<object> grids = Grids(relic);
			string stop = relic["stop"].ToString();
			string[] reward = T["relic"].Get(stop, "para1").Split('&');
			GiveItem(p, reward[0], int.Parse(reward[2]), changed);
			grids.Add(stop);
			relic["grids"] = MiniJSON.Json.Serialize(grids);
			return Obj("relic", relic, "obtains", changed, "relicKey", reward[2]);
		}

		// 7008 {idx} -> HttpCallBack.OnOpenMidasBox: box idx (1-3, type_raffle 13, 12, 11 as PageMidasRoom names them) is opened for
		// its price ("resId&count", keys) and gives one pick of its bags1; refused when the keys are short.
		[Cmd("7008")]
		object OpenMidasBox(Request r)
		{
			Player p = r.Player;
			string raffle = (14 - Int(r.Str("idx"))).ToString();
			if (raffle != "11" && raffle != "12" && raffle != "13") return Info("param_error");
			var changed = new Dictionary<string, object>();
			if (!Pay(p, T["raffle"].Get(raffle, "price"), changed)) return Info(ShortCode(T["resources"], T["raffle"].Get(raffle, "price")));
			string[] item = PickFromBag(T["raffle"].Get(raffle, "bags1")).Split('&');
			GiveItem(p, item[0], int.Parse(item[1]), changed);
			return Ok(Obj("relic", Relic(p), "obtains", changed, "show", item[0] + "&" + item[1]));
		}
	}
}
