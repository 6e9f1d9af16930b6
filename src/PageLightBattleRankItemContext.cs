/*
 * One row of the light-battle ranking list, the item type of PageLightBattleContext's rank
 * collection. It holds two icons, a hero box and background, name, rank, points and a visibility
 * flag, each in an EZData property with plain accessors. Copy lets a row take most of its values
 * from another row through the same setters.
 */
using UnityEngine;
using EZData;

public class PageLightBattleRankItemContext : Context
{
    private readonly EZData.Property<string> _privateNodeIconProperty = new EZData.Property<string>(); 

    public EZData.Property<string> NodeIconProperty
    {
        get
        {
            return _privateNodeIconProperty;
        }
    }

    public string NodeIcon
    {
        get { return NodeIconProperty.GetValue(); }
        set { NodeIconProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>(); 

    public EZData.Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }

    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }

    /// <summary>
    /// HeroBox and HeroBg are set only through their own setters, since Copy leaves them out.
    /// </summary>
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>(); 

    public EZData.Property<string> HeroBoxProperty
    {
        get
        {
            return _privateHeroBoxProperty;
        }
    }

    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>(); 

    public EZData.Property<string> HeroBgProperty
    {
        get
        {
            return _privateHeroBgProperty;
        }
    }

    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>(); 

    public EZData.Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateRankProperty = new EZData.Property<string>(); 

    public EZData.Property<string> RankProperty
    {
        get
        {
            return _privateRankProperty;
        }
    }

    public string Rank
    {
        get { return RankProperty.GetValue(); }
        set { RankProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePointProperty = new EZData.Property<string>(); 

    public EZData.Property<string> PointProperty
    {
        get
        {
            return _privatePointProperty;
        }
    }

    public string Point
    {
        get { return PointProperty.GetValue(); }
        set { PointProperty.SetValue(value); }
    }

    /// <summary>
    /// IsShow is the only bool in the row; Copy carries it over along with the texts.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowProperty = new EZData.Property<bool>(); 

    public EZData.Property<bool> IsShowProperty
    {
        get
        {
            return _privateIsShowProperty;
        }
    }

    public bool IsShow
    {
        get { return IsShowProperty.GetValue(); }
        set { IsShowProperty.SetValue(value); }
    }


    /// <summary>
    /// Copies six of the eight values from item through the setters: NodeIcon, Icon, Name, Rank,
    /// Point and IsShow. HeroBox and HeroBg are not copied, so they keep this row's earlier values.
    /// Reading item's values means a null item throws NullReferenceException before any value is
    /// written.
    /// </summary>
    public void Copy(PageLightBattleRankItemContext item)
    {
        NodeIcon = item.NodeIcon;
        Icon = item.Icon;
        Name = item.Name;
        Rank = item.Rank;
        Point = item.Point;
        // IsShow is set last, so a bound view sees the new texts in place before its visibility
        // follows item.
        IsShow = item.IsShow;
    }
}
