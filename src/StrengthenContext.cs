/*
 * Context for the strengthen screen, holding one main StrengthenItem made in the constructor, a
 * readonly collection of further StrengthenItem entries and a bindable effect string.
 */
using UnityEngine;
using EZData;

public class StrengthenContext : Context
{

    /// <summary>
    /// The private setter and the constructor keep MainItem non-null.
    /// </summary>
    public StrengthenItem MainItem { get; private set; }

    private readonly Collection<StrengthenItem> _privateItems = new Collection<StrengthenItem>{};
    public Collection<StrengthenItem> Items
    {
        get {
            return _privateItems;
        }
    }

    private readonly Property<string> _privateShowEffectProperty = new Property<string>();
    public Property<string> ShowEffectProperty
    {
        get {
            return _privateShowEffectProperty;
        }
    }
    public string ShowEffect
    {
        get {
            return ShowEffectProperty.GetValue();
        }
        set {
            ShowEffectProperty.SetValue(value);
        }
    }
    public StrengthenContext()
    {
        MainItem = new StrengthenItem();
    }
}
