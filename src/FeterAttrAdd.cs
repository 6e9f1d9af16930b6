/*
 * Holds one bindable attribute text for a bond bonus. Copy takes Attr from another instance, then
 * defers to base.Copy, and throws InvalidCastException if the source is another type.
 */
using UnityEngine;
using EZData;
public class FeterAttrAdd : BaseUnitContext
{
    private readonly EZData.Property<string> _privateAttrProperty = new EZData.Property<string>();
    #region 界面事件属性定义
    public EZData.Property<string> AttrProperty
    {
        get { return _privateAttrProperty; }
    }

    public string Attr
    {
        get { return AttrProperty.GetValue(); }
        set { AttrProperty.SetValue(value); }
    }

    #endregion

    public override void Copy(BaseUnitContext source)
    {
        FeterAttrAdd fbSource = (FeterAttrAdd)source;
        Attr = fbSource.Attr;

        base.Copy(source);
    }
}
