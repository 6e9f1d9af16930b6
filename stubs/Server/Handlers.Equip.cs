// Stand-in for the game server: the team (positions), equipment put on and quick sold, and the blacksmith.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The team kinds a role holds a position in (src's PosType, one role field each).
		static readonly string[] PosKeys = { "pos", "defpos", "relicPos", "huntPos", "guildPos", "bountyPos", "godPvpPos", "activityPos", "hugemoneyPos", "robPos", "robPos1", "worldFightPointPos", "worldFightGoHomePos", "attackPos" };

		// 2005 {roles [{id, <posType>: n}]} -> HttpCallBack.SendUserRolesData: UserRolesMgr.SaveTeam's positions of one team kind.
		[Cmd("2005")]
		object SaveTeam(Request r)
		{
			var list = r.Body.ContainsKey("roles") ? r.Body["roles"] as List<object> : null;
			if (list == null) return Info("param_error");
			var roles = new List<Dictionary<string, object>>();
			foreach (object o in list)
			{
				var entry = o as Dictionary<string, object>;
				var role = entry == null ? null : RoleOf(r.Player, entry.ContainsKey("id") ? entry["id"].ToString() : string.Empty);
				if (role == null) return Info("param_error");
				roles.Add(role);
			}
			for (int i = 0; i < roles.Count; i++)
				foreach (var kv in (Dictionary<string, object>)list[i])
					if (Array.IndexOf(PosKeys, kv.Key) >= 0) roles[i][kv.Key] = Int(kv.Value);
			return Ok(new Dictionary<string, object>());
		}
	}
}
