using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战队副本（热血副本）表, plus the boss-kill reward state and the dungeon ranking from the
/// server. KillRewards lists one chest per position ("id&count;id&count;..."); a reward record
/// lists the chests already opened as "index&id&count" entries joined by ';'.
/// </summary>
public class TypeGuildfbMgr : DataSingleton<TypeGuildfbMgr>
{
	/// <summary>
	/// Record of this boss kill (rewardRecord) and of the previous one (lastRewardRecord).
	/// </summary>
	public string CurrentRewards = string.Empty;
	public string BeforeRewards = string.Empty;

	/// <summary>
	/// "1" once the player has taken a chest of this kill, "0" before.
	/// </summary>
	public string isReward = "1";

	public bool RedPointHasPassReward;

	/// <summary>
	/// The player's guild id and the rows of the dungeon ranking.
	/// </summary>
	public string guild_id = string.Empty;
	public List<object> GuildRankingData = new List<object>();

	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_guildfb.txt");
	}

	/// <summary>
	/// State of chest index of dungeon fb: an opened chest gives its content "id&count"; an unopened
	/// one gives "1" when the player may open it (boss killed, none taken yet, current kill shown)
	/// and "0" otherwise. onclickState 2 shows the previous kill's record.
	/// </summary>
	public string GetRewardsByPosition(string fb, int index, bool bossKilled, int onclickState)
	{
		string record = onclickState == 2 ? BeforeRewards : CurrentRewards;
		if (!string.IsNullOrEmpty(record))
		{
			foreach (string entry in record.Split(';'))
			{
				int split = entry.IndexOf('&');
				if (split > 0 && entry.Substring(0, split) == index.ToString())
				{
					return entry.Substring(split + 1);
				}
			}
		}
		if (onclickState == 1 && bossKilled && isReward == "0")
		{
			return "1";
		}
		return "0";
	}
}
