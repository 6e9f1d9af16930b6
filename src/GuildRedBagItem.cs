/*
 * Holds the data for one red bag entry that list rows bind to, and passes that row's clicks on to
 * the red bag page. Each displayed value is a Property<T>, exposed both as the object a view binds
 * to and as a plain get/set wrapper around it. Ids, timestamps and counts stay plain fields that
 * nothing binds. PageGuildRedBag.SetDatas fills new instances from server data. Copy moves every
 * value, including the nested receive records, from one instance into another.
 */
using UnityEngine;
using System;
using EZData;

/// <summary>
/// It extends the record type, so the inherited name, amount, icon and avatar values describe the
/// bag's sender side. SetDatas writes Name, Num and GetIcon through those inherited members.
/// </summary>
public class GuildRedBagItem : GuildRedBagRecordItem
{
    /// <summary>
    /// Server id of the bag. OnClickSend and OnClickOpen send it together with the guild id, and
    /// ShowNewRedBagItem matches it against the id remembered from the last open.
    /// </summary>
    public string id;
    /// <summary>
    /// Milliseconds since the Unix epoch, read from createTime. UpdateMeItem treats 0 as having no
    /// scheduled time and shows no countdown for it.
    /// </summary>
    public long gcTime;
    public string taskId;
    public string totalTime;
    /// <summary>
    /// Number of shares already claimed. SetDatas compares it with the configured share count to
    /// decide whether the bag is fully claimed.
    /// </summary>
    public int getRedBagNum;
    /// <summary>
    /// Page name that OnClickGo hands to the guide module. SetDatas fills it only for the player's
    /// own bags whose task goal is not met yet.
    /// </summary>
    public string guideName;

    /// <summary>
    /// Kept out of Unity serialization and the inspector. Views bind to the Property object, and
    /// the GetNum wrapper reads and writes the same stored value; the properties below follow the
    /// same pattern.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateGetNumProperty = new Property<string>();
    public Property<string> GetNumProperty
    {
        get
        {
            return this._privateGetNumProperty;
        }
    }
    public string GetNum
    {
        get
        {
            return this.GetNumProperty.GetValue();
        }
        set
        {
            this.GetNumProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
    }
    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();
    public Property<bool> IsOpenProperty
    {
        get
        {
            return this._privateIsOpenProperty;
        }
    }
    public bool IsOpen
    {
        get
        {
            return this.IsOpenProperty.GetValue();
        }
        set
        {
            this.IsOpenProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Server state code. In the shown code, State 0 on the player's own bags means not sent yet.
    /// Other players' bags count as open only when State is above 1, and the background click opens
    /// details only above 1.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty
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

    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateIsMeProperty = new Property<bool>();
    public Property<bool> IsMeProperty
    {
        get
        {
            return this._privateIsMeProperty;
        }
    }
    public bool IsMe
    {
        get
        {
            return this.IsMeProperty.GetValue();
        }
        set
        {
            this.IsMeProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateNumStrProperty = new Property<string>();
    public Property<string> NumStrProperty
    {
        get
        {
            return this._privateNumStrProperty;
        }
    }
    public string NumStr
    {
        get
        {
            return this.NumStrProperty.GetValue();
        }
        set
        {
            this.NumStrProperty.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateRedBagNameProperty = new Property<string>();
    public Property<string> RedBagNameProperty
    {
        get
        {
            return this._privateRedBagNameProperty;
        }
    }
    public string RedBagName
    {
        get
        {
            return this.RedBagNameProperty.GetValue();
        }
        set
        {
            this.RedBagNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Receive records shown in the detail panel. They are filled only when State is not 0, and
    /// Copy transfers them with Tools.CopyContextList.
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Collection<GuildRedBagRecordItem> _privateRecords = new Collection<GuildRedBagRecordItem>(false);
    public Collection<GuildRedBagRecordItem> Records
    {
        get
        {
            return this._privateRecords;
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTip1Property = new Property<string>();
    public Property<string> Tip1Property
    {
        get
        {
            return this._privateTip1Property;
        }
    }
    public string Tip1
    {
        get
        {
            return this.Tip1Property.GetValue();
        }
        set
        {
            this.Tip1Property.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateTip2Property = new Property<string>();
    public Property<string> Tip2Property
    {
        get
        {
            return this._privateTip2Property;
        }
    }
    public string Tip2
    {
        get
        {
            return this.Tip2Property.GetValue();
        }
        set
        {
            this.Tip2Property.SetValue(value);
        }
    }

    [NonSerialized][HideInInspector]
    private readonly Property<bool> _privateCanSendProperty = new Property<bool>();
    public Property<bool> CanSendProperty
    {
        get
        {
            return this._privateCanSendProperty;
        }
    }
    public bool CanSend
    {
        get
        {
            return this.CanSendProperty.GetValue();
        }
        set
        {
            this.CanSendProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Share of the task goal reached, taskNum divided by the goal. It is set only while the goal
    /// is unmet: 3 of 5 gives 0.6, with ProgressDis "3/5".
    /// </summary>
    [NonSerialized][HideInInspector]
    private readonly Property<float> _privateProgressProperty = new Property<float>();
    public Property<float> ProgressProperty
    {
        get
        {
            return this._privateProgressProperty;
        }
    }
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

    [NonSerialized][HideInInspector]
    private readonly Property<string> _privateProgressDisProperty = new Property<string>();
    public Property<string> ProgressDisProperty
    {
        get
        {
            return this._privateProgressDisProperty;
        }
    }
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

    /// <summary>
    /// Useful only when guideName was filled, which happens for own bags whose goal is unmet.
    /// </summary>
    public void OnClickGo()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage(this.guideName);
    }

    /// <summary>
    /// This and the other click handlers assume the page currently shown by ChildPageMgr is
    /// PageGuildRedBag, and pass this item to it.
    /// </summary>
    public void OnClickSend()
    {
        PageGuildRedBag gcp = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGuildRedBag;
        gcp.OnClickSend(this);
    }

    /// <summary>
    /// Details open only for other players' bags whose State is above 1. States 0 and 1, and the
    /// player's own bags, ignore the click.
    /// </summary>
    public void OnClickBg()
    {
        if (this.State == 0 || this.State == 1)
            return;

        if (IsMe)
            return;

        PageGuildRedBag gcp = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGuildRedBag;
        gcp.OnClickBg(this);
    }

    public void OnClickOpen()
    {
        PageGuildRedBag gcp = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGuildRedBag;
        gcp.OnClickOpen(this);
    }

    /// <summary>
    /// The source must be a GuildRedBagItem because of the cast. The bound values go through their
    /// setters, the records list is copied next, and the base class copies the inherited values
    /// last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        GuildRedBagItem grbic = (GuildRedBagItem)source;
        this.id = grbic.id;
        this.IsMe = grbic.IsMe;
        this.State = grbic.State;
        this.Title = grbic.Title;
        this.IsOpen = grbic.IsOpen;
        this.NumStr = grbic.NumStr;
        this.RedBagName = grbic.RedBagName;

        this.gcTime = grbic.gcTime;
        this.taskId = grbic.taskId;
        this.totalTime = grbic.totalTime;
        this.GetNum = grbic.GetNum;
        this.getRedBagNum = grbic.getRedBagNum;
        this.Tip1 = grbic.Tip1;
        this.Tip2 = grbic.Tip2;
        this.CanSend = grbic.CanSend;
        this.Progress = grbic.Progress;
        this.ProgressDis = grbic.ProgressDis;
        this.guideName = grbic.guideName;

        Tools.CopyContextList<GuildRedBagRecordItem>(grbic.Records, this.Records);

        base.Copy(source);
    }
}
