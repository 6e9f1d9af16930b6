/*
 * Holds the bindable values behind the recharge benefits page and handles its two buttons. Each
 * public value wraps a private Property, and the binding reaches it through the matching
 * ...Property accessor. PageRechargeBenefits writes the values. OnClickGetBackDiamous sends
 * request "8912" with isGet 1 only while CangetBack is true, and OnClickRecharge opens "PageIAP".
 */
using EZData;

public class RechargeBenefitsContext:Context
{
    /// <summary>
    /// Each field backs one accessor pair below. They are readonly, so every Property instance
    /// stays the same for the context's lifetime.
    /// </summary>
    readonly Property<string> _privateActivityNameProperty = new Property<string>();
    readonly Property<string> _privateActivityTimeProperty = new Property<string>();
    readonly Property<string> _privateRechargeDiamousProperty = new Property<string>();
    readonly Property<string> _privateReceiveDiamousProperty = new Property<string>();
    readonly Property<string> _privateStorgeDiamousProperty = new Property<string>();
    readonly Property<bool> _privateCangetBackProperty = new Property<bool>();

    public RechargeBenefitsContext()
    {
    }
    
    /// Property ActivityName Definition
    
    public Property<string> ActivityNameProperty
    {
        get { return _privateActivityNameProperty; }
    }

    public string ActivityName
    {
        get { return ActivityNameProperty.GetValue(); }
        set { ActivityNameProperty.SetValue(value); }
    }

    /// Property ActivityTime Definition
    
    public Property<string> ActivityTimeProperty
    {
        get { return _privateActivityTimeProperty; }
    }

    public string ActivityTime
    {
        get { return ActivityTimeProperty.GetValue(); }
        set { ActivityTimeProperty.SetValue(value); }
    }

    /// Property RechargeDiamous Definition
    
    public Property<string> RechargeDiamousProperty
    {
        get { return _privateRechargeDiamousProperty; }
    }

    public string RechargeDiamous
    {
        get { return RechargeDiamousProperty.GetValue(); }
        set { RechargeDiamousProperty.SetValue(value); }
    }

    /// Property ReceiveDiamous Definition
    
    public Property<string> ReceiveDiamousProperty
    {
        get { return _privateReceiveDiamousProperty; }
    }

    public string ReceiveDiamous
    {
        get { return ReceiveDiamousProperty.GetValue(); }
        set { ReceiveDiamousProperty.SetValue(value); }
    }

    /// Property StorgeDiamous Definition
    
    public Property<string> StorgeDiamousProperty
    {
        get { return _privateStorgeDiamousProperty; }
    }

    public string StorgeDiamous
    {
        get { return StorgeDiamousProperty.GetValue(); }
        set { StorgeDiamousProperty.SetValue(value); }
    }

    /// Property CangetBack Definition
    
    public Property<bool> CangetBackProperty
    {
        get { return _privateCangetBackProperty; }
    }

    /// <summary>
    /// The page sets this to true only when recharged minus received diamonds is above zero; it
    /// gates OnClickGetBackDiamous.
    /// </summary>
    public bool CangetBack
    {
        get { return CangetBackProperty.GetValue(); }
        set { CangetBackProperty.SetValue(value); }
    }

    /// <summary>
    /// When CangetBack is false nothing is sent. This method never updates any value itself; new
    /// totals arrive only when the page binds again.
    /// </summary>
    public void OnClickGetBackDiamous()
    {
        if (CangetBack)
        {
            System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();

            dic.Add("isGet", 1);
    
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8912", dic, true);
        }
    }

    public void OnClickRecharge()
    {
    	MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}
