/*
 * Runs the base InitData, then hands type_teamRecommend.txt to LoadDataSyn.
 */
using UnityEngine;

/// <summary>
/// 推荐阵容表（主键 teamid）
/// </summary>
public class TeamRecommendMgr : DataSingleton<TeamRecommendMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_teamRecommend.txt");
	}
}
