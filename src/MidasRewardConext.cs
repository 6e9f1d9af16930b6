/*
 * Binding model for a single reward popup that shows an icon, a count and a name as text; the OK
 * button and the mask both hide it through the Midas page.
 */
using EZData;
public class MidasRewardConext : Context {
	private readonly Property<string> _privateIconProperty = new Property<string>();
	public Property<string> IconProperty { get { return _privateIconProperty; } }
	public string Icon {
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateCountProperty = new Property<string>();
	public Property<string> CountProperty { get { return _privateCountProperty; } }
	public string Count {
		get { return CountProperty.GetValue(); }
		set { CountProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateNameProperty = new Property<string>();
	public Property<string> NameProperty { get { return _privateNameProperty; } }
	public string Name {
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}
	
	/// <summary>
	/// Closes the popup with false, matching the other close handlers. string.Empty and 0 fill
	/// BringRewardWindow's remaining two parameters.
	/// </summary>
	public void OnClickOK() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringRewardWindow(false,string.Empty,0);
	}
	public void OnClickMask() {
		OnClickOK();
	}
}
