/*
 * A fight gather button. When its step opens, it freezes time, jumps to a mirrored start point and
 * tweens back to its own spot. After two real-time seconds it adds a tutorial hand and accepts the
 * click that closes the step. Closing restores time, stops the waiting coroutine and removes the
 * hand.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗采集按钮
/// </summary>
public class TeachGatherButton : TeachEventReciveBase
{
    UIPlayTween tween;
    TweenPosition tweenPosition;
    bool isCanClick;
    Vector3 centerPos = Vector3.zero;

    /// <summary>
    /// 构造
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        tween = GetComponentInChildren<UIPlayTween>();
        tweenPosition = GetComponent<TweenPosition>();
        UIAnchor parent=NGUITools.FindInParents<UIAnchor>(gameObject);
        // The start point mirrors the parent anchor's local x: an anchor at (300, -200) gives a
        // start of (-300, -200). The tween ends at the button's editor position.
        centerPos = parent.transform.localPosition;
        centerPos.x = -centerPos.x;
        tweenPosition.from = centerPos;
        tweenPosition.to = transform.localPosition;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnOpenStep()
    {
        base.OnOpenStep();
        MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0f);
        transform.localPosition = centerPos;
        tween.Play(true);
        MonoSingleton<UI_Fight>.instance.Context.IsShowGather = true;
        isCanClick = false;
        StartCoroutine("CreateHand");
    }

    IEnumerator CreateHand()
    {
        // Real time is used because the time scale is 0 while the step is open, so scaled waits
        // would not finish. The two one-second loops add up to a two-second wait.
        float beginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - beginTime < 1f)
        {
            yield return null;
        }
        beginTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup - beginTime < 1f)
        {
            yield return null;
        }
        teachHand = MonoSingleton<TeachManager>.instance.CreateHand();
        teachHand.transform.parent = transform;
        teachHand.transform.localPosition = Vector3.zero;
        teachHand.InitHand(stepID, true);
        isCanClick = true;
    }

    protected override void OnCloseStep()
    {
        base.OnCloseStep();
        MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
        StopAllCoroutines();
        if (teachHand)
        {
            Destroy(teachHand.gameObject);
        }
    }

    void OnClick()
    {
        if (!isCanClick)
        {
            return;
        }
        if (isBegin)
        {
            MonoSingleton<TeachManager>.instance.CloseStep(stepID);
        }
    }
}
