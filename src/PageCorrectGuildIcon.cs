/*
 * Shows a grid of selectable guild icons and reports the one chosen. PageCorrectGuildIcon rebuilds
 * GuildIconList from the TypeGuildHeadMgr table each time it is shown, marking the entry whose
 * image matches CorrectGuildIconContext.CurrentIcons. Clicking an entry stores its image in
 * CurrentIcons and broadcasts CorrectIcon, and the page then re-marks the selection. Confirming
 * writes CurrentIcons to the guild info context, broadcasts CorrectGuildIcon with Type and closes
 * the page.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;

public class CorrectGuildIconContext : Context
{
    private readonly Collection<GuildIconInfor> _privateGuildIconList = new Collection<GuildIconInfor>(false);

    public Collection<GuildIconInfor> GuildIconList
    {
        get { return this._privateGuildIconList; }
    }

    private readonly Property<string> _privateIconNameProperty = new Property<string>();

    public Property<string> IconNameProperty
    {
        get { return this._privateIconNameProperty; }
    }

    public string IconName
    {
        get { return this.IconNameProperty.GetValue(); }
        set { this.IconNameProperty.SetValue(value); }
    }

    /// <summary>
    /// Image name of the picked icon; PageCorrectGuildIcon clears it in OnBringOut.
    /// </summary>
    public string CurrentIcons = string.Empty;
    /// <summary>
    /// Passed unchanged to the page manager and the CorrectGuildIcon broadcast; this code does not
    /// interpret it.
    /// </summary>
    public int Type;
    public void CorrectGuildIcon()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildBasicInforContext.GuildIcon = this.CurrentIcons;
        Messenger<string, int>.Broadcast("CorrectGuildIcon", this.CurrentIcons, Type);
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectGuildIcon(false, Type, string.Empty);
    }

    public void ClosePlane()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectGuildIcon(false, Type, string.Empty);
    }
}

public class GuildIconInfor : Context
{
    private readonly Property<string> _privateHeroIconProperty = new Property<string>();
    public Property<string> HeroIconProperty
    {
        get { return this._privateHeroIconProperty; }
    }

    public string HeroIcon
    {
        get { return this.HeroIconProperty.GetValue(); }
        set { this.HeroIconProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateSelectedIconProperty = new Property<bool>();
    public Property<bool> SelectedIconProperty
    {
        get { return this._privateSelectedIconProperty; }
    }

    public bool SelectedIcon
    {
        get { return this.SelectedIconProperty.GetValue(); }
        set { this.SelectedIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Writes only the shared context and relies on the CorrectIcon listener in
    /// PageCorrectGuildIcon to update every entry's SelectedIcon.
    /// </summary>
    public void SetSummonerIcon()
    {
        MonoSingleton<MainPageMgr>.instance.Context.correctGuildIconContext.CurrentIcons = this.HeroIcon;
        Messenger.Broadcast("CorrectIcon");
    }
}

public class PageCorrectGuildIcon : TweenPage
{
    CorrectGuildIconContext correctGuildIconContext;

    protected override void Awake()
    {
        base.Awake();

        this.correctGuildIconContext = MonoSingleton<MainPageMgr>.instance.Context.correctGuildIconContext;


        Messenger.AddListener("RefreshGuildInformation", RefreshGuildInformation);
        Messenger.AddListener("CorrectIcon", CorrectGuildIcon);
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
        RefreshGuildInformation();
    }
    /// <summary>
    /// Sets each entry's SelectedIcon to whether its HeroIcon equals CurrentIcons, so the old mark
    /// is cleared in the same pass.
    /// </summary>
    void CorrectGuildIcon()
    {
        for (int i = 0; i < correctGuildIconContext.GuildIconList.Count; i++)
        {
            if (correctGuildIconContext.GuildIconList.GetItem(i).HeroIcon == correctGuildIconContext.CurrentIcons)
            {
                correctGuildIconContext.GuildIconList.GetItem(i).SelectedIcon = true;
            }
            else
            {
                correctGuildIconContext.GuildIconList.GetItem(i).SelectedIcon = false;
            }
        }
    }
    protected override void OnBringOut()
    {
        base.OnBringOut();
        this.correctGuildIconContext.CurrentIcons = string.Empty;
    }

    void Start()
    {

    }
    /// <summary>
    /// Clears and refills the list in the enumeration order of IdDataDic, reading each row's image
    /// column; a row without that column throws KeyNotFoundException. This method also runs on a
    /// RefreshGuildInformation broadcast, so it can rebuild the list while the page is open.
    /// </summary>
    void RefreshGuildInformation()
    {
        Dictionary<string, Dictionary<string, string>> guildHeaddList = DataSingleton<TypeGuildHeadMgr>.instance.IdDataDic;
        this.correctGuildIconContext.GuildIconList.Clear();
        foreach (var guildHeadd in guildHeaddList)
        {
            GuildIconInfor infor = new GuildIconInfor();
            if (guildHeadd.Value[TypeGuildHeadKey.image.ToString()] == correctGuildIconContext.CurrentIcons)
            {
                infor.SelectedIcon = true;
            }
            else
            {
                infor.SelectedIcon = false;
            }
            infor.HeroIcon = guildHeadd.Value[TypeGuildHeadKey.image.ToString()];
            this.correctGuildIconContext.GuildIconList.Add(infor);
        }
        this.correctGuildIconContext.IconName = DataSingleton<LocalizationMgr>.instance.GetValue("战队头像");
    }

    /// <summary>
    /// Removes both listeners added in Awake so the messenger keeps no callbacks to a destroyed
    /// page.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("RefreshGuildInformation", RefreshGuildInformation);
        Messenger.RemoveListener("CorrectIcon", CorrectGuildIcon);
    }

    void Update()
    {

    }
}
