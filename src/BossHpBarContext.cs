/*
 * EZData binding context for one boss health bar: the fill value, whether the thumb marker is
 * shown, and where that marker sits. Each value is held in a Property that views bind to, and a
 * plain accessor reads and writes it through GetValue and SetValue.
 */
using EZData;
using UnityEngine;

public class BossHpBarContext : Context 
{
    /// <summary>
    /// Each Property is created once and never replaced, so bindings made through BarValueProperty
    /// stay attached for the whole life of the context.
    /// </summary>
    private readonly Property<float> _privateBarValueProperty = new Property<float>();
    public Property<float> BarValueProperty
    {
        get
        {
            return _privateBarValueProperty;
        }
    }
    public float BarValue
    {
        get
        {
            return BarValueProperty.GetValue();
        }
        set
        {
            BarValueProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateIsShowThumbProperty = new Property<bool>();
    public Property<bool> IsShowThumbProperty
    {
        get
        {
            return _privateIsShowThumbProperty;
        }
    }
    public bool IsShowThumb
    {
        get
        {
            return IsShowThumbProperty.GetValue();
        }
        set
        {
            IsShowThumbProperty.SetValue(value);
        }
    }

    private readonly Property<Vector3> _privateThumbPositionProperty = new Property<Vector3>();
    public Property<Vector3> ThumbPositionProperty
    {
        get
        {
            return _privateThumbPositionProperty;
        }
    }
    public Vector3 ThumbPosition
    {
        get
        {
            return ThumbPositionProperty.GetValue();
        }
        set
        {
            ThumbPositionProperty.SetValue(value);
        }
    }
}
