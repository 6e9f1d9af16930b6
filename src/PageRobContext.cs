/*
 * Root bound context for the rob page. It holds the refresh cost and tip, the RemainOutShipTimes
 * and RemainRobTimes counts, the player's ship list, and five sub-contexts: the player's ship, the
 * out-ship panel, another player's ship, the fight panel and the rules. Each sub-context is
 * created once, in the constructor, so views bind to objects that this class never replaces.
 * Buttons either forward to the rob page registered on MainPageMgr or send a request.
 */
using EZData;
using UnityEngine;

public class PageRobContext : Context
{
    public PageRobContext()
    {
        myInfo = new MyRobShipItem();
        outShipInfo = new OutShipInfo();
        otherInfo = new OtherRobShipInfo();
        fightInfo = new RobFightInfo();
        rule = new RobRuleContext();
    }

    //刷新消耗
    private readonly EZData.Property<string> _privateRefreshCostGoldProperty = new EZData.Property<string>();
    public EZData.Property<string> RefreshCostGoldProperty
    {
        get { return this._privateRefreshCostGoldProperty; }

    }

    public string RefreshCostGold
    {
        get { return this.RefreshCostGoldProperty.GetValue(); }

        set { this.RefreshCostGoldProperty.SetValue(value); }

    }

    //刷新规则提示
    private readonly EZData.Property<string> _privateRefreshTipProperty = new EZData.Property<string>();
    public EZData.Property<string> RefreshTipProperty
    {
        get { return this._privateRefreshTipProperty; }

    }

    public string RefreshTip
    {
        get { return this.RefreshTipProperty.GetValue(); }

        set { this.RefreshTipProperty.SetValue(value); }

    }

    //剩余派出次数
    private readonly EZData.Property<string> _privateRemainOutShipTimesProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainOutShipTimesProperty
    {
        get { return this._privateRemainOutShipTimesProperty; }

    }

    public string RemainOutShipTimes
    {
        get { return this.RemainOutShipTimesProperty.GetValue(); }

        set { this.RemainOutShipTimesProperty.SetValue(value); }

    }

    //剩余掠夺次数
    private readonly EZData.Property<string> _privateRemainRobTimesProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainRobTimesProperty
    {
        get { return this._privateRemainRobTimesProperty; }

    }

    public string RemainRobTimes
    {
        get { return this.RemainRobTimesProperty.GetValue(); }

        set { this.RemainRobTimesProperty.SetValue(value); }

    }

    private readonly EZData.Collection<MyRobShipItem> _privateMyShips = new EZData.Collection<MyRobShipItem>(false);
    public EZData.Collection<MyRobShipItem> MyShips
    {
        get { return this._privateMyShips; }

    }

    public void OnClickInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickInfo();
    }

    public void OnClickRefresh()
    {
        // Refresh sends request 2104 with no payload; RefreshCostGold is only displayed here, not
        // checked.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2104", null, true);
    }

    public MyRobShipItem myInfo { get; private set; }
    public OutShipInfo outShipInfo { get; private set; }
    public OtherRobShipInfo otherInfo { get; private set; }
    public RobFightInfo fightInfo { get; private set; }
    public RobRuleContext rule { get; private set; }
}
