// Stand-in for the game server: the channel reward of the lobby's mascot, 8933 (PageMeiZuReward).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// 8933 {isGet 0, channelId} -> HttpCallBack.GetMeizuRewardData: each open type_meizu_reward grade (isopen 1) with its
		// state (0 to take, 1 taken), which opens the page. {isGet 1, rewardId} takes a grade's rewards ("cid&amount;...")
		// once: the grades again and the rewards.
		[Cmd("8933")]
		object ChannelReward(Request r)
		{
			Player p = r.Player;
			Table t = T["meizu_reward"];
			var taken = new List<string>(p.Str("channelRewards").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			var changed = new Dictionary<string, object>();
			string want = r.Str("rewardId");
			if (r.Str("isGet") == "1")
			{
				if (!t.Rows.ContainsKey(want) || t.Get(want, "isopen") != "1") return Info("reward_not_exist");
				if (taken.Contains(want)) return Info("reward_already_got");
				taken.Add(want);
				p.Set("channelRewards", string.Join(",", taken));
				foreach (string prize in t.Get(want, "rewards").Split(';')) GivePrize(p, prize, changed);
				Log.Write("8933: uid " + p.Uid + " took channel reward " + want);
			}
			var grades = new List<object>();
			foreach (string id in t.Ids)
				if (t.Get(id, "isopen") == "1") grades.Add(Obj("id", id, "grade", id, "state", taken.Contains(id) ? 1 : 0));
			return r.Str("isGet") == "1" ? Ok(Obj("gradeInfos", grades, "rewards", changed)) : Ok(Obj("gradeInfos", grades));
		}
	}
}
