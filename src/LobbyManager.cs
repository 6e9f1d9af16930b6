/*
 * LobbyContext is an EZData context that LobbyManager binds to the lobby's NGUI view. It holds
 * bool properties for the mail red dot and per-feature lock flags, plus click handlers that
 * forward to the lobby page, open pages through MainPageMgr, or send HTTP requests. LobbyManager
 * creates and binds the context in Awake, fills the lock flags from MainPageMgr.IsPageInLevel, and
 * fills them again on "UpdateSummonerInformation"; the "ChangeEmailRedPoint" message drives the
 * red dot.
 */
using UnityEngine;

public class LobbyContext : EZData.Context
{
		
    private LobbyManager lobbyManager;
    public LobbyContext(LobbyManager lobbyManager)
    {
        this.lobbyManager = lobbyManager;
    }

    /// <summary>
    /// Each flag pairs a readonly EZData.Property, exposed so bindings can use it, with a plain
    /// bool wrapper that reads and writes through GetValue and SetValue.
    /// </summary>
    private readonly EZData.Property<bool> _privateEmailRedPointProperty = new EZData.Property<bool>();
    public EZData.Property<bool> EmailRedPointProperty {
        get {
            return _privateEmailRedPointProperty;
        }
    }
    /// <summary>
    /// ChangeEmailRedPoint sets this from the mail count.
    /// </summary>
    public bool EmailRedPoint {
        get { return EmailRedPointProperty.GetValue(); }
        set { EmailRedPointProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateActivity2LockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> Activity2LockProperty
    {
        get
        {
            return _privateActivity2LockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PagePvp" level check.
    /// </summary>
    public bool Activity2Lock
    {

        get
        {
            return Activity2LockProperty.GetValue();
        }
        set
        {
            Activity2LockProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateActivity1LockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> Activity1LockProperty
    {
        get
        {
            return _privateActivity1LockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PageStarTrek" level check.
    /// </summary>
    public bool Activity1Lock
    {

        get
        {
            return Activity1LockProperty.GetValue();
        }
        set
        {
            Activity1LockProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privatePVPLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> PVPLockProperty
    {
        get
        {
            return _privatePVPLockProperty;
        }
    }
    /// <summary>
    /// SetLock always sets this to false.
    /// </summary>
    public bool PVPLock
    {

        get
        {
            return PVPLockProperty.GetValue();
        }
        set
        {
            PVPLockProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<bool> _privateBlacksmithLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> BlacksmithLockProperty
    {
        get
        {
            return _privateBlacksmithLockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PageBlacksmith" level check.
    /// </summary>
    public bool BlacksmithLock
    {

        get
        {
            return BlacksmithLockProperty.GetValue();
        }
        set
        {
            BlacksmithLockProperty.SetValue(value);
        }
    }
  
    private readonly EZData.Property<bool> _privateHuntLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> HuntLockProperty
    {
        get
        {
            return _privateHuntLockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PageHunt" level check.
    /// </summary>
    public bool HuntLock
    {

        get
        {
            return HuntLockProperty.GetValue();
        }
        set
        {
            HuntLockProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<bool> _privateMidasLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> MidasLockProperty
    {
        get
        {
            return _privateMidasLockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PageMidas" level check.
    /// </summary>
    public bool MidasLock
    {
        get
        {
            return MidasLockProperty.GetValue();
        }
        set
        {
            MidasLockProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<bool> _privateLuckyLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> LuckyLockProperty
    {
        get
        {
            return _privateLuckyLockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PageLucky" level check.
    /// </summary>
    public bool LuckyLock
    {
        get
        {
            return LuckyLockProperty.GetValue();
        }
        set
        {
            LuckyLockProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<bool> _privateSocietyLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> SocietyLockProperty
    {
        get
        {
            return _privateSocietyLockProperty;
        }
    }
    /// <summary>
    /// SetLock sets this from the "PageCreateGuild" level check.
    /// </summary>
    public bool SocietyLock
    {
        get
        {
            return SocietyLockProperty.GetValue();
        }
        set
        {
            SocietyLockProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<bool> _privateFriendLockProperty = new EZData.Property<bool>();
    public EZData.Property<bool> FriendLockProperty
    {
        get
        {
            return _privateFriendLockProperty;
        }
    }
    public bool FriendLock
    {
        get
        {
            return FriendLockProperty.GetValue();
        }
        set
        {
            FriendLockProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Ungated handlers forward straight to the lobby page held by MainPageMgr's context.
    /// </summary>
    public void OnClickHero()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickHero();
    }
    public void OnClickMission()
    {
        // Gated handlers do nothing unless IsPageInLevel passes for their page.
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMission"))
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickMission();
    }
    public void OnClickBag()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickBag();
    }
    public void OnClickPicture()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickPicture();
    }
    public void OnClickQuality()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickQuality();
    }
    public void OnClickPvp()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickPvp();
    }
    public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickTeam();
    }
    public void OnClickBlacksmith()
    {
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageBlacksmith"))
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickBlacksmith();
    }
    public void OnClickStore()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickStore();
    }
    public void OnClickLucky()
    {
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageLucky"))
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickLucky();
    }
    public void OnClickDailyTask()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickDailyTask();
    }
    public void OnClickTalent()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickTalent();
    }
    public void OnClickAcitvity1()
    {
        // Opens the activity page with index 1.
        MonoSingleton<MainPageMgr>.instance.BringPageActivity(true, 1);
    }
    public void OnClikGuild()
    {
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageCreateGuild"))
        {
            return;
        }
        // The guild, Midas and hunt entries send requests with null parameters instead of opening
        // a page directly.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7202", null, true);
    }
    public void OnClickActivity2()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageStarTrek(true);
    }
    public void OnClickMidas()
    {
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMidas"))
        {
            return;
        }
       
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7002", null, true);
    }
    public void OnClickHunt()
    {
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHunt"))
        {
            return;
        }
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7020", null, true);
    }
    public void OnClickFriends()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickFriend();
    }
}

public class LobbyManager : MonoBehaviour
{
    public NguiRootContext View;
    public LobbyContext Context;
    void Awake()
    {
        // The context must exist before the view is bound to it; SetLock then writes the first
        // lock values into that bound context.
        this.Context = new LobbyContext(this);
        View.SetContext(Context);
        SetLock();
        Messenger<int>.AddListener("ChangeEmailRedPoint",ChangeEmailRedPoint);
        Messenger.AddListener("UpdateSummonerInformation", SetLock);
    }
    void SetLock()
    {
        // Each lock is the negation of IsPageInLevel called with false as its second argument.
        Context.Activity1Lock=!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageStarTrek", false);
        Context.Activity2Lock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PagePvp", false);
        Context.HuntLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHunt", false);
        Context.LuckyLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageLucky", false);
        Context.MidasLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMidas", false);
        Context.SocietyLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageCreateGuild", false);
        Context.BlacksmithLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageBlacksmith", false);
        Context.PVPLock = false;
    }
    void OnDestroy()
    {
        Messenger<int>.RemoveListener("ChangeEmailRedPoint", ChangeEmailRedPoint);
        Messenger.RemoveListener("UpdateSummonerInformation", SetLock);
    }
    public void ChangeEmailRedPoint(int EmailNumber)
    {
        // Any positive mail count shows the dot; zero or a negative count hides it.
        if (EmailNumber > 0)
        {
            Context.EmailRedPoint = true;
        }
        else
        {
            Context.EmailRedPoint = false;
        }
    }

    public void OnClickTest()
    {
        // Only writes a log line.
        Debuger.Log("OnClickTest");
    }

}
