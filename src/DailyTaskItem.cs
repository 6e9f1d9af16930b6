/*
 * Holds the bindable state of one task row (guide target, counts, level, progress, text, awards
 * and sort key) and turns the row's buttons into actions. Going buttons pass Guide to
 * ModuleGuide.GotoPage. One reward button sends request "4000" with the row's inherited ID. The
 * team reward sends request "8913" with Level and the current day, read from the seven-day page
 * context. The Achieve handlers only forward to the plain ones, so achievement rows and daily rows
 * behave alike. Copy fills this row from another DailyTaskItem, including its award list.
 */
using System;
using System.Collections.Generic;

public class DailyTaskItem : BaseUnitContext
{



    /// <summary>
    /// Guide is passed unchanged to ModuleGuide.GotoPage by both going handlers; nothing in this
    /// class checks it for null or empty.
    /// </summary>
    private readonly EZData.Property<string> _privateGuideProperty = new EZData.Property<string>();
    public string Guide
    {
        get
        {
            return this.GuideProperty.GetValue();
        }

        set
        {
            this.GuideProperty.SetValue(value);
        }
    }
    public EZData.Property<string> GuideProperty
    {
        get
        {
            return this._privateGuideProperty;
        }
    }

    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }

        set
        {
            this.IconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }

    /// <summary>
    /// Count and MaxCount are stored apart from Progress and ProgressDis. No code here derives one
    /// from the others, so whoever fills the row has to set all of them.
    /// </summary>
    private EZData.Property<int> mCountProperty = new EZData.Property<int>();
    public int Count
    {
        get
        {
            return this.CountProperty.GetValue();
        }
        set
        {
            this.CountProperty.SetValue(value);
        }
    }
    public EZData.Property<int> CountProperty
    {
        get
        {
            return this.mCountProperty;
        }
    }

    private EZData.Property<int> mMaxCountProperty = new EZData.Property<int>();
    public int MaxCount
    {
        get
        {
            return this.MaxCountProperty.GetValue();
        }
        set
        {
            this.MaxCountProperty.SetValue(value);
        }
    }
    public EZData.Property<int> MaxCountProperty
    {
        get
        {
            return this.mMaxCountProperty;
        }
    }

    private EZData.Property<int> mLevelProperty = new EZData.Property<int>();
    public int Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }
    public EZData.Property<int> LevelProperty
    {
        get
        {
            return this.mLevelProperty;
        }
    }


    /// <summary>
    /// No method in this class branches on State; only Copy and bindings read it.
    /// </summary>
    private EZData.Property<int> mStateProperty = new EZData.Property<int>();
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
    public EZData.Property<int> StateProperty
    {
        get
        {
            return this.mStateProperty;
        }
    }

    private EZData.Property<int> mActivityValProperty = new EZData.Property<int>();
    public int ActivityVal
    {
        get
        {
            return this.ActivityValProperty.GetValue();
        }

        set
        {
            this.ActivityValProperty.SetValue(value);
        }
    }
    public EZData.Property<int> ActivityValProperty
    {
        get
        {
            return this.mActivityValProperty;
        }
    }



    private EZData.Property<bool> mShowProgressProperty = new EZData.Property<bool>();
    public bool ShowProgress
    {
        get
        {
            return this.ShowProgressProperty.GetValue();
        }
        set
        {
            this.ShowProgressProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> ShowProgressProperty
    {
        get
        {
            return this.mShowProgressProperty;
        }
    }

    private EZData.Property<string> mProgressDisProperty = new EZData.Property<string>();
    public string ProgressDis
    {
        get
        {
            return this.ProgressDisProperty.GetValue();
        }
        set
        {
            this.ProgressDisProperty.SetValue(value);
        }
    }
    public EZData.Property<string> ProgressDisProperty
    {
        get
        {
            return this.mProgressDisProperty;
        }
    }

    private EZData.Property<float> mProgressProperty = new EZData.Property<float>();
    public float Progress
    {
        get
        {
            return this.ProgressProperty.GetValue();
        }
        set
        {
            this.ProgressProperty.SetValue(value);
        }
    }
    public EZData.Property<float> ProgressProperty
    {
        get
        {
            return this.mProgressProperty;
        }
    }

    private EZData.Property<string> mNameProperty = new EZData.Property<string>();
    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> NameProperty
    {
        get
        {
            return this.mNameProperty;
        }
    }

    private EZData.Property<string> mDescribeProperty = new EZData.Property<string>();
    public string Describe
    {
        get
        {
            return this.DescribeProperty.GetValue();
        }
        set
        {
            this.DescribeProperty.SetValue(value);
        }
    }
    public EZData.Property<string> DescribeProperty
    {
        get
        {
            return this.mDescribeProperty;
        }
    }

    /// <summary>
    /// The field is readonly, so the same collection object stays with the row for its whole life.
    /// Copy hands it to Tools.CopyContextList instead of assigning a new collection.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> mAwardCollection = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> AwardCollection
    {
        get
        {
            return this.mAwardCollection;
        }
    }

    /// <summary>
    /// Copy carries Sort across, but nothing in this class orders rows by it.
    /// </summary>
    private readonly EZData.Property<int> _privateSortProperty = new EZData.Property<int>();
    public int Sort
    {
        get
        {
            return this.SortProperty.GetValue();
        }

        set
        {
            this.SortProperty.SetValue(value);
        }
    }
    public EZData.Property<int> SortProperty
    {
        get
        {
            return this._privateSortProperty;
        }
    }


    /// <summary>
    /// These two handlers only forward to OnClickGoing and OnClickGetReward. Any change made there
    /// also changes what achievement-row buttons do.
    /// </summary>
    public void OnClickAchieveGoing()
    {
        OnClickGoing();
    }

    public void OnClickGetAchieveReward()
    {
        OnClickGetReward();
    }

    public void OnClickGoing()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage(Guide);
    }

    /// <summary>
    /// Sends "4000" with "task" set to the inherited ID as it stands at click time. This is the
    /// same request code DailyTaskActivityItem uses for its box claim, which puts Index there
    /// instead.
    /// </summary>
    public void OnClickGetReward()
    {
        Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
        dic.Add("task", ID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4000", dic, true);
    }

    /// <summary>
    /// Sends "8913" with isGet fixed at 1, with "id" taken from Level rather than ID, and with
    /// "day" read from MainPageMgr's pageSevenGoodManners.DayID at the moment of the click. It is
    /// Level, not ID, that names this reward in the request, and the chained reads need the
    /// seven-day page context to exist.
    /// </summary>
    public void OnClickTeamGetReward()
    {
        Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
        dic.Add("isGet", 1);
        dic.Add("id", Level);
        dic.Add("day", MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.DayID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8913", dic, true);
    }



    /// <summary>
    /// The cast throws InvalidCastException for any other subtype. Each bindable value is set
    /// through its setter. The award list is passed to Tools.CopyContextList with the source's
    /// collection first and this row's second. base.Copy runs last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        DailyTaskItem item = (DailyTaskItem)source;
        Guide = item.Guide;
        Icon = item.Icon;
        Count = item.Count;
        MaxCount = item.MaxCount;
        Sort = item.Sort;
        Describe = item.Describe;
        Name = item.Name;
        Progress = item.Progress;
        ProgressDis = item.ProgressDis;
        ShowProgress = item.ShowProgress;
        ActivityVal = item.ActivityVal;
        State = item.State;
        Level = item.Level;
        Tools.CopyContextList(item.AwardCollection, AwardCollection);
        base.Copy(source);
    }

}
