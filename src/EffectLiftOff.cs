/*
 * Tosses a target into the air and drops it back. Start fixes the total duration at upTime +
 * downTime and starts a coroutine that runs BeginEffect, waits upTime, runs DownEffect, waits
 * downTime, then ends and destroys the effect. Both phases tween the animation child's local
 * position with iTween: it rises with a cubic ease-out and lands with a bounce. isLiftOff is held
 * true on every frame.
 */
using UnityEngine;
using System.Collections;

public class EffectLiftOff : EffectTargetBase
{
    public float liftOffHeight;
    /// <summary>
    /// With these defaults the effect lasts 0.75 s: 0.25 s rising and 0.5 s falling.
    /// </summary>
    private float upTime = 0.25f;
    private float downTime = 0.5f;

    protected override void Start()
    {
        base.Start();
        needTime = upTime + downTime;
        IsCanBePurify = false;
        StartCoroutine("OnEffect");
    }

    private IEnumerator OnEffect()
    {
        BeginEffect();
        yield return new WaitForSeconds(upTime);
        DownEffect();
        yield return new WaitForSeconds(downTime);
        EndEffect();
        Destroy(this.gameObject);
    }

    void BeginEffect()
    {
        if (targetAI)
        {
            // iTween moves the child in local space, so the world height is divided by the root's
            // x scale. For example, a height of 2 on a root scaled 0.5 gives a local offset of 4,
            // and the field itself is overwritten with that result.
            liftOffHeight = liftOffHeight / targetAI.GetRootGameObject().transform.lossyScale.x;
            targetAI.isLiftOff = true;
        
            // Stops any running tween on the child first, so two moves do not run at once.
            iTween.Stop(targetAI._aniCtrl.gameObject);
            iTween.MoveTo(targetAI._aniCtrl.gameObject, iTween.Hash("time", upTime, "position", new Vector3(0,liftOffHeight,0),"islocal",true, "easetype", iTween.EaseType.easeOutCubic));
        }
    }
    void DownEffect()
    {
        if (targetAI)
        {
            targetAI.isLiftOff = true;
            
            iTween.Stop(targetAI._aniCtrl.gameObject);
            iTween.MoveTo(targetAI._aniCtrl.gameObject, iTween.Hash("time", downTime, "position", Vector3.zero , "islocal", true, "easetype", iTween.EaseType.easeOutBounce));
        }
    }
    void UpdateEffect()
    {
        if (targetAI)
        {
            targetAI.isLiftOff = true;
        }
    }
    protected override void EndEffect() 
    {
        if (targetAI)
        {
            targetAI.isLiftOff = false;
            iTween.Stop(targetAI._aniCtrl.gameObject);
            if (targetAI && targetAI._aniCtrl)
            {
                // Snaps the child back onto the root even when a tween was cut short.
                targetAI._aniCtrl.gameObject.transform.localPosition = Vector3.zero;
            }
        }
    }

    void Update()
    {
        UpdateEffect();
        SetEffectPosition();
    }
    void Awake()
    {
        Messenger<AI>.AddListener("ResistAction", ResistAction);
    }

    void ResistAction(AI _ai)
    {
        if (this.targetAI == _ai)
        {
            // Takes effect only if upTime has not been read yet; needTime and the first wait take
            // their value in Start and in the coroutine.
            upTime = 0f;
        }
    }
    protected override void OnDestroy()
    {
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
        base.OnDestroy();
    }

    protected override bool IsNeedDestroy() {
        if (beginTime + needTime < Time.time || targetAI == null) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Empty overrides, so the base purify, model-change and remove-all handlers do not run for the
    /// lift.
    /// </summary>
    protected override void BePurify(AI _ai) {
    }
    protected override void ChangeAiForChangeModel(AI _ai, AI _oldAi) {
    }

    protected override void RemoveAllEffect(AI _ai) {
    }
}
