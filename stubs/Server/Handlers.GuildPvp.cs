// Stand-in for the game server: the real-time guild PvP's data (12101): the heroes of its two players, from their records.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// 12101 {tuid1, tuid2} -> GetGuildPvpData (GuildPvpMgr): userData1 / userData2, the roles of each named player.
		[Cmd("12101")]
		object GuildPvpData(Request r)
		{
			Player p1, p2;
			if (!store.PlayersByUid.TryGetValue(r.Str("tuid1"), out p1) || !store.PlayersByUid.TryGetValue(r.Str("tuid2"), out p2)) return Info("user_not_exist");
			return Ok(Obj("userData1", Obj("roles", new List<object>(p1.Roles)), "userData2", Obj("roles", new List<object>(p2.Roles))));
		}
	}
}
