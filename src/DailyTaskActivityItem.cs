/*
 * Holds the bindable state of one activity-reward box in a daily task list and sends the claim
 * request for it. Every value lives in an EZData.Property that is reached two ways: through a
 * plain C# property, and through a matching ...Property accessor that returns the same property
 * object for binding. Copy moves every value from another item of this type into this one and then
 * lets BaseUnitContext copy its own part. OnClickGetBoxReward reads Index at click time, so a
 * claim uses whatever index was last set or copied in.
 */
using System;
using System.Collections.Generic;

public class DailyTaskActivityItem : BaseUnitContext
{
    /// <summary>
    /// The plain getter and setter below go through StateProperty rather than this field directly.
    /// Code holding the property object and code using State therefore see one value, and every
    /// value in this class follows the same pattern.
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

    /// <summary>
    /// Index is the value sent under "task" by OnClickGetBoxReward. DailyTaskItem sends its
    /// inherited ID there instead, so this box is identified by position, not by ID.
    /// </summary>
    private EZData.Property<int> mIndexProperty = new EZData.Property<int>();
    public int Index
    {
        get
        {
            return this.IndexProperty.GetValue();
        }
        set
        {
            this.IndexProperty.SetValue(value);
        }
    }
    public EZData.Property<int> IndexProperty
    {
        get
        {
            return this.mIndexProperty;
        }
    }



    /// <summary>
    /// Some backing fields are readonly and some are not, but none is reassigned anywhere in this
    /// class. A binding made to a property object therefore stays attached for the item's lifetime.
    /// </summary>
    private readonly EZData.Property<int> _privateCountProperty = new EZData.Property<int>();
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
            return this._privateCountProperty;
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
    /// Three icon/tip pairs are kept side by side: CantGet, CanGet and Get. This class only stores
    /// them and Copy carries all six; it never picks between them itself.
    /// </summary>
    private EZData.Property<string> mCantGetBoxIconProperty = new EZData.Property<string>();
    public string CantGetBoxIcon
    {
        get
        {
            return this.CantGetBoxIconProperty.GetValue();
        }
        set
        {
            this.CantGetBoxIconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CantGetBoxIconProperty
    {
        get
        {
            return this.mCantGetBoxIconProperty;
        }
    }


    private EZData.Property<string> mCantGetBoxTipProperty = new EZData.Property<string>();
    public string CantGetBoxTip
    {
        get
        {
            return this.CantGetBoxTipProperty.GetValue();
        }
        set
        {
            this.CantGetBoxTipProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CantGetBoxTipProperty
    {
        get
        {
            return this.mCantGetBoxTipProperty;
        }
    }

    private EZData.Property<string> mCanGetBoxIconProperty = new EZData.Property<string>();
    public string CanGetBoxIcon
    {
        get
        {
            return this.CanGetBoxIconProperty.GetValue();
        }
        set
        {
            this.CanGetBoxIconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CanGetBoxIconProperty
    {
        get
        {
            return this.mCanGetBoxIconProperty;
        }
    }


    private EZData.Property<string> mCanGetBoxTipProperty = new EZData.Property<string>();
    public string CanGetBoxTip
    {
        get
        {
            return this.CanGetBoxTipProperty.GetValue();
        }
        set
        {
            this.CanGetBoxTipProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CanGetBoxTipProperty
    {
        get
        {
            return this.mCanGetBoxTipProperty;
        }
    }


    private EZData.Property<string> mGetBoxIconProperty = new EZData.Property<string>();
    public string GetBoxIcon
    {
        get
        {
            return this.GetBoxIconProperty.GetValue();
        }
        set
        {
            this.GetBoxIconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> GetBoxIconProperty
    {
        get
        {
            return this.mGetBoxIconProperty;
        }
    }


    private EZData.Property<string> mGetBoxTipProperty = new EZData.Property<string>();
    public string GetBoxTip
    {
        get
        {
            return this.GetBoxTipProperty.GetValue();
        }
        set
        {
            this.GetBoxTipProperty.SetValue(value);
        }
    }
    public EZData.Property<string> GetBoxTipProperty
    {
        get
        {
            return this.mGetBoxTipProperty;
        }
    }


    private EZData.Property<int> mOpenActivityProperty = new EZData.Property<int>();
    public int OpenActivity
    {
        get
        {
            return this.OpenActivityProperty.GetValue();
        }
        set
        {
            this.OpenActivityProperty.SetValue(value);
        }
    }
    public EZData.Property<int> OpenActivityProperty
    {
        get
        {
            return this.mOpenActivityProperty;
        }
    }

    private readonly EZData.Property<string> _privateEffectProperty = new EZData.Property<string>();
    public string Effect
    {
        get
        {
            return this.EffectProperty.GetValue();
        }

        set
        {
            this.EffectProperty.SetValue(value);
        }
    }
    public EZData.Property<string> EffectProperty
    {
        get
        {
            return this._privateEffectProperty;
        }
    }


    /// <summary>
    /// Builds a fresh dictionary on each call, so nothing from an earlier click carries over; with
    /// Index 3 the payload is just task = 3. It uses request code "4000", the same one
    /// DailyTaskItem.OnClickGetReward sends, and differs only in the value placed under "task".
    /// </summary>
    public void OnClickGetBoxReward()
    {
        Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
        dic.Add("task", Index);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4000", dic, true);

    }




    /// <summary>
    /// The cast throws InvalidCastException if source is another BaseUnitContext subtype. A null
    /// source passes the cast but fails on the first read of item.State. Each value is copied
    /// through its setter, so this item's existing property objects are updated rather than
    /// replaced.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        DailyTaskActivityItem item = (DailyTaskActivityItem)source;
        this.State = item.State;
        Index = item.Index;

        Count = item.Count;
        Icon = item.Icon;
        CantGetBoxIcon = item.CantGetBoxIcon;
        CantGetBoxTip = item.CantGetBoxTip;
        CanGetBoxIcon = item.CanGetBoxIcon;
        CanGetBoxTip = item.CanGetBoxTip;

        GetBoxIcon = item.GetBoxIcon;
        GetBoxTip = item.GetBoxTip;

        OpenActivity = item.OpenActivity;
        Effect = item.Effect;


        // Runs only after every value declared in this class has been copied.
        base.Copy(source);
    }


}
