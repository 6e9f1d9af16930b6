/*
 * Exposes the scene's activity condition settings held in conditionModel. It answers which of four
 * statistic modes is active and returns damage or kill stage entries. Reward amounts come from the
 * rewards1 value of the current activity's config, a string of ';'-separated entries each written
 * as item&amount. Entry 0 is the base reward and entry 1 the final one, so for "a&3;b&10" the base
 * is 3 and the max is 10. GetRewardsDic pairs the final item with the next target degree, or in
 * survival mode converts that degree into a medicine dictionary.
 */
using UnityEngine;

public class ActivityCondition : MonoSingleton<ActivityCondition>
{
	public ActivityConditionTypeModel conditionModel;

	void Awake()
	{
		// Only survival mode may leave monsterName empty; the error is logged, but Awake carries
		// on.
		if (!IsSurvival() && string.IsNullOrEmpty(conditionModel.monsterName))
		{
			Debuger.LogError("Monster Name 不能为空");
		}
	}

	//1 伤害统计
	public bool IsDamageStatistic()
	{
		return conditionModel.type == ActivityConditionType.IsDamageStatistic;
	}

	//2 击杀统计
	public bool IsKillStatistic()
	{
		return conditionModel.type == ActivityConditionType.IsKillStatistic;
	}

	//3 积分统计
	public bool IsPointStatistic()
	{
		return conditionModel.type == ActivityConditionType.IsPoints;
	}

	//4 生存统计
	public bool IsSurvival()
	{
		return conditionModel.type == ActivityConditionType.IsSurvival;
	}

	public DamageStage GetDamageStageData(int stage)
	{
		// A stage at or past the end of the array yields null instead of throwing.
		if (stage < conditionModel.damageStage.Length)
		{
			return conditionModel.damageStage[stage];
		}

		return null;
	}

	public KillStage GetKillStageData(int stage)
	{
		if (stage < conditionModel.killStage.Length)
		{
			return conditionModel.killStage[stage];
		}

		return null;
	}

	public DamageStage[] GetAllDamageStageData()
	{
		return conditionModel.damageStage;
	}

	public KillStage[] GetAllKillStageData()
	{
		return conditionModel.killStage;
	}
	/// <summary>
	/// 伤害统计完成条件的最大边界值
	/// </summary>
	/// <returns>边界值</returns>
	public float GetMaxDegree()
	{
		return conditionModel.Max_Degree;
	}

	/// <summary>
	/// 获得宠物蛋----->最大值
	/// </summary>
	/// <returns>道具数量</returns>
	public int GetMaxRewards()
	{
		// The empty-id check only logs; the lookup below still runs with that id.
		if (string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.ActivityId))
		{
			Debuger.LogError("活动ID不能为空！");
		}
		string rewards = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ActivityId, ActivityFbKey.rewards1);
		// Index 1 is the second ';' entry, so rewards1 must hold at least two entries or this
		// throws.
		string finalReward = rewards.Split(';')[1];
		string itemID = finalReward.Split('&')[0];
		int amount = int.Parse(finalReward.Split('&')[1]);
		return amount;
	}

	/// <summary>
	/// 获得宠物蛋------>最小值
	/// </summary>
	/// <returns>道具数量</returns>
	public int GetBaseRewards()
	{
		if (string.IsNullOrEmpty(MonoSingleton<GameControl>.instance.ActivityId))
		{
			Debuger.LogError("活动ID不能为空！");
		}
		string rewards = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ActivityId, ActivityFbKey.rewards1);
		// Index 0 is the first entry, the base reward.
		string finalReward = rewards.Split(';')[0];
		string itemID = finalReward.Split('&')[0];
		int amount = int.Parse(finalReward.Split('&')[1]);
		return amount;
	}
	
	/// <summary>
	/// 获得道具字典
	/// </summary>
	/// <returns>The rewards dic.</returns>
	public System.Collections.Generic.Dictionary<string,string> GetRewardsDic()
	{
		System.Collections.Generic.Dictionary<string,string> m_Dic = new System.Collections.Generic.Dictionary<string, string>();
		// The four modes compare one enum field, so at most one branch runs; any other type
		// returns an empty dictionary.
		if (IsKillStatistic() || IsDamageStatistic() || IsPointStatistic())
		{
			string rewards = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ActivityId, ActivityFbKey.rewards1);
			string oldReward = rewards.Split(';')[0];
			string finalReward = rewards.Split(';')[1];
			string itemID = finalReward.Split('&')[0];
			// The value is the next target degree string from the mission context, keyed by the
			// final reward's item id.
			m_Dic.Add(itemID,MonoSingleton<UI_Mission>.instance.Context.activityCtx.NextTargetDegree);
		}
		if (IsSurvival())
		{
			Debuger.Log("测试生存模式奖励");
			// In survival mode the degree is parsed as a total count, and the dictionary built
			// above is replaced by the converted one.
			int totalTimes = int.Parse(MonoSingleton<UI_Mission>.instance.Context.activityCtx.NextTargetDegree);
			m_Dic = Tools.ConvertExpToMedicine(totalTimes);
		}
		return m_Dic;
	}
}
