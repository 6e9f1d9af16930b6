/*
 * Holds the bindable view data for a lucky-draw page. LuckDrawContext owns two collections, one of
 * LuckDrawItem reward slots and one of UserDrawRewardInfor entries, plus page-level text and
 * flags. Every bound value lives in an EZData.Property, with a plain get/set accessor beside it
 * that goes through GetValue and SetValue. The three click handlers on LuckDrawContext share one
 * flag, pageLuckDraw.IsLuckDrawing on the main page context: the draw handler sets it, and the
 * recharge, draw and preview handlers all do nothing while it is true. UserDrawRewardInfor
 * forwards press down and press up to a shared tip popup keyed by its cid.
 */
using UnityEngine;

/// <summary>
/// One reward slot held in LuckDrawContext.RewardList. Each bound value follows the same pattern: a
/// private readonly Property field, a read-only accessor that returns that Property, and a plain
/// accessor that reads and writes through it.
/// </summary>
public class LuckDrawItem : EZData.Context
{
    /// <summary>
    /// GetRate and RewardID are plain fields, not Properties, so changing them raises no binding
    /// update on a view bound to this item.
    /// </summary>
    public int GetRate;
    public string RewardID = string.Empty;
    /// <summary>
    /// The Property objects are created once and are readonly, so a binding attached through a
    /// Property accessor keeps pointing at the same object for the item's whole life.
    /// </summary>
    private readonly EZData.Property<string> _privateRIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRNumberProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool>   _privateIsSelectingProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool>   _privateIsRightProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool>   _privateIsSelectedProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool>   _privateIsHeroProperty = new EZData.Property<bool>();
    /// <summary>
    /// This is the item's one int Property; nothing in this class limits which values it takes.
    /// </summary>
    private readonly EZData.Property<int>    _privateCurrentStateProperty = new EZData.Property<int>();
    private readonly EZData.Property<bool>   _privateShowRewardProperty = new EZData.Property<bool>();
   
    /// <summary>
    /// Nothing is initialised here; callers fill in the item's values after construction.
    /// </summary>
    public LuckDrawItem()
    {

    }
    public EZData.Property<string> RIconProperty
    {
        get
        {
            return _privateRIconProperty;
        }
    }
    /// <summary>
    /// Setting RIcon is the same as calling RIconProperty.SetValue, so both routes change the one
    /// bound value.
    /// </summary>
    public string RIcon
    {
        get
        {
            return this.RIconProperty.GetValue();
        }
        set
        {
            this.RIconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> RNumberProperty
    {
        get
        {
            return _privateRNumberProperty;
        }
    }
    public string RNumber
    {
        get
        {
            return this.RNumberProperty.GetValue();
        }
        set
        {
            this.RNumberProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsSelectingProperty
    {
        get
        {
            return _privateIsSelectingProperty;
        }
    }
    public bool IsSelecting
    {
        get
        {
            return this.IsSelectingProperty.GetValue();
        }
        set
        {
            this.IsSelectingProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsRightProperty
    {
        get
        {
            return _privateIsRightProperty;
        }
    }
    public bool IsRight
    {
        get
        {
            return this.IsRightProperty.GetValue();
        }
        set
        {
            this.IsRightProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsSelectedProperty
    {
        get
        {
            return _privateIsSelectedProperty;
        }
    }
    public bool IsSelected
    {
        get
        {
            return this.IsSelectedProperty.GetValue();
        }
        set
        {
            this.IsSelectedProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsHeroProperty
    {
        get
        {
            return _privateIsHeroProperty;
        }
    }
    public bool IsHero
    {
        get
        {
            return this.IsHeroProperty.GetValue();
        }
        set
        {
            this.IsHeroProperty.SetValue(value);
        }
    }
    public EZData.Property<int> CurrentStateProperty
    {
        get
        {
            return _privateCurrentStateProperty;
        }
    }
    public int CurrentState
    {
        get
        {
            return this.CurrentStateProperty.GetValue();
        }
        set
        {
            this.CurrentStateProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> ShowRewardProperty
    {
        get
        {
            return _privateShowRewardProperty;
        }
    }
    public bool ShowReward
    {
        get
        {
            return this.ShowRewardProperty.GetValue();
        }
        set
        {
            this.ShowRewardProperty.SetValue(value);
        }
    }
}

/// <summary>
/// One entry in LuckDrawContext.ShowUserRewardList. It is built on the same Property-plus-accessor
/// pattern as LuckDrawItem, with IndexId and cid kept as plain, unbound fields.
/// </summary>
public class UserDrawRewardInfor : EZData.Context
{
    public int IndexId = 0;
    /// <summary>
    /// cid is the id handed to the press tip in RewardOnPressDown; until a caller sets it, it stays
    /// string.Empty and the tip receives that empty id.
    /// </summary>
    public string cid = string.Empty;
    private readonly EZData.Property<string> _privateUserNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRewardIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRewardNumberProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool>   _privateIsHeroProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateTimeInforProperty = new EZData.Property<string>();
    /// <summary>
    /// CurrentSate here is a bool, while LuckDrawItem.CurrentState is an int, so keep the two apart
    /// when binding.
    /// </summary>
    private readonly EZData.Property<bool>   _privateCurrentSateProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool>   _privateIsBestProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateEffect1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateEffect2Property = new EZData.Property<string>();
    public UserDrawRewardInfor()
    {

    }

    public EZData.Property<string> UserNameProperty
    {
        get
        {
            return _privateUserNameProperty;
        }
    }
    public string UserName
    {
        get
        {
            return this.UserNameProperty.GetValue();
        }
        set
        {
            this.UserNameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> RewardIconProperty
    {
        get
        {
            return _privateRewardIconProperty;
        }
    }
    public string RewardIcon
    {
        get
        {
            return this.RewardIconProperty.GetValue();
        }
        set
        {
            this.RewardIconProperty.SetValue(value);
        }
    }




    public EZData.Property<string> RewardNumberProperty
    {
        get
        {
            return _privateRewardNumberProperty;
        }
    }
    public string RewardNumber
    {
        get
        {
            return this.RewardNumberProperty.GetValue();
        }
        set
        {
            this.RewardNumberProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsHeroProperty
    {
        get
        {
            return _privateIsHeroProperty;
        }
    }
    public bool IsHero
    {
        get
        {
            return this.IsHeroProperty.GetValue();
        }
        set
        {
            this.IsHeroProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TimeInforProperty
    {
        get
        {
            return _privateTimeInforProperty;
        }
    }
    public string TimeInfor
    {
        get
        {
            return this.TimeInforProperty.GetValue();
        }
        set
        {
            this.TimeInforProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> CurrentSateProperty
    {
        get
        {
            return _privateCurrentSateProperty;
        }
    }
    public bool CurrentSate
    {
        get
        {
            return this.CurrentSateProperty.GetValue();
        }
        set
        {
            this.CurrentSateProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsBestProperty
    {
        get
        {
            return _privateIsBestProperty;
        }
    }
    public bool IsBest
    {
        get
        {
            return this.IsBestProperty.GetValue();
        }
        set
        {
            this.IsBestProperty.SetValue(value);
        }
    }
    public EZData.Property<string> Effect1Property
    {
        get
        {
            return _privateEffect1Property;
        }
    }
    public string Effect1
    {
        get
        {
            return this.Effect1Property.GetValue();
        }
        set
        {
            this.Effect1Property.SetValue(value);
        }
    }



    public EZData.Property<string> Effect2Property
    {
        get
        {
            return _privateEffect2Property;
        }
    }
    public string Effect2
    {
        get
        {
            return this.Effect2Property.GetValue();
        }
        set
        {
            this.Effect2Property.SetValue(value);
        }
    }
    /// <summary>
    /// Releasing the press hides the tip that RewardOnPressDown opened, by calling the same tip
    /// method with false and no id.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
    /// <summary>
    /// Opens the shared press tip for this entry's cid, using PressDirection.Top and
    /// PressShowType.Custom.
    /// </summary>
    public void RewardOnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom);
    }
}

/// <summary>
/// Root context for the draw page. It owns the board of reward slots, the list of user reward
/// entries, and the page-level text and flags.
/// </summary>
public class LuckDrawContext : EZData.Context
{
    /// <summary>
    /// Both collections are created with the argument false and are never reassigned, so views bind
    /// to them once and callers refill them in place.
    /// </summary>
    private readonly EZData.Collection<LuckDrawItem> _privateRewardList = new EZData.Collection<LuckDrawItem>(false);
    private readonly EZData.Collection<UserDrawRewardInfor> _privateShowUserRewardList = new EZData.Collection<UserDrawRewardInfor>(false);

    private readonly EZData.Property<string> _privateSContentProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateBContentProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTodayRechargeProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateCanLuckDrawProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();
    /// <summary>
    /// OnClickLuckDraw sets this to true together with the page-level IsLuckDrawing flag; nothing
    /// in this class sets it back to false.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsDrawingProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateLuckDrawNumberProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDailyCanLuckDrawNumberProperty = new EZData.Property<string>(); 

   
    public LuckDrawContext()
    {

    }

    public EZData.Collection<LuckDrawItem> RewardList
    {
        get
        {
            return _privateRewardList;
        }
    }
    public EZData.Collection<UserDrawRewardInfor> ShowUserRewardList
    {
        get
        {
            return _privateShowUserRewardList;
        }
    }

    public EZData.Property<string> SContentProperty
    {
        get
        {
            return _privateSContentProperty;
        }
    }
    public string SContent
    {
        get
        {
            return this.SContentProperty.GetValue();
        }
        set
        {
            this.SContentProperty.SetValue(value);
        }
    }

    public EZData.Property<string> BContentProperty
    {
        get
        {
            return _privateBContentProperty;
        }
    }
    public string BContent
    {
        get
        {
            return this.BContentProperty.GetValue();
        }
        set
        {
            this.BContentProperty.SetValue(value);
        }
    }

    public EZData.Property<string> TodayRechargeProperty
    {
        get
        {
            return _privateTodayRechargeProperty;
        }
    }
    public string TodayRecharge
    {
        get
        {
            return this.TodayRechargeProperty.GetValue();
        }
        set
        {
            this.TodayRechargeProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> CanLuckDrawProperty
    {
        get
        {
            return _privateCanLuckDrawProperty;
        }
    }
    public bool CanLuckDraw
    {
        get
        {
            return this.CanLuckDrawProperty.GetValue();
        }
        set
        {
            this.CanLuckDrawProperty.SetValue(value);
        }
    }

    public EZData.Property<string> ActivityTimeProperty
    {
        get
        {
            return _privateActivityTimeProperty;
        }
    }
    public string ActivityTime
    {
        get
        {
            return this.ActivityTimeProperty.GetValue();
        }
        set
        {
            this.ActivityTimeProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsDrawingProperty
    {
        get
        {
            return _privateIsDrawingProperty;
        }
    }
    public bool IsDrawing
    {
        get
        {
            return this.IsDrawingProperty.GetValue();
        }
        set
        {
            this.IsDrawingProperty.SetValue(value);
        }
    }


    public EZData.Property<string> LuckDrawNumberProperty
    {
        get
        {
            return _privateLuckDrawNumberProperty;
        }
    }
    public string LuckDrawNumber
    {
        get
        {
            return this.LuckDrawNumberProperty.GetValue();
        }
        set
        {
            this.LuckDrawNumberProperty.SetValue(value);
        }
    }

    public EZData.Property<string> DailyCanLuckDrawNumberProperty
    {
        get
        {
            return _privateDailyCanLuckDrawNumberProperty;
        }
    }
    public string DailyCanLuckDrawNumber
    {
        get
        {
            return this.DailyCanLuckDrawNumberProperty.GetValue();
        }
        set
        {
            this.DailyCanLuckDrawNumberProperty.SetValue(value);
        }
    }
#region 点击事件
    /// <summary>
    /// The page is only opened when no draw is running, so this button does nothing while
    /// pageLuckDraw.IsLuckDrawing is true.
    /// </summary>
    public void OnClickRecharge()
    {
        if (!MonoSingleton<MainPageMgr>.instance.Context.pageLuckDraw.IsLuckDrawing)
        {
            MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
        }
    }
    //抽奖
    public void OnClickLuckDraw()
    {
        // The daily cap is read from the constant table under daily_luck_draw_number and cast to
        // int before the comparison below.
        int dailyLuckDrawNumber = (int)DataSingleton<ConstantMgr>.instance.GetValue("daily_luck_draw_number");
        // Both conditions must hold: RechargetLDNumber must exceed CDataNumber, and the daily cap
        // must exceed CDataNumber. Example: RechargetLDNumber 3, CDataNumber 2 and cap 5 give 1 >
        // 0 and 5 > 2, so the draw goes ahead. RechargetLDNumber 3 with CDataNumber 3 fails the
        // first test. RechargetLDNumber 8, CDataNumber 5 and cap 5 fail the second.
        if (DataSingleton<RaffleItemMgr>.instance.RechargetLDNumber - DataSingleton<RaffleItemMgr>.instance.CDataNumber > 0 && dailyLuckDrawNumber > DataSingleton<RaffleItemMgr>.instance.CDataNumber)
        {
            // This guard stops a repeated tap from broadcasting again while IsLuckDrawing is still
            // true.
            if (!MonoSingleton<MainPageMgr>.instance.Context.pageLuckDraw.IsLuckDrawing)
            {
                // The event is matched by its string name, so it must stay spelled
                // AcitivityLuckDraw for its listeners to receive it.
                Messenger.Broadcast("AcitivityLuckDraw");
                // The flag is set after the broadcast. From this point the recharge, preview and
                // draw handlers are all blocked until something clears it.
                MonoSingleton<MainPageMgr>.instance.Context.pageLuckDraw.IsLuckDrawing = true;
                // Mirrors the running state into this context so that views bound to IsDrawing can
                // react.
                this.IsDrawing = true;                
            }
        }
    }
    //预览
    public void OnClickShowReward()
    {
        if (!MonoSingleton<MainPageMgr>.instance.Context.pageLuckDraw.IsLuckDrawing)
        {
            // Adding string.Empty to RaffleKey.previewicon1 turns the enum value into its name.
            // The lookup then reads the value named previewicon1 for the raffle entry "14".
            string iconid = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName("14", RaffleKey.previewicon1 + string.Empty);
            // Opens the preview page with that icon id.
            MonoSingleton<MainPageMgr>.instance.BringLuckyPreviewPage(true, iconid);
        }
    }
    #endregion
}
