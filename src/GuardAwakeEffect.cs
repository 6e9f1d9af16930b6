/*
 * Ends the guard's awake effect. Once the guard's s_attack2 animation is no longer playing, Update
 * broadcasts AwakeUpEffect with false. The handler for that guard then clears LevelManager's
 * effect flag, returns the effect object to layer 0 and removes this component.
 */
using UnityEngine;

public class GuardAwakeEffect : MonoBehaviour {
	public AI GuardAI;
	private bool IsSendAwake = true;

	void Awake () {
		Messenger<AI, bool>.AddListener("AwakeUpEffect", AwakeUpEffect);
	}

	/// <summary>
	/// Unsubscribing here drops the listener once Destroy(this) takes effect.
	/// </summary>
	void OnDestroy () {
		Messenger<AI, bool>.RemoveListener("AwakeUpEffect", AwakeUpEffect);
	}

	private void AwakeUpEffect(AI CurrentAI, bool Result) {
		if (CurrentAI == GuardAI) {
			if (!Result) {
				MonoSingleton<LevelManager>.instance.IsPlayAwakeEffects = false;
				if (MonoSingleton<LevelManager>.instance.AmodelChangeModelEfect != null) {
					NGUITools.SetLayer(MonoSingleton<LevelManager>.instance.AmodelChangeModelEfect, 0);
					MonoSingleton<LevelManager>.instance.AmodelChangeModelEfect = null;
				}
				Destroy(this);
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Broadcasts every frame until the component is gone, and every AwakeUpEffect listener
		// receives the message.
		if (!GuardAI._aniCtrl._animation.IsPlaying("s_attack2")) {
			if (IsSendAwake) {
				Messenger<AI, bool>.Broadcast("AwakeUpEffect", GuardAI, false);
			}
		}
	}
}
