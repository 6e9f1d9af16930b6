/*
 * Runs the base InitData, then hands type_teamBuy.txt to LoadDataSyn.
 */
using UnityEngine;

/// <summary>
/// 团购活动表
/// </summary>
public class TeamBuyMgr : DataSingleton<TeamBuyMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_teamBuy.txt");
	}
}
