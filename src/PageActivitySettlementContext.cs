/*
 * Holds the values shown on an activity settlement page as EZData properties, and returns the game
 * to the main menu scene when asked. Each value lives in a private readonly Property field that is
 * exposed twice: once as the Property object itself, for code that binds to it, and once as a
 * plain typed property whose getter and setter call GetValue and SetValue on that same object.
 * Reward items go into a Collection, and the constructor creates four HeroInforContext children
 * for the summoner and three heroes. BackMainGUI ignores the stored values: it picks the main page
 * from Tools.IsPVE and starts an asynchronous load of the MainGUI level.
 */
using UnityEngine;

public class PageActivitySettlementContext : EZData.Context
{
    /// <summary>
    /// Every field is readonly and created inline, so the Property object a caller gets from a
    /// ...Property getter stays the same for the life of this context, and a reference taken once
    /// keeps seeing later writes.
    /// </summary>
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDegreeNumProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateGradeTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDegreeTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRewardTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateShowSettlementExpPlaneProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateStarTopProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateShowRePlayProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateIsPveProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateNoStartTopProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateFinishTimeProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateGoldCoinNumberProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMagicStoneNumberProperty = new EZData.Property<string>();
    /// <summary>
    /// Created empty here and never replaced, since SettlementGood has no setter; callers add and
    /// remove items on this same instance.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> _privateSettlementGood = new EZData.Collection<BaseItemContext>(false);

    private readonly EZData.Property<string> _privateEquipNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateEquipDescriptProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsShowNextLevelBtnProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateCurrentFightValueProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateNextFightValueProperty = new EZData.Property<string>();


    /// <summary>
    /// Creating the four child contexts here means SummonerInfor and Hero1 to Hero3 are never null
    /// after construction, and their private setters let outside code change only their contents,
    /// not swap them.
    /// </summary>
    public PageActivitySettlementContext()
    {
        this.SummonerInfor = new HeroInforContext();
        this.Hero1 = new HeroInforContext();
        this.Hero2 = new HeroInforContext();
        this.Hero3 = new HeroInforContext();
    }


    /// <summary>
    /// Returns the shared Property object itself, so anything attached to it sees every later
    /// change made through Title.
    /// </summary>
    public EZData.Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
    }


    /// <summary>
    /// Typed wrapper over TitleProperty. The same getter and setter pattern repeats for every
    /// scalar value below, so a value written through either form is read back by both.
    /// </summary>
    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }

    public EZData.Property<string> DegreeNumProperty
    {
        get
        {
            return this._privateDegreeNumProperty;
        }
    }

    /// <summary>
    /// Kept as a string, like the gold, magic stone, finish time and fight values, so any number is
    /// formatted by the caller before it is stored; nothing here parses or checks it.
    /// </summary>
    public string DegreeNum
    {
        get
        {
            return this.DegreeNumProperty.GetValue();
        }
        set
        {
            this.DegreeNumProperty.SetValue(value);
        }
    }

    public EZData.Property<string> GradeTitleProperty
    {
        get
        {
            return this._privateGradeTitleProperty;
        }
    }

    public string GradeTitle
    {
        get
        {
            return this.GradeTitleProperty.GetValue();
        }
        set
        {
            this.GradeTitleProperty.SetValue(value);
        }
    }

    public EZData.Property<string> DegreeTitleProperty
    {
        get
        {
            return this._privateDegreeTitleProperty;
        }
    }

    public string DegreeTitle
    {
        get
        {
            return this.DegreeTitleProperty.GetValue();
        }
        set
        {
            this.DegreeTitleProperty.SetValue(value);
        }
    }

    public EZData.Property<string> RewardTitleProperty
    {
        get
        {
            return this._privateRewardTitleProperty;
        }
    }

    public string RewardTitle
    {
        get
        {
            return this.RewardTitleProperty.GetValue();
        }
        set
        {
            this.RewardTitleProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> ShowSettlementExpPlaneProperty
    {
        get
        {
            return this._privateShowSettlementExpPlaneProperty;
        }
    }

    public bool ShowSettlementExpPlane
    {
        get
        {
            return this.ShowSettlementExpPlaneProperty.GetValue();
        }
        set
        {
            this.ShowSettlementExpPlaneProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> StarTopProperty
    {
        get
        {
            return this._privateStarTopProperty;
        }
    }


    /// <summary>
    /// StarTop and NoStartTop each have their own storage, and nothing in this class ties one to
    /// the other, so setting one leaves the other unchanged.
    /// </summary>
    public bool StarTop
    {
        get
        {
            return this.StarTopProperty.GetValue();
        }
        set
        {
            this.StarTopProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> ShowRePlayProperty
    {
        get
        {
            return this._privateShowRePlayProperty;
        }
    }

    public bool ShowRePlay
    {
        get
        {
            return this.ShowRePlayProperty.GetValue();
        }
        set
        {
            this.ShowRePlayProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> IsPveProperty
    {
        get
        {
            return this._privateIsPveProperty;
        }
    }
    /// <summary>
    /// Stored flag only. BackMainGUI does not read it and asks Tools.IsPVE instead, so changing
    /// IsPve does not change where the return goes.
    /// </summary>
    public bool IsPve
    {
        get
        {
            return this.IsPveProperty.GetValue();
        }
        set
        {
            this.IsPveProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> NoStartTopProperty
    {
        get
        {
            return this._privateNoStartTopProperty;
        }
    }

    public bool NoStartTop
    {
        get
        {
            return this.NoStartTopProperty.GetValue();
        }
        set
        {
            this.NoStartTopProperty.SetValue(value);
        }
    }

    public EZData.Property<string> FinishTimeProperty
    {
        get
        {
            return this._privateFinishTimeProperty;
        }
    }

    public string FinishTime
    {
        get
        {
            return this.FinishTimeProperty.GetValue();
        }
        set
        {
            this.FinishTimeProperty.SetValue(value);
        }
    }


    public EZData.Property<string> GoldCoinNumberProperty
    {
        get
        {
            return this._privateGoldCoinNumberProperty;
        }
    }

    public string GoldCoinNumber
    {
        get
        {
            return this.GoldCoinNumberProperty.GetValue();
        }
        set
        {
            this.GoldCoinNumberProperty.SetValue(value);
        }
    }

    public EZData.Property<string> MagicStoneNumberProperty
    {
        get
        {
            return this._privateMagicStoneNumberProperty;
        }
    }

    public string MagicStoneNumber
    {
        get
        {
            return this.MagicStoneNumberProperty.GetValue();
        }
        set
        {
            this.MagicStoneNumberProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Returns the collection itself with no setter, so the reward list is filled and cleared in
    /// place.
    /// </summary>
    public EZData.Collection<BaseItemContext> SettlementGood
    {
        get
        {
            return this._privateSettlementGood;
        }
    }

    public EZData.Property<string> EquipNameProperty
    {
        get { return this._privateEquipNameProperty; }
    }

    public string EquipName
    {
        get
        {
            return this.EquipNameProperty.GetValue();
        }
        set
        {
            this.EquipNameProperty.SetValue(value);
        }
    }

    public EZData.Property<string> EquipDescriptProperty
    {
        get { return this._privateEquipDescriptProperty; }
    }

    public string EquipDescript
    {
        get
        {
            return this.EquipDescriptProperty.GetValue();
        }
        set
        {
            this.EquipDescriptProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> IsShowNextLevelBtnProperty
    {
        get
        {
            return this._privateIsShowNextLevelBtnProperty;
        }
    }

    public bool IsShowNextLevelBtn
    {
        get
        {
            return this.IsShowNextLevelBtnProperty.GetValue();
        }
        set
        {
            this.IsShowNextLevelBtnProperty.SetValue(value);
        }
    }

    public EZData.Property<string> CurrentFightValueProperty
    {
        get
        {
            return this._privateCurrentFightValueProperty;
        }
    }
    public string CurrentFightValue
    {
        get
        {
            return this.CurrentFightValueProperty.GetValue();
        }
        set
        {
            this.CurrentFightValueProperty.SetValue(value);
        }
    }

    public EZData.Property<string> NextFightValueProperty
    {
        get
        {
            return this._privateNextFightValueProperty;
        }
    }

    public string NextFightValue
    {
        get
        {
            return this.NextFightValueProperty.GetValue();
        }
        set
        {
            this.NextFightValueProperty.SetValue(value);
        }
    }


    public HeroInforContext SummonerInfor { get; private set; }

    public HeroInforContext Hero1 { get; private set; }

    public HeroInforContext Hero2 { get; private set; }

    public HeroInforContext Hero3 { get; private set; }



    /// <summary>
    /// Sets GameControl's mainPageKey before the load starts: Mission when Tools.IsPVE is true,
    /// None otherwise. The MainGUI load is asynchronous, and this method returns without waiting
    /// for it to finish.
    /// </summary>
    public void BackMainGUI()
    {
        if (Tools.IsPVE())
        {
            GameControl.instance.mainPageKey = MainPageKey.Mission;
        }
        else
        {
            GameControl.instance.mainPageKey = MainPageKey.None;
        }
        LoadLevelManager.instance.LoadLevelAsync("MainGUI");
    }

}
