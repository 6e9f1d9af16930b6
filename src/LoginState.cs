/// <summary>
/// Panels of the account login page (PageLogin.BindData / SysLoginContext.LoginSt).
/// </summary>
public enum LoginState
{
	state_Chose,
	state_AccountLogin,
	state_AccountRegister,
	state_Tourist,
	state_Telephone,
	state_getTelephoneInput,
	state_CorrectPassword,
	state_code,
	state_Loading,
}
