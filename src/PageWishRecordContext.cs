/*
 * Bindable data for the wish record page: a NoData flag and the list of formatted record rows,
 * each row holding a time text and a content text.
 */
using UnityEngine;

public class WishRecordContext : EZData.Context
{
    private readonly EZData.Property<bool> _privateNoDataProperty = new EZData.Property<bool>();
    public EZData.Property<bool> NoDataProperty
    {
        get { return this._privateNoDataProperty; }
    }
    /// <summary>
    /// True when the last received record list was empty; PageWishRecord sets it before the rows
    /// are copied in.
    /// </summary>
    public bool NoData
    {
        get { return this.NoDataProperty.GetValue(); }
        set { this.NoDataProperty.SetValue(value); }
    }

    /// <summary>
    /// Filled by a delayed copy from PageWishRecord.
    /// </summary>
    private readonly EZData.Collection<WishRecordInfor> _privateWishRecordList = new EZData.Collection<WishRecordInfor>(false);
    public EZData.Collection<WishRecordInfor> WishRecordList
    {
        get { return this._privateWishRecordList; }
    }

}
public class WishRecordInfor : BaseItemContext
{
    private readonly EZData.Property<string> _privateWTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> WTimeProperty
    {
        get { return this._privateWTimeProperty; }
    }
    public string WTime
    {
        get { return this.WTimeProperty.GetValue(); }
        set { this.WTimeProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateWContentProperty = new EZData.Property<string>();
    public EZData.Property<string> WContentProperty
    {
        get { return this._privateWContentProperty; }
    }
    public string WContent
    {
        get { return this.WContentProperty.GetValue(); }
        set { this.WContentProperty.SetValue(value); }
    }
    /// <summary>
    /// Copies both texts, then the base values. The cast throws if source is not a WishRecordInfor.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        WishRecordInfor tempSource = (WishRecordInfor)source;
        this.WTime = tempSource.WTime;
        this.WContent = tempSource.WContent;
        base.Copy(source);
    }
}
