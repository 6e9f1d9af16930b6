/*
 * One row of the level-up attribute comparison held in BlacksmithLevelUpInfo.AttrPairs, with a
 * visibility flag, the attribute name and its old and new values. Each value is a bindable
 * Property with a plain accessor that reads and writes through GetValue and SetValue, so setting
 * an accessor updates the bound Property.
 */
using UnityEngine;
using EZData;
public class EquipLevelUpAttrPair : Context
{
    /// <summary>
    /// A per-row flag, so a row can be turned off while it stays in the collection.
    /// </summary>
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
    private readonly Property<string> _privateAttrNameProperty = new Property<string>();
    public Property<string> AttrNameProperty
    {
        get
        {
            return _privateAttrNameProperty;
        }
    }
    public string AttrName
    {
        get
        {
            return AttrNameProperty.GetValue();
        }
        set
        {
            AttrNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Old and new values are strings, so any number formatting has to be done before they are
    /// assigned.
    /// </summary>
    private readonly Property<string> _privateOldValProperty = new Property<string>();
    public Property<string> OldValProperty
    {
        get
        {
            return _privateOldValProperty;
        }
    }
    public string OldVal
    {
        get
        {
            return OldValProperty.GetValue();
        }
        set
        {
            OldValProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateNewValProperty = new Property<string>();
    public Property<string> NewValProperty
    {
        get
        {
            return _privateNewValProperty;
        }
    }
    public string NewVal
    {
        get
        {
            return NewValProperty.GetValue();
        }
        set
        {
            NewValProperty.SetValue(value);
        }
    }
}
