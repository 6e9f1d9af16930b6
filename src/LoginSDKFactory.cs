/// <summary>
/// Owns the single active login adapter and forwards login, logout and switch calls to it.
/// </summary>
public class LoginSDKFactory : MonoSingleton<LoginSDKFactory> {

	public LoginSDKBase loginInst;

	void Awake()
	{
		// Must run before OnAwake, or loginInst would still be null.
		SetLoginInstance ();
        loginInst.OnAwake();
	}

    protected override void OnRelease()
    {
        base.OnRelease();
        loginInst.OnDestroy();
    }

    private void SetLoginInstance()
    {
        // Only the Vellatro Android adapter is ever created here; LoginSDK_iOS is never selected by
        // this factory.
        loginInst = new LoginSDK_Vellatro();
        loginInst.factory = this;
    }

    public void Login()
    {
        loginInst.Login();
    }

    public void Logout()
    {
		// A logout with no player signed in is ignored.
		if (!FirstInitData.instance.isLogin)
			return;
        loginInst.Logout();
    }

    //切换帐号
    public void SwitchAccount()
    {
        loginInst.SwitchAccount();
    }

    public void OnLogoutSuccess()
    {
        FirstInitData.instance.Logout();
    }
}
