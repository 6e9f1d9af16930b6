/*
 * Binding model for an item popup. The title, two description lines, count and icon are all plain
 * strings the view reads through the property objects. The use button delegates to the Midas
 * page's UseItem, and the cancel button and the mask both call BringOutItemWindow.
 */
using EZData;
public class MidasItemContext : Context {
	private readonly Property<string> _privateItemTitleProperty = new Property<string>();
	public Property<string> ItemTitleProperty { get { return _privateItemTitleProperty; } }
	public string ItemTitle {
		get { return ItemTitleProperty.GetValue(); }
		set { ItemTitleProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateItemDescriptUpProperty = new Property<string>();
	public Property<string> ItemDescriptUpProperty { get { return _privateItemDescriptUpProperty; } }
	public string ItemDescriptUp {
		get { return ItemDescriptUpProperty.GetValue(); }
		set { ItemDescriptUpProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateItemDescriptDownProperty = new Property<string>();
	public Property<string> ItemDescriptDownProperty { get { return _privateItemDescriptDownProperty; } }
	public string ItemDescriptDown {
		get { return ItemDescriptDownProperty.GetValue(); }
		set { ItemDescriptDownProperty.SetValue(value); }
	}
	
	/// <summary>
	/// The count is held as preformatted text rather than a number, and nothing here parses it.
	/// </summary>
	private readonly Property<string> _privateItemCountProperty = new Property<string>();
	public Property<string> ItemCountProperty { get { return _privateItemCountProperty; } }
	public string ItemCount {
		get { return ItemCountProperty.GetValue(); }
		set { ItemCountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateIconProperty = new Property<string>();
	public Property<string> IconProperty { get { return _privateIconProperty; } }
	public string Icon {
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}
	
	/// <summary>
	/// UseItem gets no argument from this context, so which item gets used is decided by the page,
	/// not by anything stored here.
	/// </summary>
	public void OnClickUse() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.UseItem();
	}
	public void OnClickCancel() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringOutItemWindow();
	}
	/// <summary>
	/// The mask is routed through OnClickCancel so both close paths run the same code.
	/// </summary>
	public void OnClickMask() {
		OnClickCancel();
	}
}
