/*
 * Bindable data for one equipment item. Each value is a readonly EZData Property with a get/set
 * wrapper that reads and writes through it, so writes through the wrapper are what views bound to
 * the Property observe. StarLv is a float and the flags are bools, while level, names and texts
 * are strings set already formatted. Two collections of EquipAttriCtx rows hold attribute lines.
 * Name and Career are declared here on their own, since this class derives from Context rather
 * than PropertyBaseCtx.
 */
using UnityEngine;
using EZData;

public class EquipCtx : Context
{
	/// <summary>
	/// The Property is created once and never replaced, so a view bound to StarLvProperty keeps
	/// tracking it; fractional star levels are kept as given.
	/// </summary>
	readonly Property<float> _privateStarLvProperty = new Property<float>();
    public float StarLv 
    { 
        get { return StarLvProperty.GetValue(); } 
        set { StarLvProperty.SetValue(value); }
    }
    public Property<float> StarLvProperty{ 
        get { return _privateStarLvProperty; }
    }

	readonly Property<string> _privateLevelProperty = new Property<string>();
    public string Level 
    { 
        get { return LevelProperty.GetValue(); } 
        set { LevelProperty.SetValue(value); }
    }
    public Property<string> LevelProperty{ 
        get { return _privateLevelProperty;}
    }

	readonly Property<string> _privateHeroProperty = new Property<string>();
	 public string Hero 
    { 
        get { return HeroProperty.GetValue(); } 
        set { HeroProperty.SetValue(value); }
    }
    public Property<string> HeroProperty{ 
        get { return _privateHeroProperty; }
    }

	readonly Property<string> _privateEquipTypeProperty = new Property<string>();
	public string EquipType 
    { 
        get { return EquipTypeProperty.GetValue(); } 
        set { EquipTypeProperty.SetValue(value); }
    }
    public Property<string> EquipTypeProperty{ 
        get { return _privateEquipTypeProperty; }
    }
	/// <summary>
	/// Plain fields: setting eid, ecid or hid raises no change, so anything shown from them must be
	/// refreshed by the caller.
	/// </summary>
	public string eid;

    public string ecid;

    public string hid;

   readonly Property<string> _privateNameProperty = new Property<string>();
	public string Name 
    { 
        get { return NameProperty.GetValue(); } 
        set { NameProperty.SetValue(value); }
    }
    public Property<string> NameProperty{ 
        get { return _privateNameProperty; }
    }

	readonly Property<string> _privateCareerProperty = new Property<string>();
	public string Career 
    { 
        get { return CareerProperty.GetValue(); } 
        set { CareerProperty.SetValue(value); }
    }
    public Property<string> CareerProperty{ 
        get { return _privateCareerProperty; }
    }

	readonly Property<string> _privateAttriInfoProperty = new Property<string>();
    public string AttriInfo 
    { 
        get { return AttriInfoProperty.GetValue(); } 
        set { AttriInfoProperty.SetValue(value); }
    }
    public Property<string> AttriInfoProperty{ 
        get { return _privateAttriInfoProperty; }
    }

	readonly Property<string> _privateLimitStarSSProperty = new Property<string>();
    public string LimitStarSS 
    { 
        get { return LimitStarSSProperty.GetValue(); } 
        set { LimitStarSSProperty.SetValue(value); }
    }
    public Property<string> LimitStarSSProperty{ 
        get { return _privateLimitStarSSProperty; }
    }

	readonly Property<string> _privateIconNameProperty = new Property<string>();
    public string IconName 
    { 
        get { return IconNameProperty.GetValue(); } 
        set { IconNameProperty.SetValue(value); }
    }
    public Property<string> IconNameProperty{ 
        get { return _privateIconNameProperty; }
    }

	readonly Property<string> _privateDescriptProperty = new Property<string>();
    public string Descript 
    { 
        get { return DescriptProperty.GetValue(); } 
        set { DescriptProperty.SetValue(value); }
    }
    public Property<string> DescriptProperty{ 
        get { return _privateDescriptProperty; }
    }

	/// <summary>
	/// Both collection references are readonly, so callers change the rows inside them rather than
	/// swapping collections.
	/// </summary>
	readonly Collection<EquipAttriCtx> _privateEquipAttriCollection = new Collection<EquipAttriCtx>(false);
    public Collection<EquipAttriCtx> EquipAttriCollection { get { return _privateEquipAttriCollection; } }

	readonly Collection<EquipAttriCtx> _privateRateAttriCollection = new Collection<EquipAttriCtx>(false);
	public Collection<EquipAttriCtx> RateAttriCollection { get { return _privateRateAttriCollection; } }

	/// <summary>
	/// SoulDescript, IsCanSoul and IsCanSuit are independent values; nothing here keeps them
	/// consistent with each other.
	/// </summary>
	readonly Property<string> _privateSoulDescriptProperty = new Property<string>();
    public string SoulDescript 
    { 
        get { return SoulDescriptProperty.GetValue(); } 
        set { SoulDescriptProperty.SetValue(value); }
    }
    public Property<string> SoulDescriptProperty{ 
        get { return _privateSoulDescriptProperty; }
    }

	readonly Property<bool> _privateIsCanSoulProperty = new Property<bool>();
    public bool IsCanSoul 
    { 
        get { return IsCanSoulProperty.GetValue(); } 
        set { IsCanSoulProperty.SetValue(value); }
    }
    public Property<bool> IsCanSoulProperty{ 
        get { return _privateIsCanSoulProperty; }
    }

	readonly Property<bool> _privateIsCanSuitProperty = new Property<bool>();
    public bool IsCanSuit 
    { 
        get { return IsCanSuitProperty.GetValue(); } 
        set { IsCanSuitProperty.SetValue(value); }
    }
    public Property<bool> IsCanSuitProperty{ 
        get { return _privateIsCanSuitProperty; }
    }

	readonly Property<string> _privateEquipTagProperty = new Property<string>();
    public string EquipTag 
    { 
        get { return EquipTagProperty.GetValue(); } 
        set { EquipTagProperty.SetValue(value); }
    }
    public Property<string> EquipTagProperty{ 
        get { return _privateEquipTagProperty; }
    }
}
