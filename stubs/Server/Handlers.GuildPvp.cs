// Stand-in for the game server: the real-time guild PvP's data (12101): the heroes of its two players, from their records.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The attributes (HeroAllAttrs) of type_hero that a fighter's record carries: the fight takes them from the record alone
		// (HeroCreator.CreateGuildPvpPlayer), not from the tables.
		static readonly string[] GuildPvpAttrs = { "hpBase", "attBase", "magicStr", "defBase", "wisBase", "cri", "defCri", "breakArm", "penetrate",
			"hit", "evaBase", "harmReduce", "harmReduceProp", "cureAdd", "cureAddtion", "attSpe", "attSpeProp", "suckBlood", "suckBloodProp", "spe" };

		// 12101 {tuid1, tuid2} -> GetGuildPvpData (GuildPvpMgr): userData1 / userData2, the roles of each named player with their
		// heroes' attributes.
		[Cmd("12101")]
		object GuildPvpData(Request r)
		{
			Player p1, p2;
			if (!store.PlayersByUid.TryGetValue(r.Str("tuid1"), out p1) || !store.PlayersByUid.TryGetValue(r.Str("tuid2"), out p2)) return Info("user_not_exist");
			return Ok(Obj("userData1", Obj("roles", GuildPvpRoles(p1)), "userData2", Obj("roles", GuildPvpRoles(p2))));
		}

		List<object> GuildPvpRoles(Player p)
		{
			var roles = new List<object>();
			foreach (var role in p.Roles)
			{
				var fighter = new Dictionary<string, object>(role);
				foreach (string attr in GuildPvpAttrs) fighter[attr] = T["hero"].Get(role["cid"].ToString(), attr, "0");
				roles.Add(fighter);
			}
			return roles;
		}
	}
}
