// Stand-in for NGUI's UITweener, TweenPosition, TweenScale, TweenAlpha and UIPlayTween: frame-driven tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Called once at the next finish (UIPlayTween counts its tweens with it).
    internal Action<UITweener> finishedOnce;

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mWait;

    // Advances by this frame's time: the delay first, then duration per unit of factor.
    void Update()
    {
        float dt = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > 0f) return;
            dt = -mWait;
            mWait = 0f;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;
        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
            mFactor = Mathf.Clamp01(mFactor);
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            Finish();
        }
        else Sample(mFactor, false);
    }

    void OnDisable()
    {
        mStarted = false;
    }

    void Finish()
    {
        enabled = false;
        mStarted = false;
        UITweener before = current;
        current = this;
        Action<UITweener> once = finishedOnce;
        finishedOnce = null;
        try
        {
            EventDelegate.Execute(onFinished);
            if (once != null) once(this);
        }
        finally
        {
            current = before;
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Plays towards the end (forward) or the start; the delay applies again after a stop or reset.
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    // Back to the start of the current direction, applying that value at once.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    // Sets the alpha of the widget or panel on this object.
    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }
}

// Plays every tween of its group on the target (and its active children), then runs onFinished
// once all of them have finished.
public class UIPlayTween : MonoBehaviour
{
    public static UIPlayTween current;

    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public bool resetOnPlay = false;
    // The game's pages count on child tweens of the group being played with the root.
    public bool includeChildren = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    readonly List<UITweener> mPlaying = new List<UITweener>();

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy) return;
        foreach (UITweener tw in mPlaying) tw.finishedOnce -= OnTweenFinished;
        mPlaying.Clear();
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            tw.Play(forward);
            if (resetOnPlay) tw.ResetToBeginning();
            tw.finishedOnce += OnTweenFinished;
            mPlaying.Add(tw);
        }
        // Nothing to wait for: the group is done at once.
        if (mPlaying.Count == 0) Finish();
    }

    void OnTweenFinished(UITweener tw)
    {
        if (mPlaying.Remove(tw) && mPlaying.Count == 0) Finish();
    }

    void Finish()
    {
        UIPlayTween before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = before;
        }
    }
}
