/*
 * Groups the world boss page's sub-contexts. Each is created once in the constructor and, having
 * private setters, cannot be replaced from outside.
 */
using UnityEngine;

public class PageWorldBossContext : EZData.Context {

    public PageWorldBossContext()
    {
        mainPanelCtx = new WorldBossMainPanel();
        robIntegralCtx = new WorldBossRobIntegralContext();
        ruleInfo = new WorldBossRuleInfo();
        bossOverNotice = new WorldBossOverNotice();
    }

    public WorldBossMainPanel mainPanelCtx
    {
        private set;
        get;
    }

    public WorldBossRobIntegralContext robIntegralCtx
    {
        private set;
        get;
    }

    public WorldBossRuleInfo ruleInfo
    {
        private set;
        get;
    }

    public WorldBossOverNotice bossOverNotice
    {
        private set;
        get;
    }
}

public class WorldBossRobIntegralContext : EZData.Context
{
    private readonly EZData.Collection<WorldBossRobItemContext> _privateWorldBossRobList = new EZData.Collection<WorldBossRobItemContext>(false);
    public EZData.Collection<WorldBossRobItemContext> WorldBossRobList
    {
        get { return this._privateWorldBossRobList; }
    }

    /// <summary>
    /// Closes the rob integral list through the world boss page registered in MainPageMgr; that
    /// page must be set before this is clicked.
    /// </summary>
    public void OnClickCloseRobIntegral()
    {
        Debuger.Log("OnclickClose");
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.BringRobIntegralList(false);
    }
}
