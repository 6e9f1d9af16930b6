/*
 * Unity component whose SendUpdateReward sends request "5003" through the shared
 * HttpRequestControl instance, then logs it.
 */
using UnityEngine;

public class LebianCallback : MonoBehaviour {

	void Start () {
	
	}
	
	 void SendUpdateReward(){
	 	MonoSingleton<HttpRequestControl>.instance.SendRequest("5003",null,true);
		Debuger.Log("发送了 5003协议 获得奖励");
	}
}
