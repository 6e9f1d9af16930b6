/*
 * Sets this object's widget height from a bound value whenever it changes, skipping empty values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NguiWightBinding : NguiBinding
{

    private UIWidget wight;


    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();

    public override void Start()
    {
        wight = GetComponent<UIWidget>();
        base.Start();
    }


    protected override void Unbind()
    {
        base.Unbind();
        foreach (var property in _properties)
        {
            property.Value.OnChange -= OnChange;
        }
        _properties.Clear();
    }

    protected override void Bind()
    {
        base.Bind();
        FillTextProperties(_properties, Path);

        foreach (var property in _properties)
        {
            property.Value.OnChange += OnChange;
        }
    }


    protected override void OnChange()
    {
        base.OnChange();
        AppleNewValue();
    }

    private void AppleNewValue()
    {
        string currentVal = GetTextValue(_properties) + string.Empty;

        if (wight && !string.IsNullOrEmpty(currentVal))
        {
            // The value must be an integer string: "120" gives a height of 120, while non-numeric
            // text makes int.Parse throw a FormatException.
            wight.height = int.Parse(currentVal);
        }
    }

   
}
