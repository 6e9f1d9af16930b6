/*
 * Bindable summary of a user: uid is a plain field, while the four display values are string
 * EZData Properties behind get/set wrappers.
 */
using UnityEngine;
using EZData;

public class UserCtx : Context
{
	/// <summary>
	/// Plain field: assigning uid notifies no bound view.
	/// </summary>
	public string uid;

	readonly Property<string> _privateNameProperty = new Property<string>();
	public string Name 
    { 
        get { return NameProperty.GetValue(); } 
        set { NameProperty.SetValue(value); }
    }
    public Property<string> NameProperty{ 
        get { return _privateNameProperty; }
    }

	readonly Property<string> _privateIconProperty = new Property<string>();
	public string Icon 
    { 
        get { return IconProperty.GetValue(); } 
        set { IconProperty.SetValue(value); }
    }
    public Property<string> IconProperty{ 
        get { return _privateIconProperty; }
    }

	/// <summary>
	/// Level and FightVal are strings here, so numbers are formatted before they are set.
	/// </summary>
	readonly Property<string> _privateLevelProperty = new Property<string>();
	public string Level 
    { 
        get { return LevelProperty.GetValue(); } 
        set { LevelProperty.SetValue(value); }
    }
    public Property<string> LevelProperty{ 
        get { return _privateLevelProperty; }
    }

	readonly Property<string> _privateFightValProperty = new Property<string>();
	public string FightVal 
    { 
        get { return FightValProperty.GetValue(); } 
        set { FightValProperty.SetValue(value); }
    }
    public Property<string> FightValProperty{ 
        get { return _privateFightValProperty; }
    }
}
