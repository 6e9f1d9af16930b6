using UnityEngine;
using Vellatro;

/// <summary>
/// Subscribes in Awake and unsubscribes in OnDestroy so the static events keep no reference to a
/// destroyed object.
/// </summary>
public class VellatroCallbackExample : MonoBehaviour
{
    void Awake()
    {
        VellatroCallback.InitEvent += OnVellatroInit;
        VellatroCallback.LoginEvent += OnVellatroLogin;
    }

    void OnDestroy()
    {
        VellatroCallback.InitEvent -= OnVellatroInit;
        VellatroCallback.LoginEvent -= OnVellatroLogin;
    }

	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnVellatroInit(CallbackNormalData data)
    {
        // msg is the init payload's, as AddToNormalEvent copies it.
        Debuger.Log("callback OnInit:" + data.msg);
    }

    void OnVellatroLogin(CallbackLoginData data)
    {
        Debuger.Log("callback OnLogin:" + data.msg + "  extra:" + data.extra);
    }
}
