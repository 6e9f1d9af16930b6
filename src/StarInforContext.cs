/*
 * Holds one star row of a settlement page as bindable EZData values: the star text, the task text,
 * a Unity Color for that text and a task icon name. Each value sits in a readonly Property object
 * behind a plain C# property that reads and writes through it. SettlementExpContext creates three
 * of these as Star1 to Star3.
 */
using UnityEngine;
using EZData;

public class StarInforContext : Context 
{
    #region Binding Property SettlementStar

    private readonly Property<string> _privateSettlementStarProperty = new Property<string>();
    public Property<string> SettlementStarProperty
    {
        get
        {
            return _privateSettlementStarProperty;
        }
    }
    public string SettlementStar
    {
        get
        {
            return SettlementStarProperty.GetValue();
        }
        set
        {
            SettlementStarProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property TaskInfor

    /// <summary>
    /// The task text for this row. Its colour is held separately in TaskColor.
    /// </summary>
    private readonly Property<string> _privateTaskInforProperty = new Property<string>();
    public Property<string> TaskInforProperty
    {
        get
        {
            return _privateTaskInforProperty;
        }
    }
    public string TaskInfor
    {
        get
        {
            return TaskInforProperty.GetValue();
        }
        set
        {
            TaskInforProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property TaskColor

    /// <summary>
    /// TaskColor is the only value here that is not a string. Color is a struct, so the getter
    /// hands back a copy, and a change takes effect only by assigning a whole new Color to
    /// TaskColor.
    /// </summary>
    private readonly Property<Color> _privateTaskColorProperty = new Property<Color>();
    public Property<Color> TaskColorProperty
    {
        get
        {
            return _privateTaskColorProperty;
        }
    }
    public Color TaskColor
    {
        get
        {
            return TaskColorProperty.GetValue();
        }
        set
        {
            TaskColorProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property TaskIcon

    private readonly Property<string> _privateTaskIconProperty = new Property<string>();
    public Property<string> TaskIconProperty
    {
        get
        {
            return _privateTaskIconProperty;
        }
    }
    public string TaskIcon
    {
        get
        {
            return TaskIconProperty.GetValue();
        }
        set
        {
            TaskIconProperty.SetValue(value);
        }
    }

    #endregion
}
