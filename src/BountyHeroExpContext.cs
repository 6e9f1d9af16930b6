/*
 * Holds the per-hero data shown on the bounty reward screen: portrait sprites, level and star
 * text, the gained-exp label, a 0-to-1 progress value and level-up effect triggers. Each displayed
 * value is an EZData.Property exposed twice: once as the property object for binding, and once as
 * a plain get/set wrapper that reads and writes through it. Two plain int fields hold the start
 * and end experience totals that the reward page interpolates between. Copy moves both of these
 * and every bound value to another instance.
 */
using UnityEngine;

public class BountyHeroExpContext : BaseUnitContext
{
    /// <summary>
    /// Total experience before the reward. It is not a bound property, so changing it updates
    /// nothing on screen by itself.
    /// </summary>
    public int oldExp;
    /// <summary>
    /// Total experience after the reward; PageBountyReward.Update interpolates from oldExp to this
    /// value over its display time.
    /// </summary>
    public int newExp;
    /// <summary>
    /// Sprite name for the hero portrait, filled from the skin manager by PageBountyReward.Show.
    /// </summary>
    private readonly EZData.Property<string> _privateHeroIconProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroIconProperty
    {
        get
        {
            return this._privateHeroIconProperty;
        }
    }

    public string HeroIcon
    {
        get
        {
            return this.HeroIconProperty.GetValue();
        }
        set
        {
            this.HeroIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Background frame sprite name, built as "head_box0" plus the hero's quality plus "b".
    /// </summary>
    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBgProperty
    {
        get
        {
            return this._privateHeroBgProperty;
        }
    }

    public string HeroBg
    {
        get
        {
            return this.HeroBgProperty.GetValue();
        }
        set
        {
            this.HeroBgProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Border sprite name, built like HeroBg but with the role's node value (defaulting to "1")
    /// inserted before a trailing "a".
    /// </summary>
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBoxProperty
    {
        get
        {
            return this._privateHeroBoxProperty;
        }
    }

    public string HeroBox
    {
        get
        {
            return this.HeroBoxProperty.GetValue();
        }
        set
        {
            this.HeroBoxProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Level shown as text; it is recomputed from the interpolated experience on every animation
    /// step.
    /// </summary>
    private readonly EZData.Property<string> _privateHeroLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroLevelProperty
    {
        get
        {
            return this._privateHeroLevelProperty;
        }
    }

    public string HeroLevel
    {
        get
        {
            return this.HeroLevelProperty.GetValue();
        }
        set
        {
            this.HeroLevelProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHeroStarNumberProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroStarNumberProperty
    {
        get
        {
            return this._privateHeroStarNumberProperty;
        }
    }

    public string HeroStarNumber
    {
        get
        {
            return this.HeroStarNumberProperty.GetValue();
        }
        set
        {
            this.HeroStarNumberProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateAddHeroExpProperty = new EZData.Property<string>();
    public EZData.Property<string> AddHeroExpProperty
    {
        get
        {
            return this._privateAddHeroExpProperty;
        }
    }

    public string AddHeroExp
    {
        get
        {
            return this.AddHeroExpProperty.GetValue();
        }
        set
        {
            this.AddHeroExpProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Set to true on the first level-up seen during the animation; UpdateHeroInfo only ever sets
    /// it to true.
    /// </summary>
    private readonly EZData.Property<bool> _privateLevelUpProperty = new EZData.Property<bool>();
    public EZData.Property<bool> LevelUpProperty
    {
        get
        {
            return this._privateLevelUpProperty;
        }
    }

    public bool LevelUp
    {
        get
        {
            return this.LevelUpProperty.GetValue();
        }
        set
        {
            this.LevelUpProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Progress through the current level as a fraction from 0 to 1, held at 1 at the maximum
    /// level. A drop in this value between steps is what PageBountyReward treats as a level-up.
    /// </summary>
    private readonly EZData.Property<float> _privateHeroCurrentExpProperty = new EZData.Property<float>();
    public EZData.Property<float> HeroCurrentExpProperty
    {
        get
        {
            return this._privateHeroCurrentExpProperty;
        }
    }

    public float HeroCurrentExp
    {
        get
        {
            return this.HeroCurrentExpProperty.GetValue();
        }
        set
        {
            this.HeroCurrentExpProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Effect trigger that is set to empty and then to "1" on each level-up, so the stored value
    /// changes even when it already held "1".
    /// </summary>
    private readonly EZData.Property<string> _privateLevelUpEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> LevelUpEffectProperty
    {
        get
        {
            return this._privateLevelUpEffectProperty;
        }
    }

    public string LevelUpEffect
    {
        get
        {
            return this.LevelUpEffectProperty.GetValue();
        }
        set
        {
            this.LevelUpEffectProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateLevelUpShowEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> LevelUpShowEffectProperty
    {
        get
        {
            return this._privateLevelUpShowEffectProperty;
        }
    }

    public string LevelUpShowEffect
    {
        get
        {
            return this.LevelUpShowEffectProperty.GetValue();
        }
        set
        {
            this.LevelUpShowEffectProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException when source is any other BaseUnitContext subtype. The
    /// plain exp fields are copied along with the bound values, and base.Copy runs last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        BountyHeroExpContext source_cast = (BountyHeroExpContext)source;
        this.oldExp = source_cast.oldExp;
        this.newExp = source_cast.newExp;
        this.LevelUpShowEffect = source_cast.LevelUpShowEffect;
        this.LevelUpEffect = source_cast.LevelUpEffect;
        this.HeroCurrentExp = source_cast.HeroCurrentExp;
        this.LevelUp = source_cast.LevelUp;
        this.AddHeroExp = source_cast.AddHeroExp;
        this.HeroStarNumber = source_cast.HeroStarNumber;
        this.HeroLevel = source_cast.HeroLevel;
        this.HeroIcon = source_cast.HeroIcon;
        this.HeroBg = source_cast.HeroBg;
        this.HeroBox = source_cast.HeroBox;
        base.Copy(source);
    }
}
