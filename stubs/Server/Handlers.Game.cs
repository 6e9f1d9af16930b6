// Stand-in for the game server: the game server's requests (/va) of the start chain and the lobby.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GameServer
{
	public partial class Handlers
	{
		// 1001 {loginData | userName+psd+deviceId, serverId} -> HttpCallBack.UpdateUserData
		[Cmd("1001")]
		object Login(Request r)
		{
			string platformId;
			string loginText = r.Str("loginData");
			if (loginText.Length > 0)
			{
				var login = MiniJSON.Json.Deserialize(loginText) as Dictionary<string, object>;
				if (login == null) return Err("login_failure");
				var l = new Request { Body = login };
				platformId = l.Str("platformId");
				Account a;
				if (platformId.Length == 0 && l.Str("openId").Length > 0 && l.Str("openKey").Length > 0)
				{
					// QQ / WeChat (LoginControl.LoginGame): the sign-in service's openId, an account of its own per platform.
					platformId = l.Str("pf") + ":" + l.Str("openId");
					a = store.FindByPlatform(platformId) ?? store.AddAccount(platformId, string.Empty, true);
				}
				else if (platformId.Length == 0 || l.Str("sign") != store.Sign(platformId, l.Str("time"))) return Err("login_failure");
				else a = store.FindByPlatform(platformId);
				if (a == null) return Err("login_failure");
				if (login.ContainsKey("password") && !a.Sdk && a.Password != l.Str("password")) return Err("password_error");
			}
			else
			{
				Account a;
				if (!store.Accounts.TryGetValue(r.Str("userName"), out a) || a.Sdk || a.Password != r.Str("psd")) return Err("password_error");
				platformId = a.PlatformId;
			}
			string serverId = r.Str("serverId");
			if (settings.Server(serverId) == null) return Err("server_not_exist");

			Player p = store.GetOrCreatePlayer(platformId, serverId);
			p.Token = Guid.NewGuid().ToString("N");
			p.Set("logintime", Store.Now());
			LoggedIn(p);
			Log.Write("1001: uid " + p.Uid + (p.Created ? " created" : " logged in") + " for " + platformId + " on server " + serverId);

			Dictionary<string, object> data = p.UserData();
			data["roles"] = new List<object>(p.Roles);
			data["equips"] = new List<object>(p.Equips);
			data["ckpot"] = new List<object>(p.Ckpot);
			data["skins"] = new List<object>(p.Skins);
			data["modules"] = new Dictionary<string, object>(p.Modules);
			data["equi_record"] = new Dictionary<string, object>();
			var reply = Ok(data);
			reply["token"] = p.Token;
			reply["regtime"] = p.RegTime;
			reply["talent"] = new List<object>(p.Talents.Values);
			reply["createNew"] = p.Created ? "1" : "0";
			// Only its presence is read: it marks a first login.
			if (p.Created) reply["analysisData"] = p.Uid;
			// Server settings the client keeps in Constant, sent when type_constant has a row of that id
			// (else the client keeps its own defaults).
			foreach (string c in new[] { "pvp_cd", "power_cd", "skill_point_cd", "modify_user_name_cost", "pvp_time_cost", "heart_beat",
				"hunt_battle_time", "limit_friend_power", "limit_friend_count", "limit_blacklist_count", "create_guild_cost",
				"modify_guildName_cost", "pve_sweep_diam_cost", "guild_boss_waitTime", "guild_into_interval" })
				if (T["constant"].Rows.ContainsKey(c)) reply[c] = T.ConstantInt(c, 0);
			reply["guild_battle_first_open_time"] = settings.StartTime;
			return reply;
		}

		// 1002 {realName, idcard} -> HttpCallBack.InduigeLogin (real-name form).
		[Cmd("1002")]
		object RealName(Request r)
		{
			string id = r.Str("idcard");
			if (r.Str("realName").Length == 0 || !Regex.IsMatch(id, @"^(\d{15}|\d{17}[\dXx])$")) return Info("idcard_error");
			r.Player.Set("idcard", id);
			return Ok(id);
		}

		// 1011 -> HttpCallBack.GetModuleOpenData: pageName -> "1" for every module the player has opened.
		[Cmd("1011")]
		object Modules(Request r)
		{
			return Ok(new Dictionary<string, object>(r.Player.Modules));
		}

		// 1012 {pageName} -> HttpCallBack.UpdateModuleOpenData: the module the guide opened is recorded.
		[Cmd("1012")]
		object OpenModule(Request r)
		{
			if (r.Str("pageName").Length > 0) r.Player.Modules[r.Str("pageName")] = "1";
			return Ok(new Dictionary<string, object>(r.Player.Modules));
		}

		// 1010 {step, noEnforce?, skipState?} -> HttpCallBack.UpdateTeachStep: a forced step (a type_teach row; the progress
		// reports "animation", "killBoss", "teachOver" are not steps) becomes the player's step; a noEnforce step joins the list
		// of optional steps done.
		[Cmd("1010")]
		object TeachStep(Request r)
		{
			string step = r.Str("step");
			var reply = Ok(step);
			if (r.Str("noEnforce") == "1")
			{
				if (!r.Player.Steps.Contains(step)) r.Player.Steps.Add(step);
				reply["noEnforceGuilds"] = MiniJSON.Json.Serialize(r.Player.Steps);
			}
			else if (T["teach"].Rows.ContainsKey(step))
			{
				r.Player.Set("step", step);
			}
			return reply;
		}

		// 1013 -> HttpCallBack.GetLobbyPlayersInfo: the players of this server shown in the lobby town.
		[Cmd("1013")]
		object LobbyPlayers(Request r)
		{
			return Ok(HallUsers(r.Player));
		}

		// The player first, then up to 5 others: the lobby town (UI/WorldNew) has 5 walkers for other players
		// (PageLobby.GetLobbyPlayersInfo_Ienum reads these fields).
		List<object> HallUsers(Player self)
		{
			var list = new List<object>();
			var players = new List<Player> { self };
			foreach (Player p in store.PlayersOn(self.ServerId)) if (p != self) players.Add(p);
			foreach (Player p in players)
			{
				if (list.Count >= 6) break;
				list.Add(Obj("uid", p.Uid, "head", p.Str("head"), "recharge", p.Num("recharge"), "nickname", p.Str("nickname"),
					"cid", p.FirstRoleCid(), "exp", p.Num("exp"), "guildName", p.Str("guildName"), "titleId", p.Str("titleId")));
			}
			return list;
		}

		// 1016 {sword, psword} -> HttpCallBack.SetFightVal (reads nothing): the fight values kept for rankings.
		[Cmd("1016")]
		object FightValue(Request r)
		{
			int.TryParse(r.Str("sword"), out r.Player.Sword);
			int.TryParse(r.Str("psword"), out r.Player.PvpSword);
			return new Dictionary<string, object>();
		}

		// 1020 {noticeTxtAdress} -> HttpCallBack.GetAllLoadingPacket: every key it reads unchecked is here.
		[Cmd("1020")]
		object LoadingPacket(Request r)
		{
			Player p = r.Player;
			var data = Obj(
				"guildName", p.Str("guildName"),
				"titleId", p.Str("titleId"),
				"noEnforceGuilds", MiniJSON.Json.Serialize(p.Steps),
				"purchase", new List<object>(),
				"tasks", DailyTasks(p),
				"bountytask", BountyData(p),
				"hallUsers", HallUsers(p),
				"thirtyDailySign", ThirtySign(p),
				"activitys", Activities(),
				"friendList", FriendList(p),
				"friendRequestList", RequestList(p),
				"recommendFriendList", RecommendList(p, 0));
			var broadcasts = new List<object>();
			foreach (string text in settings.Broadcasts)
				broadcasts.Add(Obj("id", broadcasts.Count + 1, "level", 0, "content", text, "rangeTime", 0, "startTime", Store.Now(), "repeat", 1));
			data["broadCastInfos"] = broadcasts;
			return Ok(data);
		}

		// Each day of type_thirtydailySign -> the data id of its reward ("id&count"), as Page30DaySignIn shows it.
		Dictionary<string, object> ThirtyDaysData()
		{
			var d = new Dictionary<string, object>();
			foreach (string day in T["thirtydailySign"].Ids) d[day] = T["thirtydailySign"].Get(day, "reward").Split('&')[0];
			return d;
		}

		// 999 {needRemind?} -> a JSON list of the replies queued for this player, each routed by its own cmd, then
		// {cmd 999, unreadEmailNum} for HttpCallBack.ShowNewEmailInformation (the lobby's mail dot). No "remind": the
		// server keeps no activity red-point ids, and a list would replace the ones the client set itself.
		[Cmd("999")]
		object HeartBeat(Request r)
		{
			var list = new List<object>(r.Player.Pushes);
			r.Player.Pushes.Clear();
			list.Add(Obj("cmd", "999", "unreadEmailNum", Unread(r.Player)));
			foreach (Dictionary<string, object> push in list) push["systime"] = Store.Now();
			return list;
		}

		// 2001 -> HttpCallBack.UpdateUserRolesData; 2003 -> UpdateUserEquipsData
		[Cmd("2001")]
		object Roles(Request r) { return Ok(new List<object>(r.Player.Roles)); }

		[Cmd("2003")]
		object Equips(Request r) { return Ok(new List<object>(r.Player.Equips)); }

		// 2045 -> GetUserMissionInfo (mission records); 2047 is Handlers.Mission.cs's
		[Cmd("2045")]
		object Missions(Request r) { return Ok(new List<object>(r.Player.Ckpot)); }

		// 2064 -> GetAllHeroSkinData (the player's hero skins)
		[Cmd("2064")]
		object Skins(Request r) { return Ok(new List<object>(r.Player.Skins)); }

		// Billing answers unpaid: a purchase's result for another payment path (8888 BuyIAP, 8999 the other SDK's
		// result, 8900 the editor's free buy) is refused with the client's own "purchase failed" text, so nothing is
		// granted. The orders of the selected payment path (8898, 8998, 8899) are Handlers.Pay.cs's.
		[Cmd("8888"), Cmd("8900"), Cmd("8999")]
		object Purchase(Request r) { return Info("购买失败"); }
	}
}
