/*
 * Backs the big-reward popup: a bindable amount text, a close handler, and press handlers that
 * show and hide a prize tip.
 */
using UnityEngine;
using EZData;

public class BaccaratBigRewardContext : Context
{
    public Property<string> GoldDiamousNumberProperty
    {
        get
        {
            return _privateGoldDiamousNumberProperty;
        }
    }
    public string GoldDiamousNumber
    {
        get
        {
            return GoldDiamousNumberProperty.GetValue();
        }
        set
        {
            GoldDiamousNumberProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateGoldDiamousNumberProperty = new Property<string>();

    public void ClosePlane()
    {
        // Clearing StopStep after hiding the popup resumes the wheel that PageBaccarat.Update
        // paused when a gold-diamond prize landed.
        MonoSingleton<MainPageMgr>.instance.BringPageBaccaratBigReward(false,null);
        MonoSingleton<MainPageMgr>.instance.Context.pageBaccarat.StopStep = false;
    }
    public void RewardOnPressUp()//奖品
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    public void RewardOnPressDown()//奖品
    {
        // Pressing down shows tip "27" above the control, and releasing hides it again.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, "27", PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
