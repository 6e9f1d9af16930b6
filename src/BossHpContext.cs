/*
 * EZData binding context for a boss health panel. It groups three bar contexts and a protect bar
 * with the panel's visibility, its level text and its list of buff icons, and the scalar values go
 * through Property objects so views can bind to them.
 */
using EZData;
using UnityEngine;

public class BossHpContext : Context
{
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    /// <summary>
    /// The constructor fills all four bar slots, so a view bound right after creation never meets a
    /// null child context. The public setters still let a slot be swapped later.
    /// </summary>
    public BossHpContext()
    {
        Bar1 = new BossHpBarContext();
        Bar2 = new BossHpBarContext();
        Bar3 = new BossHpBarContext();
        ProtectBar = new BossHpBarContext();
    }
    public BossHpBarContext Bar1 { get; set; }
    public BossHpBarContext Bar2 { get; set; }
    public BossHpBarContext Bar3 { get; set; }
    public BossHpBarContext ProtectBar { get; set; }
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

    private readonly Property<string> _privateLvTextProperty = new Property<string>();
    public Property<string> LvTextProperty
    {
        get
        {
            return _privateLvTextProperty;
        }
    }
    public string LvText
    {
        get
        {
            return LvTextProperty.GetValue();
        }
        set
        {
            LvTextProperty.SetValue(value);
        }
    }
    private readonly Collection<AvatarBuffContext> _privateBuffIcons = new Collection<AvatarBuffContext>(false);
    public Collection<AvatarBuffContext> BuffIcons
    {
        get
        {
            return _privateBuffIcons;
        }
    }
}
