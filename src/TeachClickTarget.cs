/*
 * Drives an in-fight tutorial step that ends when the player clicks this object. On open, a
 * coroutine waits until the fight has started and its opening animation is over. It then pauses
 * game time, creates a hand that follows this transform, and sets isBegin so that Update starts
 * reading clicks. A click whose ray hits this object's own collider closes the step. With
 * isDoubleClick set, the hit only counts if it comes within 0.5 real seconds of the previous
 * press. Closing restores the time scale and destroys the hand and this component.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 副本内点击目标完成引导
/// </summary>
public class TeachClickTarget : TeachEventReciveBase {
	/// <summary>
	/// 是否双击
	/// </summary>
	public bool isDoubleClick =false;
    protected override void Awake(){
        base.Awake();
    }
    /// <summary>
    /// 当教程开始时会调用这个函数
    /// </summary>
    protected override void OnOpenStep() {
        base.OnOpenStep();
        // isBegin is cleared so that clicks made during the wait below are ignored.
        isBegin= false;
        // The coroutine is started by name, so it can be stopped by the same string.
        StartCoroutine("YieldOnOpenStep");
    }

    IEnumerator YieldOnOpenStep() {
        while (!MonoSingleton<LevelManager>.instance.FightStart) {
            yield return null;
        }
        while(MonoSingleton<LevelManager>.instance.isPlayingBeginAnimation)
            yield return null;

        isBegin = true;
        //游戏暂停
        MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0);
        teachHand=MonoSingleton<TeachManager>.instance.CreateHand();
        teachHand.transform.parent= UnityEngine.GameObject.Find("UI Root (2D)").transform;
        teachHand.InitHand(stepID,true);
        // UIFollowTarget keeps the hand over this object while the object moves.
        UIFollowTarget uft = teachHand.gameObject.AddComponent<UIFollowTarget>();
        uft.target = this.transform;
    }
    /// <summary>
    /// 当教程结束会调用这个函数
    /// </summary>
    protected override void OnCloseStep() {
        base.OnCloseStep();
        //游戏暂停解除
        MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1);
        if (teachHand) {
            Destroy(teachHand.gameObject);
        }
        // Only this component is removed; the GameObject and its collider remain.
        Destroy(this);
    }
    private float _preTime;
    void Update() {
        if(isBegin)
            if (Input.GetMouseButtonDown(0)) {
				// realtimeSinceStartup keeps running while the time scale is 0. For example,
				// presses at 10.0 s and 10.3 s give 0.3 < 0.5, so the second press is tested.
				if(Time.realtimeSinceStartup-_preTime<0.5f||!isDoubleClick){
	                RaycastHit hit;
	                Ray ray = MonoSingleton<CameraManager>.instance.mainCamera.ScreenPointToRay(Input.mousePosition);
	                if (Physics.Raycast(ray, out hit, float.PositiveInfinity)) {
	                    if (hit.collider.gameObject == this.gameObject) {
	                        MonoSingleton<TeachManager>.instance.CloseStep(stepID);
	                    }
	                }
				}
				// _preTime is updated on every press, including presses that miss, so each press
				// starts a new double-click window.
				_preTime=Time.realtimeSinceStartup;
            }
    }
}
