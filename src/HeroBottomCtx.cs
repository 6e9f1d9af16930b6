/*
 * Holds the display state for one hero slot in a bottom list, with each value kept in an EZData
 * Property so it can be read through its Property object as well as through a plain accessor.
 * SetHeroInfo fills the slot from a roles row, chosen from the normal or PVP manager by hid. It
 * then calls SetSkinIcon for the icon and background fields and SetStarLv for the star text, and
 * fills level and camp. SetQuality separately turns the last digit of an id into one of five
 * quality flags. Copy clones another slot's values, and click and hunt-info calls pass this
 * instance to the main page's pageBottom.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class HeroBottomCtx : BaseUnitContext, IHeroSetSkin
{
    /// <summary>
    /// Every backing Property is readonly and built once per instance. A reference taken from a
    /// ...Property getter therefore stays the same object for the life of this context, and only
    /// its value changes.
    /// </summary>
    private readonly Property<bool> _privateCanUpdateAttackProperty = new Property<bool>();

    private readonly Property<bool> _privateIsBlueProperty = new Property<bool>();

    private readonly Property<bool> _privateIsRedProperty = new Property<bool>();

    private readonly Property<string> _privateIconNameProperty = new Property<string>();

    private readonly Property<string> _privateStepBorderProperty = new Property<string>();

    private readonly Property<string> _privateStepBgProperty = new Property<string>();

    private readonly Property<bool> _privateIsUnLockProperty = new Property<bool>();

    private readonly Property<string> _privateQualityLvProperty = new Property<string>();

    private readonly Property<string> _privateLevelProperty = new Property<string>();

    private readonly Property<string> _privateLevelLabelProperty = new Property<string>();

    /// <summary>
    /// Only the StarCollection getter exposes this collection. Nothing in this class adds items to
    /// it, and Copy leaves it as it is.
    /// </summary>
    private readonly Collection<StarItemCtx> _privateStarCollection = new Collection<StarItemCtx>(false);

    private readonly Property<bool> _privateIsQuality1Property = new Property<bool>();

    private readonly Property<bool> _privateIsQuality2Property = new Property<bool>();

    private readonly Property<bool> _privateIsQuality3Property = new Property<bool>();

    private readonly Property<bool> _privateIsQuality4Property = new Property<bool>();

    private readonly Property<bool> _privateIsQuality5Property = new Property<bool>();

    private readonly Property<bool> _privateShowCheckProperty = new Property<bool>();

    private readonly Property<bool> _privateShowPvpCheckProperty = new Property<bool>();

    private readonly Property<bool> _privateShowSelectProperty = new Property<bool>();

    private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();

    private readonly Property<bool> _privateShowHuntInfoProperty = new Property<bool>();

    private readonly Property<float> _privateHpProgressProperty = new Property<float>();

    private readonly Property<bool> _privateIsDieProperty = new Property<bool>();

    private readonly Property<string> _privateStarCountProperty = new Property<string>();

    private readonly Property<bool> _privateShowMaskProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowRedPointProperty = new Property<bool>();

    private readonly Property<string> _privateCampProperty = new Property<string>();

    private readonly Property<bool> _privateShowOtherCheckProperty = new Property<bool>();

    private readonly Property<string> _privateCheckIconProperty = new Property<string>();

    private readonly Property<bool> _privateIsLockSuperiseProperty = new Property<bool>();

    private readonly Property<string> _privateLockSuperiseProperty = new Property<string>();

    private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();

    /// <summary>
    /// A plain field rather than a Property. It is set by SetHeroInfo and Copy, and is the key
    /// SetHeroInfo uses for the roles dictionaries.
    /// </summary>
    public string hid;

    /// <summary>
    /// Each Property getter below returns its backing object unchanged. Each matching plain
    /// property reads through GetValue and writes through SetValue(value, false), and this pattern
    /// repeats for every value in the class.
    /// </summary>
    public Property<bool> CanUpdateAttackProperty
    {
        get
        {
            return this._privateCanUpdateAttackProperty;
        }
    }

    /// <summary>
    /// Nothing in this class sets CanUpdateAttack except Copy, so callers outside it supply the
    /// value.
    /// </summary>
    public bool CanUpdateAttack
    {
        get
        {
            return this.CanUpdateAttackProperty.GetValue();
        }
        set
        {
            this.CanUpdateAttackProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// IsBlue and IsRed are separate flags, and nothing here stops both being true at once.
    /// </summary>
    public Property<bool> IsBlueProperty
    {
        get
        {
            return this._privateIsBlueProperty;
        }
    }

    public bool IsBlue
    {
        get
        {
            return this.IsBlueProperty.GetValue();
        }
        set
        {
            this.IsBlueProperty.SetValue(value, false);
        }
    }

    public Property<bool> IsRedProperty
    {
        get
        {
            return this._privateIsRedProperty;
        }
    }

    public bool IsRed
    {
        get
        {
            return this.IsRedProperty.GetValue();
        }
        set
        {
            this.IsRedProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// SetSkinIcon sets IconName together with StepBorder and StepBg from one skin record, so the
    /// three stay matched unless a caller writes one alone.
    /// </summary>
    public Property<string> IconNameProperty
    {
        get
        {
            return this._privateIconNameProperty;
        }
    }

    public string IconName
    {
        get
        {
            return this.IconNameProperty.GetValue();
        }
        set
        {
            this.IconNameProperty.SetValue(value, false);
        }
    }

    public Property<string> StepBorderProperty
    {
        get
        {
            return this._privateStepBorderProperty;
        }
    }

    public string StepBorder
    {
        get
        {
            return this.StepBorderProperty.GetValue();
        }
        set
        {
            this.StepBorderProperty.SetValue(value, false);
        }
    }

    public Property<string> StepBgProperty
    {
        get
        {
            return this._privateStepBgProperty;
        }
    }

    public string StepBg
    {
        get
        {
            return this.StepBgProperty.GetValue();
        }
        set
        {
            this.StepBgProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Like CanUpdateAttack, IsUnLock is only written here by Copy.
    /// </summary>
    public Property<bool> IsUnLockProperty
    {
        get
        {
            return this._privateIsUnLockProperty;
        }
    }

    public bool IsUnLock
    {
        get
        {
            return this.IsUnLockProperty.GetValue();
        }
        set
        {
            this.IsUnLockProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Holds the one-character text cut from the end of an id by SetQuality, for example "3" for an
    /// id ending in 3.
    /// </summary>
    public Property<string> QualityLvProperty
    {
        get
        {
            return this._privateQualityLvProperty;
        }
    }

    public string QualityLv
    {
        get
        {
            return this.QualityLvProperty.GetValue();
        }
        set
        {
            this.QualityLvProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Level holds the bare number as text, and LevelLabel holds the same number with an "LV"
    /// prefix. SetHeroInfo sets both from one GetHeroLevel call.
    /// </summary>
    public Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }
    }

    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value, false);
        }
    }

    public Property<string> LevelLabelProperty
    {
        get
        {
            return this._privateLevelLabelProperty;
        }
    }

    public string LevelLabel
    {
        get
        {
            return this.LevelLabelProperty.GetValue();
        }
        set
        {
            this.LevelLabelProperty.SetValue(value, false);
        }
    }

    public Collection<StarItemCtx> StarCollection
    {
        get
        {
            return this._privateStarCollection;
        }
    }

    /// <summary>
    /// IsQuality1 to IsQuality5 are set by SetQuality, which clears all five first. At most one of
    /// them is true after that call.
    /// </summary>
    public Property<bool> IsQuality1Property
    {
        get
        {
            return this._privateIsQuality1Property;
        }
    }

    public bool IsQuality1
    {
        get
        {
            return this.IsQuality1Property.GetValue();
        }
        set
        {
            this.IsQuality1Property.SetValue(value, false);
        }
    }

    public Property<bool> IsQuality2Property
    {
        get
        {
            return this._privateIsQuality2Property;
        }
    }

    public bool IsQuality2
    {
        get
        {
            return this.IsQuality2Property.GetValue();
        }
        set
        {
            this.IsQuality2Property.SetValue(value, false);
        }
    }

    public Property<bool> IsQuality3Property
    {
        get
        {
            return this._privateIsQuality3Property;
        }
    }

    public bool IsQuality3
    {
        get
        {
            return this.IsQuality3Property.GetValue();
        }
        set
        {
            this.IsQuality3Property.SetValue(value, false);
        }
    }

    public Property<bool> IsQuality4Property
    {
        get
        {
            return this._privateIsQuality4Property;
        }
    }

    public bool IsQuality4
    {
        get
        {
            return this.IsQuality4Property.GetValue();
        }
        set
        {
            this.IsQuality4Property.SetValue(value, false);
        }
    }

    public Property<bool> IsQuality5Property
    {
        get
        {
            return this._privateIsQuality5Property;
        }
    }

    public bool IsQuality5
    {
        get
        {
            return this.IsQuality5Property.GetValue();
        }
        set
        {
            this.IsQuality5Property.SetValue(value, false);
        }
    }

    public Property<bool> ShowCheckProperty
    {
        get
        {
            return this._privateShowCheckProperty;
        }
    }

    public bool ShowCheck
    {
        get
        {
            return this.ShowCheckProperty.GetValue();
        }
        set
        {
            this.ShowCheckProperty.SetValue(value, false);
        }
    }

    public Property<bool> ShowPvpCheckProperty
    {
        get
        {
            return this._privateShowPvpCheckProperty;
        }
    }

    public bool ShowPvpCheck
    {
        get
        {
            return this.ShowPvpCheckProperty.GetValue();
        }
        set
        {
            this.ShowPvpCheckProperty.SetValue(value, false);
        }
    }

    public Property<bool> ShowSelectProperty
    {
        get
        {
            return this._privateShowSelectProperty;
        }
    }

    public bool ShowSelect
    {
        get
        {
            return this.ShowSelectProperty.GetValue();
        }
        set
        {
            this.ShowSelectProperty.SetValue(value, false);
        }
    }

    public Property<bool> IsSelectProperty
    {
        get
        {
            return this._privateIsSelectProperty;
        }
    }

    public bool IsSelect
    {
        get
        {
            return this.IsSelectProperty.GetValue();
        }
        set
        {
            this.IsSelectProperty.SetValue(value, false);
        }
    }

    public Property<bool> ShowHuntInfoProperty
    {
        get
        {
            return this._privateShowHuntInfoProperty;
        }
    }

    public bool ShowHuntInfo
    {
        get
        {
            return this.ShowHuntInfoProperty.GetValue();
        }
        set
        {
            this.ShowHuntInfoProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Stored as given: nothing in this class clamps HpProgress to a range.
    /// </summary>
    public Property<float> HpProgressProperty
    {
        get
        {
            return this._privateHpProgressProperty;
        }
    }

    public float HpProgress
    {
        get
        {
            return this.HpProgressProperty.GetValue();
        }
        set
        {
            this.HpProgressProperty.SetValue(value, false);
        }
    }

    public Property<bool> IsDieProperty
    {
        get
        {
            return this._privateIsDieProperty;
        }
    }

    public bool IsDie
    {
        get
        {
            return this.IsDieProperty.GetValue();
        }
        set
        {
            this.IsDieProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Holds whatever string SetStarLv receives. SetHeroInfo passes the result of
    /// Tools.GetHeroStarByQualityAndNode here.
    /// </summary>
    public Property<string> StarCountProperty
    {
        get
        {
            return this._privateStarCountProperty;
        }
    }

    public string StarCount
    {
        get
        {
            return this.StarCountProperty.GetValue();
        }
        set
        {
            this.StarCountProperty.SetValue(value, false);
        }
    }

    public Property<bool> ShowMaskProperty
    {
        get
        {
            return this._privateShowMaskProperty;
        }
    }

    public bool ShowMask
    {
        get
        {
            return this.ShowMaskProperty.GetValue();
        }
        set
        {
            this.ShowMaskProperty.SetValue(value, false);
        }
    }

    public Property<bool> IsShowRedPointProperty
    {
        get
        {
            return this._privateIsShowRedPointProperty;
        }
    }

    public bool IsShowRedPoint
    {
        get
        {
            return this.IsShowRedPointProperty.GetValue();
        }
        set
        {
            this.IsShowRedPointProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Set by SetHeroInfo to the raw camp value that RoleMgr returns for the hero's cid.
    /// </summary>
    public Property<string> CampProperty
    {
        get
        {
            return this._privateCampProperty;
        }
    }

    public string Camp
    {
        get
        {
            return this.CampProperty.GetValue();
        }
        set
        {
            this.CampProperty.SetValue(value, false);
        }
    }

    public Property<bool> ShowOtherCheckProperty
    {
        get
        {
            return this._privateShowOtherCheckProperty;
        }
    }

    public bool ShowOtherCheck
    {
        get
        {
            return this.ShowOtherCheckProperty.GetValue();
        }
        set
        {
            this.ShowOtherCheckProperty.SetValue(value, false);
        }
    }

    public Property<string> CheckIconProperty
    {
        get
        {
            return this._privateCheckIconProperty;
        }
    }

    public string CheckIcon
    {
        get
        {
            return this.CheckIconProperty.GetValue();
        }
        set
        {
            this.CheckIconProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// IsLockSuperise and LockSuperise are stored separately, so writing one does not change the
    /// other.
    /// </summary>
    public Property<bool> IsLockSuperiseProperty
    {
        get
        {
            return this._privateIsLockSuperiseProperty;
        }
    }

    public bool IsLockSuperise
    {
        get
        {
            return this.IsLockSuperiseProperty.GetValue();
        }
        set
        {
            this.IsLockSuperiseProperty.SetValue(value, false);
        }
    }

    public Property<string> LockSuperiseProperty
    {
        get
        {
            return this._privateLockSuperiseProperty;
        }
    }

    public string LockSuperise
    {
        get
        {
            return this.LockSuperiseProperty.GetValue();
        }
        set
        {
            this.LockSuperiseProperty.SetValue(value, false);
        }
    }

    public Property<bool> IsEmptyProperty
    {
        get
        {
            return this._privateIsEmptyProperty;
        }
    }

    public bool IsEmpty
    {
        get
        {
            return this.IsEmptyProperty.GetValue();
        }
        set
        {
            this.IsEmptyProperty.SetValue(value, false);
        }
    }

    /// <summary>
    /// Clones every Property-backed value and hid from another slot, plus IsShow from the base
    /// class, before running the base copy. StarCollection is not part of the copy.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        // A direct cast, so passing any BaseUnitContext that is not a HeroBottomCtx throws
        // InvalidCastException before anything is copied.
        HeroBottomCtx heroBottomCtx = (HeroBottomCtx)source;
        this.hid = heroBottomCtx.hid;
        this.IsBlue = heroBottomCtx.IsBlue;
        this.IsRed = heroBottomCtx.IsRed;
        this.IconName = heroBottomCtx.IconName;
        this.StepBg = heroBottomCtx.StepBg;
        this.StepBorder = heroBottomCtx.StepBorder;
        this.CanUpdateAttack = heroBottomCtx.CanUpdateAttack;
        this.IsUnLock = heroBottomCtx.IsUnLock;
        this.QualityLv = heroBottomCtx.QualityLv;
        this.Level = heroBottomCtx.Level;
        this.LevelLabel = heroBottomCtx.LevelLabel;
        this.IsQuality1 = heroBottomCtx.IsQuality1;
        this.IsQuality2 = heroBottomCtx.IsQuality2;
        this.IsQuality3 = heroBottomCtx.IsQuality3;
        this.IsQuality4 = heroBottomCtx.IsQuality4;
        this.IsQuality5 = heroBottomCtx.IsQuality5;
        this.ShowCheck = heroBottomCtx.ShowCheck;
        this.ShowPvpCheck = heroBottomCtx.ShowPvpCheck;
        this.ShowSelect = heroBottomCtx.ShowSelect;
        // IsShow is inherited, yet it is assigned here explicitly alongside this class's own
        // values.
        this.IsShow = heroBottomCtx.IsShow;
        this.IsSelect = heroBottomCtx.IsSelect;
        this.ShowHuntInfo = heroBottomCtx.ShowHuntInfo;
        this.HpProgress = heroBottomCtx.HpProgress;
        this.IsDie = heroBottomCtx.IsDie;
        this.StarCount = heroBottomCtx.StarCount;
        this.ShowMask = heroBottomCtx.ShowMask;
        this.IsShowRedPoint = heroBottomCtx.IsShowRedPoint;
        this.Camp = heroBottomCtx.Camp;
        this.ShowOtherCheck = heroBottomCtx.ShowOtherCheck;
        this.CheckIcon = heroBottomCtx.CheckIcon;
        this.IsLockSuperise = heroBottomCtx.IsLockSuperise;
        this.LockSuperise = heroBottomCtx.LockSuperise;
        this.IsEmpty = heroBottomCtx.IsEmpty;
        // The base copy runs last, after all of this class's values are already in place.
        base.Copy(source);
    }

    /// <summary>
    /// Stores the star text as given, with no parsing or checks.
    /// </summary>
    public void SetStarLv(string starLv)
    {
        this.StarCount = starLv;
    }

    /// <summary>
    /// Uses the last character of hcid as a quality digit. For example, "10024" gives QualityLv "4"
    /// and only IsQuality4 true. A digit outside 1 to 5 clears all five flags but still stores the
    /// digit in QualityLv.
    /// </summary>
    public void SetQuality(string hcid)
    {
        // Throws ArgumentOutOfRangeException for an empty hcid and NullReferenceException for
        // null.
        this.QualityLv = hcid.Substring(hcid.Length - 1);
        // int.Parse throws FormatException when the last character is not a digit, after QualityLv
        // has already been overwritten.
        int quality = int.Parse(this.QualityLv);
        // All flags are cleared first, so a value from an earlier call never stays set beside the
        // new one.
        this.IsQuality1 = false;
        this.IsQuality2 = false;
        this.IsQuality3 = false;
        this.IsQuality4 = false;
        this.IsQuality5 = false;
        if (quality == 1)
        {
            this.IsQuality1 = true;
            return;
        }
        if (quality == 2)
        {
            this.IsQuality2 = true;
            return;
        }
        if (quality == 3)
        {
            this.IsQuality3 = true;
            return;
        }
        if (quality == 4)
        {
            this.IsQuality4 = true;
            return;
        }
        if (quality == 5)
        {
            this.IsQuality5 = true;
        }
    }

    /// <summary>
    /// The hid must exist in the chosen manager's IdDataDic, or the indexer throws
    /// KeyNotFoundException. The row values are parsed with int.Parse, so a non-numeric node,
    /// proexp or starlv value throws FormatException. Fields set before a failure keep their new
    /// values.
    /// </summary>
    public void SetHeroInfo(string hid, bool isPvp = false)
    {
        this.hid = hid;
        Dictionary<string, string> roleRow;
        // isPvp selects which manager's rows are read for cid, node and proexp, and it is passed
        // on to SetSkinIcon.
        if (!isPvp)
        {
            roleRow = DataSingleton<UserRolesMgr>.instance.IdDataDic[hid];
        }
        else
        {
            roleRow = DataSingleton<PvpUserRolesMgr>.instance.IdDataDic[hid];
        }
        // The row stores every column as a string keyed by the enum member's name, so cid is the
        // raw id text.
        string cid = roleRow[UserRolesKey.cid.ToString()];
        // Called with isHid true because the id passed is the hid, not the cid.
        this.SetSkinIcon(hid, true, isPvp);
        int starLv = int.Parse(roleRow[UserRolesKey.starlv.ToString()]);
        // The node and proexp columns are parsed to int and passed with cid to Tools.GetRealNode,
        // which returns text that is parsed back to int on the next line.
        string realNode = Tools.GetRealNode(cid, int.Parse(roleRow[UserRolesKey.node.ToString()].ToString()), int.Parse(roleRow[UserRolesKey.proexp.ToString()].ToString()));
        // The quality argument is the last digit of cid, read the same way SetQuality reads its
        // id. For example, a cid ending in 5 passes 5.
        string heroStarByQualityAndNode = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1)), int.Parse(realNode));
        this.SetStarLv(heroStarByQualityAndNode);
        // The level always comes from UserRolesMgr, whichever manager supplied the row above.
        int heroLevel = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(hid);
        this.Level = heroLevel.ToString();
        // A level of 12 gives Level "12" and LevelLabel "LV12".
        this.LevelLabel = "LV" + heroLevel;
        // Camp is looked up by cid in RoleMgr, not by hid.
        string camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.camp.ToString());
        this.Camp = camp;
    }

    /// <summary>
    /// Hands this slot to the main page's pageBottom, which fills in the hunt display.
    /// </summary>
    public void SetHeroHuntInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.SetHeroHuntInfo(this);
    }

    /// <summary>
    /// Forwards to the same OnClickHero as OnClick, but skips the IsShow check and the selection
    /// sound.
    /// </summary>
    public virtual void FirstOnClick()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.OnClickHero(this);
    }

    /// <summary>
    /// Virtual, so a subclass can replace the sound and forwarding below.
    /// </summary>
    public virtual void OnClick()
    {
        // A slot whose IsShow is false ignores the click entirely, with no sound and no
        // forwarding.
        if (!this.IsShow)
        {
            return;
        }
        // The sound broadcast is sent before the click is forwarded, so it plays even if
        // OnClickHero throws.
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SelectHero, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageBottom.OnClickHero(this);
    }

    /// <summary>
    /// Passes id, isHid and isPvp unchanged to HeroSkinMgr and copies three fields from the result.
    /// If GetHeroSkinData returns null, the first field read throws NullReferenceException.
    /// </summary>
    public void SetSkinIcon(string id, bool isHid, bool isPvp = false)
    {
        SkinHeroData heroSkinData = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(id, isHid, isPvp);
        this.IconName = heroSkinData.icon;
        this.StepBg = heroSkinData.stepBg;
        this.StepBorder = heroSkinData.stepBorder;
    }
}
