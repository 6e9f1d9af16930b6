/*
 * Holds the values a mission HUD displays, as two EZData contexts. Each displayed value lives in a
 * readonly EZData.Property and is mirrored by a plain C# property whose getter and setter go
 * through GetValue and SetValue. Writing the plain property therefore changes the same object that
 * a binding reaches through the matching ...Property accessor. MissionContext owns one
 * Activity1Context, created in its constructor, for the activity-level readout. Activity1Context
 * also carries three plain int fields for stage tracking; these are not wrapped in Property
 * objects, so writing them calls no SetValue.
 */
using UnityEngine;
using EZData;

/// <summary>
/// Readout for activity levels: a flag, titles and values for the current and next target, and a
/// reward icon string. All values are strings, yet UI_Mission reads CurDegree back with int.Parse
/// and float.Parse. CurDegree must therefore hold plain number text in the damage, kill and point
/// modes. NextTargetDegree may instead hold localized text.
/// </summary>
public class Activity1Context : EZData.Context
{
    /// <summary>
    /// The Property instance is created once per context and, being readonly, is never replaced, so
    /// a binding taken from IsActivityLevelProperty stays attached to the live value for the
    /// context's whole life.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsActivityLevelProperty = new EZData.Property<bool>();
    /// <summary>
    /// Returns the Property object itself rather than its value, which is what binding code needs
    /// in order to observe changes; the same accessor pattern repeats for every value in both
    /// classes.
    /// </summary>
    public EZData.Property<bool> IsActivityLevelProperty
    {
        get {
            return _privateIsActivityLevelProperty;
        }
    }
    /// <summary>
    /// Reads and writes go through the Property, so setting this from code and updating it through
    /// a binding act on one stored value.
    /// </summary>
    public bool IsActivityLevel
    {
        get {
            return IsActivityLevelProperty.GetValue();
        }
        set {
            IsActivityLevelProperty.SetValue(value);
        }
    }
    /// <summary>
    /// UI_Mission.Awake sets this from a localization lookup chosen by the statistic mode. When
    /// several modes are active, the last matching branch wins.
    /// </summary>
    private readonly EZData.Property<string> _privateCurTargetTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> CurTargetTitleProperty
    {
        get {
            return _privateCurTargetTitleProperty;
        }
    }
    public string CurTargetTitle
    {
        get {
            return CurTargetTitleProperty.GetValue();
        }
        set {
            CurTargetTitleProperty.SetValue(value);
        }
    }
    /// <summary>
    /// UI_Mission.Awake sets this to "0" before any progress method runs. AddActivityLevelHurt and
    /// AddActivityLevelKill parse it with int.Parse and add to it, so it must stay an integer
    /// string; text here would make int.Parse throw FormatException.
    /// </summary>
    private readonly EZData.Property<string> _privateCurDegreeProperty = new EZData.Property<string>();
    public EZData.Property<string> CurDegreeProperty
    {
        get {
            return _privateCurDegreeProperty;
        }
    }
    public string CurDegree
    {
        get {
            return CurDegreeProperty.GetValue();
        }
        set {
            CurDegreeProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Set alongside CurTargetTitle in every statistic branch of UI_Mission.Awake, always from the
    /// same localization key.
    /// </summary>
    private readonly EZData.Property<string> _privateNextTargetTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> NextTargetTitleProperty
    {
        get {
            return _privateNextTargetTitleProperty;
        }
    }
    public string NextTargetTitle
    {
        get {
            return NextTargetTitleProperty.GetValue();
        }
        set {
            NextTargetTitleProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Holds either a number as text, meaning the next stage threshold or the current reward total,
    /// or localized text once the last stage is passed. UI_Mission only ever writes this value and
    /// never parses it, so mixing numbers and text here is harmless.
    /// </summary>
    private readonly EZData.Property<string> _privateNextTargetDegreeProperty = new EZData.Property<string>();
    public EZData.Property<string> NextTargetDegreeProperty
    {
        get {
            return _privateNextTargetDegreeProperty;
        }
    }
    public string NextTargetDegree
    {
        get {
            return NextTargetDegreeProperty.GetValue();
        }
        set {
            NextTargetDegreeProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Filled from the first entry of the activity's rewards1 field. That field is split on ';',
    /// then on '&amp;', and the first piece is passed to Tools.GetIconByDataId.
    /// </summary>
    private readonly EZData.Property<string> _privateActivityRewardIconProperty = new EZData.Property<string>();
    public EZData.Property<string> ActivityRewardIconProperty
    {
        get {
            return _privateActivityRewardIconProperty;
        }
    }
    public string ActivityRewardIcon
    {
        get {
            return ActivityRewardIconProperty.GetValue();
        }
        set {
            ActivityRewardIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Index of the next unmet stage in UI_Mission's damageStage or killStage array. It starts at
    /// 0, only increases, and equals Max_Stage once every stage is passed.
    /// </summary>
    public int Cur_Stage;
    /// <summary>
    /// The default of 5 is overwritten in Awake by the stage array length in damage and kill mode,
    /// and by 0 in survival mode. Point mode keeps 5, but AddPointStatisticData never reads it. A
    /// value of 0 turns off stage tracking in the hurt and kill methods.
    /// </summary>
    public int Max_Stage = 5;
    /// <summary>
    /// Reward granted before any progress. UI_Mission adds the progress-scaled part to it; for
    /// example, a base of 100 plus 0.4 × 50 gives 120.
    /// </summary>
    public int Base_Reward = 0;

}
/// <summary>
/// Top-level context that UI_Mission.Awake creates and passes to View.SetContext. It holds the HUD
/// flags, the lbl and MissionIcon strings, colors, the Fps text and the nested activity context.
/// </summary>
public class MissionContext : EZData.Context
{

    /// <summary>
    /// Creating activityCtx here means it is non-null as soon as the context exists, so Awake can
    /// write activity fields without a null check.
    /// </summary>
    public MissionContext()
    {
        activityCtx = new Activity1Context();
    }

    /// <summary>
    /// The private setter keeps the nested context fixed after construction, so bindings made to
    /// its properties never point at a stale instance.
    /// </summary>
    public Activity1Context activityCtx
    {
        get;
        private set;
    }

    /// <summary>
    /// This and the other eight lbl string entries, followed by three MissionIcon entries, all use
    /// the same Property-plus-wrapper pattern; only their names differ.
    /// </summary>
    private readonly EZData.Property<string> _privatelbl1_1Property = new EZData.Property<string>();
    public EZData.Property<string> lbl1_1Property
    {
        get {
            return _privatelbl1_1Property;
        }
    }
    public string lbl1_1
    {
        get {
            return lbl1_1Property.GetValue();
        }
        set {
            lbl1_1Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl1_2Property = new EZData.Property<string>();
    public EZData.Property<string> lbl1_2Property
    {
        get {
            return _privatelbl1_2Property;
        }
    }
    public string lbl1_2
    {
        get {
            return lbl1_2Property.GetValue();
        }
        set {
            lbl1_2Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl1_3Property = new EZData.Property<string>();
    public EZData.Property<string> lbl1_3Property
    {
        get {
            return _privatelbl1_3Property;
        }
    }
    public string lbl1_3
    {
        get {
            return lbl1_3Property.GetValue();
        }
        set {
            lbl1_3Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl2_1Property = new EZData.Property<string>();
    public EZData.Property<string> lbl2_1Property
    {
        get {
            return _privatelbl2_1Property;
        }
    }
    public string lbl2_1
    {
        get {
            return lbl2_1Property.GetValue();
        }
        set {
            lbl2_1Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl2_2Property = new EZData.Property<string>();
    public EZData.Property<string> lbl2_2Property
    {
        get {
            return _privatelbl2_2Property;
        }
    }
    public string lbl2_2
    {
        get {
            return lbl2_2Property.GetValue();
        }
        set {
            lbl2_2Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl2_3Property = new EZData.Property<string>();
    public EZData.Property<string> lbl2_3Property
    {
        get {
            return _privatelbl2_3Property;
        }
    }
    public string lbl2_3
    {
        get {
            return lbl2_3Property.GetValue();
        }
        set {
            lbl2_3Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl3_1Property = new EZData.Property<string>();
    public EZData.Property<string> lbl3_1Property
    {
        get {
            return _privatelbl3_1Property;
        }
    }
    public string lbl3_1
    {
        get {
            return lbl3_1Property.GetValue();
        }
        set {
            lbl3_1Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl3_2Property = new EZData.Property<string>();
    public EZData.Property<string> lbl3_2Property
    {
        get {
            return _privatelbl3_2Property;
        }
    }
    public string lbl3_2
    {
        get {
            return lbl3_2Property.GetValue();
        }
        set {
            lbl3_2Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privatelbl3_3Property = new EZData.Property<string>();
    public EZData.Property<string> lbl3_3Property
    {
        get {
            return _privatelbl3_3Property;
        }
    }
    public string lbl3_3
    {
        get {
            return lbl3_3Property.GetValue();
        }
        set {
            lbl3_3Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateMissionIcon1Property = new EZData.Property<string>();
    public EZData.Property<string> MissionIcon1Property
    {
        get {
            return _privateMissionIcon1Property;
        }
    }
    public string MissionIcon1
    {
        get {
            return MissionIcon1Property.GetValue();
        }
        set {
            MissionIcon1Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateMissionIcon2Property = new EZData.Property<string>();
    public EZData.Property<string> MissionIcon2Property
    {
        get {
            return _privateMissionIcon2Property;
        }
    }
    public string MissionIcon2
    {
        get {
            return MissionIcon2Property.GetValue();
        }
        set {
            MissionIcon2Property.SetValue(value);
        }
    }
    private readonly EZData.Property<string> _privateMissionIcon3Property = new EZData.Property<string>();
    public EZData.Property<string> MissionIcon3Property
    {
        get {
            return _privateMissionIcon3Property;
        }
    }
    public string MissionIcon3
    {
        get {
            return MissionIcon3Property.GetValue();
        }
        set {
            MissionIcon3Property.SetValue(value);
        }
    }

    /// <summary>
    /// Color entries exist only for the _2 and _3 entries of each lbl row, none for the _1 entries.
    /// The Color type comes from UnityEngine.
    /// </summary>
    private readonly EZData.Property<Color> _privatelbl1_2ColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> lbl1_2ColorProperty 
    {
        get {
            return _privatelbl1_2ColorProperty;
        }
    }
    public Color lbl1_2Color 
    {
        get {
            return lbl1_2ColorProperty.GetValue();
        }
        set {
            lbl1_2ColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privatelbl1_3ColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> lbl1_3ColorProperty
    {
        get {
            return _privatelbl1_3ColorProperty;
        }
    }
    public Color lbl1_3Color
    {
        get {
            return lbl1_3ColorProperty.GetValue();
        }
        set {
            lbl1_3ColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privatelbl2_2ColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> lbl2_2ColorProperty
    {
        get {
            return _privatelbl2_2ColorProperty;
        }
    }
    public Color lbl2_2Color
    {
        get {
            return lbl2_2ColorProperty.GetValue();
        }
        set {
            lbl2_2ColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privatelbl2_3ColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> lbl2_3ColorProperty
    {
        get {
            return _privatelbl2_3ColorProperty;
        }
    }
    public Color lbl2_3Color
    {
        get {
            return lbl2_3ColorProperty.GetValue();
        }
        set {
            lbl2_3ColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privatelbl3_2ColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> lbl3_2ColorProperty
    {
        get {
            return _privatelbl3_2ColorProperty;
        }
    }
    public Color lbl3_2Color
    {
        get {
            return lbl3_2ColorProperty.GetValue();
        }
        set {
            lbl3_2ColorProperty.SetValue(value);
        }
    }
    private readonly EZData.Property<Color> _privatelbl3_3ColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> lbl3_3ColorProperty
    {
        get {
            return _privatelbl3_3ColorProperty;
        }
    }
    public Color lbl3_3Color
    {
        get {
            return lbl3_3ColorProperty.GetValue();
        }
        set {
            lbl3_3ColorProperty.SetValue(value);
        }
    }

    /// <summary>
    /// UI_Mission.Awake first sets this to true, then overrides it by game type. Types matched by
    /// none of its branches keep true.
    /// </summary>
    private readonly EZData.Property<bool> _privateTaskInformationProperty = new EZData.Property<bool>();
    public EZData.Property<bool> TaskInformationProperty
    {
        get {
            return _privateTaskInformationProperty;
        }
    }
    public bool TaskInformation
    {
        get {
            return TaskInformationProperty.GetValue();
        }
        set {
            TaskInformationProperty.SetValue(value);
        }
    }
    /// <summary>
    /// UI_Mission.Update writes this roughly once per second as a whole number of frames per second
    /// converted to text.
    /// </summary>
    private readonly EZData.Property<string> _privateFpsProperty = new EZData.Property<string>();
    public EZData.Property<string> FpsProperty
    {
        get {
            return _privateFpsProperty;
        }
    }
    public string Fps
    {
        get {
            return FpsProperty.GetValue();
        }
        set {
            FpsProperty.SetValue(value);
        }
    }
    /// <summary>
    /// UI_Mission.Awake sets this false for teaching missions and several PvP-style game types, and
    /// true for all others.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowPauseProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowPauseProperty
    {
        get {
            return _privateIsShowPauseProperty;
        }
    }
    public bool IsShowPause
    {
        get {
            return IsShowPauseProperty.GetValue();
        }
        set {
            IsShowPauseProperty.SetValue(value);
        }
    }

}
