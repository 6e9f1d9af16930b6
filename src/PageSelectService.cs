/*
 * Drives the server selection page. Each bring-in rebuilds the full list of server item contexts
 * from ServiceManager, then builds a tab bar: tab 0 shows recent and recommended servers, and each
 * later tab shows a block of ten, highest-numbered block first. Clicking a tab fills the matching
 * bound collection with copies of items. Clicking an open server stores its ServiceData as the
 * current one, broadcasts OnSelectService and closes the page. State colours come from an
 * inspector array indexed by state code.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

/// <summary>
/// One server row: its bound name, state colour and new flag, plus the ServiceData it was built
/// from.
/// </summary>
public class PageServiceItemCtx : BaseUnitContext
{
    #region 属性

    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty { get { return _privateNameProperty; } }

    public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }

    private readonly Property<Color> _privateStateColorProperty = new Property<Color>();
    public Property<Color> StateColorProperty { get { return _privateStateColorProperty; } }

    public Color StateColor { get { return StateColorProperty.GetValue(); } set { StateColorProperty.SetValue(value); } }

    private readonly Property<bool> _privateIsNewProperty = new Property<bool>();
    public Property<bool> IsNewProperty { get { return _privateIsNewProperty; } }

    public bool IsNew { get { return IsNewProperty.GetValue(); } set { IsNewProperty.SetValue(value); } }
    #endregion

    public ServiceData serviceData;


    public void OnClickItem()
    {
        // A closed server only shows a tip; selection, broadcast and closing are all skipped.
        if (serviceData.serviceState == ServiceState.close)
        {
            CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("服务器正在维护"));
            return;
        }
        // Set before the broadcast, so anything that reads currentServiceData in response sees the
        // chosen server.
        ServiceManager.instance.currentServiceData = serviceData;
        Messenger.Broadcast("OnSelectService");
        CommonPageMgr.instance.BringPageSelectService(false);
    }

    public override void Copy(BaseUnitContext source)
    {
        // An unchecked cast, so source must be a PageServiceItemCtx.
        PageServiceItemCtx sourceItem = (PageServiceItemCtx)source;
        this.Name = sourceItem.Name;
        this.IsNew = sourceItem.IsNew;
        this.serviceData = sourceItem.serviceData;
        this.StateColor = sourceItem.StateColor;
        base.Copy(source);
    }
}

public class PageSelectServiceContext : Context
{
    public PageSelectServiceContext()
    {
        // Created once here; the private setter means only this class can replace it.
        LastLoginItem = new PageServiceItemCtx();
    }
    

    #region 属性

    /// <summary>
    /// The block of up to ten servers for the selected numbered tab.
    /// </summary>
    private readonly Collection<PageServiceItemCtx> _privateAllService = new Collection<PageServiceItemCtx>(false);
    public Collection<PageServiceItemCtx> AllService { get { return _privateAllService; } }

    /// <summary>
    /// The full server list. Recent and recommended entries are copied from it.
    /// </summary>
    private readonly Collection<PageServiceItemCtx> _privateServiceCollection = new Collection<PageServiceItemCtx>(false);
    public Collection<PageServiceItemCtx> ServiceCollection { get { return _privateServiceCollection; } }

    private readonly Collection<PageServiceItemCtx> _privateRecentServiceCollection = new Collection<PageServiceItemCtx>(false);
    public Collection<PageServiceItemCtx> RecentServiceCollection { get { return _privateRecentServiceCollection; } }

    /// <summary>
    /// True while tab 0 is selected.
    /// </summary>
    private readonly Property<bool> _privateIsMeProperty = new Property<bool>();
    public Property<bool> IsMeProperty { get { return _privateIsMeProperty; } }

    public bool IsMe { get { return IsMeProperty.GetValue(); } set { IsMeProperty.SetValue(value); } }

    private readonly Collection<PageServiceItemCtx> _privateRecommendServices = new Collection<PageServiceItemCtx>(false);
    /// <summary>
    /// Holds at most two entries, the limit RefreshRecommondService enforces.
    /// </summary>
    public Collection<PageServiceItemCtx> RecommendServices { get { return _privateRecommendServices; } }
    #endregion

    public PageServiceItemCtx LastLoginItem { get; private set; }

    public void OnClickBack()
    {
        CommonPageMgr.instance.BringPageSelectService(false);
    }
}

public class PageSelectService : TweenPage
{
    public NguiRootContext View;
    public PageSelectServiceContext Context;

    public Color[] colors;
    public UIScrollView myScroll;
    public UIScrollView allScroll;

    private string[] icons = new string[]{ "teb_icon068", "teb_icon069"};



    protected override void Awake()
    {
        base.Awake();

        // Each page builds its own context rather than taking one from a manager; View binds to
        // it.
        Context = new PageSelectServiceContext();

        View.SetContext(Context);
    }

    void OnDestroy()
    {
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // Cleared first so that repeated bring-ins do not pile up duplicate items.
        Context.ServiceCollection.Clear();
        for (int i = 0; i < ServiceManager.instance.serviceList.Count; i++)
        {
            ServiceData data = ServiceManager.instance.serviceList[i];
            PageServiceItemCtx psic = new PageServiceItemCtx();
            SetServiceItem(psic, data);
            Context.ServiceCollection.Add(psic);
        }
        // Runs after the full list is built, because its first tab click reads ServiceCollection.
        Refresh();
    }

    /// <summary>
    /// Tab index counts down from the top range, using 1-based server numbers clipped to the list
    /// size. For example, 25 servers gives num 4: tab 1 covers 21 to 30, clipped to 21 to 25, which
    /// reads list indexes 20 to 24; tab 2 covers 11 to 20; tab 3 covers 1 to 10.
    /// </summary>
    void RefreshAllService(int index, int num)
    {
        int startIndex;
        int endIndex = 0;
        startIndex = (num - index) * 10 - 9;
        endIndex = (num - index) * 10;
        endIndex = Mathf.Min(ServiceManager.instance.serviceList.Count, endIndex);
        List<PageServiceItemCtx> pageItems = new List<PageServiceItemCtx>();
        for (int i = startIndex - 1; i < endIndex; i++)
        {
            ServiceData data = ServiceManager.instance.serviceList[i];
            PageServiceItemCtx psic = new PageServiceItemCtx();
            SetServiceItem(psic, data);
            pageItems.Add(psic);
        }
        Tools.CopyContextList<PageServiceItemCtx>(pageItems, Context.AllService);
    }

    void Refresh()
    {
        int tabCount = ServiceManager.instance.serviceList.Count;
        // One tab for the recommended view plus one per started block of ten. For example, 25
        // servers gives 2 + 2 = 4 tabs, 30 servers gives 3 + 1 = 4, and 0 servers gives only tab
        // 0.
        tabCount = tabCount % 10 == 0 ? tabCount / 10 + 1 : tabCount / 10 + 2;
        // Old tabs are cleared and the list is rebuilt before CreateTab builds buttons from it.
        ClearTab();
        tabButtons = new List<TabButtonInfo>();
        for (int i = 0; i < tabCount; i++)
        {
            TabButtonInfo info = new TabButtonInfo();
            info.buttonName = GetButtonName(i, tabCount);
            if (i == 0)
            {
                info.buttonIcon = icons[0];
            }
            else
            {
                info.buttonIcon = icons[1];
            }

            // The delegate names OnClickTab as a string. Its first two parameters receive this
            // tab's index and the tab count, matching OnClickTab(int, int).
            EventDelegate del = new EventDelegate(this, "OnClickTab");
            EventDelegate.Parameter[] paraList = del.parameters;
            paraList[0].value = i;
            paraList[1].value = tabCount;
            info.eventDelegate = del;
            tabButtons.Add(info);
        }

        CreateTab();

        if (tabButtons.Count != 0)
        {
            // Clicks the first tab, so the page opens on the recommended view.
            tabButtons[0].tabButton.OnClick();
        }
        
    }

    void OnClickTab(int index, int num)
    {
        Context.IsMe = index == 0;
        // Each branch resets its own scroll view before refilling its collection.
        if (Context.IsMe)
        {
            myScroll.ResetPosition();
            RefreshRecentService();
            RefreshRecommondService();
        }
        else
        {
            allScroll.ResetPosition();
            RefreshAllService(index, num);
        }
    }

    string GetButtonName(int i, int num)
    {
        if (i == 0)
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("推荐服务器");
        }
        // Uses the same range formula as RefreshAllService but without clipping, so with 25
        // servers the top tab reads "21-30".
        return DataSingleton<LocalizationMgr>.instance.GetValue("{0}-{1}服", (num - i) * 10 - 9, (num - i) * 10);
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
    }

    void SetServiceItem(PageServiceItemCtx psic, ServiceData serviceData)
    {
        psic.serviceData = serviceData;
        psic.Name = serviceData.name;

        // Code 5 is folded into 4 and written back through psic.serviceData. The code minus one
        // then indexes colors, so codes are expected from 1 to 5 and colors needs at least four
        // entries.
        int code = (int)serviceData.serviceState;
        if (code == 5)
        {
            code = 4;
        }
        psic.serviceData.serviceState = (ServiceState)code;
        psic.StateColor = colors[code - 1];
        psic.IsNew = serviceData.isRecommend;
        // IsShow is set true for every item built here.
        psic.IsShow = true;
    }

    
    
    /// <summary>
    /// Goes through the recent ids in order and copies each matching item from the full list, so
    /// the order follows roleServices and an id not in the list is dropped. New contexts are
    /// created, so the recent collection shares no item objects with ServiceCollection.
    /// </summary>
    void RefreshRecentService()
    {
        List<string> recentIds = ServiceManager.instance.roleServices;
        List<PageServiceItemCtx> tempList = new List<PageServiceItemCtx>();
        for (int i = 0; i < recentIds.Count; i++)
        {
            for (int j = 0; j < Context.ServiceCollection.Count; j++)
            {
                string id = recentIds[i];
                PageServiceItemCtx psic = Context.ServiceCollection.GetItem(j);
                if (psic.serviceData.id == id)
                {
                    PageServiceItemCtx psicNew = new PageServiceItemCtx();
                    psicNew.Copy(psic);
                    tempList.Add(psicNew);
                }
            }
        }
        Tools.CopyContextList<PageServiceItemCtx>(tempList, Context.RecentServiceCollection);
    }

    /// <summary>
    /// Matches the same way, but stops at two copies: the inner break ends the scan of the list,
    /// and the outer condition ends the id loop.
    /// </summary>
    void RefreshRecommondService()
    {
        List<string> hotIds = ServiceManager.instance.hotServices;
        List<PageServiceItemCtx> tempList = new List<PageServiceItemCtx>();
        for (int i = 0; i < hotIds.Count && tempList.Count < 2; i++)
        {
            for (int j = 0; j < Context.ServiceCollection.Count; j++)
            {
                string id = hotIds[i];
                PageServiceItemCtx psic = Context.ServiceCollection.GetItem(j);
                if (psic.serviceData.id == id)
                {
                    PageServiceItemCtx psicNew = new PageServiceItemCtx();
                    psicNew.Copy(psic);
                    tempList.Add(psicNew);
                    if (tempList.Count == 2)
                    {
                        break;
                    }
                }
            }
        }
        Tools.CopyContextList<PageServiceItemCtx>(tempList, Context.RecommendServices);
    }
}
