/*
 * Bound context for the rob rules panel: InfoContent holds the rules text, and OnClickHide
 * forwards to the rob page registered on MainPageMgr.
 */
using EZData;

public class RobRuleContext : Context
{
    private readonly EZData.Property<string> _privateInfoContentProperty = new EZData.Property<string>();
    public EZData.Property<string> InfoContentProperty
    {
        get { return this._privateInfoContentProperty; }

    }

    public string InfoContent
    {
        get { return this.InfoContentProperty.GetValue(); }

        set { this.InfoContentProperty.SetValue(value); }

    }

    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickHide();
    }
}
