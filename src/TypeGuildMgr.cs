using UnityEngine;

/// <summary>
/// 战队等级表, one row per level (id = level). demand is the contribution needed to rise from
/// that level to the next, so a guild's level follows from its total contribution.
/// </summary>
public class TypeGuildMgr : DataSingleton<TypeGuildMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_guild.txt");
	}

	/// <summary>
	/// Level reached with this total contribution: e.g. demands 100, 200 and contribution 350 give
	/// level 3. Never above the last level of the table.
	/// </summary>
	public int GuildLevelByContribution(int contribution)
	{
		int current;
		int max;
		return LevelAndProgress(contribution, out current, out max);
	}

	/// <summary>
	/// A column of the level row for this contribution.
	/// </summary>
	public string GetGuildInforByContribution(int contribution, TypeGuildKey key)
	{
		return _GetValueByPropertyName(GuildLevelByContribution(contribution).ToString(), key);
	}

	/// <summary>
	/// Progress inside the current level: current = contribution gained since reaching it, max =
	/// that level's value of key (demand). At the last level the bar is full.
	/// </summary>
	public void GetContributionProgressValues(int contribution, TypeGuildKey key, out int currentValue, out int maxValue)
	{
		int level = LevelAndProgress(contribution, out currentValue, out maxValue);
		string value = _GetValueByPropertyName(level.ToString(), key);
		maxValue = string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
		if (!HasID((level + 1).ToString()))
		{
			currentValue = maxValue;
		}
	}

	private int LevelAndProgress(int contribution, out int current, out int max)
	{
		int level = 1;
		int left = contribution;
		max = 0;
		while (true)
		{
			string demand = _GetValueByPropertyName(level.ToString(), TypeGuildKey.demand);
			max = string.IsNullOrEmpty(demand) ? 0 : int.Parse(demand);
			if (!HasID((level + 1).ToString()) || left < max)
			{
				break;
			}
			left -= max;
			level++;
		}
		current = left;
		return level;
	}
}
