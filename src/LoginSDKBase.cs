/// <summary>
/// Abstract login adapter that LoginSDKFactory drives through wake, destroy, login, logout and an
/// optional account switch.
/// </summary>
public abstract class LoginSDKBase {
	public LoginSDKFactory factory;
	public abstract void OnAwake();
	public abstract void OnDestroy();
       //登录接口，在内部实现这个接口以便做sdk登录调用
	public abstract void Login();
       //退出帐号
	public abstract void Logout();
	//切换帐号
	public virtual void SwitchAccount()
    {

    }
}
