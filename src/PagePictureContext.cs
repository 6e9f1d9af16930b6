/*
 * Data contexts for the picture page, built for EZData binding: a recommendation entry, the page
 * itself and a single equipment entry. Every value lives in a readonly EZData.Property or
 * EZData.Collection created by a field initializer. A public accessor hands out that object for
 * binding, and a plain get/set wrapper reads or writes through GetValue and SetValue, so the bound
 * object is never swapped. Click handlers hold no logic of their own: they reach the page through
 * MonoSingleton<MainPageMgr>.instance.Context.pagePicture, and the equipment entry passes itself
 * along. PictureRecommendItem can also take its values from another instance through Copy.
 */
using EZData;
using UnityEngine;

/// <summary>
/// Bindable recommendation entry with position, name, description, tag and a hero list.
/// </summary>
public class PictureRecommendItem : BaseUnitContext
{
    /// <summary>
    /// Each field is readonly and created once here, so anything that took PositionProperty earlier
    /// keeps working on the same object through any number of value changes.
    /// </summary>
    private readonly EZData.Property<string> _privatePositionProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();

    /// <summary>
    /// The hero list is exposed only as the collection object and has no setter, so entries change
    /// by editing this collection, as Copy does.
    /// </summary>
    private readonly EZData.Collection<GetInfoHeroItem> _privateHeros = new EZData.Collection<GetInfoHeroItem>(false);

    private readonly EZData.Property<string> _privateTagProperty = new EZData.Property<string>();

    /// <summary>
    /// The constructor does nothing; all state comes from the field initializers, so a new item
    /// starts with default property values and an empty hero list.
    /// </summary>
    public PictureRecommendItem()
    {
    }

    /// <summary>
    /// Returns the Property object itself, which is the handle a binding attaches to; Position
    /// below is only a shortcut over it.
    /// </summary>
    public EZData.Property<string> PositionProperty
    {
        get
        {
            return _privatePositionProperty;
        }
    }

    /// <summary>
    /// Reads and writes go through the Property, so the value has one home and there is no separate
    /// backing string to fall out of step.
    /// </summary>
    public string Position
    {
        get
        {
            return PositionProperty.GetValue();
        }
        set
        {
            PositionProperty.SetValue(value);
        }
    }

    public EZData.Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }

    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return _privateDescriptProperty;
        }
    }

    public string Descript
    {
        get
        {
            return DescriptProperty.GetValue();
        }
        set
        {
            DescriptProperty.SetValue(value);
        }
    }

    public EZData.Collection<GetInfoHeroItem> Heros
    {
        get
        {
            return _privateHeros;
        }
    }

    public EZData.Property<string> TagProperty
    {
        get
        {
            return _privateTagProperty;
        }
    }

    public string Tag
    {
        get
        {
            return TagProperty.GetValue();
        }
        set
        {
            TagProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The source must be a PictureRecommendItem, because the cast throws otherwise. The hero list
    /// is copied through Tools.CopyContextList, not by sharing the collection instance.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        PictureRecommendItem obj = (PictureRecommendItem)((object)source);
        // Scalars are assigned through the wrappers, which call SetValue on this instance's own
        // Property objects; the source's Property objects are never shared.
        Name = obj.Name;
        Descript = obj.Descript;
        Position = obj.Position;
        Tag = obj.Tag;
        // The argument order is source first, destination second: obj.Heros is read and this
        // item's Heros is filled.
        Tools.CopyContextList<GetInfoHeroItem>(obj.Heros, Heros);

        base.Copy(source);
    }
}

/// <summary>
/// Binding context for the picture page: owned and missing heroes, five equipment lists with their
/// tips, and property and type filters.
/// </summary>
public class PagePictureContext : EZData.Context
{
    /// <summary>
    /// State is a plain int with no named values here; the class itself never reads it, so its
    /// meaning is set by whoever writes it.
    /// </summary>
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();

    /// <summary>
    /// Recommends, HaveHeroCollection and NoHaveHeroCollection are only exposed here; nothing in
    /// this class fills or clears them.
    /// </summary>
    private readonly EZData.Collection<PictureRecommendItem> _privateRecommends = new EZData.Collection<PictureRecommendItem>(false);

    private readonly EZData.Collection<HeroItemContext> _privateHaveHeroCollection = new EZData.Collection<HeroItemContext>(false);

    private readonly EZData.Collection<HeroItemContext> _privateNoHaveHeroCollection = new EZData.Collection<HeroItemContext>(false);

    /// <summary>
    /// The five equipment lists are separate collections rather than one indexed list, and each is
    /// paired by number with an EquipTipN string below.
    /// </summary>
    private readonly EZData.Collection<EquipItemContext> _privateEquip1Collection = new EZData.Collection<EquipItemContext>(false);

    private readonly EZData.Collection<EquipItemContext> _privateEquip2Collection = new EZData.Collection<EquipItemContext>(false);

    private readonly EZData.Collection<EquipItemContext> _privateEquip3Collection = new EZData.Collection<EquipItemContext>(false);

    private readonly EZData.Collection<EquipItemContext> _privateEquip4Collection = new EZData.Collection<EquipItemContext>(false);

    private readonly EZData.Collection<EquipItemContext> _privateEquip5Collection = new EZData.Collection<EquipItemContext>(false);

    /// <summary>
    /// HeroProCollection and EquipTypeCollection share the HeroProCtx element type, so one item
    /// context type serves both filter lists.
    /// </summary>
    private readonly EZData.Collection<HeroProCtx> _privateHeroProCollection = new EZData.Collection<HeroProCtx>(false);

    private readonly EZData.Collection<HeroProCtx> _privateEquipTypeCollection = new EZData.Collection<HeroProCtx>(false);

    /// <summary>
    /// EquipTip1 goes with Equip1Collection and so on up to 5; nothing here enforces that pairing,
    /// it rests only on the numbers in the names.
    /// </summary>
    private readonly EZData.Property<string> _privateEquipTip1Property = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateEquipTip2Property = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateEquipTip3Property = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateEquipTip4Property = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateEquipTip5Property = new EZData.Property<string>();

    /// <summary>
    /// Like the other contexts this constructor is empty, so every collection starts empty until
    /// filled from outside.
    /// </summary>
    public PagePictureContext()
    {
    }

    public EZData.Property<int> StateProperty
    {
        get
        {
            return _privateStateProperty;
        }
    }

    public int State
    {
        get
        {
            return StateProperty.GetValue();
        }
        set
        {
            StateProperty.SetValue(value);
        }
    }

    public EZData.Collection<PictureRecommendItem> Recommends
    {
        get
        {
            return _privateRecommends;
        }
    }

    public EZData.Collection<HeroItemContext> HaveHeroCollection
    {
        get
        {
            return _privateHaveHeroCollection;
        }
    }

    public EZData.Collection<HeroItemContext> NoHaveHeroCollection
    {
        get
        {
            return _privateNoHaveHeroCollection;
        }
    }

    public EZData.Collection<EquipItemContext> Equip1Collection
    {
        get
        {
            return _privateEquip1Collection;
        }
    }

    public EZData.Collection<EquipItemContext> Equip2Collection
    {
        get
        {
            return _privateEquip2Collection;
        }
    }

    public EZData.Collection<EquipItemContext> Equip3Collection
    {
        get
        {
            return _privateEquip3Collection;
        }
    }

    public EZData.Collection<EquipItemContext> Equip4Collection
    {
        get
        {
            return _privateEquip4Collection;
        }
    }

    public EZData.Collection<EquipItemContext> Equip5Collection
    {
        get
        {
            return _privateEquip5Collection;
        }
    }

    public EZData.Collection<HeroProCtx> HeroProCollection
    {
        get
        {
            return _privateHeroProCollection;
        }
    }

    public EZData.Collection<HeroProCtx> EquipTypeCollection
    {
        get
        {
            return _privateEquipTypeCollection;
        }
    }

    public EZData.Property<string> EquipTip1Property
    {
        get
        {
            return _privateEquipTip1Property;
        }
    }

    public string EquipTip1
    {
        get
        {
            return EquipTip1Property.GetValue();
        }
        set
        {
            EquipTip1Property.SetValue(value);
        }
    }

    public EZData.Property<string> EquipTip2Property
    {
        get
        {
            return _privateEquipTip2Property;
        }
    }

    public string EquipTip2
    {
        get
        {
            return EquipTip2Property.GetValue();
        }
        set
        {
            EquipTip2Property.SetValue(value);
        }
    }

    public EZData.Property<string> EquipTip3Property
    {
        get
        {
            return _privateEquipTip3Property;
        }
    }

    public string EquipTip3
    {
        get
        {
            return EquipTip3Property.GetValue();
        }
        set
        {
            EquipTip3Property.SetValue(value);
        }
    }

    public EZData.Property<string> EquipTip4Property
    {
        get
        {
            return _privateEquipTip4Property;
        }
    }

    public string EquipTip4
    {
        get
        {
            return EquipTip4Property.GetValue();
        }
        set
        {
            EquipTip4Property.SetValue(value);
        }
    }

    public EZData.Property<string> EquipTip5Property
    {
        get
        {
            return _privateEquipTip5Property;
        }
    }

    public string EquipTip5
    {
        get
        {
            return EquipTip5Property.GetValue();
        }
        set
        {
            EquipTip5Property.SetValue(value);
        }
    }
    /// <summary>
    /// Forwards to the registered page instance, which must already be set in the MainPageMgr
    /// context.
    /// </summary>
    public void OnClickHero()
    {
        // OnClickHero and this class's OnClickEquip switch tabs; they are distinct from
        // EquipItemContext.OnClickEquip, which shares the name but calls the page's OnClickEquip
        // with one entry.
        MonoSingleton<MainPageMgr>.instance.Context.pagePicture.OnClickTabHero();
    }

    public void OnClickEquip()
    {
        // Same route as OnClickHero, ending at OnClickTabEquip instead.
        MonoSingleton<MainPageMgr>.instance.Context.pagePicture.OnClickTabEquip();
    }

}

/// <summary>
/// Bindable single equipment entry. A click hands this context to the picture page.
/// </summary>
public class EquipItemContext : EZData.Context
{
    /// <summary>
    /// Each EquipItemContext field follows the same pattern: one readonly Property or Collection,
    /// exposed directly for binding.
    /// </summary>
    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();

    /// <summary>
    /// IsGet and IsShow are independent flags; nothing here derives one from the other.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsGetProperty = new EZData.Property<bool>();

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();

    private readonly EZData.Property<bool> _privateIsShowProperty = new EZData.Property<bool>();

    /// <summary>
    /// Eid is held as a string, so any id is stored and compared as text by whoever reads it.
    /// </summary>
    private readonly EZData.Property<string> _privateEidProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateCareerProperty = new EZData.Property<string>();

    /// <summary>
    /// AttrValues and RateAttriCollection both hold EquipAttriCtx entries but are separate
    /// collections; filling one leaves the other untouched.
    /// </summary>
    private readonly EZData.Collection<EquipAttriCtx> _privateAttrValues = new EZData.Collection<EquipAttriCtx>(false);

    private readonly EZData.Collection<EquipAttriCtx> _privateRateAttriCollection = new EZData.Collection<EquipAttriCtx>(false);

    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();

    public EquipItemContext()
    {
    }

    public EZData.Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }

    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> IsGetProperty
    {
        get
        {
            return _privateIsGetProperty;
        }
    }

    public bool IsGet
    {
        get
        {
            return IsGetProperty.GetValue();
        }
        set
        {
            IsGetProperty.SetValue(value);
        }
    }

    public EZData.Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> IsShowProperty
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

    public EZData.Property<string> EidProperty
    {
        get
        {
            return _privateEidProperty;
        }
    }

    public string Eid
    {
        get
        {
            return EidProperty.GetValue();
        }
        set
        {
            EidProperty.SetValue(value);
        }
    }

    public EZData.Property<string> CareerProperty
    {
        get
        {
            return _privateCareerProperty;
        }
    }

    public string Career
    {
        get
        {
            return CareerProperty.GetValue();
        }
        set
        {
            CareerProperty.SetValue(value);
        }
    }

    public EZData.Collection<EquipAttriCtx> AttrValues
    {
        get
        {
            return _privateAttrValues;
        }
    }

    public EZData.Collection<EquipAttriCtx> RateAttriCollection
    {
        get
        {
            return _privateRateAttriCollection;
        }
    }

    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return _privateDescriptProperty;
        }
    }

    public string Descript
    {
        get
        {
            return DescriptProperty.GetValue();
        }
        set
        {
            DescriptProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Passes itself, so the page can read this entry's fields without looking it up.
    /// </summary>
    public void OnClickEquip()
    {
        // The reference passed is this live context, not a copy, so changes the page makes through
        // it land on this entry's own properties.
        MonoSingleton<MainPageMgr>.instance.Context.pagePicture.OnClickEquip(this);
    }

}
