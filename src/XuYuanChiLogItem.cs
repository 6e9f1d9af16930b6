/*
 * Bindable row for one wish record: the wisher's name and the localized cost-and-gain text built
 * in PageXuYuanChi.CopyLogs.
 */
using UnityEngine;
using EZData;

/// <summary>
/// 记录列表
/// </summary>
public class XuYuanChiLogItem : BaseUnitContext
{

    /// <summary>
    /// 许愿者昵称
    /// </summary>
    public EZData.Property<string> NameProperty = new EZData.Property<string>();
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }

    /// <summary>
    /// 许愿金额
    /// </summary>
    public EZData.Property<string> AmountProperty = new EZData.Property<string>();
    public string Amount
    {
        get { return AmountProperty.GetValue(); }
        set { AmountProperty.SetValue(value); }
    }

    public override void Copy(BaseUnitContext source)
    {
        // Casting means only another XuYuanChiLogItem can be copied; IsShow is copied here as
        // well, before the base Copy runs.
        var tar = (XuYuanChiLogItem)source;
        Name = tar.Name;
        Amount = tar.Amount;
        IsShow = tar.IsShow;

        base.Copy(source);

    }

}
