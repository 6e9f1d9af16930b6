/*
 * Builds the four match rows of the guild battle status page and sends a detail request when a row
 * is clicked. In Awake, PageHugemoneyFightState registers itself in MainPageMgr's context and
 * subscribes to two Messenger events. It rebuilds FightList on each bring-in and whenever
 * "BrushPageHugemoneyFightState" fires. Each row's guilds, state text, colour and button depend on
 * which Tools.GetTimeInfor stage from 1 to 7 returns "1", and on the names Guild_winMgr returns. A
 * row click stores its Fid on the page and posts request 7240; the "GetTeamWinOrLoseInfor" event
 * then opens the team result page for that stored Fid.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

/// <summary>
/// Shared through MainPageMgr's context; the page fills FightList and the view binds to it.
/// </summary>
public class HugemoneyFightStateContext : Context
{
    // 列表
    private readonly Collection<HugemoneyFightSInfor> _privateFightList = new Collection<HugemoneyFightSInfor>(false);
    public Collection<HugemoneyFightSInfor> FightList
    {
        get
        {
            return _privateFightList;
        }
    }
}

/// <summary>
/// One row's bound display state. Fid is a plain field set to the row index "1" to "4", and it is
/// the only value OnClickFightInfor sends.
/// </summary>
public class HugemoneyFightSInfor : Context
{
    //排名图标
    private readonly Property<string> _privateRankingIconProperty = new Property<string>();
    public Property<string> RankingIconProperty
    {
        get
        {
            return this._privateRankingIconProperty;
        }
    }
    public string RankingIcon
    {
        get
        {
            return this.RankingIconProperty.GetValue();
        }
        set
        {
            this.RankingIconProperty.SetValue(value);
        }
    }


    //有无公会
    private readonly Property<bool> _privateHasGuildProperty = new Property<bool>();
    public Property<bool> HasGuildProperty
    {
        get
        {
            return this._privateHasGuildProperty;
        }
    }
    public bool HasGuild
    {
        get
        {
            return this.HasGuildProperty.GetValue();
        }
        set
        {
            this.HasGuildProperty.SetValue(value);
        }
    }
    public string Fid;
    //左边公会图标
    private readonly Property<string> _privateLGuildIconProperty = new Property<string>();
    public Property<string> LGuildIconProperty
    {
        get
        {
            return this._privateLGuildIconProperty;
        }
    }
    public string LGuildIcon
    {
        get
        {
            return this.LGuildIconProperty.GetValue();
        }
        set
        {
            this.LGuildIconProperty.SetValue(value);
        }
    }

    //左边公会名称
    private readonly Property<string> _privateLGuildNameProperty = new Property<string>();
    public Property<string> LGuildNameProperty
    {
        get
        {
            return this._privateLGuildNameProperty;
        }
    }
    public string LGuildName
    {
        get
        {
            return this.LGuildNameProperty.GetValue();
        }
        set
        {
            this.LGuildNameProperty.SetValue(value);
        }
    }

    //右边公会图标
    private readonly Property<string> _privateRGuildIconProperty = new Property<string>();
    public Property<string> RGuildIconProperty
    {
        get
        {
            return this._privateRGuildIconProperty;
        }
    }
    public string RGuildIcon
    {
        get
        {
            return this.RGuildIconProperty.GetValue();
        }
        set
        {
            this.RGuildIconProperty.SetValue(value);
        }
    }

    //右边公会名称
    private readonly Property<string> _privateRGuildNameProperty = new Property<string>();
    public Property<string> RGuildNameProperty
    {
        get
        {
            return this._privateRGuildNameProperty;
        }
    }
    public string RGuildName
    {
        get
        {
            return this.RGuildNameProperty.GetValue();
        }
        set
        {
            this.RGuildNameProperty.SetValue(value);
        }
    }

    //是否显示按钮
    private readonly Property<bool> _privateisShowBtnProperty = new Property<bool>();
    /// <summary>
    /// Set true only in a row's result stages, and only when at least one side has a guild name
    /// other than "暂无".
    /// </summary>
    public Property<bool> isShowBtnProperty
    {
        get
        {
            return this._privateisShowBtnProperty;
        }
    }
    public bool isShowBtn
    {
        get
        {
            return this.isShowBtnProperty.GetValue();
        }
        set
        {
            this.isShowBtnProperty.SetValue(value);
        }
    }

    //状态字
    private readonly Property<string> _StateTxtProperty = new Property<string>();
    public Property<string> StateTxtProperty
    {
        get
        {
            return this._StateTxtProperty;
        }
    }
    public string StateTxt
    {
        get
        {
            return this.StateTxtProperty.GetValue();
        }
        set
        {
            this.StateTxtProperty.SetValue(value);
        }
    }

    //颜色
    private readonly Property<Color> _privateStateColorProperty = new Property<Color>();
    public Property<Color> StateColorProperty
    {
        get
        {
            return this._privateStateColorProperty;
        }
    }
    public Color StateColor
    {
        get
        {
            return this.StateColorProperty.GetValue();
        }
        set
        {
            this.StateColorProperty.SetValue(value);
        }
    }

    //左边状态
    private readonly Property<string> _privateLShowProperty = new Property<string>();
    /// <summary>
    /// LShow and RShow hold sprite names: "icon_win" on the left and "icon_lose" on the right in
    /// result stages, and fixed other strings in earlier stages.
    /// </summary>
    public Property<string> LShowProperty
    {
        get
        {
            return this._privateLShowProperty;
        }
    }
    public string LShow
    {
        get
        {
            return this.LShowProperty.GetValue();
        }
        set
        {
            this.LShowProperty.SetValue(value);
        }
    }

    //右边状态
    private readonly Property<string> _privateRShowProperty = new Property<string>();
    public Property<string> RShowProperty
    {
        get
        {
            return this._privateRShowProperty;
        }
    }
    public string RShow
    {
        get
        {
            return this.RShowProperty.GetValue();
        }
        set
        {
            this.RShowProperty.SetValue(value);
        }
    }

    //左边无公会状态
    private readonly Property<string> _privateLNoHeadProperty = new Property<string>();
    /// <summary>
    /// LNoHead and RNoHead get "icon_head" when that side has no guild to show, either because the
    /// name is "暂无" or because the row has not reached a stage with guilds yet.
    /// </summary>
    public Property<string> LNoHeadProperty
    {
        get
        {
            return this._privateLNoHeadProperty;
        }
    }
    public string LNoHead
    {
        get
        {
            return this.LNoHeadProperty.GetValue();
        }
        set
        {
            this.LNoHeadProperty.SetValue(value);
        }
    }

    //右边无公会状态
    private readonly Property<string> _privateRNoHeadProperty = new Property<string>();
    public Property<string> RNoHeadProperty
    {
        get
        {
            return this._privateRNoHeadProperty;
        }
    }
    public string RNoHead
    {
        get
        {
            return this.RNoHeadProperty.GetValue();
        }
        set
        {
            this.RNoHeadProperty.SetValue(value);
        }
    }
    public void OnClickFightInfor()
    {
        // Fid is stored on the page before the request, because GetTeamWinOrLoseInfor later reads
        // it to open the result page. For example, clicking row 3 sends ftype "3" and later opens
        // the result page for "3". This needs the page's Awake to have run, since that is where
        // pageHugemoneyFightState is assigned.
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyFightState.Fid = this.Fid;
        var dic = new Dictionary<string, object>();
        dic.Add("ftype", this.Fid);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7240", dic, true);
    }

}

public class PageHugemoneyFightState : TweenPage
{
    /// <summary>
    /// Colour for rows in the preparing state (准备中); rows in progress use Color.red instead.
    /// </summary>
    private Color GrayColor = new Color(0.7411765f, 0.69411767f, 0.6117647f, 1f);
    private HugemoneyFightStateContext hugemoneyFightStateContext;
    /// <summary>
    /// Fid of the last clicked row, written by HugemoneyFightSInfor.OnClickFightInfor. It is null
    /// until a row is clicked, and that null is what GetTeamWinOrLoseInfor would pass on.
    /// </summary>
    public string Fid;
    protected override void Awake()
    {
        base.Awake();
        hugemoneyFightStateContext = MonoSingleton<MainPageMgr>.instance.Context.hugemoneyFightStateContext;
        // Rows reach this page through this context reference, so it must be set before any row is
        // clicked.
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyFightState = this;
        Messenger.AddListener("BrushPageHugemoneyFightState", BrushFightStateData);
        Messenger.AddListener("GetTeamWinOrLoseInfor", GetTeamWinOrLoseInfor);
        Messenger.AddListener("BrushPageHugemoneyFightState", BrushFightStateData);

    }
   
    /// <summary>
    /// Removing the handlers stops Messenger from calling methods on a destroyed page when either
    /// event is broadcast later.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener("GetTeamWinOrLoseInfor", GetTeamWinOrLoseInfor);
        Messenger.RemoveListener("BrushPageHugemoneyFightState", BrushFightStateData);
    }
    private void GetTeamWinOrLoseInfor()
    {
        // Uses the Fid saved by the most recent row click, not one carried by the event, so the
        // shown result follows the last click.
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneyTeamResult(true, Fid);
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Rebuilding on every bring-in makes the rows reflect the stage current when the page
        // opens, and not the stage from the last build.
        BrushFightStateData();
    }




    //更新战队争霸数据
    private void BrushFightStateData()
    {
        // FightList is a readonly field set at construction, so the null test always passes.
        // Clearing keeps a rebuild from appending four more rows after the old ones; an already
        // empty list needs no clear.
        if (hugemoneyFightStateContext.FightList != null && hugemoneyFightStateContext.FightList.Count >= 1)
        {
            hugemoneyFightStateContext.FightList.Clear();
        }

        // Rows are built in order 1 to 4, so FightList[0] holds Fid "1" and RankingIcon
        // "guild_01". The index picks the icon, the Fid and which Guild_winMgr keys the row reads.
        for (var i = 1; i <= 4; i++)
        {
            var Info = new HugemoneyFightSInfor();
            Info.RankingIcon = "guild_0"+i;
            Info.Fid = i.ToString();
            // Row 4 always shows key "4": side "1" on the left and side "0" on the right.
            // GetGuildInfor with true feeds the icon property and with false the name property.
            // Only its state fields change with the stage.
            if (i == 4)
            {
                Info.LGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", true);
                Info.LGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", false);
                // A name of "暂无" is treated as no guild and gives LNoHead "icon_head"; any other
                // name gives the other fixed value. The same rule repeats for every side below.
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", false) == "暂无")
                {
                    Info.LNoHead = "icon_head";
                }
                else
                {
                    Info.LNoHead = "AAAACCCC";
                }

                Info.RGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", true);
                Info.RGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", false);
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", false) == "暂无")
                {
                    Info.RNoHead = "icon_head";
                }
                else
                {
                    Info.RNoHead = "AAAACCCC";
                }
                // The stage checks are separate ifs, not else-if, so when several stages return
                // "1" the last matching block wins. For example, if stages 2 and 3 both returned
                // "1", row 4 would end with an empty StateTxt and win/lose icons. If no stage
                // returns "1", the state fields of that row are never set.
                if (Tools.GetTimeInfor("1","0")=="1")
                {
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("准备中");
                    Info.StateColor = GrayColor;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;
                }
                // At stage 2, row 4 is in progress: red text, button hidden.
                if (Tools.GetTimeInfor("2", "0") == "1")
                {
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("进行中");
                    Info.StateColor = Color.red;
                    Info.isShowBtn = false;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                }
                // From stage 3 through 7, row 4 shows its result. The state text is cleared, the
                // left side gets icon_win and the right icon_lose, and the button appears if
                // either side's name is not "暂无".
                if (Tools.GetTimeInfor("3", "0") == "1" ||
                    Tools.GetTimeInfor("4", "0") == "1" ||
                    Tools.GetTimeInfor("5", "0") == "1" ||
                    Tools.GetTimeInfor("6", "0") == "1" ||
                    Tools.GetTimeInfor("7", "0") == "1")
                {
                    Info.StateTxt = string.Empty;
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", false) != "暂无" || DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", false) != "暂无")
                    {
                        Info.isShowBtn = true;
                    }
                    else
                    {
                        Info.isShowBtn = false;
                    }
                    Info.LShow = "icon_win";
                    Info.RShow = "icon_lose";
                }
             
            }
            // Row 3 reads key "3" the way row 4 reads key "4", but its stages run one step later.
            // Stages 1 and 2 show preparing, stage 3 is in progress, and stages 4 to 7 show the
            // result.
            if (i == 3)
            {
                Info.LGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", true);
                Info.LGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", false);
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", false) == "暂无")
                {
                    Info.LNoHead = "icon_head";
                }
                else
                {
                    Info.LNoHead = "AAAACCCC";
                }

                Info.RGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", true);
                Info.RGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", false);
                if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", false) == "暂无")
                {
                    Info.RNoHead = "icon_head";
                }
                else
                {
                    Info.RNoHead = "AAAACCCC";
                }
                if (Tools.GetTimeInfor("1", "0") == "1" || Tools.GetTimeInfor("2", "0") == "1")
                {
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("准备中");
                    Info.StateColor = GrayColor;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;
                }
                if (Tools.GetTimeInfor("3", "0") == "1")
                {
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("进行中");
                    Info.StateColor = Color.red;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;
                }
                // Example: at stage 5, with "3","1" named and "3","0" equal to "暂无", the button
                // still shows, because only one side needs a real name.
                if (Tools.GetTimeInfor("4", "0") == "1" ||
                    Tools.GetTimeInfor("5", "0") == "1" ||
                    Tools.GetTimeInfor("6", "0") == "1" ||
                    Tools.GetTimeInfor("7", "0") == "1")
                {
                    Info.StateTxt = string.Empty;
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", false) != "暂无" || DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", false) != "暂无")
                    {
                        Info.isShowBtn = true;
                    }
                    else
                    {
                        Info.isShowBtn = false;
                    }
                    Info.LShow = "icon_win";
                    Info.RShow = "icon_lose";
                }
            }
            // Row 2 has no guilds through stage 3, so both sides are blanked with icon_head. At
            // stage 4 it pairs side "0" of key "3" on the left with side "0" of key "4" on the
            // right. From stage 5 it switches to key "2".
            if (i == 2)
            {
                if (Tools.GetTimeInfor("1", "0") == "1" || Tools.GetTimeInfor("2", "0") == "1" || Tools.GetTimeInfor("3", "0") == "1")
                {
                    Info.LGuildIcon = "AAAACCCC";
                    Info.LGuildName = string.Empty;
                    Info.RGuildIcon = "AAAACCCC";
                    Info.RGuildName = string.Empty;
                    Info.LNoHead = "icon_head";
                    Info.RNoHead = "icon_head";
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("准备中");
                    Info.StateColor = GrayColor;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;

                }
                // At stage 4 only, the pair comes from two different keys. Each side's head flag
                // is judged by its own name, so one side can show icon_head while the other does
                // not.
                if (Tools.GetTimeInfor("4", "0") == "1")
                {
                    Info.LGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", true);
                    Info.LGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "0", false) == "暂无")
                    {
                        Info.LNoHead = "icon_head";
                    }
                    else
                    {
                        Info.LNoHead = "AAAACCCC";
                    }

                    Info.RGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", true);
                    Info.RGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "0", false) == "暂无")
                    {
                        Info.RNoHead = "icon_head";
                    }
                    else
                    {
                        Info.RNoHead = "AAAACCCC";
                    }
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("进行中");
                    Info.StateColor = Color.red;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;
                }

                // From stage 5 through 7, row 2 shows its own result from key "2", with the same
                // win/lose icons and the same button rule as rows 3 and 4.
                if (Tools.GetTimeInfor("5", "0") == "1" ||
                    Tools.GetTimeInfor("6", "0") == "1" ||
                    Tools.GetTimeInfor("7", "0") == "1")
                {
                    Info.LGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1", true);
                    Info.LGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1", false) == "暂无")
                    {
                        Info.LNoHead = "icon_head";
                    }
                    else
                    {
                        Info.LNoHead = "AAAACCCC";
                    }

                    Info.RGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "0", true);
                    Info.RGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "0", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "0", false) == "暂无")
                    {
                        Info.RNoHead = "icon_head";
                    }
                    else
                    {
                        Info.RNoHead = "AAAACCCC";
                    }
                    Info.StateTxt = string.Empty;
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "1", false) != "暂无" || DataSingleton<Guild_winMgr>.instance.GetGuildInfor("2", "0", false) != "暂无")
                    {
                        Info.isShowBtn = true;
                    }
                    else
                    {
                        Info.isShowBtn = false;
                    }
                    Info.LShow = "icon_win";
                    Info.RShow = "icon_lose";
                }
            }

            // Row 1 stays blank through stage 4. At stage 5 it pairs side "1" of key "3" on the
            // left with side "1" of key "4" on the right. At stages 6 and 7 it shows key "1".
            if (i == 1)
            {
                if (Tools.GetTimeInfor("1", "0") == "1" ||
                    Tools.GetTimeInfor("2", "0") == "1" ||
                    Tools.GetTimeInfor("3", "0") == "1" ||
                    Tools.GetTimeInfor("4", "0") == "1")
                {
                    Info.LNoHead = "icon_head";
                    Info.RNoHead = "icon_head";
                    Info.LGuildIcon = "AAAACCCC";
                    Info.LGuildName = string.Empty;
                    Info.RGuildIcon = "AAAACCCC";
                    Info.RGuildName = string.Empty;
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("准备中");
                    Info.StateColor = GrayColor;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;
                }
                // Stage 5 is row 1's in-progress state. Note that it reads side "1" of keys "3"
                // and "4", whereas row 2 at stage 4 read side "0".
                if (Tools.GetTimeInfor("5", "0") == "1")
                {
                    Info.LGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", true);
                    Info.LGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("3", "1", false) == "暂无")
                    {
                        Info.LNoHead = "icon_head";
                    }
                    else
                    {
                        Info.LNoHead = "AAAACCCC";
                    }

                    Info.RGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", true);
                    Info.RGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("4", "1", false) == "暂无")
                    {
                        Info.RNoHead = "icon_head";
                    }
                    else
                    {
                        Info.RNoHead = "AAAACCCC";
                    }
                    Info.StateTxt = DataSingleton<LocalizationMgr>.instance.GetValue("进行中");
                    Info.StateColor = Color.red;
                    Info.LShow = "AAACCC";
                    Info.RShow = "AAAACCCC";
                    Info.isShowBtn = false;
                }

                // Stages 6 and 7 are row 1's result stages. The button appears if either side of
                // key "1" has a name other than "暂无".
                if (Tools.GetTimeInfor("6", "0") == "1" ||
                    Tools.GetTimeInfor("7", "0") == "1")
                {
                    Info.LGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "1", true);
                    Info.LGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "1", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "1", false) == "暂无")
                    {
                        Info.LNoHead = "icon_head";
                    }
                    else
                    {
                        Info.LNoHead = "AAAACCCC";
                    }

                    Info.RGuildIcon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "0", true);
                    Info.RGuildName = DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "0", false);
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "0", false) == "暂无")
                    {
                        Info.RNoHead = "icon_head";
                    }
                    else
                    {
                        Info.RNoHead = "AAAACCCC";
                    }
                    Info.StateTxt = string.Empty;
                    if (DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "1", false) != "暂无" || DataSingleton<Guild_winMgr>.instance.GetGuildInfor("1", "0", false) != "暂无")
                    {
                        Info.isShowBtn = true;
                    }
                    else
                    {
                        Info.isShowBtn = false;
                    }
                    Info.LShow = "icon_win";
                    Info.RShow = "icon_lose";
                }
            }


            // Each row is added only after all its stage checks have run, so the view receives the
            // final values in one step for each row.
            hugemoneyFightStateContext.FightList.Add(Info);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
