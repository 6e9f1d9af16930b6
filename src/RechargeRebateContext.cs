/*
 * Holds the date range, title and description that PageRechargeRebate writes, each as a string
 * wrapped in a Property whose accessor the binding uses. OnClickRecharge is its only action and
 * opens "PageIAP", the same target as the benefits context's recharge button.
 */
using EZData;

public class RechargeRebateContext : Context
{
    readonly Property<string> _privateActivityTimeProperty = new Property<string>();
    readonly Property<string> _privateActivityTitleProperty = new Property<string>();
    readonly Property<string> _privateActivityContentProperty = new Property<string>();

    public RechargeRebateContext()
    {

    }

    /// Property ActivityTime Definition

    public Property<string> ActivityTimeProperty
    {
        get { return _privateActivityTimeProperty; }
    }

    /// <summary>
    /// Receives the "MM-dd～MM-dd" text built by PageRechargeRebate; nothing here formats it.
    /// </summary>
    public string ActivityTime
    {
        get { return ActivityTimeProperty.GetValue(); }
        set { ActivityTimeProperty.SetValue(value); }
    }

    /// Property ActivityTitle Definition

    public Property<string> ActivityTitleProperty
    {
        get { return _privateActivityTitleProperty; }
    }

    public string ActivityTitle
    {
        get { return ActivityTitleProperty.GetValue(); }
        set { ActivityTitleProperty.SetValue(value); }
    }

    /// Property ActivityContent Definition

    public Property<string> ActivityContentProperty
    {
        get { return _privateActivityContentProperty; }
    }

    public string ActivityContent
    {
        get { return ActivityContentProperty.GetValue(); }
        set { ActivityContentProperty.SetValue(value); }
    }

    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}
