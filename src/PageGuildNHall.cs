/*
 * Drives the guild hall page: it creates a GuildNHallContext, binds it as the page's data context,
 * and fills it from the guild, member, user and guild-type managers in BindGuildInfor. The fill
 * runs before each bring-in and again when the RefreshGuildHall or CorrectGuildInformationH
 * messages fire. The icon picker's choice arrives through the CorrectGuildIcon message. OnDestroy
 * removes, with matching signatures, each listener that OnAwake adds, so a destroyed page no
 * longer reacts.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGuildNHall : ChildTweenPage
{
    public BoxCollider bc;
    private GuildNHallContext guildNHallContext;
    float TempHeartTime;
    public PageGuildNHall()
        : base()
    {

    }
    public override void OnAwake()
    {
        guildNHallContext = new GuildNHallContext();
        itemData.SetContext(guildNHallContext);
        // This listener gets the chosen icon and a type; only type 2, which the hall context
        // passes when it opens the picker, is handled.
        Messenger<string,int>.AddListener("CorrectGuildIcon", CorrectGuildIcon);
        Messenger.AddListener("CorrectGuildInformationH", CorrectGuildInformation);
        Messenger.AddListener("RefreshGuildHall", BindGuildInfor);
    }
    private void OnDestroy()
    {
        Messenger<string,int>.RemoveListener("CorrectGuildIcon", CorrectGuildIcon);
        Messenger.RemoveListener("CorrectGuildInformationH", CorrectGuildInformation);
        Messenger.RemoveListener("RefreshGuildHall", BindGuildInfor);
    }
    void CorrectGuildInformation()
    {
        // The success tip is shown only while the page is visible, but the data is rebound either
        // way, so a hidden page is up to date when it is next shown.
        if (this.gameObject.activeInHierarchy)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你修改战队成功"));
            BindGuildInfor();
        }
        else
        {
            BindGuildInfor();
        }
    }
    void CorrectGuildIcon(string GuildIcon,int Type)
    {
        if(Type==2)
        {
            // The icon is set on the context before the request goes out, so the view shows the
            // new icon without waiting for a reply.
            guildNHallContext.GuildIcon = GuildIcon;
            Dictionary<string, object> _DicCorrectGuildIcon = new Dictionary<string, object>();
            _DicCorrectGuildIcon.Add("icon", GuildIcon);
            _DicCorrectGuildIcon.Add("type", "1");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7205", _DicCorrectGuildIcon, true);
        }
    }

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Sends a heartbeat and then refills the context before the page appears.
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
        BindGuildInfor();
    }
   
    void BindGuildInfor()
    {
        guildNHallContext.GName = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.name);
        guildNHallContext.GuildID = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
        guildNHallContext.GuildIcon = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.icon);
        // The guild contribution drives the level, member cap, storage cap and daily limit through
        // TypeGuildMgr. int.Parse throws if the stored value is not an integer string, and then
        // the fields after this line are not set.
        int guildContribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
        guildNHallContext.GuildLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(guildContribution).ToString();
        // Shown as current/max: for example, 12 members and a cap of 30 give "12/30".
        guildNHallContext.GMemberNumber = DataSingleton<GuildMemberMgr>.instance.GetMemberNumber() + "/" + DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(guildContribution, TypeGuildKey.maxmember);
        guildNHallContext.GuildMaterial = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material);
        int myPost = DataSingleton<GuildMemberMgr>.instance.GetPost();
        guildNHallContext.GuildPost = Tools.GetGuildPostByPostType(myPost);
        guildNHallContext.PersonContribution = DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.contribution);
        guildNHallContext.GuildGoldCoin = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildCoin.ToString());
        guildNHallContext.GuildVows = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.manifesto);
        guildNHallContext.GuildPresident = DataSingleton<GuildMemberMgr>.instance.GetGuildPresidentName();
        string guildMaterialMax = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(guildContribution, TypeGuildKey.maxnum);
        string guildMaterialDaily = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(guildContribution, TypeGuildKey.everyday);
        string guildMaterialDailyComplete = DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.dailyMaterial);
        // Placeholders: {0} is the storage cap, {1} the daily limit, {2} today's contribution and
        // {3} the daily limit again, so the last line reads like 5/20.
        string materialInformation = DataSingleton<LocalizationMgr>.instance.GetValue("战队成员每消耗6点体力，战队获得1点战队物资增援。\n战队物资可以用来提升战队上限，并召唤战队BOSS！\n战队物资储存上限：[03bce8]{0}[-]点，每个成员每日最多贡献[03bce8]{1}[-]点~\n你今日贡献的战队物资：[03bce8]{2}/{3}[-]", guildMaterialMax, guildMaterialDaily, guildMaterialDailyComplete, guildMaterialDaily);
        guildNHallContext.MaterialInfor = materialInformation;
        // Post value 1 disables the optional collider bc and sets ControllerVows to false; any
        // other post enables both. The collider is skipped when it is unassigned.
        if (myPost == 1)
        {
            if (bc != null)
            {
                bc.enabled = false;
            }
            guildNHallContext.ControllerVows = false;
        }
        else
        {
            if (bc != null)
            {
                bc.enabled = true;
            }
            guildNHallContext.ControllerVows = true;
        }
        // Post value 3 marks the player as manager and gets the dissolve label, and every other
        // post gets the quit label. This matches the branch in GuildNHallContext.DissolutionGuild.
        if (myPost == 3)
        {
            guildNHallContext.IsManager = true;
        }
        else
        {
            guildNHallContext.IsManager = false;
        }
        if (myPost == 3)
        {
            guildNHallContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("解散战队");
        }
        else
        {
            guildNHallContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("退出战队");
        }
    }
 
	
	void Update()
    {
	    
	}
}
