/*
 * Holds bindable state for the daily task page: task and achievement lists, title tasks, tab
 * buttons, the activity progress value and its text, activity boxes, and a nested bounty section.
 * Most button handlers on these contexts do no work themselves and forward to the pageDailyTask
 * object reached through MainPageMgr's context. The exception is OnClickGet on a bounty box, which
 * sends request "4006" with that box's index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every value sits in a readonly EZData.Property or EZData.Collection. Bindings use those objects,
/// while the plain accessors read and write through GetValue and SetValue.
/// </summary>
public class PageDailyTaskContext : EZData.Context
{
    public int isTask;
    private readonly EZData.Property<bool> _privateHaveAchieveProperty = new EZData.Property<bool>();
    public EZData.Property<bool> HaveAchieveProperty
    {
        get
        {
            return this._privateHaveAchieveProperty;
        }
    }
    public bool HaveAchieve
    {
        get
        {
            return this.HaveAchieveProperty.GetValue();
        }
        set
        {
            this.HaveAchieveProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Readonly collections keep one instance each for the context's lifetime, so bindings to them
    /// stay valid while their contents change.
    /// </summary>
    private readonly EZData.Collection<DailyTaskItem> mTaskCollection = new EZData.Collection<DailyTaskItem>();
    public EZData.Collection<DailyTaskItem> TaskCollection
    {
        get { return this.mTaskCollection; }
    }

    private readonly EZData.Collection<DailyTaskItem> mAchieveCollection = new EZData.Collection<DailyTaskItem>();
    public EZData.Collection<DailyTaskItem> AchieveCollection
    {
        get { return this.mAchieveCollection; }
    }

    private readonly EZData.Collection<TitleTaskItem> _privateTitleTaskList = new EZData.Collection<TitleTaskItem>();
    public EZData.Collection<TitleTaskItem> TitleTaskList
    {
        get
        {
            return this._privateTitleTaskList;
        }
    }
    private readonly EZData.Collection<TileTabItem> _privateTabBtnList = new EZData.Collection<TileTabItem>();
    public EZData.Collection<TileTabItem> TabBtnList
    {
        get
        {
            return this._privateTabBtnList;
        }
    }
    private readonly EZData.Property<string> mProgressDisProperty = new EZData.Property<string>();
    public EZData.Property<string> ProgressDisProperty
    {
        get
        {
            return this.mProgressDisProperty;
        }
    }
    public string ProgressDis
    {
        get { return this.ProgressDisProperty.GetValue(); }
        set { this.ProgressDisProperty.SetValue(value); }
    }
    private readonly EZData.Collection<DailyTaskActivityItem> mActivityBoxCollection = new EZData.Collection<DailyTaskActivityItem>();
    public EZData.Collection<DailyTaskActivityItem> ActivityBoxCollection
    {
        get
        {
            return this.mActivityBoxCollection;
        }
    }
    /// <summary>
    /// Progress is a float kept separate from the ProgressDis text; setting one does not update the
    /// other.
    /// </summary>
    private readonly EZData.Property<float> mProgressProperty = new EZData.Property<float>();
    public EZData.Property<float> ProgressProperty
    {
        get
        {
            return this.mProgressProperty;
        }
    }
    public float Progress
    {
        get { return this.ProgressProperty.GetValue(); }
        set { this.ProgressProperty.SetValue(value); }
    }

    /// <summary>
    /// These handlers need MonoSingleton&lt;MainPageMgr&gt;.instance.Context.pageDailyTask to be
    /// set whenever a click arrives, because each call goes straight through it.
    /// </summary>
    public void OnClickTask()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickTask();
    }
    public void OnClickAchieve()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickAchieve();
    }

    public void OnClickTitle()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickTitle();
    }

    /// <summary>
    /// Created once in the constructor, and only the constructor assigns it.
    /// </summary>
    public BountyTaskContext BountyCtx { get; private set; }

    public PageDailyTaskContext()
    {
        BountyCtx = new BountyTaskContext();
    }


}

/// <summary>
/// Unlike the other contexts here, it does not derive from EZData.Context, though its members use
/// the same Property and Collection types.
/// </summary>
public class BountyTaskContext
{

    private readonly EZData.Property<string> _privateRemainTimesProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainTimesProperty
    {
        get
        {
            return this._privateRemainTimesProperty;
        }
    }
    public string RemainTimes
    {
        get
        {
            return this.RemainTimesProperty.GetValue();
        }
        set
        {
            this.RemainTimesProperty.SetValue(value);
        }
    }

    private readonly EZData.Collection<BountyBoxContext> _privateBoxRewards = new EZData.Collection<BountyBoxContext>();
    public EZData.Collection<BountyBoxContext> BoxRewards
    {
        get
        {
            return this._privateBoxRewards;
        }
    }

    private readonly EZData.Collection<BountyTaskItem> _privateTasks = new EZData.Collection<BountyTaskItem>();
    public EZData.Collection<BountyTaskItem> Tasks
    {
        get
        {
            return this._privateTasks;
        }
    }
}


/// <summary>
/// One bounty chest: an int State, the items shown for it, a tips string, and the index that
/// identifies it in the claim request.
/// </summary>
public class BountyBoxContext : EZData.Context
{

    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    public EZData.Property<int> StateProperty
    {
        get
        {
            return this._privateStateProperty;
        }
    }
    public int State
    {
        get
        {
            return this.StateProperty.GetValue();
        }
        set
        {
            this.StateProperty.SetValue(value);
        }
    }

    private readonly EZData.Collection<BaseItemContext> _privateBoxItemCollection = new EZData.Collection<BaseItemContext>();
    public EZData.Collection<BaseItemContext> BoxItemCollection
    {
        get
        {
            return this._privateBoxItemCollection;
        }
    }
    private readonly EZData.Property<string> _privateBoxTipsProperty = new EZData.Property<string>();
    public EZData.Property<string> BoxTipsProperty
    {
        get
        {
            return this._privateBoxTipsProperty;
        }
    }
    public string BoxTips
    {
        get
        {
            return this.BoxTipsProperty.GetValue();
        }
        set
        {
            this.BoxTipsProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Must be set to the chest's index before OnClickGet is used, since it is sent as is; it
    /// starts at 0.
    /// </summary>
    public int index;
    public void OnClickGet()
    {
        var msg = new Dictionary<string, object>();
        msg.Add("chestIndex", index);
        // The message holds the single key "chestIndex". This method does not change State or the
        // item list itself.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4006", msg, true);
    }

    public void OnClickShowGet(){
        // Passes this box itself to the page's OnClickShowGet.
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickShowGet(this);
    }

    public void OnClickMask(){
        // Forwards to the page's OnClickBountyMask without any box information.
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickBountyMask();
    }

}
