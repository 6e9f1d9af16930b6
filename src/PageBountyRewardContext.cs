/*
 * Bound state for the bounty reward screen: the animated hero entries and the reward items, both
 * filled by PageBountyReward. OnClickMask forwards to the page instance that
 * PageBountyReward.Awake registers in MainPageMgr's context.
 */
using UnityEngine;

public class PageBountyRewardContext
{
    private readonly EZData.Collection<BountyHeroExpContext> _privateLevelUpHeros = new EZData.Collection<BountyHeroExpContext>(false);
    public EZData.Collection<BountyHeroExpContext> LevelUpHeros
    {
        get
        {
            return this._privateLevelUpHeros;
        }
    }

    private readonly EZData.Collection<BaseItemContext> _privateRewards = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> Rewards
    {
        get
        {
            return this._privateRewards;
        }
    }

    public void OnClickMask()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBountyReward.OnClickMask();
    }
}
