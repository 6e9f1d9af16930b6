/*
 * Runs the summoner-icon picker, which shows one entry per hero ID and lets the user send an owned
 * hero's icon to the server as the team head. PageCorrectSummonerIcon and its entries reach one
 * shared CorrectSummonerIconContext through MainPageMgr's Context. Each time the page comes in, it
 * resets the scroll view, loads the stored head into CurrentIcon and rebuilds the entry list.
 * Clicking an entry copies its icon into that context and sends request "2029". When
 * "HttpCorrectSummonerIconSuccess" arrives, the page shows a tip, closes and rebuilds the list.
 * Awake adds both message listeners and OnDestroy removes them.
 */
using System;
using EZData;
using System.Collections.Generic;

public class CorrectSummonerIconContext : Context
{
    public string CurrentIcon = string.Empty;
    /// <summary>
    /// Emptied and refilled by the page's BrushSummonerIcon each time it runs, so earlier entries
    /// never survive a rebuild.
    /// </summary>
    private readonly Collection<SummonerIconList> _privateSummonerIcons = new Collection<SummonerIconList>(false);
    public Collection<SummonerIconList> SummonerIcons
    {
        get { return _privateSummonerIcons; }
    }
    /// <summary>
    /// 关闭当前面板
    /// </summary>
    public void CloseBanner()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSummonerIcon(false);
    }
    /// <summary>
    /// Sends whatever CurrentIcon holds as "head", so callers must set CurrentIcon first, as
    /// SummonerIconList.SetSummonerIcon does.
    /// </summary>
    public void SetSummonerIcon()
    {
        HttpRequestControl httpRequestControl = MonoSingleton<HttpRequestControl>.instance;
        Dictionary<string, object> parmDic = new Dictionary<string, object>();
        parmDic.Add("head", this.CurrentIcon);
        httpRequestControl.SendRequest("2029", parmDic, true);
    }
}
/// <summary>
/// SummonIcon and IsClick are plain fields that the page reads and writes, while HeroIcon,
/// SelectedIcon, IsOpendIcon and HeroID live in bindable Property objects.
/// </summary>
public class SummonerIconList : Context
{
    public String SummonIcon = string.Empty;
    private readonly Property<string> _privateHeroIconProperty = new Property<string>();
    private readonly Property<bool> _privateSelectedIconProperty = new Property<bool>();
    private readonly Property<bool> _privateIsOpendIconProperty = new Property<bool>();
    private readonly Property<string> _privateHeroIDProperty = new Property<string>();
    /// <summary>
    /// Set true by BrushSummonerIcon only for an owned hero whose icon is not the current one.
    /// </summary>
    public bool IsClick;
    public Property<string> HeroIconProperty
    {
        get { return _privateHeroIconProperty; }
    }
    public string HeroIcon
    {
        get { return HeroIconProperty.GetValue(); }
        set { HeroIconProperty.SetValue(value); }
    }
    public Property<bool> SelectedIconProperty
    {
        get { return _privateSelectedIconProperty; }
    }
    public bool SelectedIcon
    {
        get { return SelectedIconProperty.GetValue(); }
        set { SelectedIconProperty.SetValue(value); }
    }
    public Property<bool> IsOpendIconProperty
    {
        get { return _privateIsOpendIconProperty; }
    }
    public bool IsOpendIcon
    {
        get { return IsOpendIconProperty.GetValue(); }
        set { IsOpendIconProperty.SetValue(value); }
    }
    public Property<string> HeroIDProperty
    {
        get { return _privateHeroIDProperty; }
    }
    public string HeroID
    {
        get { return HeroIDProperty.GetValue(); }
        set { HeroIDProperty.SetValue(value); }
    }
    /// <summary>
    /// Does nothing unless IsClick is set; otherwise it writes this entry's icon into the shared
    /// context and then sends the request.
    /// </summary>
    public void SetSummonerIcon()
    {
        if (IsClick)
        {
            MonoSingleton<MainPageMgr>.instance.Context.correctSummonerIconContext.CurrentIcon = SummonIcon;
            MonoSingleton<MainPageMgr>.instance.Context.correctSummonerIconContext.SetSummonerIcon();
        }
    }
}
public class PageCorrectSummonerIcon : TweenPage
{
    private RoleMgr roleMgr;
    /// <summary>
    /// Each pass of BrushSummonerIcon sets this from RoleMgr; the hero IDs then run from 101 to 100
    /// plus this count.
    /// </summary>
    private int AllHeroNumber;
    /// <summary>
    /// 可拖动的 UIScrollView 主体
    /// </summary>
    public UIScrollView usv;
    private CorrectSummonerIconContext correctSummonerIconContext;
    protected override void Awake()
    {
        base.Awake();
        roleMgr = DataSingleton<RoleMgr>.instance;
        // Cached once here, and the page registers itself on the same Context so other code can
        // reach it.
        correctSummonerIconContext = MonoSingleton<MainPageMgr>.instance.Context.correctSummonerIconContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSummonerIcon = this;
        
        //添加消息       
        Messenger.AddListener("CorrectSummonerIconSuccess", CorrectSummonerIconSuccess);
        Messenger.AddListener("HttpCorrectSummonerIconSuccess", HttpCorrectSummonerIconSuccess);
        
    }
    /// <summary>
    /// Removes the same listeners Awake added, so messages sent after destruction no longer reach
    /// this page.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("CorrectSummonerIconSuccess", CorrectSummonerIconSuccess);
        Messenger.RemoveListener("HttpCorrectSummonerIconSuccess", HttpCorrectSummonerIconSuccess);
    }
    private void Start()
    {
        
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        if (usv != null)
        {
            usv.ResetPosition();
        }
        // Reloads the stored head before the rebuild, so selection follows the saved value and not
        // an earlier click.
        correctSummonerIconContext.CurrentIcon = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        BrushSummonerIcon();
    }
    public override void OnClickBack()
    {
        base.OnClickBack();

        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSummonerIcon(false);
    }
    private void HttpCorrectSummonerIconSuccess()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你，战队头像修改成功"));
        CloseCorrectIconPlane();
        BrushSummonerIcon();
    }
    private void CloseCorrectIconPlane()
    {
        
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSummonerIcon(false);
    }
    private void CorrectSummonerIconSuccess()
    {
        BrushSummonerIcon();
    }
    /// <summary>
    /// Re-marks the current list without rebuilding it: the entry matching CurrentIcon is selected
    /// and blocked, and every other entry is cleared.
    /// </summary>
    public void SetSummonerIcon()
    {
        for (int i = 0; i < correctSummonerIconContext.SummonerIcons.Count; i++)
        {
            if (MonoSingleton<MainPageMgr>.instance.Context.correctSummonerIconContext.CurrentIcon == correctSummonerIconContext.SummonerIcons.GetItem(i).SummonIcon)
            {

                Debuger.Log("IconName:" + correctSummonerIconContext.SummonerIcons.GetItem(i).SummonIcon);
                correctSummonerIconContext.SummonerIcons.GetItem(i).SelectedIcon = true;
                correctSummonerIconContext.SummonerIcons.GetItem(i).IsClick = false;
            }
            else
            {
                // An IsOpendIcon of false means BrushSummonerIcon found the hero owned, so only
                // those entries become clickable.
                if (!correctSummonerIconContext.SummonerIcons.GetItem(i).IsOpendIcon)
                {
                    correctSummonerIconContext.SummonerIcons.GetItem(i).IsClick = true;
                }
                else
                {
                    correctSummonerIconContext.SummonerIcons.GetItem(i).IsClick = false;
                }
                correctSummonerIconContext.SummonerIcons.GetItem(i).SelectedIcon = false;
            }
        }
    }
    /// <summary>
    /// Builds one entry per hero ID. Each owned hero gets its role row's id as the icon name, and
    /// an unowned hero gets its quality-1 icon and stays blocked.
    /// </summary>
    private void BrushSummonerIcon()
    {
        correctSummonerIconContext.SummonerIcons.Clear();
        AllHeroNumber = roleMgr.GetAllHeroNumber();
        for (int i = 0; i < AllHeroNumber; i++)
        {
            // For example, i = 0 gives 101 and i = 2 gives 103.
            int heroID = 101 + i;
            Dictionary<string, Dictionary<string, string>> d = roleMgr.getAllHeroData();
            List<string> IDList = new List<string>();
            // Gathers every role key whose heroId column equals this ID; one hero can have several
            // keys.
            foreach (KeyValuePair<string, Dictionary<string, string>> item in d)
            {
                if (item.Value["heroId"] == heroID.ToString())
                {
                    IDList.Add(item.Key.ToString());
                }
            }
            Dictionary<string, Dictionary<string, string>> d1 = DataSingleton<UserRolesMgr>.instance.GetOwnedHero();
            // Default icon for a hero the user does not own.
            string IconName = roleMgr.GetHeroIconByQualityLvAndHeroID(1, heroID.ToString());
            int quality = 1;
            string headID = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
            bool selected = false;
            SummonerIconList sil = new SummonerIconList();
            // Defaults mark the entry as not owned and not clickable until an owned match below
            // changes them.
            sil.IsOpendIcon = true;
            sil.IsClick = false;
            foreach (KeyValuePair<string, Dictionary<string, string>> item in d1)
            {
                for (int i1 = 0; i1 < IDList.Count; i1++)
                {
                    // An owned row matches when its cid is one of this hero's role keys; if
                    // several match, the last one enumerated sets the icon name.
                    if (IDList[i1] == item.Value["cid"])
                    {
                        sil.IsOpendIcon = false;
                        sil.IsClick = true;
                        // The icon name comes from the role row's id column, and that same value
                        // is compared with CurrentIcon.
                        IconName = roleMgr.GetColoumValueByIDAndColoumName(item.Value["cid"], RoleKey.id);
                        if (correctSummonerIconContext.CurrentIcon == IconName)
                        {
                            selected = true;
                        }
                        string qu = roleMgr.GetColoumValueByIDAndColoumName(item.Value["cid"], RoleKey.quality);
                        if (!string.IsNullOrEmpty(qu))
                        {
                            quality = Int32.Parse(qu);
                        }
                    }
                }
            }

            sil.HeroIcon = IconName;
            sil.SelectedIcon = selected;
            // The current icon is shown as owned but cannot be clicked, so the same head cannot be
            // sent again.
            if (sil.SelectedIcon)
            {
                Debuger.Log("IconName:" + IconName);
                sil.IsOpendIcon = false;
                sil.IsClick = false;
            }
            // SummonIcon and HeroIcon always hold the same name: the click handler sends this
            // field, and the page's SetSummonerIcon compares it with CurrentIcon.
            sil.SummonIcon = IconName;
            correctSummonerIconContext.SummonerIcons.Add(sil);
        }
    }
}
