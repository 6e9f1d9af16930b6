/*
 * Holds the bindable display state for one reward icon: a visibility flag, an icon name and a
 * count text, stored as EZData properties that a view can observe. On press it asks the common
 * page manager to show a custom tip for the stored cid, with PressDirection.Top.
 */
using EZData;

public class HugemoenyRewardIcon : Context
{
    // 显示状态
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty
    {
        get
        {
            return _privateIsShowProperty;
        }
    }
    public bool IsShow
    {
        get
        {
            return IsShowProperty.GetValue();
        }
        set
        {
            IsShowProperty.SetValue(value);
        }
    }
    // 左图片
    public string cid = string.Empty;
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }
    // 文字
    private readonly Property<string> _privateCountProperty = new Property<string>();
    public Property<string> CountProperty
    {
        get
        {
            return _privateCountProperty;
        }
    }
    public string Count
    {
        get
        {
            return CountProperty.GetValue();
        }
        set
        {
            CountProperty.SetValue(value);
        }
    }

    /// <summary>
    /// cid is a plain field, not a Property, so setting it does not notify any binding. It is read
    /// only here, at the moment the tip is requested, so it must be set before the icon can be
    /// pressed.
    /// </summary>
    public void OnPress()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
