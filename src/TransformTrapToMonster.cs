/*
 * After BeginEvent and WaitTime seconds, retags TransformGo as "Monster", has LevelManager refresh
 * its roles and removes this component; with no TransformGo, the timer keeps running without
 * acting.
 */
using UnityEngine;

public class TransformTrapToMonster : EventBase {
    public float WaitTime;
    public GameObject TransformGo;
	private bool IsOpened;
    private float TempTime;
    void Start () {
	
	}

    public override void BeginEvent() {
        IsOpened = true;
    }

	
	void Update () {
        if (IsOpened) {
            TempTime += Time.deltaTime;
            if (TempTime >= WaitTime && TransformGo) {
                TransformGo.tag = "Monster";
                LevelManager.instance.RefreshRoles();
                IsOpened = false;
                Destroy(this);
            }
        }
	}
}
