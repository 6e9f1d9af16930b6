/*
 * Binding context with one activity-name value held in an EZData Property, exposed for binding and
 * through a plain accessor using GetValue and SetValue.
 */
using EZData;

public class PagePayActivityContext : Context
{
    private readonly Property<string> _privateActivityNameProperty = new Property<string>();
    public PagePayActivityContext()
    {
    }

    /// <summary>
    /// 活动名称
    /// </summary>
    public Property<string> ActivityNameProperty
    {
        get
        {
            return _privateActivityNameProperty;
        }
    }

    public string ActivityName
    {
        get
        {
            return ActivityNameProperty.GetValue();
        }
        set
        {
            ActivityNameProperty.SetValue(value);
        }
    }
}
