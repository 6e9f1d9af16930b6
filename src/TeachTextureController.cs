/*
 * Runs one teaching step. When the step opens, it plays the picture's tweens if the picture has
 * them, shows the mask, and sets the level's time scale to 0. It also starts eventBase, by
 * eventName when one is given. The back button hides the picture and mask and restores time scale
 * 1. For a teach step, it also closes this step in TeachManager and opens nextStepId if set, so
 * steps can chain.
 */
using UnityEngine;

/// <summary>
/// 教学图管理
/// </summary>
public class TeachTextureController : TeachEventReciveBase
{
    public bool isTeachStep;
    public string nextStepId;
    public GameObject teachTexture;
    TweenPosition tweenPosition;
    TweenScale tweenScale;
    public EventBase eventBase;
    public string eventName;
    public GameObject Mask;

    void Start()
    {
        initDataBanding();
    }

    protected override void OnOpenStep()
    {
        base.OnOpenStep();
        Debuger.Log("TeachTextureController OnOpenStep : "+stepID);

        // The tweens are fetched in Start, so the picture only animates if both components were
        // found on it.
        if (teachTexture != null && tweenPosition != null && tweenScale != null)
        {
            PlayTween();
        }

        if (eventBase != null)
        {
            if (!string.IsNullOrEmpty(eventName))
            {
                eventBase.BeginEvent(eventName);
            }
            else
            {
                eventBase.BeginEvent();
            }
        }
    }

    private void initDataBanding()
    {
        tweenPosition = teachTexture.GetComponent<TweenPosition>();
        tweenScale = teachTexture.GetComponent<TweenScale>();
    }

    void PlayTween()
    {
        tweenPosition.PlayForward();
        tweenScale.PlayForward();

        NGUITools.SetActive(Mask, true);
        MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 0);
    }

    public void BackButtonClick()
    {
        tweenPosition.PlayReverse();
        NGUITools.SetActive(teachTexture, false);
        NGUITools.SetActive(Mask, false);

        MonoSingleton<TimeManager>.instance.SetTimeScale(MonoSingleton<LevelManager>.instance, 1);
        if (isTeachStep)
        {
            // This step is closed before the next one opens, so the steps run one after another.
            MonoSingleton<TeachManager>.instance.CloseStep(stepID);
            if (!string.IsNullOrEmpty(nextStepId))
            {
                MonoSingleton<TeachManager>.instance.OpenStep(nextStepId);
            }
        }
    }

    protected override void OnCloseStep()
    {
        base.OnCloseStep();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
