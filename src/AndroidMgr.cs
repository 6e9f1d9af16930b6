using UnityEngine;

/// <summary>
/// Platform bridge for Android builds. GetIp gives the login-server host, which ServerSetting puts
/// into loginIpPattern.
/// </summary>
public class AndroidMgr : MonoSingleton<AndroidMgr>
{
	/// <summary>
	/// The login-server address comes from the ServerSetting settings (loginServerIp).
	/// </summary>
	public string GetIp()
	{
		ServerSetting setting = null;
		if (MonoSingleton<AssetBundleLoadMgr>.IsExist())
		{
			setting = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting;
		}
		if (setting == null)
		{
			setting = Resources.Load("ScriptObjects/ServerSetting", typeof(ScriptableObject)) as ServerSetting;
		}
		if (setting == null)
		{
			Debuger.LogError("AndroidMgr.GetIp: ServerSetting not found");
			return string.Empty;
		}
		return setting.loginServerIp;
	}
}
