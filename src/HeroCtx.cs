/*
 * Bindable hero data that inherits the twelve string stats of PropertyBaseCtx and adds level,
 * experience, fight value, FightValAdd text, icon and description, each through an EZData Property
 * wrapper so bound views see writes.
 */
using UnityEngine;
using EZData;

public class HeroCtx : PropertyBaseCtx
{
    /// <summary>
    /// Plain field, so changing heroId notifies no view.
    /// </summary>
    public string heroId;

    /// <summary>
    /// Lv and Exp are ints while the other values here are strings, so only these two are set
    /// without formatting first.
    /// </summary>
    readonly Property<int> _privateLvProperty = new Property<int>();
    public int Lv
    { 
        get { return LvProperty.GetValue(); } 
        set { LvProperty.SetValue(value); }
    }
    public Property<int> LvProperty{ 
        get { return _privateLvProperty; }
    }

    readonly Property<int> _privateExpProperty = new Property<int>();
    public int Exp
    {
        get { return ExpProperty.GetValue(); }
        set { ExpProperty.SetValue(value); }
    }
    public Property<int> ExpProperty
    {
        get { return _privateExpProperty; }
    }

    /// <summary>
    /// Fight values are text, so a value such as "12,345" is stored and read back exactly as set.
    /// </summary>
    readonly Property<string> _privateFightValProperty = new Property<string>();
    public string FightVal 
    { 
        get { return FightValProperty.GetValue(); } 
        set { FightValProperty.SetValue(value); }
    }
    public Property<string> FightValProperty{ 
        get { return _privateFightValProperty; }
    }

    readonly Property<string> _privateFightValAddProperty = new Property<string>();
    public string FightValAdd
    {
        get { return FightValAddProperty.GetValue(); }
        set { FightValAddProperty.SetValue(value); }
    }
    public Property<string> FightValAddProperty
    {
        get { return _privateFightValAddProperty; }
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
}
