/// <summary>
/// Holds the bindable state of one tab button on the daily task page: a selection flag, a label and
/// three separate red-point flags. Its click handler forwards TabBtnId to the page in a fixed
/// order: first setBtnId, then OnClickTitleType, then storing the id as an int in
/// previousTitleOnclickIndex, with a log line before and after. The class derives from
/// EZData.Context directly and has no Copy of its own.
/// </summary>
public class TileTabItem : EZData.Context
{

    /// <summary>
    /// Starts empty and is set from outside. OnClickTabBtn runs int.Parse on it, so it must hold an
    /// integer string such as "2" before a click; the empty default throws FormatException.
    /// </summary>
    public string TabBtnId = string.Empty;

    private readonly EZData.Property<bool> _privateIsSelectProperty = new EZData.Property<bool>();
    public bool IsSelect
    {
        get
        {
            return this.IsSelectProperty.GetValue();
        }
        set
        {
            this.IsSelectProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsSelectProperty
    {
        get
        {
            return this._privateIsSelectProperty;
        }
    }
    private readonly EZData.Property<string> _privatetextLableProperty = new EZData.Property<string>();
    public string textLable
    {
        get
        {
            return this.textLableProperty.GetValue();
        }

        set
        {
            this.textLableProperty.SetValue(value);
        }
    }
    public EZData.Property<string> textLableProperty
    {
        get
        {
            return this._privatetextLableProperty;
        }
    }

    /// <summary>
    /// Three independent flags; nothing in this class sets, clears or combines them.
    /// </summary>
    private readonly EZData.Property<bool> _privateRedPoint_1Property = new EZData.Property<bool>();
    public bool RedPoint_1
    {
        get
        {
            return this.RedPoint_1Property.GetValue();
        }
        set
        {
            this.RedPoint_1Property.SetValue(value);
        }
    }
    public EZData.Property<bool> RedPoint_1Property
    {
        get
        {
            return this._privateRedPoint_1Property;
        }
    }

    private readonly EZData.Property<bool> _privateRedPoint_2Property = new EZData.Property<bool>();
    public bool RedPoint_2
    {
        get
        {
            return this.RedPoint_2Property.GetValue();
        }
        set
        {
            this.RedPoint_2Property.SetValue(value);
        }
    }
    public EZData.Property<bool> RedPoint_2Property
    {
        get
        {
            return this._privateRedPoint_2Property;
        }
    }

    private readonly EZData.Property<bool> _privateRedPoint_3Property = new EZData.Property<bool>();
    public bool RedPoint_3
    {
        get
        {
            return this.RedPoint_3Property.GetValue();
        }
        set
        {
            this.RedPoint_3Property.SetValue(value);
        }
    }
    public EZData.Property<bool> RedPoint_3Property
    {
        get
        {
            return this._privateRedPoint_3Property;
        }
    }


    public void OnClickTabBtn()
    {
        UnityEngine.Debug.Log("点击了+++++++" + TabBtnId);

        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.setBtnId(TabBtnId);
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickTitleType(TabBtnId);
        // The parse runs after both page calls, so a non-numeric id has already reached setBtnId
        // and OnClickTitleType when the exception is thrown.
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.previousTitleOnclickIndex = int.Parse(TabBtnId);
        UnityEngine.Debug.Log("设置位置:" + TabBtnId);

    }


}
