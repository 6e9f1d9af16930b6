/*
 * Stuns a target until IsNeedDestroy reports the end. A coroutine skips one frame, then on every
 * frame moves the effect into place and marks the target paralysed; at the end it clears those
 * flags and destroys itself. A ResistAction broadcast for the same target ends the effect at once.
 */
using UnityEngine;
using System.Collections;

public class EffectParalysis : EffectTargetBase {
    public float EffectWaitTime;//特效可播放的时间

    protected override void Start() {
        base.Start();
        StartCoroutine(EffectIenum());
    }
    protected override void OnDestroy()
    {
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
    }
    void Awake() {
        Messenger<AI>.AddListener("ResistAction", ResistAction);
    }

    void ResistAction(AI _ai) {
        if (this.targetAI == _ai)
        {
            EndEffect();
            Destroy(this.gameObject);
        }
    }
    IEnumerator EffectIenum() {
        // The first check and flag update happen on the next frame.
        yield return null;

        while (!IsNeedDestroy()) {
            SetEffectPosition();
            UpdateEffect();
            yield return null;
        }
        EndEffect();
        Destroy(this.gameObject);
    }
    
    void UpdateEffect() {
        if (targetAI) {
            targetAI.IsNullTarget = false;
            targetAI.IsParasist = true;
            // A landified target has its animation frozen, so any playing clip is stopped instead
            // of starting vertigo. Otherwise vertigo plays unless a hit reaction is running.
            if (targetAI.isLandification)
            {
                if (targetAI._aniCtrl.IsPlaying())
                {
                    targetAI._aniCtrl.Stop();
                }
            }
            else if (!targetAI._aniCtrl.IsPlaying("hit"))
            {
                targetAI._aniCtrl.PlayVertigo();
            }
        }
    }

    protected override void EndEffect() {
        if (targetAI) {
            targetAI.IsNullTarget = true;
            targetAI.IsParasist = false;
        }
    }
}
