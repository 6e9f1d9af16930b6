/*
 * Runs the guild hall page. On wake it takes the shared GuildHallContext, registers itself with
 * MainPageMgr and listens for the RefreshGuildHall and CorrectGuildInformation messages, removing
 * both listeners on destroy. Each bring-in, each RefreshGuildHall message and the confirm of the
 * change alert rebuild the whole context from the guild, member, experience and VIP managers. Back
 * hides this page through MainPageMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGuildHall : TweenPage
{
    GuildHallContext guildHallContext;
    /// <summary>
    /// Enabled only while the player holds post 2 or 3, following IsManage on each refresh.
    /// </summary>
    public BoxCollider bc;

    /// <summary>
    /// Optional. When assigned, its scroll position is reset after the member list is rebuilt.
    /// </summary>
    public UIScrollView usv;

    protected override void Awake ()
    {
        base.Awake ();
        guildHallContext = MainPageMgr.instance.Context.guildHallContext;
        MainPageMgr.instance.Context.pageGuildHall = this;
        Messenger.AddListener ("RefreshGuildHall", RefreshGuildHall);
        Messenger.AddListener ("CorrectGuildInformation", CorrectGuildInformation);
    }

    void OnDestroy ()
    {
        Messenger.RemoveListener ("RefreshGuildHall", RefreshGuildHall);
        Messenger.RemoveListener ("CorrectGuildInformation", CorrectGuildInformation);
    }

    void CorrectGuildInformation ()
    {
        // Passes RefreshGuildHall as the alert callback, so the hall reloads its data once the
        // alert is confirmed.
        CommonPageMgr.instance.BringAlertPage (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue ("修改战队信息完成。"), RefreshGuildHall, "确定", true);
    }


    protected override void OnPreBringIn ()
    {
        // 父方法把页面显示好
        base.OnPreBringIn ();
        RefreshGuildHall ();
    }

    public override void OnClickBack ()
    {
        base.OnClickBack ();
        MainPageMgr.instance.BringPageGuildHall (false);
    }

    private void RefreshGuildHall ()
    {
        // The guild level is derived from contribution, which must parse as an int.
        int iContribution = int.Parse (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.contribution));
        guildHallContext.Glevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution (iContribution).ToString ();
        guildHallContext.GContribution = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.contribution);
        string strManifesto = string.Empty;
        strManifesto = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.manifesto);
        // Manifestos of 18 characters or more are cut to the first 18 plus "...", so 25 characters
        // become 21. An empty manifesto gets default localized text.
        if (strManifesto.Length >= 18) {
            strManifesto = strManifesto.Substring (0, 18) + "...";
        }
        if (string.IsNullOrEmpty (strManifesto)) {
            strManifesto = DataSingleton<LocalizationMgr>.instance.GetValue ("      让我们一起往前冲冲冲冲....");
        }

        guildHallContext.GVows = strManifesto;
        guildHallContext.Gname = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.name);
        guildHallContext.GMaterial = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.material);
                int tPost = DataSingleton<GuildMemberMgr>.instance.GetPost ();
                if (tPost == 2 || tPost == 3)
                {
                        guildHallContext.IsManage = true;
                }
                else
                {
                        guildHallContext.IsManage = false;
                }
        bc.enabled = guildHallContext.IsManage;
        Dictionary<string, Dictionary<string, string>> tMemberList = DataSingleton<GuildMemberMgr>.instance.IdDataDic;
        // Cleared first so that each refresh replaces the rows instead of appending to them.
        guildHallContext.StuffList.Clear ();
        List<System.Object> tList = Tools.GetMemberList ();
        guildHallContext.StuffNumber = tList.Count.ToString ();
        for (int i = 0; i < tList.Count; i++) {
            Dictionary<string, string> tDic = tList [i] as Dictionary<string, string>;
            GStaffListContext tContext = new GStaffListContext ();
            tContext.GSName = tDic [GuildMemberKey.nickname.ToString ()];
            tContext.GSIcon = tDic [GuildMemberKey.head.ToString ()];
            // The level is derived from the member's experience and the VIP level from recharge;
            // both fields must parse as ints.
            tContext.GSLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp (int.Parse (tDic [GuildMemberKey.exp.ToString ()]), ExpKey.userExp).ToString ();
            int iJob = int.Parse (tDic [GuildMemberKey.job.ToString ()].ToString ());
            // Jobs 3 and 2 get their own sprite names; every other job gets the shared one.
            if (iJob == 3) {
                tContext.GSPost = "icon_gh01";
            } else if (iJob == 2) {
                tContext.GSPost = "icon_gh02";
            } else {
                tContext.GSPost = "AAAAAA";
            }
            
            tContext.GSVIPLevel = DataSingleton<VipMgr>.instance.GetVipLevelByRecharge (int.Parse (tDic [GuildMemberKey.recharge.ToString ()])).ToString ();
            tContext.GSContribution = tDic [GuildMemberKey.contribution.ToString ()];
			guildHallContext.StuffList.Add (tContext);
        }
        
        // The item name and description both come from data id 15.
        guildHallContext.EquipName = Tools.GetNameByDataId ("15");
        guildHallContext.EquipDescript = Tools.GetDesByDataId ("15");
        if (usv != null) {
            usv.ResetPosition ();
        }
        
			
    }
}
