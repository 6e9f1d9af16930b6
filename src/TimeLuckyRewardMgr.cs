/*
 * Runs the base InitData, then hands type_timeLuckyReward.txt to LoadDataSyn.
 */
using UnityEngine;

/// <summary>
/// 限时幸运排行奖励表
/// </summary>
public class TimeLuckyRewardMgr : DataSingleton<TimeLuckyRewardMgr>
{
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_timeLuckyReward.txt");
	}
}
