/*
 * A tweened page whose window slide-in delay can be set to 2 s or 0.01 s, and whose main tween
 * restarts on each bring-in.
 */
using UnityEngine;

public class PageWaiting : TweenPage
{
    public TweenPosition windowTween;

    protected override void SetDelayTime(bool forward)
    {
        
    }

    public void SetWindowDelay(bool isDelayShow)
    {
        if (isDelayShow)
        {
            windowTween.delay = 2;
        }
        else
        {
            windowTween.delay = 0.01f;
        }
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        tween.resetOnPlay = true;
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
    }
}
