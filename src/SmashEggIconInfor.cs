/*
 * Display-only entry for one egg slot in the context's IconList, filled by GetSmashEggData; each
 * EZData.Property is bindable and paired with a plain property that reads and writes its value.
 */
using UnityEngine;

/// <summary>
/// 砸蛋界面实体类,图标信息用于显示
/// </summary>
public class SmashEggIconInfor : EZData.Context
{
    /// <summary>
    /// 英雄图标
    /// </summary>
    public EZData.Property<string> IconProperty { get; private set; } = new EZData.Property<string>();
    public string Icon
    {
        get { return this.IconProperty.GetValue(); }
        set { this.IconProperty.SetValue(value); }
    }
    /// <summary>
    /// 是否为英雄
    /// </summary>
    public EZData.Property<bool> IsHeroProperty { get; private set; } = new EZData.Property<bool>();
    public bool IsHero
    {
        get { return this.IsHeroProperty.GetValue(); }
        set { this.IsHeroProperty.SetValue(value); }
    }
    /// <summary>
    /// 英雄碎片背景
    /// </summary>
    public EZData.Property<string> HeroBgProperty { get; private set; } = new EZData.Property<string>();
    /// <summary>
    /// Set only for hero items, as "head_box0" plus the id's last character plus "b"; HeroBox uses
    /// "1a" in place of "b".
    /// </summary>
    public string HeroBg
    {
        get { return this.HeroBgProperty.GetValue(); }
        set { this.HeroBgProperty.SetValue(value); }
    }
    /// <summary>
    /// 英雄框
    /// </summary>
    public EZData.Property<string> HeroBoxProperty { get; private set; } = new EZData.Property<string>();
    public string HeroBox
    {
        get { return this.HeroBoxProperty.GetValue(); }
        set { this.HeroBoxProperty.SetValue(value); }
    }
    /// <summary>
    /// 物品数目
    /// </summary>
    public EZData.Property<string> ItemNumberProperty { get; private set; } = new EZData.Property<string>();
    /// <summary>
    /// Holds "X" followed by the count, for example "X5".
    /// </summary>
    public string ItemNumber
    {
        get { return this.ItemNumberProperty.GetValue(); }
        set { this.ItemNumberProperty.SetValue(value); }
    }
}
