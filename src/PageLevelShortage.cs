/*
 * Backs a page whose context exposes a bindable round-number string and forwards its three button
 * clicks to the page component. The page registers itself in MainPageMgr's shared context during
 * Awake, and the context's handlers reach it through that registration, so they depend on Awake
 * having run. Each action first closes this page by calling BringPageLevelShortage with false and
 * mID, then may open the daily task or mission page.
 */
using UnityEngine;
using EZData;

public class PageLevelShortageContext : Context
{
    public PageLevelShortageContext() { }
    private readonly EZData.Property<string> _privateRoundNumberProperty = new EZData.Property<string>();

    public EZData.Property<string> RoundNumberProperty
    {
        get
        {
            return _privateRoundNumberProperty;
        }
    }

    public string RoundNumber
    {
        get { return RoundNumberProperty.GetValue(); }
        set { RoundNumberProperty.SetValue(value); }
    }

    public void OnClickBack()
    {

        MonoSingleton<MainPageMgr>.instance.Context.pageLevelShortage.OnClickBack();
    }

    public void OnClickDailyTask()
    {

        MonoSingleton<MainPageMgr>.instance.Context.pageLevelShortage.OnClickDailyTask();
    }

    public void OnClickMissionInfoPage()
    {

        MonoSingleton<MainPageMgr>.instance.Context.pageLevelShortage.OnClickMissionInfoPage();
    }
}


public class PageLevelShortage : TweenPage
{
    public PageLevelShortageContext Context;

    /// <summary>
    /// Key handed back to BringPageLevelShortage on close and used as the lookup key for the
    /// mission page; starts empty.
    /// </summary>
    public string mID = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        // The context instance comes from MainPageMgr's shared context, so the page and its bound
        // views share one object.
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageLevelShortageCtx;
        MonoSingleton<MainPageMgr>.instance.Context.pageLevelShortage = this;
    }

    public override bool OnClickMask()
    {
        return false;
    }

    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageLevelShortage(false, mID);
    }

    public void OnClickDailyTask()
    {
        // When IsPageInLevel returns false for this key, nothing happens and this page stays open.
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageDailyTask&0", true)) return;
        MonoSingleton<MainPageMgr>.instance.BringPageLevelShortage(false, mID);
        MonoSingleton<MainPageMgr>.instance.BringDailyTaskPage(true, 1);
    }

    public void OnClickMissionInfoPage()
    {
        // The mission page is opened with the prepoint value looked up for mID, not with mID
        // itself.
        string mapCid = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(mID, SceneTypeKey.prepoint);


        MonoSingleton<MainPageMgr>.instance.BringPageLevelShortage(false, mID);
        MonoSingleton<MainPageMgr>.instance.BringPageMission(true, mapCid, true);
    }

}
