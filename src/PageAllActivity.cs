/*
 * Runs the activity list page. PageAllActivity registers itself on MainPageMgr in Awake and takes
 * its context from there, and PageAllActivityContext's click handlers route back to the page
 * through that registration. Before each bring-in, the page asks MainPageMgr for the open state
 * and level text of five modules and stores them for binding. After bring-in, it scrolls to the
 * first active tutorial button. Hunt, Midas and Rob clicks send a server request only when
 * IsPageInLevel allows it, while the other two open their pages directly.
 */
using EZData;
using UnityEngine;

public class PageAllActivityContext : Context
{
    /// <summary>
    /// Holds the limit-level text for each entry, filled from ModuleIsOpen's ref output in
    /// PageAllActivity.OnPreBringIn.
    /// </summary>
    Property<string> _privateActivity1LimitLvProperty = new Property<string>();
    public Property<string> Activity1LimitLvProperty
    {
        get
        {
            return _privateActivity1LimitLvProperty;
        }
    }
    public string Activity1LimitLv
    {
        set
        {
            Activity1LimitLvProperty.SetValue(value);
        }
        get
        {
            return Activity1LimitLvProperty.GetValue();
        }
    }
    Property<string> _privateActivity2LimitLvProperty = new Property<string>();
    public Property<string> Activity2LimitLvProperty
    {
        get
        {
            return _privateActivity2LimitLvProperty;
        }
    }
    public string Activity2LimitLv
    {
        set
        {
            Activity2LimitLvProperty.SetValue(value);
        }
        get
        {
            return Activity2LimitLvProperty.GetValue();
        }
    }
    //点金手活动栏位
    Property<string> _privateMidasLimitLvProperty = new Property<string>();
    public Property<string> MidasLimitLvProperty
    {
        get
        {
            return _privateMidasLimitLvProperty;
        }
    }
    public string MidasLimitLv
    {
        set
        {
            MidasLimitLvProperty.SetValue(value);
        }
        get
        {
            return MidasLimitLvProperty.GetValue();
        }
    }
    //狩猎活动栏位
    Property<string> _privateHuntLimitLvProperty = new Property<string>();
    public Property<string> HuntLimitLvProperty
    {
        get
        {
            return _privateHuntLimitLvProperty;
        }
    }
    public string HuntLimitLv
    {
        set
        {
            HuntLimitLvProperty.SetValue(value);
        }
        get
        {
            return HuntLimitLvProperty.GetValue();
        }
    }

    //劫镖活动栏位
    Property<string> _privateRobLimitLvProperty = new Property<string>();
    public Property<string> RobLimitLvProperty
    {
        get
        {
            return _privateRobLimitLvProperty;
        }
    }
    public string RobLimitLv
    {
        set
        {
            RobLimitLvProperty.SetValue(value);
        }
        get
        {
            return RobLimitLvProperty.GetValue();
        }
    }




    /// <summary>
    /// These flags hold the bool that ModuleIsOpen returns for each module.
    /// </summary>
    Property<bool> _privateMidasLockProperty = new Property<bool>();
    public Property<bool> MidasLockProperty
    {
        get
        {
            return _privateMidasLockProperty;
        }
    }
    public bool MidasLock
    {
        set
        {
            MidasLockProperty.SetValue(value);
        }
        get
        {
            return MidasLockProperty.GetValue();
        }
    }
    Property<bool> _privateHuntLockProperty = new Property<bool>();
    public Property<bool> HuntLockProperty
    {
        get
        {
            return _privateHuntLockProperty;
        }
    }
    public bool HuntLock
    {
        set
        {
            HuntLockProperty.SetValue(value);
        }
        get
        {
            return HuntLockProperty.GetValue();
        }
    }
    Property<bool> _privateActivity1LockProperty = new Property<bool>();
    public Property<bool> Activity1LockProperty
    {
        get
        {
            return _privateActivity1LockProperty;
        }
    }
    public bool Activity1Lock
    {
        set
        {
            Activity1LockProperty.SetValue(value);
        }
        get
        {
            return Activity1LockProperty.GetValue();
        }
    }
    Property<bool> _privateActivity2LockProperty = new Property<bool>();
    public Property<bool> Activity2LockProperty
    {
        get
        {
            return _privateActivity2LockProperty;
        }
    }
    public bool Activity2Lock
    {
        set
        {
            Activity2LockProperty.SetValue(value);
        }
        get
        {
            return Activity2LockProperty.GetValue();
        }
    }
    /// <summary>
    /// The field name differs from RobLock, the property that wraps it.
    /// </summary>
    Property<bool> _privateRonLockProperty = new Property<bool>();
    public Property<bool> RobLockProperty
    {
        get
        {
            return _privateRonLockProperty;
        }
    }
    public bool RobLock
    {
        set
        {
            RobLockProperty.SetValue(value);
        }
        get
        {
            return RobLockProperty.GetValue();
        }
    }

    public void OnClickActivity1()
    {
        // Each handler routes through MainPageMgr.Context.pageAllActivity, which
        // PageAllActivity.Awake sets, so that Awake must have run before a click.
        MonoSingleton<MainPageMgr>.instance.Context.pageAllActivity.OnClickActivity1();
    }
    public void OnClickActivity2()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageAllActivity.OnClickActivity2();
    }
    //狩猎
    public void OnClickPageHunt()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageAllActivity.OnClickPageHunt();
    }
    //点金手
    public void OnClickPageMidas()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageAllActivity.OnClickPageMidas();
    }
    //劫镖
    public void OnClickRob()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageAllActivity.OnClickRob();
    }
}

public class PageAllActivity : TweenPage
{
    public PageAllActivityContext Context;
    public UIGrid grid;
    public UIScrollView scrollView;
    /// <summary>
    /// Collected once in Awake, inactive buttons included, so a button activated later is still
    /// found by AutoScrollTo.
    /// </summary>
    TeachGUIButton[] teachGuiButtons;
    protected override void Awake()
    {
        base.Awake();
        // The context's click handlers rely on this registration.
        MonoSingleton<MainPageMgr>.instance.Context.pageAllActivity = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageAllActivityContext;
        teachGuiButtons = GetComponentsInChildren<TeachGUIButton>(true);
    }
    public void OnClickActivity1()
    {
        // Opens the activity page with the value 1, which matches the "PageActivity&1" module
        // checked in OnPreBringIn.
        MonoSingleton<MainPageMgr>.instance.BringPageActivity(true, 1);
    }
    public void OnClickActivity2()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageStarTrek(true);
    }
    //狩猎
    public void OnClickPageHunt()
    {
        // Returns silently when IsPageInLevel is false. Otherwise only request "7020" is sent, and
        // nothing is opened here.
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHunt"))
        {
            return;
        }
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7020", null, true);
    }
    //点金手
    public void OnClickPageMidas()
    {
        // Same gate as the hunt entry, keyed on "PageMidas", and it sends request "7002".
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMidas"))
        {
            return;
        }
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7002", null, true);
    }
    //劫镖
    public void OnClickRob()
    {
        // Same gate, keyed on "PageRob", and it sends request "2103".
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageRob"))
        {
            return;
        }
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2103", null, true);
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Each ModuleIsOpen call writes its level text into one of these locals through ref, and
        // the locals are then copied into the context.
        string rightTop_Activity1LimitLv = "", rightTop_Activity2LimitLv = "", rightTop_HuntLimitLv = "", rightTop_MidasLimitLv = ""
            , rightTop_RobLimitLv = "";
        // The open states are recomputed on every bring-in rather than once.
        Context.Activity1Lock = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageActivity&1", ref rightTop_Activity1LimitLv);
        Context.Activity2Lock = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStarTrek", ref rightTop_Activity2LimitLv);
        Context.HuntLock = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageHunt", ref rightTop_HuntLimitLv);
        Context.MidasLock = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageMidas", ref rightTop_MidasLimitLv);
        Context.RobLock = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageRob", ref rightTop_RobLimitLv);
        Context.Activity1LimitLv = rightTop_Activity1LimitLv;
        Context.Activity2LimitLv = rightTop_Activity2LimitLv;
        Context.HuntLimitLv = rightTop_HuntLimitLv;
        Context.MidasLimitLv = rightTop_MidasLimitLv;
        Context.RobLimitLv = rightTop_RobLimitLv;
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
        // Scrolls only after the base bring-in has run.
        AutoScrollTo();
    }

    //教学时适时移动
    void AutoScrollTo()
    {
        // Moves the panel to the first button whose IsActivie is true and stops. If no button is
        // active, the scroll position is left as it is.
        for (int i = 0; i < teachGuiButtons.Length; i++)
        {
            TeachGUIButton btn = teachGuiButtons[i];
            if (btn.IsActivie)
            {
                Transform transform = btn.transform;
                Tools.AutoMovePanel(scrollView.panel, transform);
                return;
            }
        }
    }
    public override void OnClickBack()
    {
        // The page is closed through MainPageMgr after the base back handling has run.
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageAllActivity(false);
    }
}
