/*
 * Enables push on start, logs the registration id, then removes itself.
 */
using UnityEngine;

public class UmengPush : MonoBehaviour {

	void Start ()
	{
		
		//开启友盟推送接口
		UMPushAndroid.enable();
		
		//打印出设备的Token, Android推送需要用到
		Debuger.Log("Device Token:" + UMPushAndroid.getRegistrationId());
		
		Destroy(this);
	}
}
