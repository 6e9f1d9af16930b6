/*
 * The view model for the reward popup: it holds the reward list and a has-rewards flag for
 * binding, and sends both button clicks to PageClimbShowRewards.
 */
using EZData;
using UnityEngine;

public class ClimbShowRewardsContext : Context
{
	/// <summary>
	/// Filled and cleared only by PageClimbShowRewards.BindRewardsData.
	/// </summary>
	private readonly EZData.Collection<Reward30Infor> _privateRewardList = new EZData.Collection<Reward30Infor>(false);

	private readonly EZData.Property<bool> _privateHaveRewardProperty = new EZData.Property<bool>();

	public EZData.Collection<Reward30Infor> RewardList
	{
		get
		{
			return _privateRewardList;
		}
	}

	public Property<bool> HaveRewardProperty
	{
		get
		{
			return _privateHaveRewardProperty;
		}
	}

	public bool HaveReward
	{
		get
		{
			return HaveRewardProperty.GetValue();
		}
		set
		{
			HaveRewardProperty.SetValue(value);
		}
	}

	public void OnClickGoback()
	{
		MonoSingleton<PageClimbShowRewards>.instance.ClimbGoBackGame();
	}

	public void OnClickEnd()
	{
		MonoSingleton<PageClimbShowRewards>.instance.ClimbEndGame();
	}
}
