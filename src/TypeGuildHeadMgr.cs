/*
 * Fills this singleton's data from type_guildHead.txt once the base InitData has run.
 */
using UnityEngine;

/// <summary>
/// 战队头像表
/// </summary>
public class TypeGuildHeadMgr : DataSingleton<TypeGuildHeadMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_guildHead.txt");
	}
}
