/*
 * Bindable state for one point on the battle map, filled by BattleMapScene.Init and refreshed each
 * second for its countdown. State holds the scene's mapped code: 0, 2 or 3 by owner for raw states
 * 0 and 2, 1 for raw state 1, and 4 for raw state 3. BloodVal is hp over totalHp, BloodColor is
 * picked from that fraction, and HaveBlood hides the bar. Heros, HeroBgColor and FightVal describe
 * the heroes placed on the point.
 */
using UnityEngine;
using EZData;

public class BattleMapContextItem : Context {

    private readonly Property<int> _privateStateProperty = new Property<int> ();
    public Property<int> StateProperty { get { return _privateStateProperty; } }
    public int State {
        get { return StateProperty.GetValue (); }
        set { StateProperty.SetValue (value); }
    }

    /// <summary>
    /// Milliseconds since 1970 taken from the server's breakTime; it is used only while State is 1,
    /// and 0 means no countdown is shown.
    /// </summary>
    public long breakTime;

    private readonly Property<float> _privateBloodValProperty = new Property<float> ();
    public Property<float> BloodValProperty { get { return _privateBloodValProperty; } }
    public float BloodVal {
        get { return BloodValProperty.GetValue (); }
        set { BloodValProperty.SetValue (value); }
    }

    private readonly Property<bool> _privateHaveBloodProperty = new Property<bool> ();
    public Property<bool> HaveBloodProperty { get { return _privateHaveBloodProperty; } }
    public bool HaveBlood {
        get { return HaveBloodProperty.GetValue (); }
        set { HaveBloodProperty.SetValue (value); }
    }

    private readonly Property<Color> _privateBloodColorProperty = new Property<Color> ();
    public Property<Color> BloodColorProperty { get { return _privateBloodColorProperty; } }
    public Color BloodColor {
        get { return BloodColorProperty.GetValue (); }
        set { BloodColorProperty.SetValue (value); }
    }

    /// <summary>
    /// Countdown text as HH:MM:SS, or empty when State is not 1 or breakTime is 0.
    /// </summary>
    private readonly Property<string> _privateRemainTimeProperty = new Property<string>();
    public Property<string> RemainTimeProperty { get { return _privateRemainTimeProperty; } }
    public string RemainTime {
        get { return RemainTimeProperty.GetValue (); }
        set { RemainTimeProperty.SetValue (value); }
    }

    private readonly Collection<BountyTaskHeroItem> _privateHeros = new Collection<BountyTaskHeroItem>(false);
    public Collection<BountyTaskHeroItem> Heros { get { return _privateHeros; } }

    /// <summary>
    /// True when Heros has any entry; HeroBgColor and FightVal are set only in that case.
    /// </summary>
    private readonly Property<bool> _privateHaveHeroProperty = new Property<bool> ();
    public Property<bool> HaveHeroProperty { get { return _privateHaveHeroProperty; } }
    public bool HaveHero {
        get { return HaveHeroProperty.GetValue (); }
        set { HaveHeroProperty.SetValue (value); }
    }
    private readonly Property<Color> _privateHeroBgColorProperty = new Property<Color> ();
    public Property<Color> HeroBgColorProperty { get { return _privateHeroBgColorProperty; } }
    public Color HeroBgColor {
        get { return HeroBgColorProperty.GetValue (); }
        set { HeroBgColorProperty.SetValue (value); }
    }

    private readonly Property<string> _privateFightValProperty = new Property<string> ();
    public Property<string> FightValProperty { get { return _privateFightValProperty; } }
	public string FightVal {
		get { return FightValProperty.GetValue (); }
		set { FightValProperty.SetValue (value); }
	}


}
