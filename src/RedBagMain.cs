/*
 * Defines the bindable state for the red bag screens. RedBagManageContext drives the manage page,
 * and RedBagKingInfor, GrabRedBagInfor and RbRankInfor are its list entries. Code outside this
 * class fills its collections and flags; its own methods only react to clicks and presses. The
 * send buttons check the diamond or gold balance and either open the send page or show a
 * two-button alert. The page buttons move the CurrentPage kept on MainPageMgr's red bag page
 * context and request that page. The press handlers split a localized notice into a title and a
 * body for a tip.
 */
using EZData;
using System;
using System.Collections.Generic;
public class RedBagManageContext : Context
{
    /// <summary>
    /// Each collection here is built with the same false argument and is exposed read-only through
    /// a getter, so the binding always sees the same instance.
    /// </summary>
    readonly Collection<FunctionTag> _privateMTags = new Collection<FunctionTag>(false);
    readonly Collection<FunctionTag> _privateMyRBTags = new Collection<FunctionTag>(false);
    readonly Collection<FunctionTag> _privateRankTags = new Collection<FunctionTag>(false);
    /// <summary>
    /// These flags, through NoRankData, and IsMyRedBag, LastPageShow and NextPageShow further down,
    /// are only stored for the view; no method in this class reads or writes them.
    /// </summary>
    readonly Property<bool> _privateIsMyRankProperty = new Property<bool>();
    readonly Property<bool> _privateGrabNoMainDataProperty =new Property<bool>();
    readonly Property<bool> _privateGrabNoSecondDataProperty = new Property<bool>();
    readonly Property<bool> _privateMyGrabNoListDateProperty = new Property<bool>();
    readonly Property<bool> _privateMyGrabNoMainDataProperty = new Property<bool>();
    readonly Property<bool> _privateMyGrabNoSecondDataProperty = new Property<bool>();
    readonly Property<bool> _privateNoRankDataProperty = new Property<bool>();
    readonly Property<string> _privateCDiamousProperty = new Property<string>();
    readonly Property<string> _privateCGoldCoinProperty = new Property<string>();
    /// <summary>
    /// An int state value with no range enforced here; nothing in this class reads it.
    /// </summary>
    readonly Property<int> _privateFunctionStateProperty = new Property<int>();
    readonly Collection<RedBagKingInfor> _privateKingList = new Collection<RedBagKingInfor>(false);
    readonly Property<string> _privateActivityTimeProperty = new Property<string>();
    readonly Property<string> _privateQRBUserNameProperty = new Property<string>();
    readonly Collection<GrabRedBagInfor> _privateQHBRBList = new Collection<GrabRedBagInfor>(false);
    readonly Collection<CurrentRbInfor> _privateQHBTotalList = new Collection<CurrentRbInfor>(false);
    readonly Collection<CurrentRbInfor> _privateMySendRBList = new Collection<CurrentRbInfor>(false);
    readonly Collection<GrabRedBagInfor> _privateMySendDetail = new Collection<GrabRedBagInfor>(false);
    readonly Collection<GrabRedBagInfor> _privateMyGrabRedBagList = new Collection<GrabRedBagInfor>(false);
    readonly Collection<RbRankInfor> _privateRedBagRankData = new Collection<RbRankInfor>(false);
    readonly Property<bool> _privateIsMyRedBagProperty = new Property<bool>();
    readonly Property<bool> _privateLastPageShowProperty = new Property<bool>();
    readonly Property<bool> _privateNextPageShowProperty = new Property<bool>();
    readonly Collection<RbRankInfor> _privateRankList = new Collection<RbRankInfor>(false);

    /// <summary>
    /// Created once in the constructor and only privately settable, so other code fills its
    /// properties rather than replacing the object.
    /// </summary>
    public RbRankInfor myRank { get; private set; }
    public RedBagManageContext()
    {
        myRank = new RbRankInfor();

    }

    /// Property MTags Definition
    public Collection<FunctionTag> MTags
    {
        get { return _privateMTags; }
    }
    /// Property MyRBTags Definition
    

    public Collection<FunctionTag> MyRBTags
    {
        get { return _privateMyRBTags; }
    }
    /// Property RankTags Definition
    

    public Collection<FunctionTag> RankTags
    {
        get { return _privateRankTags; }
    }

    /// Property IsMyRank Definition

    public Property<bool> IsMyRankProperty
    {
        get { return _privateIsMyRankProperty; }
    }

    public bool IsMyRank
    {
        get { return IsMyRankProperty.GetValue(); }
        set { IsMyRankProperty.SetValue(value); }
    }


    public Property<bool> GrabNoMainDataProperty
    {
        get { return _privateGrabNoMainDataProperty; }
    }
    
    public bool GrabNoMainData
    {
        get { return GrabNoMainDataProperty.GetValue(); }
        set { GrabNoMainDataProperty.SetValue(value); }
    }
    
    public Property<bool> GrabNoSecondDataProperty
    {
        get { return _privateGrabNoSecondDataProperty; }
    }
    
    public bool GrabNoSecondData
    {
        get { return GrabNoSecondDataProperty.GetValue(); }
        set { GrabNoSecondDataProperty.SetValue(value); }
    }
    
    public Property<bool> MyGrabNoListDateProperty
    {
        get { return _privateMyGrabNoListDateProperty; }
    }
    
    public bool MyGrabNoListDate
    {
        get { return MyGrabNoListDateProperty.GetValue(); }
        set { MyGrabNoListDateProperty.SetValue(value); }
    }
    
    public Property<bool> MyGrabNoMainDataProperty
    {
        get { return _privateMyGrabNoMainDataProperty; }
    }
    
    public bool MyGrabNoMainData
    {
        get { return MyGrabNoMainDataProperty.GetValue(); }
        set { MyGrabNoMainDataProperty.SetValue(value); }
    }
    
    public Property<bool> MyGrabNoSecondDataProperty
    {
        get { return _privateMyGrabNoSecondDataProperty; }
    }
    
    public bool MyGrabNoSecondData
    {
        get { return MyGrabNoSecondDataProperty.GetValue(); }
        set { MyGrabNoSecondDataProperty.SetValue(value); }
    }

    
    public Property<bool> NoRankDataProperty
    {
        get { return _privateNoRankDataProperty; }
    }
    
    public bool NoRankData
    {
        get { return NoRankDataProperty.GetValue(); }
        set { NoRankDataProperty.SetValue(value); }
    }
    /// <summary>
    /// Passing false asks MainPageMgr to take the red bag manage page away.
    /// </summary>
    public void ClosePlane()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageRedBagManage(false);
    }

    /// <summary>
    /// Confirm action of the gold alert in SendGoldCoinRedBag; it opens the gold coin purchase
    /// page.
    /// </summary>
    void OnClickPurchaseGoldCoin()
    {
        MonoSingleton<MainPageMgr>.instance.BringPagePurchaseGoldCoin(true);
    }
    /// <summary>
    /// Reads ActivityRewardMgr.redDiam as the diamonds the user may send. int.Parse throws if that
    /// string is not an integer.
    /// </summary>
    public void SendDiamousRedBag()
    {
        int curDiamous = int.Parse(DataSingleton<ActivityRewardMgr>.instance.redDiam);

        // At 100 or more it opens the send page with type "1"; for example, 120 opens it and 80
        // shows the alert. The return leaves before the alert branch.
        if (curDiamous >= 100)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageSendRedBag(true, "1");
            return;
        }
        else
        {
            // The alert's confirm button calls OnClickVip. The cancel side gets a null action, so
            // it only closes the alert.
            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("活动期间充值钻石将额外获得等量钻石红包发放资格，您当前可发送钻石红包不足，是否充值？"), new Action(this.OnClickVip), "确定", null, "取消");
        }
        
    }

    /// <summary>
    /// Confirm action of the diamond alert; it sends the user to "PageIAP", as the recharge
    /// contexts do.
    /// </summary>
    void OnClickVip()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }

    /// <summary>
    /// Reads the gold value stored under UserKey.gold's name in UserMgr and parses it. At 50000 or
    /// more it opens the send page with type "0"; for example, 49999 shows the alert instead. The
    /// two send paths differ only in balance source, threshold, type string and confirm target.
    /// </summary>
    public void SendGoldCoinRedBag()
    {
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.gold.ToString()));
        if (gold >= 50000)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageSendRedBag(true, "0");
        }
        else
        {

            MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您的金币不足50000，是否购买金币？"), new Action(this.OnClickPurchaseGoldCoin), "确定", null, "取消");
        }
        
    }

    /// <summary>
    /// CDiamous and CGoldCoin are display strings only; the send checks above read the managers
    /// directly, not these values.
    /// </summary>
    public Property<string> CDiamousProperty
    {
        get { return _privateCDiamousProperty; }
    }

    public string CDiamous
    {
        get { return CDiamousProperty.GetValue(); }
        set { CDiamousProperty.SetValue(value); }
    }

    public Property<string> CGoldCoinProperty
    {
        get { return _privateCGoldCoinProperty; }
    }

    public string CGoldCoin
    {
        get { return CGoldCoinProperty.GetValue(); }
        set { CGoldCoinProperty.SetValue(value); }
    }
    
    public Property<int> FunctionStateProperty
    {
        get { return _privateFunctionStateProperty; }
    }

    public int FunctionState
    {
        get { return FunctionStateProperty.GetValue(); }
        set { FunctionStateProperty.SetValue(value); }
    }
    
    public Collection<RedBagKingInfor> KingList
    {
        get { return _privateKingList; }
    }
    
    public Property<string> ActivityTimeProperty
    {
        get { return _privateActivityTimeProperty; }
    }

    public string ActivityTime
    {
        get { return ActivityTimeProperty.GetValue(); }
        set { ActivityTimeProperty.SetValue(value); }
    }
    
    public Property<string> QRBUserNameProperty
    {
        get { return _privateQRBUserNameProperty; }
    }

    public string QRBUserName
    {
        get { return QRBUserNameProperty.GetValue(); }
        set { QRBUserNameProperty.SetValue(value); }
    }
    
    /// <summary>
    /// QHBRBList and MyGrabRedBagList hold GrabRedBagInfor rows. QHBTotalList and MySendRBList hold
    /// CurrentRbInfor rows.
    /// </summary>
    public Collection<GrabRedBagInfor> QHBRBList
    {
        get { return _privateQHBRBList; }
    }
    
    public Collection<CurrentRbInfor> QHBTotalList
    {
        get { return _privateQHBTotalList; }
    }
    
    public Collection<CurrentRbInfor> MySendRBList
    {
        get { return _privateMySendRBList; }
    }
    
    public Collection<GrabRedBagInfor> MySendDetail
    {
        get { return _privateMySendDetail; }
    }
    
    public Collection<GrabRedBagInfor> MyGrabRedBagList
    {
        get { return _privateMyGrabRedBagList; }
    }
    
    public Collection<RbRankInfor> RedBagRankData
    {
        get { return _privateRedBagRankData; }
    }
    
    public Property<bool> IsMyRedBagProperty
    {
        get { return _privateIsMyRedBagProperty; }
    }

    public bool IsMyRedBag
    {
        get { return IsMyRedBagProperty.GetValue(); }
        set { IsMyRedBagProperty.SetValue(value); }
    }
    
    /// <summary>
    /// Neither this flag nor NextPageShow is read or set by the paging methods below.
    /// </summary>
    public Property<bool> LastPageShowProperty
    {
        get { return _privateLastPageShowProperty; }
    }

    public bool LastPageShow
    {
        get { return LastPageShowProperty.GetValue(); }
        set { LastPageShowProperty.SetValue(value); }
    }
    
    public Property<bool> NextPageShowProperty
    {
        get { return _privateNextPageShowProperty; }
    }

    public bool NextPageShow
    {
        get { return NextPageShowProperty.GetValue(); }
        set { NextPageShowProperty.SetValue(value); }
    }
    

    
    
    /// <summary>
    /// Decrements the CurrentPage stored on MainPageMgr's pageRedBagManage context and writes it
    /// back before sending request "8928" with that index and length 4. For example, page 3 becomes
    /// 2, and index 2 is requested. The stored page changes whether or not a response ever arrives.
    /// </summary>
    public void OnClickPre()
    {
        var currentPage = MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage;
        currentPage = currentPage - 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage = currentPage;
        
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("index", currentPage);
        dic.Add("length", 4);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8928", dic, true);
    }

    /// <summary>
    /// Same as OnClickPre, but adds one to the page.
    /// </summary>
    public void OnClickNext()
    {
        var currentPage = MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage;
        currentPage = currentPage + 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage = currentPage;
        
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("index", currentPage);
        dic.Add("length", 4);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8928", dic, true);
    }

    /// <summary>
    /// Pages the sent list with request "8930", isGet 0 and length 6. The same CurrentPage counter
    /// serves all three paged lists in this class.
    /// </summary>
    public void OnClickMySendRBPre()
    {
        var currentPage = MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage;
        currentPage = currentPage - 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage = currentPage;
        
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("isGet", 0);
        dic.Add("index", currentPage);
        dic.Add("length", 6);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8930", dic, true);
    }

    /// <summary>
    /// Same as OnClickMySendRBPre, but moves forward one page.
    /// </summary>
    public void OnClickMySendRBNext()
    {
        var currentPage = MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage;
        currentPage = currentPage + 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage = currentPage;
        
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("isGet", 0);
        dic.Add("index", currentPage);
        dic.Add("length", 6);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8930", dic, true);
    }

    /// <summary>
    /// Grabbed list paging uses request "8930" like the sent list, but with isGet 1 and length 4.
    /// isGet and length are the only differences in the request.
    /// </summary>
    public void OnClickMyGrabedRBPre()
    {
        var currentPage = MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage;
        currentPage = currentPage - 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage = currentPage;
        
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("isGet", 1);
        dic.Add("index", currentPage);
        dic.Add("length", 4);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8930", dic, true);
    }

    /// <summary>
    /// Same as OnClickMyGrabedRBPre, but moves forward one page.
    /// </summary>
    public void OnClickMyGrabedRBNext()
    {
        var currentPage = MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage;
        currentPage = currentPage + 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageRedBagManage.CurrentPage = currentPage;
        
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("isGet", 1);
        dic.Add("index", currentPage);
        dic.Add("length", 4);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8930", dic, true);
    }

    /// <summary>
    /// Looks up "Diam_redbag_notice", logs it and splits it at '&amp;'. The first piece is the tip
    /// title and the second is the body, so "A&amp;B" gives title A and body B. Text with no
    /// '&amp;' makes index 1 throw IndexOutOfRangeException.
    /// </summary>
    public void DiamousPressUp()
    {
        string notice = DataSingleton<LocalizationMgr>.instance.GetValue("Diam_redbag_notice");
        Debuger.Log("Up Diam_redbag_notice=" + notice);
        string noticeTitle = notice.Split(new char[] { '&' })[0];
        string noticeBody = notice.Split(new char[] { '&' })[1];
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, noticeTitle, noticeBody, PressDirection.Top);
    }

    /// <summary>
    /// Identical to DiamousPressUp except for the log prefix and passing true as the first argument
    /// of BringPressShowTips. Up passes false, and both anchor the tip at PressDirection.Top.
    /// </summary>
    public void DiamousPressDown()
    {
        string notice = DataSingleton<LocalizationMgr>.instance.GetValue("Diam_redbag_notice");
        Debuger.Log("Down Diam_redbag_notice=" + notice);
        string noticeTitle = notice.Split(new char[] { '&' })[0];
        string noticeBody = notice.Split(new char[] { '&' })[1];
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, noticeTitle, noticeBody, PressDirection.Top);
    }

    /// <summary>
    /// Uses the same title and body split as the diamond handlers, but reads "Gold_redbag_notice".
    /// </summary>
    public void GoldCoinPressUp()
    {
        string notice = DataSingleton<LocalizationMgr>.instance.GetValue("Gold_redbag_notice");
        Debuger.Log("Up Gold_redbag_notice=" + notice);
        string noticeTitle = notice.Split(new char[] { '&' })[0];
        string noticeBody = notice.Split(new char[] { '&' })[1];
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, noticeTitle, noticeBody, PressDirection.Top);
    }

    /// <summary>
    /// The press-down counterpart of GoldCoinPressUp; it passes true and shows the same title and
    /// body.
    /// </summary>
    public void GoldCoinPressDown()
    {
        string notice = DataSingleton<LocalizationMgr>.instance.GetValue("Gold_redbag_notice");
        Debuger.Log("Down Gold_redbag_notice=" + notice);
        string noticeTitle = notice.Split(new char[] { '&' })[0];
        string noticeBody = notice.Split(new char[] { '&' })[1];
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, noticeTitle, noticeBody, PressDirection.Top);
    }

    /// <summary>
    /// RankList and RedBagRankData are separate collections, both holding RbRankInfor rows.
    /// </summary>
    public Collection<RbRankInfor> RankList
    {
        get { return _privateRankList; }
    }
}

/// <summary>
/// A bindable record of four strings with no behavior. Unlike the other entry types it derives from
/// Context, not BaseItemContext, and has no Copy override.
/// </summary>
public class RedBagKingInfor : Context
{
    readonly Property<string> _privateHeroIconProperty = new Property<string>();
    readonly Property<string> _privateHeroBgProperty = new Property<string>();
    readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    readonly Property<string> _privateUserNameProperty = new Property<string>();

    public RedBagKingInfor()
    {

    }

    /// Property HeroIcon Definition
    public Property<string> HeroIconProperty
    {
        get { return _privateHeroIconProperty; }
    }

    public string HeroIcon
    {
        get { return HeroIconProperty.GetValue(); }
        set { HeroIconProperty.SetValue(value); }
    }

    /// Property HeroBg Definition
    public Property<string> HeroBgProperty
    {
        get { return _privateHeroBgProperty; }
    }

    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }

    /// Property HeroBox Definition
    public Property<string> HeroBoxProperty
    {
        get { return _privateHeroBoxProperty; }
    }

    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    /// Property UserName Definition
    public Property<string> UserNameProperty
    {
        get { return _privateUserNameProperty; }
    }

    public string UserName
    {
        get { return UserNameProperty.GetValue(); }
        set { UserNameProperty.SetValue(value); }
    }
}

/// <summary>
/// A bindable row with user name, item number and icon. It also carries cid as a plain field, not a
/// Property, which is used only as the key for the press tip.
/// </summary>
public class GrabRedBagInfor : BaseItemContext
{
    public string cid = string.Empty;
    readonly Property<string> _privateUserNameProperty = new Property<string>();
    readonly Property<string> _privateItemNumberProperty = new Property<string>();
    readonly Property<string> _privateItemIconProperty = new Property<string>();

    public GrabRedBagInfor()
    { 

    }

    /// Property UserName Definition
    public Property<string> UserNameProperty
    {
        get { return _privateUserNameProperty; }
    }

    public string UserName
    {
        get { return UserNameProperty.GetValue(); }
        set { UserNameProperty.SetValue(value); }
    }

    /// Property ItemNumber Definition
    public Property<string> ItemNumberProperty
    {
        get { return _privateItemNumberProperty; }
    }

    public string ItemNumber
    {
        get { return ItemNumberProperty.GetValue(); }
        set { ItemNumberProperty.SetValue(value); }
    }

    /// Property ItemIcon Definition
    public Property<string> ItemIconProperty
    {
        get { return _privateItemIconProperty; }
    }

    public string ItemIcon
    {
        get { return ItemIconProperty.GetValue(); }
        set { ItemIconProperty.SetValue(value); }
    }
    
    /// <summary>
    /// Release hides the tip with empty text. Press shows a Custom-type tip keyed by cid, passed as
    /// it stands.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void RewardOnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// The cast throws InvalidCastException for any other BaseUnitContext. It copies the three
    /// bindable values and cid, and the base copy runs last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var data = (GrabRedBagInfor) source;
        UserName = data.UserName;
        cid = data.cid;
        ItemNumber = data.ItemNumber;
        ItemIcon = data.ItemIcon;
        base.Copy(source);
    }
}

/// <summary>
/// A ranking row with hero art, rank, reward item and user name strings plus a nested RewardList.
/// RedBagManageContext keeps one as myRank and lists of them in RedBagRankData and RankList.
/// </summary>
public class RbRankInfor : BaseItemContext
{
    readonly Property<string> _privateHeroBoxProperty =new Property<string>();
    readonly Property<string> _privateHeroIconProperty =new Property<string>();
    readonly Property<string> _privateHeroBgProperty =new Property<string>();
    readonly Property<string> _privateRankIconProperty =new Property<string>();
    readonly Property<string> _privateRankNumberProperty =new Property<string>();
    readonly Property<string> _privateItemIconProperty =new Property<string>();
    readonly Property<string> _privateItemNameProperty =new Property<string>();
    readonly Property<string> _privateItemNumberProperty =new Property<string>();
    readonly Property<string> _privateUserNameProperty =new Property<string>();
    /// <summary>
    /// Readonly, so Copy fills this collection rather than replacing it.
    /// </summary>
    readonly Collection<BaseItemContext> _privateRewardList = new Collection<BaseItemContext>(false);

    public RbRankInfor()
    {

    }

    /// Property HeroBox Definition
    public Property<string> HeroBoxProperty
    {
        get { return _privateHeroBoxProperty; }
    }

    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    /// Property HeroIcon Definition
    public Property<string> HeroIconProperty
    {
        get { return _privateHeroIconProperty; }
    }

    public string HeroIcon
    {
        get { return HeroIconProperty.GetValue(); }
        set { HeroIconProperty.SetValue(value); }
    }

    /// Property HeroBg Definition
    public Property<string> HeroBgProperty
    {
        get { return _privateHeroBgProperty; }
    }

    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }

    /// Property RankIcon Definition
    public Property<string> RankIconProperty
    {
        get { return _privateRankIconProperty; }
    }

    public string RankIcon
    {
        get { return RankIconProperty.GetValue(); }
        set { RankIconProperty.SetValue(value); }
    }

    /// Property RankNumber Definition
    public Property<string> RankNumberProperty
    {
        get { return _privateRankNumberProperty; }
    }

    public string RankNumber
    {
        get { return RankNumberProperty.GetValue(); }
        set { RankNumberProperty.SetValue(value); }
    }

    /// Property ItemIcon Definition
    public Property<string> ItemIconProperty
    {
        get { return _privateItemIconProperty; }
    }

    public string ItemIcon
    {
        get { return ItemIconProperty.GetValue(); }
        set { ItemIconProperty.SetValue(value); }
    }

    /// Property ItemName Definition
    public Property<string> ItemNameProperty
    {
        get { return _privateItemNameProperty; }
    }

    public string ItemName
    {
        get { return ItemNameProperty.GetValue(); }
        set { ItemNameProperty.SetValue(value); }
    }

    /// Property ItemNumber Definition
    public Property<string> ItemNumberProperty
    {
        get { return _privateItemNumberProperty; }
    }

    public string ItemNumber
    {
        get { return ItemNumberProperty.GetValue(); }
        set { ItemNumberProperty.SetValue(value); }
    }

    /// Property UserName Definition
    public Property<string> UserNameProperty
    {
        get { return _privateUserNameProperty; }
    }

    public string UserName
    {
        get { return UserNameProperty.GetValue(); }
        set { UserNameProperty.SetValue(value); }
    }

    /// Property RewardList Definition

    public Collection<BaseItemContext> RewardList
    {
        get { return _privateRewardList; }
    }

    /// <summary>
    /// Copies each string value one at a time, and the reward list through Tools.CopyContextList,
    /// so this row keeps its own RewardList instance. The cast throws for a source that is not an
    /// RbRankInfor. The base copy runs after all fields are set.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var data=(RbRankInfor) source;
        HeroBox = data.HeroBox;
        HeroIcon = data.HeroIcon;
        HeroBg = data.HeroBg;
        RankIcon = data.RankIcon;
        RankNumber = data.RankNumber;
        ItemIcon = data.ItemIcon;
        ItemName = data.ItemName;
        ItemNumber = data.ItemNumber;
        UserName = data.UserName;
        Tools.CopyContextList(data.RewardList, RewardList);
        base.Copy(source);
    }
}
