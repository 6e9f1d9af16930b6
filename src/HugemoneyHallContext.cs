/*
 * Holds the bindable state of a screen and the handlers its buttons call. Each displayed value is
 * an EZData.Property kept in a readonly field. It is exposed both as the Property object and as a
 * plain typed wrapper whose get and set forward to GetValue and SetValue, so code and bindings
 * share one stored value. The values are strings for tips, names and the K fields, Colors for
 * tints, and one bool. ShowFightState and SendHeroData only open pages through MainPageMgr,
 * choosing between two pages by whether Guild_req_battleMgr holds a uid. OnClickRule assembles a
 * rules text and shows it after localization.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Derives from EZData.Context, so a view bound to an instance works through the Property members
/// declared here; apart from those members, the class holds only the three handler methods at its
/// end.
/// </summary>
public class HugemoneyHallContext : EZData.Context
{

    /// <summary>
    /// Backing store for LeftTip. It is readonly, so the Property object a binding attaches to is
    /// never swapped; only its value changes. Every value below follows this same field, Property
    /// accessor and typed wrapper layout.
    /// </summary>
    private readonly EZData.Property<string> _privateLeftTipProperty = new EZData.Property<string>();
    /// <summary>
    /// Returns the Property object itself rather than its value, which is what a binding or
    /// listener needs in order to follow later changes.
    /// </summary>
    public EZData.Property<string> LeftTipProperty
    {
        get
        {
            // The same instance is returned on every call, so anything attached to it once stays
            // attached for the lifetime of the context.
            return _privateLeftTipProperty;
        }
    }
    /// <summary>
    /// Typed accessor for code. Reading and writing here and through LeftTipProperty touch the same
    /// stored value, so either route may be used.
    /// </summary>
    public string LeftTip
    {
        get
        {
            return LeftTipProperty.GetValue();
        }
        set
        {
            // Writing goes through SetValue instead of a plain field, so the change is made on the
            // Property object that bindings hold.
            LeftTipProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Tint that sits beside LeftTip. Color is a struct, so the getter returns a copy: changing a
    /// channel of that copy does not reach the Property, and a whole new Color has to be assigned.
    /// </summary>
    private readonly EZData.Property<Color> _privateLeftTipColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> LeftTipColorProperty
    {
        get
        {
            return _privateLeftTipColorProperty;
        }
    }
    public Color LeftTipColor
    {
        get
        {
            return LeftTipColorProperty.GetValue();
        }
        set
        {
            LeftTipColorProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Right-side counterparts of the left tip text and tint above, with the same layout and the
    /// same copy rule for the Color.
    /// </summary>
    private readonly EZData.Property<string> _privateRightTipProperty = new EZData.Property<string>();
    public EZData.Property<string> RightTipProperty
    {
        get
        {
            return _privateRightTipProperty;
        }
    }
    public string RightTip
    {
        get
        {
            return RightTipProperty.GetValue();
        }
        set
        {
            RightTipProperty.SetValue(value);
        }
    }


    private readonly EZData.Property<Color> _privateRightTipColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> RightTipColorProperty
    {
        get
        {
            return _privateRightTipColorProperty;
        }
    }
    public Color RightTipColor
    {
        get
        {
            return RightTipColorProperty.GetValue();
        }
        set
        {
            RightTipColorProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The four corner groups (TopLeft, TopRight, BottomLeft, BottomRight) each pair a Name string
    /// with a K string. No method in this class assigns them, so they are only set from outside the
    /// context.
    /// </summary>
    private readonly EZData.Property<string> _privateTopLeftNameProperty = new EZData.Property<string>();
    public EZData.Property<string> TopLeftNameProperty
    {
        get
        {
            return _privateTopLeftNameProperty;
        }
    }
    public string TopLeftName
    {
        get
        {
            return TopLeftNameProperty.GetValue();
        }
        set
        {
            TopLeftNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// K is held as a string, not a number, so whatever text is assigned is stored exactly as
    /// given, with no formatting applied here.
    /// </summary>
    private readonly EZData.Property<string> _privateTopLeftKProperty = new EZData.Property<string>();
    public EZData.Property<string> TopLeftKProperty
    {
        get
        {
            return _privateTopLeftKProperty;
        }
    }
    public string TopLeftK
    {
        get
        {
            return TopLeftKProperty.GetValue();
        }
        set
        {
            TopLeftKProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateTopRightNameProperty = new EZData.Property<string>();
    public EZData.Property<string> TopRightNameProperty
    {
        get
        {
            return _privateTopRightNameProperty;
        }
    }
    public string TopRightName
    {
        get
        {
            return TopRightNameProperty.GetValue();
        }
        set
        {
            TopRightNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateTopRightKProperty = new EZData.Property<string>();
    public EZData.Property<string> TopRightKProperty
    {
        get
        {
            return _privateTopRightKProperty;
        }
    }
    public string TopRightK
    {
        get
        {
            return TopRightKProperty.GetValue();
        }
        set
        {
            TopRightKProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateBottomLeftNameProperty = new EZData.Property<string>();
    public EZData.Property<string> BottomLeftNameProperty
    {
        get
        {
            return _privateBottomLeftNameProperty;
        }
    }
    public string BottomLeftName
    {
        get
        {
            return BottomLeftNameProperty.GetValue();
        }
        set
        {
            BottomLeftNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateBottomLeftKProperty = new EZData.Property<string>();
    public EZData.Property<string> BottomLeftKProperty
    {
        get
        {
            return _privateBottomLeftKProperty;
        }
    }
    public string BottomLeftK
    {
        get
        {
            return BottomLeftKProperty.GetValue();
        }
        set
        {
            BottomLeftKProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateBottomRightNameProperty = new EZData.Property<string>();
    public EZData.Property<string> BottomRightNameProperty
    {
        get
        {
            return _privateBottomRightNameProperty;
        }
    }
    public string BottomRightName
    {
        get
        {
            return BottomRightNameProperty.GetValue();
        }
        set
        {
            BottomRightNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateBottomRightKProperty = new EZData.Property<string>();
    public EZData.Property<string> BottomRightKProperty
    {
        get
        {
            return _privateBottomRightKProperty;
        }
    }
    public string BottomRightK
    {
        get
        {
            return BottomRightKProperty.GetValue();
        }
        set
        {
            BottomRightKProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The RC and LC groups each carry a Name, a K string and a Color. The declaration order
    /// differs between the two groups, but each Property is independent, so that order has no
    /// effect on the values.
    /// </summary>
    private readonly EZData.Property<string> _privateRCNameProperty = new EZData.Property<string>();
    public EZData.Property<string> RCNameProperty
    {
        get
        {
            return _privateRCNameProperty;
        }
    }
    public string RCName
    {
        get
        {
            return RCNameProperty.GetValue();
        }
        set
        {
            RCNameProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateLCNameProperty = new EZData.Property<string>();
    public EZData.Property<string> LCNameProperty
    {
        get
        {
            return _privateLCNameProperty;
        }
    }
    public string LCName
    {
        get
        {
            return LCNameProperty.GetValue();
        }
        set
        {
            LCNameProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateLCKProperty = new EZData.Property<string>();
    public EZData.Property<string> LCKProperty
    {
        get
        {
            return _privateLCKProperty;
        }
    }
    public string LCK
    {
        get
        {
            return LCKProperty.GetValue();
        }
        set
        {
            LCKProperty.SetValue(value);
        }
    }

    /// <summary>
    /// LCColor and RCColor are separate Properties from LeftColor and RightColor below, so setting
    /// one tint leaves the others unchanged.
    /// </summary>
    private readonly EZData.Property<Color> _privateLCColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> LCColorProperty
    {
        get
        {
            return _privateLCColorProperty;
        }
    }
    public Color LCColor
    {
        get
        {
            return LCColorProperty.GetValue();
        }
        set
        {
            LCColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privateRCColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> RCColorProperty
    {
        get
        {
            return _privateRCColorProperty;
        }
    }
    public Color RCColor
    {
        get
        {
            return RCColorProperty.GetValue();
        }
        set
        {
            RCColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateRCKProperty = new EZData.Property<string>();
    public EZData.Property<string> RCKProperty
    {
        get
        {
            return _privateRCKProperty;
        }
    }
    public string RCK
    {
        get
        {
            return RCKProperty.GetValue();
        }
        set
        {
            RCKProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<Color> _privateLeftColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> LeftColorProperty
    {
        get
        {
            return _privateLeftColorProperty;
        }
    }
    public Color LeftColor
    {
        get
        {
            return LeftColorProperty.GetValue();
        }
        set
        {
            LeftColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privateRightColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> RightColorProperty
    {
        get
        {
            return _privateRightColorProperty;
        }
    }
    public Color RightColor
    {
        get
        {
            return RightColorProperty.GetValue();
        }
        set
        {
            RightColorProperty.SetValue(value);
        }
    }
    /// <summary>
    /// TopTipColor and CenterTipColor are independent of the TopTip and CenterTip texts declared
    /// further down; assigning a text does not reset its tint, and assigning a tint does not touch
    /// the text.
    /// </summary>
    private readonly EZData.Property<Color> _privateTopTipColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> TopTipColorProperty
    {
        get
        {
            return _privateTopTipColorProperty;
        }
    }
    public Color TopTipColor
    {
        get
        {
            return TopTipColorProperty.GetValue();
        }
        set
        {
            TopTipColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privateCenterTipColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> CenterTipColorProperty
    {
        get
        {
            return _privateCenterTipColorProperty;
        }
    }
    public Color CenterTipColor
    {
        get
        {
            return CenterTipColorProperty.GetValue();
        }
        set
        {
            CenterTipColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateTopTipProperty = new EZData.Property<string>();
    public EZData.Property<string> TopTipProperty
    {
        get
        {
            return _privateTopTipProperty;
        }
    }
    public string TopTip
    {
        get
        {
            return TopTipProperty.GetValue();
        }
        set
        {
            TopTipProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateCenterTipProperty = new EZData.Property<string>();
    public EZData.Property<string> CenterTipProperty
    {
        get
        {
            return _privateCenterTipProperty;
        }
    }
    public string CenterTip
    {
        get
        {
            return CenterTipProperty.GetValue();
        }
        set
        {
            CenterTipProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Four corner tints, kept separate from the corner Name and K strings above, so a corner's
    /// text and its color are always set independently.
    /// </summary>
    private readonly EZData.Property<Color> _privateLeftTopColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> LeftTopColorProperty
    {
        get
        {
            return _privateLeftTopColorProperty;
        }
    }
    public Color LeftTopColor
    {
        get
        {
            return LeftTopColorProperty.GetValue();
        }
        set
        {
            LeftTopColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privateLeftBottomColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> LeftBottomColorProperty
    {
        get
        {
            return _privateLeftBottomColorProperty;
        }
    }
    public Color LeftBottomColor
    {
        get
        {
            return LeftBottomColorProperty.GetValue();
        }
        set
        {
            LeftBottomColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privateRightTopColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> RightTopColorProperty
    {
        get
        {
            return _privateRightTopColorProperty;
        }
    }
    public Color RightTopColor
    {
        get
        {
            return RightTopColorProperty.GetValue();
        }
        set
        {
            RightTopColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privateRightBottomColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> RightBottomColorProperty
    {
        get
        {
            return _privateRightBottomColorProperty;
        }
    }
    public Color RightBottomColor
    {
        get
        {
            return RightBottomColorProperty.GetValue();
        }
        set
        {
            RightBottomColorProperty.SetValue(value);
        }
    }
    /// <summary>
    /// FightStateTip and FightTime are both strings, so a time is stored as already-formatted text
    /// rather than as a number for the view to format.
    /// </summary>
    private readonly EZData.Property<string> _privateFightStateTipProperty = new EZData.Property<string>();
    public EZData.Property<string> FightStateTipProperty
    {
        get
        {
            return _privateFightStateTipProperty;
        }
    }
    public string FightStateTip
    {
        get
        {
            return FightStateTipProperty.GetValue();
        }
        set
        {
            FightStateTipProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateFightTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> FightTimeProperty
    {
        get
        {
            return _privateFightTimeProperty;
        }
    }
    public string FightTime
    {
        get
        {
            return FightTimeProperty.GetValue();
        }
        set
        {
            FightTimeProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateSendTeamNameProperty = new EZData.Property<string>();
    public EZData.Property<string> SendTeamNameProperty
    {
        get
        {
            return _privateSendTeamNameProperty;
        }
    }
    public string SendTeamName
    {
        get
        {
            return SendTeamNameProperty.GetValue();
        }
        set
        {
            SendTeamNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The only bool value in the context. No method in this class reads or writes it, so it is
    /// driven entirely from outside.
    /// </summary>
    private readonly EZData.Property<bool> _privateContollerSendHeroProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ContollerSendHeroProperty
    {
        get
        {
            return _privateContollerSendHeroProperty;
        }
    }
    public bool ContollerSendHero
    {
        get
        {
            return ContollerSendHeroProperty.GetValue();
        }
        set
        {
            ContollerSendHeroProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Opens the fight-state page by passing true to MainPageMgr. Nothing on this context changes,
    /// so calling it again only asks the manager to bring the same page in once more.
    /// </summary>
    public void ShowFightState()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneyFightState(true);
    }

    /// <summary>
    /// 查看对战队伍信息
    /// </summary>
    public void SendHeroData()
    {
        // A null or empty uid entry in Guild_req_battleMgr's user data selects the send-hero page,
        // and any non-empty uid selects the show-hero page instead. The manager is read on each
        // call, so the choice follows whatever data it holds at click time.
        if (string.IsNullOrEmpty(DataSingleton<Guild_req_battleMgr>.instance.GetUserData(Guild_req_battleKey.uid)))
        {
            // This call only asks the manager to bring in this page; the method does not close the
            // show-hero page itself.
            MonoSingleton<MainPageMgr>.instance.BringPageHugemoneySendHero(true);
        }
        else
        {

            MonoSingleton<MainPageMgr>.instance.BringPageHugemoneyShowHero(true);
        }
    }

    public void OnClickRule()
    {
        // The rule text is built as six numbered lines, each ended with a carriage return and line
        // feed. The bracketed tag pairs around highlighted phrases are left in the string for the
        // label that shows it to interpret.
        string deeds = "1、积分争夺结算时,排在[59eb01]前四名[-]的战队可以参加战队战。" + "\r\n";
        // The times and counts in these lines are literal text, not read from any configuration,
        // so changing the schedule or the team count means editing these strings.
        deeds += "2、战队战于[59eb01]周三17:30-19:15[-]或[59eb01]周六17:30-19:15[-]进行。在战队战期间，参与战队不允许进行成员变动操作。" + "\r\n";
        deeds += "3、每个战队将派遣[59eb01]10[-]支队伍参加战队战，根据对战结果判断胜负。" + "\r\n";
        deeds += "4、战队官员拥有对队伍的出阵选择权，对阵结果将在后台多次战斗生成，无需玩家操作。" + "\r\n";
        deeds += "5、奖励将通过邮件的方式进行发放，获胜战队的全体成员每日都可领取排名奖励。" + "\r\n";
        deeds += "6、未参与战队战的其他战队成员可对本期排名情况进行预测，预测正确的玩家将获得大量奖励。" + "\r\n";
        // GetValue receives the title and, on the next line, the whole concatenated body with its
        // line breaks included, so editing any one rule line changes the string passed for the
        // body.
        string Title = DataSingleton<LocalizationMgr>.instance.GetValue("战队争霸规则");
        MonoSingleton<MainPageMgr>.instance.BringPageRule(true, Title, DataSingleton<LocalizationMgr>.instance.GetValue(deeds));
    }


}
