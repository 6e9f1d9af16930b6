// Stand-in for the game server: friends (7100-7103, 7110), blacklist (7105), stamina gifts (7106), deleting (7109) and another
// player's information (7108); a change another player made reaches the player with the next heartbeat (999).
using System;
using System.Collections.Generic;

namespace GameServer
{
	// Uids bound to the socket server right now: the players shown online.
	public static class Presence
	{
		public static readonly HashSet<string> Bound = new HashSet<string>();

		public static bool Online(string uid) { lock (Bound) return Bound.Contains(uid); }
	}

	public partial class Handlers
	{
		// Per player: friend uid -> team ("0" friend, "1" blacklisted), and the uids asking to become friends.
		readonly Dictionary<string, Dictionary<string, string>> teams = new Dictionary<string, Dictionary<string, string>>();
		readonly Dictionary<string, List<string>> requests = new Dictionary<string, List<string>>();

		// Per player and day: the friends given stamina, and the friends who gave it -> collected.
		class GiftDay
		{
			public string Day;
			public readonly HashSet<string> Given = new HashSet<string>();
			public readonly Dictionary<string, bool> Received = new Dictionary<string, bool>();
		}
		readonly Dictionary<string, GiftDay> gifts = new Dictionary<string, GiftDay>();

		GiftDay GiftsOf(Player p)
		{
			string day = DateTime.Now.ToString("yyyy-MM-dd");
			GiftDay d;
			if (!gifts.TryGetValue(p.Uid, out d) || d.Day != day) gifts[p.Uid] = d = new GiftDay { Day = day };
			return d;
		}

		// A reply queued for the heartbeat, routed by its cmd as if the player had asked.
		static void Push(Player to, string cmd, object data) { to.Pushes.Add(Obj("cmd", cmd, "data", data)); }

		Dictionary<string, string> TeamsOf(Player p)
		{
			Dictionary<string, string> d;
			if (!teams.TryGetValue(p.Uid, out d)) teams[p.Uid] = d = new Dictionary<string, string>();
			return d;
		}

		List<string> RequestsTo(Player p)
		{
			List<string> l;
			if (!requests.TryGetValue(p.Uid, out l)) requests[p.Uid] = l = new List<string>();
			return l;
		}

		// A player as a row of the friend lists (UserFriendKey); team only for friends and the blacklist, with the stamina
		// the viewer gave p today (givePower 1) and p gave the viewer (recedPower 1, 2 once collected).
		Dictionary<string, object> FriendRecord(Player p, string team, Player viewer = null)
		{
			long login = p.Num("logintime");
			string title = p.Str("titleId");
			var d = Obj("id", p.Uid, "uid", p.Uid, "head", p.Str("head"), "logintime1", login,
				"logintime", new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(login).ToLocalTime().ToString("yyyy-MM-dd HH:mm"),
				"recharge", p.Num("recharge"), "nickname", p.Str("nickname"), "exp", p.Num("exp"), "rank", p.Num("maxrank"),
				"curSword", p.Sword, "title", string.Empty, "userTitle", title.Length > 0 ? title : "0", "guildName", p.Str("guildName"),
				"online", Presence.Online(p.Uid) ? "1" : "0");
			if (team != null)
			{
				d["team"] = team;
				bool collected;
				d["givePower"] = viewer != null && GiftsOf(viewer).Given.Contains(p.Uid) ? "1" : "0";
				d["recedPower"] = viewer == null || !GiftsOf(viewer).Received.TryGetValue(p.Uid, out collected) ? "0" : collected ? "2" : "1";
			}
			return d;
		}

		List<object> FriendList(Player p)
		{
			var list = new List<object>();
			foreach (var kv in TeamsOf(p))
			{
				Player f;
				if (store.PlayersByUid.TryGetValue(kv.Key, out f)) list.Add(FriendRecord(f, kv.Value, p));
			}
			return list;
		}

		List<object> RequestList(Player p)
		{
			var list = new List<object>();
			foreach (string uid in RequestsTo(p))
			{
				Player f;
				if (store.PlayersByUid.TryGetValue(uid, out f)) list.Add(FriendRecord(f, null));
			}
			return list;
		}

		// Up to 5 players of the same server who are neither friends nor asked already; each refresh starts further on.
		List<object> RecommendList(Player p, int refresh)
		{
			var candidates = new List<Player>();
			foreach (Player o in store.PlayersOn(p.ServerId))
				if (o != p && !TeamsOf(p).ContainsKey(o.Uid) && !RequestsTo(o).Contains(p.Uid) && !RequestsTo(p).Contains(o.Uid)) candidates.Add(o);
			var list = new List<object>();
			for (int i = 0; i < Math.Min(5, candidates.Count); i++)
				list.Add(FriendRecord(candidates[(refresh * 5 + i) % candidates.Count], null));
			return list;
		}

		// 7100 -> GetFriendsData; 7101 -> GetFriendRequestsData; 7110 {refreshCount} -> GetFriendRecommend (data is the list)
		[Cmd("7100")]
		object Friends(Request r) { return Ok(Obj("friendList", FriendList(r.Player))); }

		[Cmd("7101")]
		object FriendRequests(Request r) { return Ok(Obj("friendRequestList", RequestList(r.Player))); }

		[Cmd("7110")]
		object Recommend(Request r)
		{
			int n;
			int.TryParse(r.Str("refreshCount"), out n);
			return Ok(RecommendList(r.Player, n));
		}

		// 7102 {searchText: uid or nickname} -> RequestAddFriend: the target holds the request until it answers (7103).
		[Cmd("7102")]
		object AskFriend(Request r)
		{
			string text = r.Str("searchText").Trim();
			Player target = null;
			foreach (Player o in store.PlayersOn(r.Player.ServerId))
				if (o.Uid == text || o.Str("nickname") == text) { target = o; break; }
			if (target == null) return Info("user_not_exist");
			if (target == r.Player) return Info("cannot_add_self");
			string team;
			if (TeamsOf(r.Player).TryGetValue(target.Uid, out team)) return Info(team == "0" ? "already_friend" : "in_black_list");
			if (TeamsOf(target).TryGetValue(r.Player.Uid, out team) && team == "1") return Info("in_black_list");
			if (FriendCount(r.Player) >= T.ConstantInt("limit_friend_count", 50)) return Info("friend_count_limit");
			if (!RequestsTo(target).Contains(r.Player.Uid)) RequestsTo(target).Add(r.Player.Uid);
			Push(target, "7101", Obj("friendRequestList", RequestList(target)));
			Log.Write("7102: uid " + r.Player.Uid + " asks uid " + target.Uid + " to be friends");
			return Ok(Obj("targetUid", target.Uid));
		}

		int FriendCount(Player p)
		{
			int n = 0;
			foreach (string team in TeamsOf(p).Values) if (team == "0") n++;
			return n;
		}

		// 7103 {targetUid (-1 = every request), type 1 accept / 0 refuse} -> HandleAddFriend (UserFriendMgr.HandleOneData).
		[Cmd("7103")]
		object AnswerFriend(Request r)
		{
			Player me = r.Player;
			bool all = r.Str("targetUid") == "-1", accept = r.Str("type") == "1";
			var uids = all ? new List<string>(RequestsTo(me)) : new List<string> { r.Str("targetUid") };
			var added = new List<object>();
			foreach (string uid in uids)
			{
				Player from;
				if (!RequestsTo(me).Remove(uid) || !store.PlayersByUid.TryGetValue(uid, out from)) continue;
				if (!accept) continue;
				if (FriendCount(me) >= T.ConstantInt("limit_friend_count", 50)) return Info("friend_count_limit");
				TeamsOf(me)[uid] = "0";
				TeamsOf(from)[me.Uid] = "0";
				RequestsTo(from).Remove(me.Uid);
				added.Add(FriendRecord(from, "0", me));
				Push(from, "7100", Obj("friendList", FriendList(from)));
			}
			Log.Write("7103: uid " + me.Uid + (accept ? " accepts " : " refuses ") + string.Join(",", uids.ToArray()));
			if (all) return Ok(accept ? Obj("friendInfo", added) : Obj("targetUid", "-1"));
			var data = Obj("requestUid", r.Str("targetUid"));
			if (added.Count > 0) data["friendInfo"] = added[0];
			return Ok(data);
		}

		// 7108 {targetUid, title} -> LookFriendDetailInfo (PageLookInfo): the player and its heroes (PageOtherHero).
		[Cmd("7108")]
		object LookInfo(Request r)
		{
			Player target;
			if (!store.PlayersByUid.TryGetValue(r.Str("targetUid"), out target)) return Info("user_not_exist");
			var data = FriendRecord(target, null);
			data["title"] = r.Str("title");
			data["openFight"] = false;
			data["roles"] = new List<object>(target.Roles);
			data["heroList"] = FetterHeroes(target);
			return Ok(data);
		}

		// Per hero of p (PvpFetterHeroKey): its four bond heroes (type_fetters row of its heroId, roleId1-4) with p's best star
		// of each ("" when p has none), as JSON text.
		List<object> FetterHeroes(Player p)
		{
			var list = new List<object>();
			foreach (var role in p.Roles)
			{
				string heroId = T["hero"].Get(role["cid"].ToString(), "heroId");
				var bonds = new List<object>();
				for (int i = 1; i <= 4; i++)
				{
					string bond = T["fetters"].Get(heroId, "roleId" + i);
					int star = 0;
					foreach (var r in p.Roles)
						if (T["hero"].Get(r["cid"].ToString(), "heroId") == bond) star = Math.Max(star, int.Parse(r["starlv"].ToString()));
					bonds.Add(Obj("cid", bond, "star", star > 0 ? star.ToString() : string.Empty));
				}
				list.Add(Obj("id", role["id"], "cid", role["cid"], "fetterStarInfos", MiniJSON.Json.Serialize(bonds), "star", role["starlv"],
					"sword", role["sword"], "level", role["lv"], "skinId", role["skinId"]));
			}
			return list;
		}

		// 7105 {targetUid, type 1 into the blacklist (no longer friends) / 2 out of it} -> AddOrDelBlackList.
		[Cmd("7105")]
		object BlackList(Request r)
		{
			Player me = r.Player, target;
			string type = r.Str("type");
			if (!store.PlayersByUid.TryGetValue(r.Str("targetUid"), out target) || target == me) return Info("user_not_exist");
			var data = Obj("targetUid", target.Uid, "type", type);
			if (type == "2")
			{
				TeamsOf(me).Remove(target.Uid);
				return Ok(data);
			}
			int blacks = 0;
			foreach (string team in TeamsOf(me).Values) if (team == "1") blacks++;
			if (blacks >= T.ConstantInt("limit_blacklist_count", 20)) return Info("blacklist_count_limit");
			TeamsOf(me)[target.Uid] = "1";
			RequestsTo(me).Remove(target.Uid);
			if (TeamsOf(target).ContainsKey(me.Uid) && TeamsOf(target)[me.Uid] == "0")
			{
				TeamsOf(target).Remove(me.Uid);
				Push(target, "7100", Obj("friendList", FriendList(target)));
			}
			data["friendInfo"] = FriendRecord(target, "1", me);
			return Ok(data);
		}

		// 7109 {targetUid} -> DelFriend: gone from both lists.
		[Cmd("7109")]
		object DeleteFriend(Request r)
		{
			Player me = r.Player, target;
			if (!TeamsOf(me).Remove(r.Str("targetUid"))) return Info("not_friend");
			if (store.PlayersByUid.TryGetValue(r.Str("targetUid"), out target) && TeamsOf(target).Remove(me.Uid))
				Push(target, "7100", Obj("friendList", FriendList(target)));
			return Ok(Obj("targetUid", r.Str("targetUid")));
		}

		// 7106 {type 1 give one / 2 give every friend / 3 collect one / 4 collect all, targetUid} -> GetOrGivePower. A friend
		// is given stamina once a day; collecting adds type_constant friend_power to the record's stamina, at most
		// limit_friend_power times a day (recedPowerCount, today's count).
		[Cmd("7106")]
		object GivePower(Request r)
		{
			Player me = r.Player;
			string type = r.Str("type");
			var data = Obj("type", type);
			var targets = new List<string>();
			if (type == "1" || type == "3") targets.Add(r.Str("targetUid"));
			else foreach (var kv in TeamsOf(me)) if (kv.Value == "0") targets.Add(kv.Key);
			if (type == "1" || type == "2")
			{
				foreach (string uid in targets)
				{
					string team;
					Player f;
					if (!TeamsOf(me).TryGetValue(uid, out team) || team != "0" || !store.PlayersByUid.TryGetValue(uid, out f))
						return Info("not_friend");
					if (GiftsOf(me).Given.Contains(uid))
					{
						if (type == "1") return Info("power_given_today");
						continue;
					}
					GiftsOf(me).Given.Add(uid);
					GiftsOf(f).Received[me.Uid] = false;
					Push(f, "7100", Obj("friendList", FriendList(f)));
				}
				if (type == "1") data["targetUid"] = targets[0];
				return Ok(data);
			}
			int limit = T.ConstantInt("limit_friend_power", 10);
			var collected = new List<object>();
			foreach (string uid in targets)
			{
				bool done;
				if (!GiftsOf(me).Received.TryGetValue(uid, out done) || done) continue;
				int got = 0;
				foreach (bool c in GiftsOf(me).Received.Values) if (c) got++;
				if (got >= limit) return Info("get_power_limit");
				GiftsOf(me).Received[uid] = true;
				me.Set("recedPowerCount", got + 1);
				me.Set("power", me.Num("power") + T.ConstantInt("friend_power", 0));
				collected.Add(uid);
			}
			if (collected.Count == 0) return Info("no_power_to_get");
			if (type == "3") data["targetUid"] = collected[0];
			else data["targetUidList"] = collected;
			data["power"] = me.Num("power");
			data["recedPowerCount"] = me.Num("recedPowerCount");
			return Ok(data);
		}
	}
}
