/*
 * Silences a target for needTime seconds. A coroutine sets IsSilence on every frame, stops any
 * special skill in progress and, for player AIs at position codes 1 to 3, broadcasts PlayerSilence
 * with IsChangeIcon true. EndEffect clears the flag and, if the player is still alive, broadcasts
 * again with IsChangeIcon false. Update destroys the object once IsNeedDestroy is true, and
 * ResistAction ends the effect early.
 */
using UnityEngine;
using System.Collections;

public class EffectSilence : EffectTargetBase {
    public Texture StopIcon;//沉默状态下灰色技能icon
    void Awake() {
        Messenger<AI>.AddListener("ResistAction", ResistAction);
    }

    protected override void OnDestroy() {
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
    }

    void ResistAction(AI _ai) {
        if (this.targetAI == _ai)
        {
            EndEffect();
            Destroy(this.gameObject);
        }
    }
    // Use this for initialization
    protected override void Start() {
        base.Start();
        IsCanBePurify = true;
        StartCoroutine("OnUpdate");
    }

    IEnumerator OnUpdate() {
        while (Time.time - beginTime < needTime && !IsNeedDestroy()) {
            UpdateEffect();
            yield return null;
        }
        // Runs when the time is up; the object itself is destroyed by Update.
        EndEffect();
    }

    // Update is called once per frame
    void Update() {
        if (IsNeedDestroy()) {
            EndEffect();
            Destroy(this.gameObject);
            return;
        }
        SetEffectPosition();
    }
    protected override void EndEffect() {
        if (targetAI != null) {
            targetAI.IsSilence = false;
            // A player at zero hp gets no closing broadcast.
            if (targetAI.status.hp > 0 && targetAI.IsPlayer())
            {
                if (targetAI._aniCtrl.PositionCode == 1 || targetAI._aniCtrl.PositionCode == 2 || targetAI._aniCtrl.PositionCode == 3)
                {
                    AISilenceModel aiSilence = new AISilenceModel();
                    aiSilence.CurrentAi = targetAI;
                    aiSilence.IsChangeIcon = false;
                    Messenger<AISilenceModel>.Broadcast("PlayerSilence", aiSilence);
                }
            }
        }
    }
    void UpdateEffect() {
        if (targetAI != null) {
            targetAI.IsSilence = true;
            // Stopping the animation cuts off a special skill that is running while the silence is
            // active.
            if (targetAI._skillManager.IsUsingSpecialSkill())
            {
                targetAI._aniCtrl.Stop();
            }
            if (targetAI.IsPlayer())
            {
                // The broadcast repeats on every frame of the silence, not just once.
                if (targetAI._aniCtrl.PositionCode == 1 || targetAI._aniCtrl.PositionCode == 2 || targetAI._aniCtrl.PositionCode == 3)
                {
                    AISilenceModel aiSilence = new AISilenceModel();
                    aiSilence.CurrentAi = targetAI;
                    aiSilence.IsChangeIcon = true;
                    Messenger<AISilenceModel>.Broadcast("PlayerSilence", aiSilence);
                }
            }
        }
    }
}
