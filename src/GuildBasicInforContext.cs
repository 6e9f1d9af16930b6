/*
 * Holds the shared state behind the guild creation and guild list screens. This covers the name,
 * icon, manifesto and cost entered for a new guild; the rejoin countdown text and its visibility
 * flag; flags for which panel is active and whether any guild is listed; and the collection of
 * GuildStuffInfor rows. PageCreateGuild fills these values and the list, and the methods here turn
 * button presses into page changes or server requests. CreateGuildOnClick validates the entered
 * name before sending, and RefreshGuildList asks the server for one page of guilds.
 */
using EZData;
using UnityEngine;
using System.Collections.Generic;

public class GuildBasicInforContext : Context {

    private readonly Property<string> _privateGuildNameProperty = new Property<string>();

    private readonly Property<bool> _privateIsCreateGuildPlaneProperty = new Property<bool>();

    private readonly Property<string> _privateGuildIconProperty = new Property<string>();

    private readonly Property<string> _privateJoinTimeCountDownProperty = new Property<string>();

    private readonly Property<bool> _privateIsShowJionTimeProperty = new Property<bool>();

    private readonly Property<string> _privateGuildVowsProperty = new Property<string>();

    private readonly Property<string> _privateCostDiamesProperty = new Property<string>();

    /// <summary>
    /// PageCreateGuild reuses these rows across refreshes, trimming, copying into or appending to
    /// the collection instead of rebuilding it.
    /// </summary>
    private readonly Collection<GuildStuffInfor> _privateGuildList = new Collection<GuildStuffInfor>(false);

    private readonly Property<bool> _privateHaveGuildProperty = new Property<bool>();

    #region Inherited class

    public Property<string> GuildNameProperty
    {
        get { return _privateGuildNameProperty; }
    }

    public string GuildName
    {
        get { return GuildNameProperty.GetValue(); }
        set { GuildNameProperty.SetValue(value); }
    }

    public Property<bool> IsCreateGuildPlaneProperty
    {
        get { return _privateIsCreateGuildPlaneProperty; }
    }

    public bool IsCreateGuildPlane
    {
        get { return IsCreateGuildPlaneProperty.GetValue(); }
        set { IsCreateGuildPlaneProperty.SetValue(value); }
    }

    public Property<string> GuildIconProperty
    {
        get { return _privateGuildIconProperty; }
    }

    public string GuildIcon
    {
        get { return GuildIconProperty.GetValue(); }
        set { GuildIconProperty.SetValue(value); }
    }

    public Property<string> JoinTimeCountDownProperty
    {
        get { return _privateJoinTimeCountDownProperty; }
    }

    public string JoinTimeCountDown
    {
        get { return JoinTimeCountDownProperty.GetValue(); }
        set { JoinTimeCountDownProperty.SetValue(value); }
    }

    public Property<bool> IsShowJionTimeProperty
    {
        get { return _privateIsShowJionTimeProperty; }
    }

    public bool IsShowJionTime
    {
        get { return IsShowJionTimeProperty.GetValue(); }
        set { IsShowJionTimeProperty.SetValue(value); }
    }

    public Property<string> GuildVowsProperty
    {
        get { return _privateGuildVowsProperty; }
    }

    public string GuildVows
    {
        get { return GuildVowsProperty.GetValue(); }
        set { GuildVowsProperty.SetValue(value); }
    }

    public Property<string> CostDiamesProperty
    {
        get { return _privateCostDiamesProperty; }
    }

    public string CostDiames
    {
        get { return CostDiamesProperty.GetValue(); }
        set { CostDiamesProperty.SetValue(value); }
    }


    public Collection<GuildStuffInfor> GuildList
    {
        get { return _privateGuildList; }
    }

    public Property<bool> HaveGuildProperty
    {
        get { return _privateHaveGuildProperty; }
    }

    public bool HaveGuild
    {
        get { return HaveGuildProperty.GetValue(); }
        set { HaveGuildProperty.SetValue(value); }
    }


    #endregion

    /// <summary>
    /// Opens the icon picker with type 1 and the current icon. PageCreateGuild's CorrectGuildIcon
    /// listener applies an icon only when its type is 1.
    /// </summary>
    public void CorrectGuildIcon()
    {         
        MainPageMgr.instance.BringPageCorrectGuildIcon(true, 1, GuildIcon);
    }

    public void CreateGuildOnClick()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        // Reads the name through MainPageMgr's context rather than through this instance's own
        // property.
        string guildName = MainPageMgr.instance.Context.guildBasicInforContext.GuildName.ToString();

        // The name field starts out holding the localized prompt text. An unchanged field is
        // therefore rejected with an alert instead of being sent as a name.
        if (guildName != LocalizationMgr.instance.GetValue("请输入战队名称"))
        {
            // A name whose shielded form contains "***" is refused. An alert is shown and the
            // field is cleared, so the player has to retype it.
            if (!Tools.ShieldStr(guildName).Contains("***"))
            {
                // The shielded form of the name is sent, together with the current icon and a
                // localized default manifesto.
                data.Add("name", Tools.ShieldStr(guildName));

                data.Add("icon", MainPageMgr.instance.Context.guildBasicInforContext.GuildIcon);

                data.Add("manifesto", LocalizationMgr.instance.GetValue("欢迎加入战队！"));

                HttpRequestControl.instance.SendRequest("7201", data);
            }
            else
            {
                CommonPageMgr.instance.BringAlertPage(LocalizationMgr.instance.GetValue("战队提示"), LocalizationMgr.instance.GetValue("您输入的内容含有敏感字符，请重新输入!"), null, "确定");
                MainPageMgr.instance.Context.guildBasicInforContext.GuildName = string.Empty;
            }
        }
        else
        {
            CommonPageMgr.instance.BringAlertPage(LocalizationMgr.instance.GetValue("战队提示"), LocalizationMgr.instance.GetValue("请输入战队名称"), null, "确定");
        }


    }

    public void RefreshGuildList()
    {
        // The page index comes from the PlayerPrefs key GuildCurrentPage and defaults to 1 when
        // that value is missing or empty. A stored value that is not an integer makes int.Parse
        // throw before any request is sent.
        int tmpPageindex = 0;

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("GuildCurrentPage")))
        {
            tmpPageindex = int.Parse(PlayerPrefs.GetString("GuildCurrentPage"));
        }
        else
        {
            tmpPageindex = 1;
        }

        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("guildPage", tmpPageindex.ToString());

        HttpRequestControl.instance.SendRequest("7208", data);
    }

    public void FindGuild()
    {
        MainPageMgr.instance.BringPageFindGuild(true);
    }

}
