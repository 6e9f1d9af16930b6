/*
 * Login handler whose Login does nothing and whose Logout calls FirstInitData's Logout.
 */
using UnityEngine;


public class LoginSDK_Null : LoginSDKBase
{
    public LoginSDK_Null() : base()
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnDestroy()
    {
    }
    public override void Login()
    {
        // Do NULL
    }

    public override void Logout()
    {
        MonoSingleton<FirstInitData>.instance.Logout();
    }
}
