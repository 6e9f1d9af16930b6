/*
 * Holds the bindable state of one title-task row: guide target, state, icon, item type,
 * description, progress values, name and title id. Its going button sends Guide to
 * ModuleGuide.GotoPage as DailyTaskItem does. Its reward button sends no request itself and
 * instead hands the whole row to the daily task page's OncliclkGetTitle. No Copy override is
 * declared, so copying one row into another uses BaseUnitContext's version.
 */
using System;

public class TitleTaskItem : BaseUnitContext
{

    /// <summary>
    /// Each backing field here is readonly and created with the row. Each plain property reads and
    /// writes through the matching ...Property object, so bindings and code always share one value.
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

    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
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
            return this._privateStateProperty;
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
    /// ItemType and TitleId are stored for others to read. No method in this class looks at them;
    /// the reward handler passes the whole row instead.
    /// </summary>
    private readonly EZData.Property<string> _privateItemTypeProperty = new EZData.Property<string>();
    public string ItemType
    {
        get
        {
            return this.ItemTypeProperty.GetValue();
        }

        set
        {
            this.ItemTypeProperty.SetValue(value);
        }
    }
    public EZData.Property<string> ItemTypeProperty
    {
        get
        {
            return this._privateItemTypeProperty;
        }
    }

    private readonly EZData.Property<string> _privateDescribeProperty = new EZData.Property<string>();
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
            return this._privateDescribeProperty;
        }
    }

    private readonly EZData.Property<bool> _privateShowProgressProperty = new EZData.Property<bool>();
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
            return this._privateShowProgressProperty;
        }
    }

    /// <summary>
    /// Progress, ProgressDis and ShowProgress are set independently, and nothing here keeps the
    /// float and the display text in step.
    /// </summary>
    private readonly EZData.Property<float> _privateProgressProperty = new EZData.Property<float>();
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
            return this._privateProgressProperty;
        }
    }

    private readonly EZData.Property<string> _privateProgressDisProperty = new EZData.Property<string>();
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
            return this._privateProgressDisProperty;
        }
    }

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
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
            return this._privateNameProperty;
        }
    }

    private readonly EZData.Property<string> _privateTitleIdProperty = new EZData.Property<string>();
    public string TitleId
    {
        get
        {
            return this.TitleIdProperty.GetValue();
        }

        set
        {
            this.TitleIdProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TitleIdProperty
    {
        get
        {
            return this._privateTitleIdProperty;
        }
    }



    /// <summary>
    /// Guide is forwarded unchecked, so an empty or null value reaches GotoPage as it is.
    /// </summary>
    public void OnClickGoing()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage(Guide);
    }

    /// <summary>
    /// Leaves the reward logic to the page, which receives this row object and can read TitleId,
    /// State or any other value from it at that moment.
    /// </summary>
    public void OnClickGetReward()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OncliclkGetTitle(this);
    }

}
