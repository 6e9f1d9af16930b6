/*
 * Bindable row for one equipment attribute: a plain attri field plus a value text and two flags,
 * each flag and the value stored in an EZData Property so bound views see writes.
 */
using UnityEngine;
using EZData;

public class EquipAttriCtx : BaseUnitContext
{
    public string attri;

    readonly Property<string> _privateAttriValProperty = new Property<string>();
    public string AttriVal 
    { 
        get { return AttriValProperty.GetValue(); } 
        set { AttriValProperty.SetValue(value); }
    }
    public Property<string> AttriValProperty{ 
        get { return _privateAttriValProperty; }
    }

    readonly Property<bool> _privateIsHigherProperty = new Property<bool>();
    public bool IsHigher 
    { 
        get { return IsHigherProperty.GetValue(); } 
        set { IsHigherProperty.SetValue(value); }
    }
    public Property<bool> IsHigherProperty{ 
        get { return _privateIsHigherProperty; }
    }

    readonly Property<bool> _privateIsLowerProperty = new Property<bool>();
    public bool IsLower 
    { 
        get { return IsLowerProperty.GetValue(); } 
        set { IsLowerProperty.SetValue(value); }
    }
    public Property<bool> IsLowerProperty{ 
        get { return _privateIsLowerProperty; }
    }  

	/// <summary>
	/// The source must be an EquipAttriCtx, or the cast throws InvalidCastException; all four
	/// values are copied before base.Copy runs.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		EquipAttriCtx context = (EquipAttriCtx)source;
		this.attri = context.attri;
		this.AttriVal = context.AttriVal;
		this.IsHigher = context.IsHigher;
		this.IsLower = context.IsLower;
		
		base.Copy(source);
	}
}
