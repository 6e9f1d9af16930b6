/*
 * Shows the big-prize popup. Each time it is brought in, it builds the amount text from prencet
 * and the stored bigRewards, and mask clicks are refused.
 */
using UnityEngine;

public class PageBaccaratBigReward : TweenPage
{
    BaccaratBigRewardContext baccaratBigRewardContext;

    protected override void Awake()
	{
        base.Awake();
        baccaratBigRewardContext = MonoSingleton<MainPageMgr>.instance.Context.baccaratBigRewardContext;
	}
    public string prencet;
	protected override void OnPreBringIn()
	{
        base.OnPreBringIn();
        baccaratBigRewardContext.GoldDiamousNumber = DataSingleton<LocalizationMgr>.instance.GetValue("get_big_gold_diamond", prencet, DataSingleton<ActivityRewardMgr>.instance.bigRewards);
	}

    public override bool OnClickMask()
    {
        return false;
    }
}
