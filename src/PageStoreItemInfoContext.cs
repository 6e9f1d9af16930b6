/*
 * Holds two bindable flags for the store item info page, each exposed as a Property for binding
 * and as a plain bool, and forwards close and buy actions to the page registered in MainPageMgr's
 * context.
 */
using EZData;

public class PageStoreItemInfoContext : Context
{
	private readonly Property<bool> _privateIsEquipOrPropProperty = new Property<bool>();

	private readonly Property<bool> _privateShowBuyProperty = new Property<bool>();

	public Property<bool> IsEquipOrPropProperty
	{
		get
		{
			return this._privateIsEquipOrPropProperty;
		}
	}

	public bool IsEquipOrProp
	{
		get
		{
			return this.IsEquipOrPropProperty.GetValue();
		}
		set
		{
			this.IsEquipOrPropProperty.SetValue(value);
		}
	}

	public Property<bool> ShowBuyProperty
	{
		get
		{
			return this._privateShowBuyProperty;
		}
	}

	public bool ShowBuy
	{
		get
		{
			return this.ShowBuyProperty.GetValue();
		}
		set
		{
			this.ShowBuyProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Both actions call the live page instance, so it must be registered before they are used.
	/// </summary>
	public void OnClickClose()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageStoreItemInfo.OnClickClose();
	}

	public void Buy()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageStoreItemInfo.Buy();
	}
}
