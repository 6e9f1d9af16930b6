/*
 * Runs the guild information page. It stores itself on MainPageMgr, listens for three messages and
 * fills GuildInformationContex through GetGuildInformation. That reload runs on pre-bring-in, on
 * bring-in, on RefreshGuildHall and after CorrectGuildInformation, while CorrectGuildIcon only
 * swaps the icon. Going back hides this page, shows the hall and broadcasts RefreshGuildHall so
 * the hall reloads too.
 */
using UnityEngine;

public class PageGuildInformation : TweenPage
{
    GuildInformationContex guildInformationContex;
    /// <summary>
    /// The numeric post from GuildMemberMgr, set on each reload.
    /// GuildInformationContex.DissolutionGuild reads it to choose between dissolving and leaving.
    /// </summary>
    public int PPost;

    protected override void Awake ()
    {
        base.Awake ();
        guildInformationContex = MainPageMgr.instance.Context.guildInformationContex;
        MainPageMgr.instance.Context.pageGuildInformation = this;
        Messenger<string>.AddListener ("CorrectGuildIcon", CorrectGuildIcon);
        Messenger.AddListener ("CorrectGuildInformation", CorrectGuildInformation);
        Messenger.AddListener ("RefreshGuildHall", RefreshGuildHall);
    }

    void OnDestroy ()
    {
        Messenger<string>.RemoveListener ("CorrectGuildIcon", CorrectGuildIcon);
        Messenger.RemoveListener ("CorrectGuildInformation", CorrectGuildInformation);
        Messenger.RemoveListener ("RefreshGuildHall", RefreshGuildHall);
    }

    protected override void OnPreBringIn ()
    {
        // 父方法把页面显示好
        base.OnPreBringIn ();
        GetGuildInformation ();
    }

    private void RefreshGuildHall ()
    {
        GetGuildInformation ();
    }

    private void CorrectGuildInformation ()
    {
        CommonPageMgr.instance.BringTextTip (DataSingleton<LocalizationMgr>.instance.GetValue ("恭喜你修改战队成功"));
        GetGuildInformation ();
    }

    /// <summary>
    /// Updates only the displayed icon. The new value is sent when CorrectOK runs, and a later
    /// reload replaces it with the manager's value.
    /// </summary>
    private void CorrectGuildIcon (string GuildIcon)
    {
        guildInformationContex.GIcon = GuildIcon;
    }

    protected override void OnBringIn ()
    {
        base.OnBringIn ();
        GetGuildInformation ();
    }

    private void GetGuildInformation ()
    {

        guildInformationContex.GName = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.name);
        guildInformationContex.GuildID = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.id);
        guildInformationContex.GIcon = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.icon);
        int iContribution = int.Parse (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.contribution));
        guildInformationContex.GLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution (iContribution).ToString ();
        guildInformationContex.GContribution = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.contribution);
        // Both values are filled as out values by GetContributionProgressValues from the
        // contribution total. For example, 300 and 1000 give a slider value of 0.3 and the text
        // "300/1000".
        int tCurrentContributionValue = 0;
        int tNextContributionValue = 0;
        DataSingleton<TypeGuildMgr>.instance.GetContributionProgressValues (
            iContribution, TypeGuildKey.demand, out tCurrentContributionValue,
            out tNextContributionValue);
        // The float cast forces real division; with two ints, 300/1000 would be 0.
        guildInformationContex.SlideValue = tCurrentContributionValue / (float)tNextContributionValue;
        guildInformationContex.ContributionLevel = string.Format ("{0}/{1}", tCurrentContributionValue, tNextContributionValue);
        guildInformationContex.GMaterial = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.material);
        guildInformationContex.GMember = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.curMembers) + "/" + DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution (iContribution, TypeGuildKey.maxmember);
        // Condition and minimum level are stored twice: as display text and as the ints that the
        // step handlers change and CorrectOK sends, so both must be reset here together.
        guildInformationContex.GCondition = Tools.GuildConditon (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.limitType));
        guildInformationContex.CurrentCondition = int.Parse (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.limitType));
        guildInformationContex.GBasicLevel = DataSingleton<GuildMgr>.instance.GetValue (GuildKey.requireLv);
        guildInformationContex.CurrentBasicLevel = int.Parse (DataSingleton<GuildMgr>.instance.GetValue (GuildKey.requireLv));

        PPost = DataSingleton<GuildMemberMgr>.instance.GetPost ();
        // Posts 2 and 3 get manager rights. Only post 3 gets the dissolve label; every other post
        // gets the exit label.
        if (PPost == 2 || PPost == 3) {
            guildInformationContex.IsManager = true;
        } else {
            guildInformationContex.IsManager = false;
        }

        if (PPost == 3) {
            guildInformationContex.btnName = DataSingleton<LocalizationMgr>.instance.GetValue ("解散战队");
        } else {
            guildInformationContex.btnName = DataSingleton<LocalizationMgr>.instance.GetValue ("退出战队");
        }

        guildInformationContex.PPost = Tools.GetGuildPostByPostType (PPost);
        guildInformationContex.PContribution = DataSingleton<GuildMemberMgr>.instance.GetUInfor (GuildMemberKey.contribution);
        guildInformationContex.PGoldCoin = DataSingleton<UserMgr>.instance.GetValue (UserKey.guildCoin.ToString ());

    }

    public override void OnClickBack ()
    {
        base.OnClickBack ();
        MainPageMgr.instance.BringPageGuildInformation (false);
        MainPageMgr.instance.BringPageGuildHall (true);
        // Broadcast after the hall is brought in. Both this page and the hall handle the message,
        // so each reloads its own data.
        Messenger.Broadcast ("RefreshGuildHall");
    }
}
