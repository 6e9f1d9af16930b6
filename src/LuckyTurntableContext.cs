/*
 * Backs the lucky turntable panel: the round number, reward list, button label, diamond cost, free
 * flag and update time live in EZData properties and a collection for UI binding, and the click
 * handlers decide what happens on each button press. All handlers read the IsTurnRounding flag on
 * MainPageMgr's pageLuckyTurntable context and act only while it is true. A granted spin announces
 * itself with a "BeginTurnRound" broadcast and clears that flag, so until it is set true again
 * every handler here shows the localized in-progress tip instead.
 */
using EZData;
using UnityEngine;

public class LuckyTurntableContext : Context
{
 
    /// <summary>
    /// Each bindable value follows one pattern: a readonly EZData Property holds the value, is
    /// exposed as-is for binding, and a plain wrapper property reads and writes through GetValue
    /// and SetValue.
    /// </summary>
    private readonly EZData.Property<string> _privateRoundNumberProperty = new EZData.Property<string> ();
    public EZData.Property<string> RoundNumberProperty {
        get {
            return _privateRoundNumberProperty;
        }
    }
    public string RoundNumber {
        set {
            RoundNumberProperty.SetValue(value);
        }
        get {
            return RoundNumberProperty.GetValue();
        }
    }

    private readonly EZData.Collection<BaseItemContext> _privateRewardList = new EZData.Collection<BaseItemContext> (false);
    public EZData.Collection<BaseItemContext> RewardList {
        get {
            return _privateRewardList;
        }
    }

    private readonly EZData.Property<string> _privateBtnNameProperty = new EZData.Property<string> ();
    public EZData.Property<string> BtnNameProperty {
        get {
            return _privateBtnNameProperty;
        }
    }
    public string BtnName {
        set {
            BtnNameProperty.SetValue(value);
        }
        get {
            return BtnNameProperty.GetValue();
        }
    }

    private readonly EZData.Property<string> _privateCostDiamousProperty = new EZData.Property<string> ();
    public EZData.Property<string> CostDiamousProperty {
        get {
            return _privateCostDiamousProperty;
        }
    }
    public string CostDiamous {
        set {
            CostDiamousProperty.SetValue(value);
        }
        get {
            return CostDiamousProperty.GetValue();
        }
    }

    private readonly EZData.Property<bool> _privateIsFreeProperty = new EZData.Property<bool> ();
    public EZData.Property<bool> IsFreeProperty {
        get {
            return _privateIsFreeProperty;
        }
    }
    public bool IsFree {
        set {
            IsFreeProperty.SetValue(value);
        }
        get {
            return IsFreeProperty.GetValue();
        }
    }

    private readonly EZData.Property<string> _privateUpdateTimeProperty = new EZData.Property<string> ();
    public EZData.Property<string> UpdateTimeProperty {
        get {
            return _privateUpdateTimeProperty;
        }
    }
    public string UpdateTime {
        set {
            UpdateTimeProperty.SetValue(value);
        }
        get {
            return UpdateTimeProperty.GetValue();
        }
    }

    /// <summary>
    /// A spin is granted when the flag is true and either TurnNumber is above zero, or the diamond
    /// balance covers the configured spend and TurnMaxNumber is above zero. int.Parse throws if any
    /// of these strings is not an integer.
    /// </summary>
    public void OnClickTurnRound()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable.IsTurnRounding)
        {
            // Despite its name, cost holds the user's current diamond balance, not the price of a
            // spin.
            int cost = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
            // Remaining TurnNumber is checked first, so a spin counted there goes ahead without
            // looking at diamonds at all.
            if (int.Parse(DataSingleton<StoreMgr>.instance.TurnNumber) > 0)
            {
                Messenger.Broadcast("BeginTurnRound");
                MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable.IsTurnRounding = false;
            }
            else if (cost < int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("luckyturning_expend_diam").ToString()))
            {  
                // Example: TurnNumber "0", balance 50, constant 100 lands here; the confirm button
                // is wired to OnClickRecharge.
                MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的钻石不足！是否充值？"), this.OnClickRecharge, "确定", null, "取消");
                            
            }
            else if (int.Parse(DataSingleton<StoreMgr>.instance.TurnMaxNumber) > 0)
            {
                // Reached only when diamonds suffice, e.g. balance 150 against 100 with
                // TurnMaxNumber "3".
                Messenger.Broadcast("BeginTurnRound");
                MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable.IsTurnRounding = false;
            }
            else
            {
                // Diamonds suffice but TurnMaxNumber is zero or below.
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("今日剩余次数不足!"));
            }
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("幸运转盘进行中"));
        }
    }

    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }

    /// <summary>
    /// Closing is refused while the flag is false, so the panel cannot be dismissed mid-spin.
    /// </summary>
    public void ClosePlane()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable.IsTurnRounding)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageLuckyTurntable(false);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("幸运转盘进行中"));
        }
    }

    public void OnClickPreview()
    {
        if (MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable.IsTurnRounding)
        {
            // Opens the reward page with the fixed argument "14".
            MonoSingleton<MainPageMgr>.instance.BringPageTuntableReward(true, "14");
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("幸运转盘进行中"));
        }
    }
}
