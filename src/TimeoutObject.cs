/*
 * Install creates one GameObject with a TimeoutObject component added by type name, and later
 * calls return early while the static instance is set.
 */
using UnityEngine;

public class TimeoutObject : MonoBehaviour {
	private const float  SESSION_TIMEOUT = 3 * 60 * 60;	// 3時間
	private static TimeoutObject instance_;
	float timeStamp_;

	void Start () {
	}
		
	void OnApplicationPause(bool pause) {
	}

	void onSuccess(string text) {
	}
	
	public static void Install() {
		if (null != instance_)	// 重複起動チェック
			return;
		GameObject go = new GameObject("TimeoutObject");
		instance_ = go.AddComponent("TimeoutObject") as TimeoutObject;
	}
}
