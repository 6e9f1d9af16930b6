/*
 * Lists guild members whose job is not zero and sets each row's action buttons according to the
 * viewer's own job. OnAwake creates the NManageMemberContext, binds it and subscribes to refresh,
 * post-change, expulsion and downgrade events, which OnDestroy removes. RefreshMemberList builds
 * one NInnerMemberContext per member, trims surplus rows from InnerMemberList, then copies the new
 * rows in through a coroutine. The event handlers show an alert and either refresh the list or
 * close the page when it is dismissed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageNManageMember : ChildTweenPage
{
    private NManageMemberContext nManageMemberContext;
    public UIScrollView usv1;
    public UIScrollView usv2;

    //------------------------------------------------------------------------
    override public void OnAwake()
    {
        base.OnAwake();
        nManageMemberContext = new NManageMemberContext();
        itemData.SetContext(nManageMemberContext);
        Messenger.AddListener("RefreshManageMember", RefreshManageMember);
        Messenger.AddListener("ExChangeGuildPost", ExChangeGuildPost);
        Messenger.AddListener("ExpulsionGuild", ExpulsionGuild);
        Messenger.AddListener("DowngradeStaff", DowngradeStaff);

    }
    //------------------------------------------------------------------------
    private void OnDestroy()
    {
        Messenger.RemoveListener("RefreshManageMember", RefreshManageMember);
        Messenger.RemoveListener("ExChangeGuildPost", ExChangeGuildPost);
        Messenger.RemoveListener("ExpulsionGuild", ExpulsionGuild);
        Messenger.RemoveListener("DowngradeStaff", DowngradeStaff);
    }
    void DowngradeStaff()
    {
        // Dismissing this alert calls CloseMemberPlane, so the page closes instead of refreshing.
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
            DataSingleton<LocalizationMgr>.instance.GetValue("你已经降级为普通成员"), CloseMemberPlane);
    }
    void CloseMemberPlane()
    {

        MonoSingleton<MainPageMgr>.instance.BringPageManageMember(false);
        Messenger.Broadcast("RefreshGuildHall");
    }
    //------------------------------------------------------------------------
    void ExChangeGuildPost()
    {
        // The list reloads only when the alert's callback runs, not when the event arrives.
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
            DataSingleton<LocalizationMgr>.instance.GetValue("此玩家的职务已经修改") , RefreshMemberList);

    }
    //------------------------------------------------------------------------
    public void ExpulsionGuild()
    {

        // The guild hall refresh is broadcast at once, while this list waits for the alert
        // callback.
        Messenger.Broadcast("RefreshGuildHall");
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"),
           DataSingleton<LocalizationMgr>.instance.GetValue("此玩家已经被踢出战队"), RefreshMemberList);


    }
    void RefreshManageMember()
    {
        RefreshMemberList();
    }

    //------------------------------------------------------------------------
    void RefreshMemberList()
    {
        if (usv1 != null)
        {
            usv1.ResetPosition();
        }
        if (usv2 != null)
        {
            usv2.ResetPosition();
        }

        string Guildid = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
        // The viewer's own job, parsed with int.Parse; it decides which buttons each row shows
        // below.
        int selfJob = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.job));
        Dictionary<string, Dictionary<string, string>> IdDataDic = DataSingleton<GuildMemberMgr>.instance.IdDataDic;
        // Each entry must be a Dictionary<string,string> holding every GuildMemberKey read below;
        // a missing key makes the indexer throw KeyNotFoundException.
        List<object> MemberList = Tools.GetMemberList();
        List<NInnerMemberContext> tmpInnerMemberList = new List<NInnerMemberContext>();
        for (int i = 0; i < MemberList.Count; i++)
        {


                Dictionary<string, string> Dics = MemberList[i] as Dictionary<string, string>;

                // Skips job 0 entries, which PageNManageAplication lists instead. int.Parse throws
                // if job is not numeric.
                if (int.Parse(Dics[GuildMemberKey.job.ToString()]) != 0)
                {
                    NInnerMemberContext iInner = new NInnerMemberContext();
                    string imageid = Dics[GuildMemberKey.head.ToString()];
                    iInner.IMIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(imageid, HeroIconInfor.HeroIcon);
                    iInner.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(imageid, HeroIconInfor.HeroBg);
                    iInner.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(imageid, HeroIconInfor.HeroBox);
                    iInner.IMName = Dics[GuildMemberKey.nickname.ToString()];
                    iInner.IMSummonerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(Dics[GuildMemberKey.exp.ToString()])).ToString();
                    iInner.IMContribution = Dics[GuildMemberKey.contribution.ToString()];
                    UnityEngine.Debug.Log(" DicS[GuildMemberKey.contribution.ToString()]=" + Dics[GuildMemberKey.contribution.ToString()]);
                    // Same VIP formatting as the application page: level 7 gives "vip07", 10 gives
                    // "vip10", and no recharge gives "VIPNo".
                    if (int.Parse(Dics[GuildMemberKey.recharge.ToString()]) > 0)
                    {
                        int vipLevel =
                                    DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(int.Parse(Dics[GuildMemberKey.recharge.ToString()]));
                        iInner.IMVipLevel = vipLevel <= 9 ? "vip0" + vipLevel : "vip" + vipLevel;
                    }
                    else
                    {
                        iInner.IMVipLevel = "VIPNo";
                    }
                    // GuildMemberKey.title + string.Empty yields the enum name, the same key
                    // ToString() would give. Title "0" means no title: title is cleared and
                    // TitleColor is left as it was.
                    string TitleId = Dics[GuildMemberKey.title +string.Empty].ToString();
                    if (TitleId != "0")
                    {
                        iInner.title = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(TitleId, TitleKey.name);
                        iInner.TitleColor = Tools.GetTitleColorListByTitleId(TitleId);
                    }
                    else { iInner.title = string.Empty; }
                    int mJob = int.Parse(Dics[GuildMemberKey.job.ToString()]);
                    iInner.IMLastTime = Dics[GuildMemberKey.logintime.ToString()];
                    // IMGuildID stays empty on the viewer's own row, so that row's request methods
                    // send nothing.
                    if (Dics[GuildMemberKey.uid.ToString()] != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {
                        iInner.IMGuildID = Dics[GuildMemberKey.uid.ToString()];
                    }
                    // Captain rows never show buttons, whoever views them.
                    if (mJob == (int)GuildMemberJobType.captain)
                    {
                        iInner.IshowBtn = false;
                        iInner.IshowBtnDow = false;
                        iInner.PostIcon = "icon_gh01";
                        iInner.PostText = string.Empty;
                    }

                    // On vice rows, a captain viewer gets both buttons, labeled from the 转为队长 and
                    // 解除职务 keys. A vice or any other viewer gets none.
                    if (mJob == (int)GuildMemberJobType.vice)
                    {
                        iInner.PostIcon = "icon_gh02";
                        iInner.PostText = string.Empty;


                        if (selfJob == (int)GuildMemberJobType.vice)//用自己的担当来判断
                        {
                            iInner.IshowBtn = false;
                            iInner.IshowBtnDow = false;

                        }
                        else if (selfJob == (int)GuildMemberJobType.captain)
                        {
                            iInner.IshowBtn = true;
                            iInner.IshowBtnDow = true;
                            iInner.PromoteName = DataSingleton<LocalizationMgr>.instance.GetValue("转为队长");
                            iInner.RelieveName = DataSingleton<LocalizationMgr>.instance.GetValue("解除职务");
                        }
                        else
                        {
                            iInner.IshowBtn = false;
                            iInner.IshowBtnDow = false;
                        }
                    }
                    // On member rows, a captain viewer gets both buttons and a vice viewer only
                    // the down button, labeled as a kick. Anyone else gets none. PostText comes
                    // from the 会员 key.
                    if (mJob == (int)GuildMemberJobType.member)
                    {
                        iInner.PostText = DataSingleton<LocalizationMgr>.instance.GetValue("会员");


                        if (selfJob == (int)GuildMemberJobType.captain)
                        {
                            iInner.IshowBtn = true;
                            iInner.IshowBtnDow = true;
                            iInner.PromoteName = DataSingleton<LocalizationMgr>.instance.GetValue("提高职位");
                            iInner.RelieveName = DataSingleton<LocalizationMgr>.instance.GetValue("踢出战队");
                            iInner.PostIcon = "AAAAA";
                        }
                        else if (selfJob == (int)GuildMemberJobType.vice)
                        {
                            iInner.IshowBtn = false;
                            iInner.IshowBtnDow = true;
                            iInner.RelieveName = DataSingleton<LocalizationMgr>.instance.GetValue("踢出战队");
                            iInner.PostIcon = "AAAAA";
                        }
                        else
                        {
                            iInner.IshowBtn = false;
                            iInner.IshowBtnDow = false;
                            iInner.PostIcon = "AAAAA";
                        }
                    }

                    // A job other than captain, vice or member matches no branch above and keeps
                    // the context's default button and post values.
                    tmpInnerMemberList.Add(iInner);
                }
            

        }
            int count = tmpInnerMemberList.Count;
            // Here the surplus rows are trimmed before the copy coroutine starts. Removal runs
            // from the end: 6 rows and 4 new removes index 5 and then 4.
            if (nManageMemberContext.InnerMemberList.Count > count)
            { int currentCount = nManageMemberContext.InnerMemberList.Count; int Leftcount = currentCount - count; for (int i = currentCount - 1; i > count-1; i--) { nManageMemberContext.InnerMemberList.Remove(nManageMemberContext.InnerMemberList.GetItem(i)); } }

            // Copies the new rows into InnerMemberList through a coroutine with delay 0.
            StartCoroutine(Tools.DelayCopyContextList<NInnerMemberContext>(tmpInnerMemberList, nManageMemberContext.InnerMemberList,0));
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
        // Reloads on every bring-in, so the buttons match the viewer's current job.
        RefreshMemberList();

    }

    void Update()
    {
    }
}
