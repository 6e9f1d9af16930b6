/*
 * Holds the bindable state of a VIP gift page: a collection of VipGiftItem entries, a
 * remaining-time text and a flag for whether that time is shown. Each value is an EZData Property
 * with a get/set wrapper.
 */
using EZData;
public class PageVipGiftContext : Context
{
    /// <summary>
    /// Items exposes only this one collection instance, so callers change its contents and never
    /// replace it.
    /// </summary>
    private readonly Collection<VipGiftItem> _privateItems = new Collection<VipGiftItem>(false);
    private readonly Property<string> _privateRemainTimeProperty = new Property<string>();
    private readonly Property<bool> _privateIsShowTimeProperty = new Property<bool>();
    public Collection<VipGiftItem> Items
    {
        get
        {
            return this._privateItems;
        }
    }
    public Property<string> RemainTimeProperty
    {
        get
        {
            return this._privateRemainTimeProperty;
        }
    }
    public string RemainTime
    {
        get
        {
            return this.RemainTimeProperty.GetValue();
        }
        set
        {
            this.RemainTimeProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowTimeProperty
    {
        get
        {
            return this._privateIsShowTimeProperty;
        }
    }
    public bool IsShowTime
    {
        get
        {
            return this.IsShowTimeProperty.GetValue();
        }
        set
        {
            this.IsShowTimeProperty.SetValue(value);
        }
    }
}
