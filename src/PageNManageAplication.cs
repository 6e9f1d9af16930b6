/*
 * Lists guild members whose job is "0" and reacts to accept or refuse results. OnAwake creates an
 * NManageAplicationContext, binds it to itemData and subscribes to Messenger events, which
 * OnDestroy removes. Each refresh builds NOuterMemberContext rows from Tools.GetMemberList, copies
 * them into OuterMemberList through a coroutine, trims leftover rows and updates IsEmpty. A
 * refresh runs on OnPreBringIn and on the RefreshManageMember and AgreeOrRefuseMember events.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageNManageAplication : ChildTweenPage
{
    private NManageAplicationContext nManageAplicationContext;
    public UIScrollView usv1;
    public UIScrollView usv2;

    //------------------------------------------------------------------------
    override public void OnAwake()
    {
        base.OnAwake();
        nManageAplicationContext = new NManageAplicationContext();
        itemData.SetContext(nManageAplicationContext);
        // PageNManageMember also listens for RefreshManageMember, so one broadcast reloads both
        // lists.
        Messenger.AddListener("RefreshManageMember", RefreshManageMember);
        Messenger<string>.AddListener("AgreeOrRefuseMember", AgreeOrRefuseMember);
    }
    //------------------------------------------------------------------------
    private void OnDestroy()
    {
        // Must remove exactly the handlers added in OnAwake; a handler left registered would still
        // be called for this page after it is destroyed.
        Messenger.RemoveListener("RefreshManageMember", RefreshManageMember);
        Messenger<string>.RemoveListener("AgreeOrRefuseMember", AgreeOrRefuseMember);
    }

    //------------------------------------------------------------------------
    void CloseMemberPlane()
    {

        MonoSingleton<MainPageMgr>.instance.BringPageManageMember(false);
        Messenger.Broadcast("RefreshGuildHall");
    }

    //------------------------------------------------------------------------
    void AgreeOrRefuseMember(string Re)
    {
        // Re "1" shows the agree tip and "2" the refuse tip, and both then reload the list. Any
        // other value does nothing.
        if (Re == "1")
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("AgreeJoinGuild")); 
            
            RefreshManageMember();

        }
        if (Re == "2")
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("RefuseJoinGuild"));
          
            RefreshManageMember();
        }
    }

    //------------------------------------------------------------------------
    void RefreshManageMember()
    {
        RefreshMemberList();
    }

    //------------------------------------------------------------------------
    void RefreshMemberList()
    {
        // The scroll views are optional inspector references, so each is reset only when assigned.
        if (usv1 != null)
        {
            usv1.ResetPosition();
        }
        if (usv2 != null)
        {
            usv2.ResetPosition();
        }

        string Guildid = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
        int selfJob = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
        Dictionary<string, Dictionary<string, string>> IdDataDic = DataSingleton<GuildMemberMgr>.instance.IdDataDic;
        List<object> MemberList = Tools.GetMemberList();
        List<NOuterMemberContext> tmpOuterMemberList = new List<NOuterMemberContext>();
        for (int i = 0; i < MemberList.Count; i++)
        {


            Dictionary<string, string> Dics = MemberList[i] as Dictionary<string, string>;

            // Only entries whose job string is exactly "0" go here. PageNManageMember takes the
            // rest, parsing job as an int.
            if (Dics[GuildMemberKey.job.ToString()] == "0")
            {
                NOuterMemberContext iOuter = new NOuterMemberContext();
                iOuter.OMName = Dics[GuildMemberKey.nickname.ToString()];
                //...icon什么的
                string imageid = Dics[GuildMemberKey.head.ToString()];
                iOuter.OMIcone = DataSingleton<UserMgr>.instance.GetHeroIconInfo(imageid, HeroIconInfor.HeroIcon);
                iOuter.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(imageid, HeroIconInfor.HeroBg);
                iOuter.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(imageid, HeroIconInfor.HeroBox);
                iOuter.OMContribution = Dics[GuildMemberKey.contribution.ToString()];
                iOuter.OMLastTime = Dics[GuildMemberKey.logintime.ToString()];
                iOuter.OMGuildID = Dics[GuildMemberKey.uid.ToString()];
                // Summoner level is derived from exp through ExpMgr, and int.Parse throws if exp
                // is not numeric.
                iOuter.OMSummonerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(Dics[GuildMemberKey.exp.ToString()])).ToString();
                // Single digits are padded to two: VIP level 3 gives "vip03" and 12 gives "vip12".
                // A recharge of 0 or less skips the lookup and gives "VIPNo".
                if (int.Parse(Dics[GuildMemberKey.recharge.ToString()]) > 0)
                {
                    int vipLevel =
                                DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(int.Parse(Dics[GuildMemberKey.recharge.ToString()]));
                    iOuter.OMVipLevel = vipLevel <= 9 ? "vip0" + vipLevel : "vip" + vipLevel;
                }
                else
                {
                    iOuter.OMVipLevel = "VIPNo";
                }
                tmpOuterMemberList.Add(iOuter);
            }
        }
        // The fresh rows are copied into the bound collection through a coroutine with delay 0
        // instead of replacing it, and any surplus rows are trimmed below.
        StartCoroutine(Tools.DelayCopyContextList<NOuterMemberContext>(tmpOuterMemberList, nManageAplicationContext.OuterMemberList, 0));
        int count = tmpOuterMemberList.Count;
        // Removes from the last index down to count. For example, 5 shown and 3 new removes index
        // 4 and then 3, so earlier indices stay valid during removal.
        if (nManageAplicationContext.OuterMemberList.Count > count)
        { int currentCount = nManageAplicationContext.OuterMemberList.Count; int Leftcount = currentCount - count; for (int i = currentCount - 1; i > count-1; i--) { nManageAplicationContext.OuterMemberList.Remove(nManageAplicationContext.OuterMemberList.GetItem(i)); } }

        // IsEmpty follows the bound collection's count after trimming, not tmpOuterMemberList.
        if (nManageAplicationContext.OuterMemberList !=null && nManageAplicationContext.OuterMemberList.Count > 0)
        {
            nManageAplicationContext.IsEmpty = false;
        }
        else
        {
            nManageAplicationContext.IsEmpty = true;
        }
    }

    //------------------------------------------------------------------------
	override public void OnStart()
    {
        base.OnStart();

    }

    //------------------------------------------------------------------------
    override public void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Rebuilds the list each time the page is brought in, so it shows the latest guild member
        // data.
        RefreshMemberList();

    }

    void Update()
    {
    }
}
