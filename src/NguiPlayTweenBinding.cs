/*
 * Plays the UIPlayTween on this object forward whenever a bound property changes to a non-empty
 * value; an empty value leaves the tween as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NguiPlayTweenBinding : NguiBinding
{
    private UIPlayTween play;
    private readonly Dictionary<Type, EZData.Property> _properties = new Dictionary<Type, EZData.Property>();
  
    public override void Awake()
    {
        base.Awake();

        // Cached once; OnChange relies on this component being on the same object.
        play = GetComponent<UIPlayTween>();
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
        string currentVal = GetTextValue(_properties) + string.Empty;

        if (!string.IsNullOrEmpty(currentVal))
        {
            play.Play(true);
        }
       
    }
}
