/*
 * Binding model for the remote dice picker. Six button handlers each pass a fixed face from 1 to 6
 * to a shared helper, which reports the chosen face to the Midas page and then closes the window.
 * Cancel and mask close the window without choosing a face.
 */
using EZData;
public class RemoteDiceWindowContext : Context {
	private readonly Property<string> _privateRemoteDiceCountProperty = new Property<string>();
	public Property<string> RemoteDiceCountProperty { get { return _privateRemoteDiceCountProperty; } }
	public string RemoteDiceCount {
		get { return RemoteDiceCountProperty.GetValue(); }
		set { RemoteDiceCountProperty.SetValue(value); }
	}
	
	public void ClickRemoteDice1() {
		ClickRemoteDice(1);
	}
	public void ClickRemoteDice2() {
		ClickRemoteDice(2);
	}
	public void ClickRemoteDice3() {
		ClickRemoteDice(3);
	}
	public void ClickRemoteDice4() {
		ClickRemoteDice(4);
	}
	public void ClickRemoteDice5() {
		ClickRemoteDice(5);
	}
	public void ClickRemoteDice6() {
		ClickRemoteDice(6);
	}
	private void ClickRemoteDice(int point) {
		// The choice is sent before the window closes. For example, ClickRemoteDice4 calls
		// UserRemoteDice(4) and then BringRemoteDiceWindow(false).
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.UserRemoteDice(point);
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringRemoteDiceWindow(false);
	}
	//点击遥控骰子窗口关闭按钮
	public void OnClickCancel() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringRemoteDiceWindow(false);
	}
	public void OnClickMask() {
		OnClickCancel();
	}
}
