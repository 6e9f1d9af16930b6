/*
 * Keeps the UIButton on this object enabled or disabled from a bool property found at Path in the
 * data context. Awake caches the button and registers the bool key with no property yet. Bind
 * looks the property up and subscribes OnChange, Unbind unsubscribes it and clears the entry.
 * OnChange writes the property's value to isEnabled, or defaultValue when nothing is bound.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EZData;

///-----------------------------------------------------------------------
/// <summary>
/// UIButton是否可以点击
/// </summary>
///-----------------------------------------------------------------------
public class NguiButtonEnableBinding : NguiBinding
{
    /// <summary>
    /// Used whenever no property is bound, for example when GetContext finds no context for Path.
    /// </summary>
    public bool defaultValue = true;

    readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();
    private UIButton btn;

    public override void Awake() {
        base.Awake();
        btn = gameObject.GetComponent<UIButton>();
        _properties.Add(typeof(bool), null);
    }

    protected override void OnChange()
    {
        base.OnChange();
        bool value = defaultValue;
        if (_properties[typeof(bool)] != null)
        {
            value = ((Property<bool>)_properties[typeof(bool)]).GetValue();
        }
        btn.isEnabled = value;
    }

    protected override void Unbind()
    {
        base.Unbind();
        foreach (var item in _properties)
        {
            if (item.Value != null)
            {
                item.Value.OnChange -= OnChange;
                _properties[item.Key] = null;
                // The dictionary is written inside the foreach, so the loop stops straight after
                // that write; the bool key is the only entry, so nothing else is left to visit.
                break;
            }
        }
    }

    protected override void Bind()
    {
        base.Bind();
        NguiDataContext con = GetContext(Path);
        if (con != null)
            _properties[typeof(bool)] = con.FindProperty<bool>(Path, this);

        foreach (var item in _properties)
        {
            if (item.Value != null)
                item.Value.OnChange += OnChange;
        }
    }

}
