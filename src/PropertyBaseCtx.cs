/*
 * Base bindable context for a unit's display stats, inherited by HeroCtx. Its twelve values are
 * all strings, each held in a readonly EZData Property created with the object and never replaced;
 * the matching plain property only forwards its get and set to it. Views bind to the Property
 * members while code writes through the plain ones, and because every value is text, numbers are
 * formatted by whoever sets them.
 */
using UnityEngine;
using EZData;

public class PropertyBaseCtx : Context
{
    /// <summary>
    /// Readonly keeps the Property reference stable, so a binding made once keeps seeing every
    /// later value.
    /// </summary>
    readonly Property<string> _privateNameProperty = new Property<string>();
    /// <summary>
    /// The getter reads the Property's current value and the setter stores into it, which is the
    /// path a change takes to bound views.
    /// </summary>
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

    /// <summary>
    /// Hp and the stats after it are strings, so a value such as "1200" is stored and read back
    /// exactly as set, with no numeric check here.
    /// </summary>
    readonly Property<string> _privateHpProperty = new Property<string>();
    public string Hp 
    { 
        get { return HpProperty.GetValue(); } 
        set { HpProperty.SetValue(value); }
    }
    public Property<string> HpProperty{ 
        get { return _privateHpProperty; }
    }

    readonly Property<string> _privateAtkProperty = new Property<string>();
    public string Atk 
    { 
        get { return AtkProperty.GetValue(); } 
        set { AtkProperty.SetValue(value); }
    }
    public Property<string> AtkProperty{ 
        get { return _privateAtkProperty; }
    }

    readonly Property<string> _privatePDefProperty = new Property<string>();
    public string PDef 
    { 
        get { return PDefProperty.GetValue(); } 
        set { PDefProperty.SetValue(value); }
    }
    public Property<string> PDefProperty{ 
        get { return _privatePDefProperty; }
    }

    readonly Property<string> _privateMDefProperty = new Property<string>();
    public string MDef 
    { 
        get { return MDefProperty.GetValue(); } 
        set { MDefProperty.SetValue(value); }
    }
    public Property<string> MDefProperty{ 
        get { return _privateMDefProperty; }
    }

    readonly Property<string> _privateEvaProperty = new Property<string>();
    public string Eva 
    { 
        get { return EvaProperty.GetValue(); } 
        set { EvaProperty.SetValue(value); }
    }
    public Property<string> EvaProperty{ 
        get { return _privateEvaProperty; }
    }

    readonly Property<string> _privatePCriProperty = new Property<string>();
    public string PCri 
    { 
        get { return PCriProperty.GetValue(); } 
        set { PCriProperty.SetValue(value); }
    }
    public Property<string> PCriProperty{ 
        get { return _privatePCriProperty; }
    }

    /// <summary>
    /// AttSpe and Spe are separate values; setting one leaves the other unchanged.
    /// </summary>
    readonly Property<string> _privateAttSpeProperty = new Property<string>();
    public string AttSpe 
    { 
        get { return AttSpeProperty.GetValue(); } 
        set { AttSpeProperty.SetValue(value); }
    }
    public Property<string> AttSpeProperty{ 
        get { return _privateAttSpeProperty; }
    }

    readonly Property<string> _privateSpeProperty = new Property<string>();
    public string Spe 
    { 
        get { return SpeProperty.GetValue(); } 
        set { SpeProperty.SetValue(value); }
    }
    public Property<string> SpeProperty{ 
        get { return _privateSpeProperty; }
    }

    readonly Property<string> _privateMagicValueProperty = new Property<string>();
    public string MagicValue 
    { 
        get { return MagicValueProperty.GetValue(); } 
        set { MagicValueProperty.SetValue(value); }
    }
    public Property<string> MagicValueProperty{ 
        get { return _privateMagicValueProperty; }
    }

    /// <summary>
    /// Feature is text like the rest; nothing here limits its length or content.
    /// </summary>
    readonly Property<string> _privateFeatureProperty = new Property<string>();
    public string Feature 
    { 
        get { return FeatureProperty.GetValue(); } 
        set { FeatureProperty.SetValue(value); }
    }
    public Property<string> FeatureProperty{ 
        get { return _privateFeatureProperty; }
    }  
}
