/*
 * Keeps a hit effect on its target AI for up to FollowTime seconds, raised by a height chosen in
 * Start. The effect is destroyed when the target is gone or dead. A ChangeModel message swaps in
 * the new AI whenever its old one is the target.
 */
using UnityEngine;

public class HitEffectFollow : MonoBehaviour {
	public float FollowTime;
	public AI TargetAI;
	public EffectBaseY baseY;
	private float TempTime;
	private float BaseHeight;

	void Awake () {
		Messenger<AI, AI>.AddListener("ChangeModel", ChangeHitDataAI);
	}

	void OnDestroy () {
		Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeHitDataAI);
	}

	private void ChangeHitDataAI(AI newAi, AI OldAI) {
		if (TargetAI == OldAI) {
			TargetAI = newAi;
		}
	}
	// Use this for initialization
	void Start () {
		// The height is the nav agent's height times the model's vertical scale. Height 2 and
		// scale 1.5 give 1.5 for Center and 3 for Top; any other base stays at 0.
		BaseHeight = 0;
		if (baseY == EffectBaseY.Center) {
			BaseHeight = TargetAI._navAgent.height * TargetAI._aniCtrl.transform.localScale.y / 2;
		}
		if (baseY == EffectBaseY.Top) {
			BaseHeight = TargetAI._navAgent.height * TargetAI._aniCtrl.transform.localScale.y;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (TargetAI == null) {
			Destroy(gameObject);
		}
		if (TargetAI != null && TargetAI.GetRootGameObject() != null && TargetAI.status.hp > 0) {
			transform.position = TargetAI.GetRootGameObject().transform.position + new Vector3(0, BaseHeight, 0);
			// The timer only advances while the target is alive and has a root object.
			TempTime += Time.deltaTime;
		}
		// The null test matters because Destroy does not stop the rest of this frame's code, so
		// status must not be read from a missing target.
		if (TempTime >= FollowTime || TargetAI != null && TargetAI.status.hp <= 0) {
			Destroy(gameObject);
		}
	}
}
