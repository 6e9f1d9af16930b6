using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战队争霸教学关的英雄表。Row id = user index * 10 + slot: users 1-5 are the other guild players
/// of the teach fight (GuildNames order), slot is the child of "pos{user}" the hero spawns at.
/// Users 1 and 2 fight on the player's side (联盟), users 3-5 for the castellan.
/// </summary>
public class TeachSceneMgr : DataSingleton<TeachSceneMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_teachScene.txt");
	}

	/// <summary>
	/// Fills GameControl.guildCZList with every hero of the table, ready to spawn.
	/// </summary>
	public void InitCZData()
	{
		List<GuildCZData> list = MonoSingleton<GameControl>.instance.guildCZList;
		list.Clear();
		foreach (string id in IdDataDic.Keys)
		{
			int user = UserIndexOfId(id);
			if (user <= 0)
			{
				continue;
			}
			GuildCZData data = new GuildCZData();
			data.HeroId = id;
			data.Pcode = user;
			data.IndexHero = (int.Parse(id) % 10).ToString();
			data.IsPlay = user < 3;
			list.Add(data);
		}
	}

	/// <summary>
	/// A value of user userIndex's first hero (used for the lobby rows of the teach fight).
	/// </summary>
	public string TeachInfor(string userIndex, TeachSceneKey key)
	{
		string found = null;
		foreach (string id in IdDataDic.Keys)
		{
			if (UserIndexOfId(id).ToString() == userIndex && (found == null || int.Parse(id) < int.Parse(found)))
			{
				found = id;
			}
		}
		return found == null ? string.Empty : _GetValueByPropertyName(found, key);
	}

	/// <summary>
	/// Row id of the hero with this hcid; the hcid itself when no row has it.
	/// </summary>
	public string GetIdByHcid(string hcid)
	{
		foreach (KeyValuePair<string, Dictionary<string, string>> pair in IdDataDic)
		{
			string value;
			if (pair.Value.TryGetValue(TeachSceneKey.hcid.ToString(), out value) && value == hcid)
			{
				return pair.Key;
			}
		}
		return hcid;
	}

	/// <summary>
	/// Which user (1-5) the hero with this hcid belongs to; 0 when it is not a teach hero.
	/// </summary>
	public int GetUserIndex(string hcid)
	{
		string id = GetIdByHcid(hcid);
		return HasID(id) ? UserIndexOfId(id) : 0;
	}

	/// <summary>
	/// True for a teach hero on the player's side.
	/// </summary>
	public bool IsLianMeng(string hcid)
	{
		int user = GetUserIndex(hcid);
		return user > 0 && user < 3;
	}

	/// <summary>
	/// Skill levels of row id: the skillLevels list ("60,60,0,0,30") followed by skillLv, the extra
	/// slot; null when the row has none.
	/// </summary>
	public int[] GetSkillLevel(string id)
	{
		string levels = _GetValueByPropertyName(id, TeachSceneKey.skillLevels);
		if (string.IsNullOrEmpty(levels))
		{
			return null;
		}
		string[] parts = levels.Trim('[', ']').Split(',');
		int[] result = new int[parts.Length + 1];
		for (int i = 0; i < parts.Length; i++)
		{
			result[i] = int.Parse(parts[i].Trim());
		}
		string extra = _GetValueByPropertyName(id, TeachSceneKey.skillLv);
		result[parts.Length] = string.IsNullOrEmpty(extra) ? 0 : int.Parse(extra);
		return result;
	}

	private int UserIndexOfId(string id)
	{
		int n;
		return int.TryParse(id, out n) ? n / 10 : 0;
	}
}
