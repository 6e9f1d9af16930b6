/*
 * Fills this singleton's data from type_guildqf.txt once the base InitData has run.
 */
using UnityEngine;

/// <summary>
/// 战队祈福表
/// </summary>
public class TypeGuildqfMgr : DataSingleton<TypeGuildqfMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_guildqf.txt");
	}
}
