/*
 * Follows LevelManager's PosOnePlayer each frame and keeps its last position while that is null.
 */
using UnityEngine;

public class PlayerCenterPos : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		GameObject tmp = MonoSingleton<LevelManager>.instance.PosOnePlayer;
		if(tmp != null)
		{
			this.transform.position = tmp.transform.position;
		}
	}
}
