/*
 * Bindable context for one banner entry, holding a single bool CurrentState through its own EZData
 * property.
 */
using EZData;
using MiniJSON;

public class PurchaseEquipBannerInfor : Context
{
	private readonly EZData.Property<bool> _privateCurrentStateProperty = new EZData.Property<bool>();

	public EZData.Property<bool> CurrentStateProperty
	{
		get
		{
			return this._privateCurrentStateProperty;
		}
	}

	public bool CurrentState
	{
		get
		{
			return this.CurrentStateProperty.GetValue();
		}
		set
		{
			this.CurrentStateProperty.SetValue(value);
		}
	}
}
