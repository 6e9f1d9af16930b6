/*
 * Holds the display state for one hero card as bindable values. Each value lives in a readonly
 * EZData Property object, and a plain C# property of the same stem reads and writes through it
 * with GetValue and SetValue. Code can set HeroName and read the same value back through
 * HeroNameProperty, because both reach one stored object. SettlementExpContext builds six of
 * these, one for the summoner and five for heroes. Stars are kept as a collection of StarItemCtx
 * items rather than as a single value.
 */
using UnityEngine;
using EZData;

public class HeroInforContext : Context
{
    #region Binding Property ShowHeroPlane

    /// <summary>
    /// The field is readonly, so the Property object is created once with the context and never
    /// replaced. Anything holding the object returned by ShowHeroPlaneProperty keeps seeing later
    /// changes made through ShowHeroPlane.
    /// </summary>
    private readonly Property<bool> _privateShowHeroPlaneProperty = new Property<bool>();
    /// <summary>
    /// Returns the Property object itself rather than its value, for code that needs the container
    /// instead of the bool.
    /// </summary>
    public Property<bool> ShowHeroPlaneProperty
    {
        get
        {
            return _privateShowHeroPlaneProperty;
        }
    }
    /// <summary>
    /// Reads and writes go through the Property object, not through a separate backing field, so
    /// this and ShowHeroPlaneProperty can never disagree.
    /// </summary>
    public bool ShowHeroPlane
    {
        get
        {
            return ShowHeroPlaneProperty.GetValue();
        }
        set
        {
            ShowHeroPlaneProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property HeroName

    private readonly Property<string> _privateHeroNameProperty = new Property<string>();
    public Property<string> HeroNameProperty
    {
        get
        {
            return _privateHeroNameProperty;
        }
    }
    /// <summary>
    /// The same pattern as ShowHeroPlane, for the card's name text. Being a string, it has no value
    /// until something sets it.
    /// </summary>
    public string HeroName
    {
        get
        {
            return HeroNameProperty.GetValue();
        }
        set
        {
            HeroNameProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property ShowLevelUp

    /// <summary>
    /// ShowLevelUp and the LevelUp flag further down are separate Property objects. Setting one
    /// leaves the other as it was.
    /// </summary>
    private readonly Property<bool> _privateShowLevelUpProperty = new Property<bool>();
    public Property<bool> ShowLevelUpProperty
    {
        get
        {
            return _privateShowLevelUpProperty;
        }
    }
    public bool ShowLevelUp
    {
        get
        {
            return ShowLevelUpProperty.GetValue();
        }
        set
        {
            ShowLevelUpProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property HeroIcon

    private readonly Property<string> _privateHeroIconProperty = new Property<string>();
    public Property<string> HeroIconProperty
    {
        get
        {
            return _privateHeroIconProperty;
        }
    }
    public string HeroIcon
    {
        get
        {
            return HeroIconProperty.GetValue();
        }
        set
        {
            HeroIconProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property AddHeroExp

    /// <summary>
    /// The gained experience is held as text, while the current experience below is a float. Any
    /// number-to-text formatting for this value happens before it is set.
    /// </summary>
    private readonly Property<string> _privateAddHeroExpProperty = new Property<string>();
    public Property<string> AddHeroExpProperty
    {
        get
        {
            return _privateAddHeroExpProperty;
        }
    }
    public string AddHeroExp
    {
        get
        {
            return AddHeroExpProperty.GetValue();
        }
        set
        {
            AddHeroExpProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property HeroCurrentExp

    /// <summary>
    /// This is the only numeric value in this class. The level, star count and gained experience
    /// are all strings.
    /// </summary>
    private readonly Property<float> _privateHeroCurrentExpProperty = new Property<float>();
    public Property<float> HeroCurrentExpProperty
    {
        get
        {
            return _privateHeroCurrentExpProperty;
        }
    }
    public float HeroCurrentExp
    {
        get
        {
            return HeroCurrentExpProperty.GetValue();
        }
        set
        {
            HeroCurrentExpProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property HeroLevel

    /// <summary>
    /// The level is kept as text, so callers convert a numeric level before assigning it.
    /// </summary>
    private readonly Property<string> _privateHeroLevelProperty = new Property<string>();
    public Property<string> HeroLevelProperty
    {
        get
        {
            return _privateHeroLevelProperty;
        }
    }
    public string HeroLevel
    {
        get
        {
            return HeroLevelProperty.GetValue();
        }
        set
        {
            HeroLevelProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property HeroBg

    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty
    {
        get
        {
            return _privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get
        {
            return HeroBgProperty.GetValue();
        }
        set
        {
            HeroBgProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property HeroBox

    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty
    {
        get
        {
            return _privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get
        {
            return HeroBoxProperty.GetValue();
        }
        set
        {
            HeroBoxProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsShowRedPoint

    private readonly Property<bool> _privateIsShowRedPointProperty = new Property<bool>();
    public Property<bool> IsShowRedPointProperty
    {
        get
        {
            return _privateIsShowRedPointProperty;
        }
    }
    public bool IsShowRedPoint
    {
        get
        {
            return IsShowRedPointProperty.GetValue();
        }
        set
        {
            IsShowRedPointProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property UpEffect

    private readonly Property<string> _privateUpEffectProperty = new Property<string>();
    public Property<string> UpEffectProperty
    {
        get
        {
            return _privateUpEffectProperty;
        }
    }
    public string UpEffect
    {
        get
        {
            return UpEffectProperty.GetValue();
        }
        set
        {
            UpEffectProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property LevelUp

    private readonly Property<bool> _privateLevelUpProperty = new Property<bool>();
    public Property<bool> LevelUpProperty
    {
        get
        {
            return _privateLevelUpProperty;
        }
    }
    public bool LevelUp
    {
        get
        {
            return LevelUpProperty.GetValue();
        }
        set
        {
            LevelUpProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Collection StarCollection

    /// <summary>
    /// The collection is readonly and has no setter. Callers change the stars by editing the items
    /// of this one collection, never by swapping in a new collection.
    /// </summary>
    private readonly Collection<StarItemCtx> _privateStarCollection = new Collection<StarItemCtx>(false);
    public Collection<StarItemCtx> StarCollection
    {
        get
        {
            return _privateStarCollection;
        }
    }

    #endregion

    #region Binding Property HeroStarNumber

    /// <summary>
    /// The star count text is separate from StarCollection, and nothing in this class keeps the two
    /// in step.
    /// </summary>
    private readonly Property<string> _privateHeroStarNumberProperty = new Property<string>();
    public Property<string> HeroStarNumberProperty
    {
        get
        {
            return _privateHeroStarNumberProperty;
        }
    }
    public string HeroStarNumber
    {
        get
        {
            return HeroStarNumberProperty.GetValue();
        }
        set
        {
            HeroStarNumberProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsQuality1

    /// <summary>
    /// IsQuality1 to IsQuality5 are five independent bools. Nothing here makes them exclusive, so
    /// setting IsQuality3 to true leaves any earlier true flag as it was.
    /// </summary>
    private readonly Property<bool> _privateIsQuality1Property = new Property<bool>();
    public Property<bool> IsQuality1Property
    {
        get
        {
            return _privateIsQuality1Property;
        }
    }
    public bool IsQuality1
    {
        get
        {
            return IsQuality1Property.GetValue();
        }
        set
        {
            IsQuality1Property.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsQuality2

    private readonly Property<bool> _privateIsQuality2Property = new Property<bool>();
    public Property<bool> IsQuality2Property
    {
        get
        {
            return _privateIsQuality2Property;
        }
    }
    public bool IsQuality2
    {
        get
        {
            return IsQuality2Property.GetValue();
        }
        set
        {
            IsQuality2Property.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsQuality3

    private readonly Property<bool> _privateIsQuality3Property = new Property<bool>();
    public Property<bool> IsQuality3Property
    {
        get
        {
            return _privateIsQuality3Property;
        }
    }
    public bool IsQuality3
    {
        get
        {
            return IsQuality3Property.GetValue();
        }
        set
        {
            IsQuality3Property.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsQuality4

    private readonly Property<bool> _privateIsQuality4Property = new Property<bool>();
    public Property<bool> IsQuality4Property
    {
        get
        {
            return _privateIsQuality4Property;
        }
    }
    public bool IsQuality4
    {
        get
        {
            return IsQuality4Property.GetValue();
        }
        set
        {
            IsQuality4Property.SetValue(value);
        }
    }

    #endregion

    #region Binding Property IsQuality5

    private readonly Property<bool> _privateIsQuality5Property = new Property<bool>();
    public Property<bool> IsQuality5Property
    {
        get
        {
            return _privateIsQuality5Property;
        }
    }
    public bool IsQuality5
    {
        get
        {
            return IsQuality5Property.GetValue();
        }
        set
        {
            IsQuality5Property.SetValue(value);
        }
    }

    #endregion
}
