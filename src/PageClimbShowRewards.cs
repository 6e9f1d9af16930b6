/*
 * Shows the climb rewards gathered so far, listing LevelManager.ClimbRewardData through a bound
 * ClimbShowRewardsContext. Awake and ShowRewards both play the tween forward and rebuild the list.
 * Going back resumes the fight, while ending sets the run's end flags first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageClimbShowRewards : MonoSingleton<PageClimbShowRewards>
{
	public NguiRootContext View;

	public UIPlayTween pTween;

	public ClimbShowRewardsContext context;

	private void Awake()
	{
		context = new ClimbShowRewardsContext();
		View.SetContext(context);
		if (pTween != null)
		{
			pTween.Play(true);
		}
		BindRewardsData();
	}

	public void ShowRewards()
	{
		if (pTween != null)
		{
			pTween.Play(true);
		}
		BindRewardsData();
	}

	/// <summary>
	/// Plays the tween in reverse and resumes the fight, leaving the LevelManager flags unchanged.
	/// </summary>
	public void ClimbGoBackGame()
	{
		if (pTween != null)
		{
			pTween.Play(false);
		}
		MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<ClimbFightUI>.instance, 1f);
	}

	/// <summary>
	/// Sets the same flags as ClimbBuyPowerContext.CancelPurchase: the run ends as a loss.
	/// </summary>
	public void ClimbEndGame()
	{
		MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		MonoSingleton<LevelManager>.instance.IsGameOvers = true;
		MonoSingleton<PageClimbTowerOver>.instance.isWin = false;
		base.gameObject.SetActive(false);
		MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<ClimbFightUI>.instance, 1f);
	}

	private void BindRewardsData()
	{
		// Cleared first so repeated ShowRewards calls do not duplicate entries. Each key is a data
		// id, and its value is the amount shown.
		context.RewardList.Clear();
		foreach (KeyValuePair<string, string> climbRewardDatum in MonoSingleton<LevelManager>.instance.ClimbRewardData)
		{
			Reward30Infor reward30Infor = new Reward30Infor();
			reward30Infor.cid = climbRewardDatum.Key;
			reward30Infor.RewardNumber = climbRewardDatum.Value;
			reward30Infor.RewardIcon = Tools.GetIconByDataId(climbRewardDatum.Key);
			context.RewardList.Add(reward30Infor);
		}
		if (context.RewardList.Count > 0)
		{
			context.HaveReward = true;
		}
		else
		{
			context.HaveReward = false;
		}
	}

	private void OnDestroy()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
