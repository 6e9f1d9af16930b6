/*
 * Drives the guild settings page: it creates a GuildNInformationContext, binds it, and refills it
 * from stored guild data in GetGuildInformation. The refill runs before each bring-in and whenever
 * CorrectGuildInformation or RefreshGuildHall fires. Besides the display strings, the refill
 * reseeds the context's integer condition and level from the stored values, so each refill
 * discards step edits that were never confirmed.
 */
using UnityEngine;
public class PageGuildNInformation : ChildTweenPage
{
    public UIScrollView sv;
    private GuildNInformationContext guildNInformationContext;
    
 public  PageGuildNInformation()
        : base()
    {

    }
    public  override void OnAwake()
    {
        base.OnAwake();
        guildNInformationContext = new GuildNInformationContext();
        itemData.SetContext(guildNInformationContext);
        // This message name has no trailing H, so it is separate from the one the hall page
        // listens to.
        Messenger.AddListener("CorrectGuildInformation", CorrectGuildInformation);
        Messenger.AddListener("RefreshGuildHall", RefreshGuildHall);
    }
    public  override void OnStart()
    {
        base.OnStart();
    }
    public  override void OnPreBringIn()
    {
        base.OnPreBringIn();
        GetGuildInformation();
    }
    private void OnDestroy()
    {
        Messenger.RemoveListener("CorrectGuildInformation", CorrectGuildInformation);
        Messenger.RemoveListener("RefreshGuildHall", RefreshGuildHall);
    }
    void CorrectGuildInformation()
    {
        if (this.gameObject.activeInHierarchy)
        {
            // On a visible page the refill is passed as the alert callback, so it waits for the
            // player to confirm; a hidden page refills at once.
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你修改战队成功"),GetGuildInformation, "确定", true, string.Empty);
        }
        else
        {
            GetGuildInformation();
        }
    }
    void RefreshGuildHall()
    {
        GetGuildInformation();
    }
    void GetGuildInformation()
    {
        if (sv != null)
        {
            sv.ResetPosition();
        }
        guildNInformationContext.GName = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.name);
        guildNInformationContext.GuildID = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id);
        guildNInformationContext.GIcon = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.icon);
        // int.Parse throws if the stored contribution is not an integer string, and then the
        // context keeps the values it had.
        int guildContribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
        guildNInformationContext.GLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(guildContribution).ToString();
        guildNInformationContext.GContribution = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution);
        string guildMaterialMax = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(guildContribution, TypeGuildKey.maxnum);
        string guildMaterialDaily = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(guildContribution, TypeGuildKey.everyday);
        int myPost = DataSingleton<GuildMemberMgr>.instance.GetPost();
        if (myPost == 3)
        {
            guildNInformationContext.IsMamage = true;
        }
        else
        {
            guildNInformationContext.IsMamage = false;
        }
        string guildMaterialDailyComplete = DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.dailyMaterial);

        string materialInformation = DataSingleton<LocalizationMgr>.instance.GetValue("战队成员每消耗6点体力，战队获得1点战队物资增援。\n战队物资可以用来提升战队上限，并召唤战队BOSS！\n战队物资储存上限：[03bce8]{0}[-]点，每个成员每日最多贡献[03bce8]{1}[-]点~\n你今日贡献的战队物资：[03bce8]{2}/{3}[-]", guildMaterialMax, guildMaterialDaily, guildMaterialDailyComplete, guildMaterialDaily);
        guildNInformationContext.MaterialInfor = materialInformation;
        int currentValue = 0;
        int maxValue = 0;
        // The progress values come back through out parameters; SlideValue is their ratio in
        // floating point, so for example 30 of 120 gives 0.25 and the text "30/120".
        DataSingleton<TypeGuildMgr>.instance.GetContributionProgressValues(guildContribution, TypeGuildKey.demand,out currentValue,out maxValue);
        guildNInformationContext.SlideValue = (float)currentValue / maxValue;
        guildNInformationContext.ContributionLevel = string.Format("{0}/{1}", currentValue, maxValue);
        guildNInformationContext.GMaterial = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material);
        guildNInformationContext.GMember = DataSingleton<GuildMemberMgr>.instance.GetMemberNumber() + "/" + DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(guildContribution, TypeGuildKey.maxmember);
        // The display string and the integer are both taken from limitType, and the level pair
        // from requireLv, so the steppers start from what is shown; int.Parse requires both to be
        // integer strings.
        guildNInformationContext.GCondition =Tools.GuildConditon(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.limitType));
        guildNInformationContext.CurrentCondition = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.limitType));
        guildNInformationContext.GBasicLevel = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.requireLv);
        guildNInformationContext.CurrentBasicLevel = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.requireLv));
        

    }

	
	void Update()
    {
	    
	}
}
