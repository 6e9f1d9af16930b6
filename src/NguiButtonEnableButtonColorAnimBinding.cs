/*
 * Turns the UIButtonColor component on this object on or off from a bool property found at Path.
 * Awake caches the component and registers the bool key. Bind looks up the property and subscribes
 * OnChange, and Unbind unsubscribes it and clears the entry. OnChange copies the bound value, or
 * defaultValue when nothing is bound, to the component's enabled flag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class NguiButtonEnableButtonColorAnimBinding : NguiBinding
{
    public bool defaultValue = true;

    readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();
    private UIButtonColor btn;

    public override void Awake()
    {
        base.Awake();
        btn = gameObject.GetComponent<UIButtonColor>();
        _properties.Add(typeof(bool), null);
    }

    protected override void OnChange()
    {
        base.OnChange();
        // Stays at defaultValue while nothing is bound, for example when Bind found no context for
        // Path.
        bool value = defaultValue;
        if (_properties[typeof(bool)] != null)
        {
            value = ((Property<bool>)_properties[typeof(bool)]).GetValue();
        }
        btn.enabled = value;
    }

    protected override void Unbind()
    {
        base.Unbind();
        foreach (var item in _properties)
        {
            if (item.Value != null)
            {
                item.Value.OnChange -= OnChange;
                // The loop breaks right after writing to the dictionary it is enumerating; only
                // one key exists, so no entry is skipped.
                _properties[item.Key] = null;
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
