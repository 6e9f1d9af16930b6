/*
 * Taunts a target into attacking the caster. While the duration lasts, a coroutine marks fromAI as
 * taunting with the set multiplier and points the target's _targetObject at fromAI on every frame.
 * When the duration runs out the flags are reset, and Update destroys the object once
 * IsNeedDestroy is true. ResistAction on the target ends the effect early.
 */
using UnityEngine;
using System.Collections;

public class EffectRidicule : EffectTargetBase {
    public float IsRidiculeMultiple;

    // Use this for initialization
    protected override void Start () {
        base.Start();
        IsCanBePurify = true;
        StartCoroutine("OnEffect");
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
    protected override void OnDestroy()
    {
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
    }

    IEnumerator OnEffect() {
        while (Time.time - beginTime < needTime && !IsNeedDestroy()) {
            UpdateEffect();
            yield return null;
        }
        EndEffect();
    }

    // Update is called once per frame
    void Update () {
        if (IsNeedDestroy()) {
            EndEffect();
            Destroy(this.gameObject);
            return;
        }
        SetEffectPosition();
    }

    void UpdateEffect() {
        // Once the caster has died, the target is no longer redirected toward it.
        if (targetAI && fromAI && !fromAI.IsDead()) {
            fromAI.IsRidicule = true;
            fromAI.IsRidiculeMultiple = IsRidiculeMultiple;
            targetAI._targetObject = fromAI.GetRootGameObject();
        }
    }
    protected override void EndEffect() {
        if (fromAI) {
            fromAI.IsRidicule = false;
            // Only fromAI carries the taunt flags, so only it is checked here.
            fromAI.IsRidiculeMultiple = 1.0f;
        }
    }
}
