/*
 * View model for one advance preview entry, holding a visibility flag, an icon string and a level
 * string. Each value is kept in a readonly Property object that is exposed for binding. A plain
 * accessor reads and writes each value through GetValue and SetValue.
 */
using UnityEngine;
using EZData;
public class AdvanceShowItem : Context
{
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty
    {
        get
        {
            return _privateIsShowProperty;
        }
    }
    public bool IsShow
    {
        get
        {
            return IsShowProperty.GetValue();
        }
        set
        {
            IsShowProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The level is held as display text, a string, rather than as a number.
    /// </summary>
    private readonly Property<string> _privateLvProperty = new Property<string>();
    public Property<string> LvProperty
    {
        get
        {
            return _privateLvProperty;
        }
    }
    public string Lv
    {
        get
        {
            return LvProperty.GetValue();
        }
        set
        {
            LvProperty.SetValue(value);
        }
    }
}
